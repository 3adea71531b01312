using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a fresh start of the player with saved values of its own, driven by the player's
/// own commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string prefsFile = Path.GetTempFileName();

    protected GameTest()
    {
        Host.Reset(prefsFile);
        Scenes.Register();
    }

    public void Dispose() => File.Delete(prefsFile);

    /// <summary>Starts the program again with these saved values.</summary>
    protected void StartWithSaved(string prefs)
    {
        File.WriteAllText(prefsFile, prefs);
        Host.Reset(prefsFile);
    }

    protected static void Open(int scene)
    {
        Host.LoadScene(scene);
        Host.Frame();
    }

    protected static string Do(string command) => Player.Run(command);
    protected static string Screen() => Player.Screen();
    protected static T Find<T>() where T : Component => Host.Objects.Select(g => g.GetComponent<T>()).First(c => c != null);
    protected static GameObject[] Targets(string name) => Host.Objects.Where(g => g.name == name + "(Clone)").ToArray();
}
