// Stand-in for the phone's vibration plug-in: there is no device here, so it only logs.
public static class Vibration
{
    public static void Vibrate(long milliseconds) => UnityEngine.Debug.Log($"Vibrate {milliseconds} ms");
}
