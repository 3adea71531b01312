// Stand-in for the Unity Ads service: there is no ad network here, so it only logs.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Initialize(string gameId, bool testMode) =>
            Debug.Log($"Ads: no ad service here (game id {gameId}, test mode {testMode})");
    }
}
