using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The console player: opens scene 0 (or the swipe test scene with the argument "museum"), reads one
/// command a line and prints the screen after each. The end of the input quits as Application.Quit
/// does.
/// </summary>
public static class Player
{
    public const string Help = "Commands: click NAME | tap NAME | hold NAME SECONDS | drag X1 Y1 X2 Y2 | wait SECONDS | quit";

    public static void Main(string[] args)
    {
        Scenes.Register();
        if (args.Contains("museum")) Host.Open(Scenes.Museum);
        else Host.LoadScene(0);
        Host.Frame();
        Console.WriteLine(Help);
        Console.WriteLine(Screen());
        string line;
        while (!Host.HasQuit && (line = Console.ReadLine()) != null)
        {
            var said = Run(line);
            if (said != null) Console.WriteLine(said);
            if (!Host.HasQuit) Console.WriteLine(Screen());
        }
        if (!Host.HasQuit) Application.Quit();
    }

    /// <summary>Carries out one command; returns what the player says about it, if anything.</summary>
    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null: return null;
                case "click": return Click(words[1]);
                case "tap": return Tap(words[1], 0);
                case "hold": return Tap(words[1], Number(2));
                case "drag": return Drag(new Vector3(Number(1), Number(2), 0), new Vector3(Number(3), Number(4), 0), 0);
                case "wait": Host.Run(Number(1)); return null;
                case "quit": Application.Quit(); return null;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
        }
        return Help;
    }

    private static string Click(string name)
    {
        if (!Scenes.Buttons.TryGetValue(name, out var button) || !button.button.activeInHierarchy)
            return $"There is no {name} button on the screen.";
        button.onClick();
        // One frame for a scene load to take effect, one for the new scene's Start.
        Host.Frame();
        Host.Frame();
        return null;
    }

    private static string Tap(string name, float seconds)
    {
        var target = Host.Objects.FirstOrDefault(g => (g.name == name || g.name == name + "(Clone)") && Visible(g));
        if (target == null) return $"There is no {name} on the screen.";
        var point = UnityEngine.Camera.main.WorldToScreenPoint(target.transform.position);
        return Drag(point, point, seconds);
    }

    /// <summary>Press at one screen point, let the time pass, release at the other.</summary>
    private static string Drag(Vector3 from, Vector3 to, float seconds)
    {
        Host.Press(from);
        Host.Frame();
        Host.Run(seconds);
        Host.Release(to);
        Host.Frame();
        return null;
    }

    private static bool Visible(GameObject g) => g.GetComponent<SpriteRenderer>() is SpriteRenderer sprite && sprite.enabled && Alpha(sprite) > 0;
    private static float Alpha(SpriteRenderer sprite) => sprite.color.a * sprite.material.color.a;

    /// <summary>The active objects that show something: text, buttons, icons and sprites.</summary>
    public static string Screen()
    {
        var lines = new List<string> { $"-- scene {Host.SceneIndex}, {Time.timeSinceLevelLoad:0.00} s --" };
        foreach (var g in Host.Objects)
        {
            var line = g.name;
            if (g.GetComponent<Text>() is Text text) line += ": " + text.text;
            else if (Scenes.Buttons.TryGetValue(g.name, out var button) && button.button == g) line += " [button]";
            else if (g.GetComponent<Image>() is Image image) line += $" alpha {image.color.a:0.##}";
            else if (Visible(g))
            {
                var point = UnityEngine.Camera.main.WorldToScreenPoint(g.transform.position);
                line += $" at ({point.x:0}, {point.y:0}) alpha {Alpha(g.GetComponent<SpriteRenderer>()):0.##}";
            }
            else continue;
            lines.Add(line);
        }
        return string.Join(Environment.NewLine, lines);
    }
}
