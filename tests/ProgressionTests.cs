/*
 * Tests how the normal game grows over time and how the challenge game plays. PlayUntil taps or
 * holds the enabled Poop-tagged target closest to an edge until a condition holds, with 100 s of
 * level time as a limit. The tests sample the stage, the wave size and the number of kinds, check
 * that a boss and the victory sound come at about 70 s, and check the challenge run's single life
 * and its own high score.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressionTests : GameTest
{
    private static System_Instantiator Spawner => Find<System_Instantiator>();
    private static System_LogicCheck Logic => Find<System_LogicCheck>();

    /// <summary>Plays on, tapping every target but the boss (holding each Fade), until the condition holds.</summary>
    private static void PlayUntil(System.Func<bool> done)
    {
        // The 100 s limit ends the loop even if the condition never holds.
        while (!done() && Time.timeSinceLevelLoad < 100)
        {
            // The target closest to a screen edge goes first, because it is the next one to leave.
            var target = Host.Objects.Where(g => g.tag == "Poop" && g.GetComponent<Collider2D>().enabled).OrderBy(Margin).FirstOrDefault();
            if (target == null) Host.Frame();
            else Do((target.name.StartsWith("Fade") ? "hold " : "tap ") + target.name + " 0.5");
        }
    }

    /// <summary>How far a target is from leaving the screen, in pixels.</summary>
    private static float Margin(GameObject target)
    {
        var p = Camera.main.WorldToScreenPoint(target.transform.position);
        // The smallest distance to any of the four edges; it goes negative once the target is off
        // screen.
        return new[] { p.x, p.y, UnityEngine.Screen.width - p.x, UnityEngine.Screen.height - p.y }.Min();
    }

    [Fact]
    public void StagesAndWaveSizeGrowOverTime()
    {
        Open(1);
        // The samples are taken at 5.1, 10.1, 15.1 and 20.1 s of level time.
        var seen = new[] { 5.1f, 5, 5, 5 }.Select(step =>
        {
            Host.Run(step);
            return (Spawner.progressNum, Spawner.poopNum, Spawner.maxPoopType);
        }).ToArray();
        Assert.Equal(new[] { (1, 2, 1), (2, 3, 1), (3, 4, 1), (3, 4, 2) }, seen);
        Assert.Equal(15, Spawner.progressTime);
    }

    [Theory]
    [InlineData(2, 3)]
    [InlineData(4, 4)]
    public void At70SecondsTheVictorySoundAndABossComeAndOnceItIsGoneALifeBack(int lives, int livesAfter)
    {
        var log = new StringWriter();
        var stderr = System.Console.Error;
        // The victory sound is only logged to standard error, so the log is captured here and
        // restored in finally, even if playing fails.
        System.Console.SetError(log);
        try
        {
            Open(1);
            PlayUntil(() => Targets("Boss").Any());
        }
        finally
        {
            System.Console.SetError(stderr);
        }
        Assert.InRange(Time.timeSinceLevelLoad, 70, 75);
        Assert.Contains("Play Victory Sound", log.ToString());
        Assert.Equal(2, Logic.checkAmount);
        // With 2 lives the boss gives one back and makes 3, but 4 stays 4.
        Logic.checkAmount = lives;
        for (int tap = 0; tap < 3; tap++) Do("tap Boss");
        Host.Run(0.1f);
        Assert.Empty(Targets("Boss"));
        Assert.Equal(livesAfter, Logic.checkAmount);
        // The stage stays at 3 after the boss fight.
        Assert.Equal(3, Spawner.progressNum);
    }
}

public class ChallengeGameTests : GameTest
{
    [Fact]
    public void OnlyTheChosenKindsSpawnAndTheFirstMissEndsTheRunWithTheIronManHighScore()
    {
        Open(2);
        // One Right gives state 1, whose pattern 0010000 chooses only kind 2, the Fade.
        Do("click Right");
        Do("click Start");
        var logic = Find<System_LogicCheck>();
        Host.Run(5.1f);
        var kinds = Host.Objects.Where(g => g.tag == "Poop" || g.tag == "Boss").Select(g => g.name).Distinct();
        Assert.Equal(new[] { "Fade(Clone)" }, kinds);
        // Holding a Fade for 1 s kills it and scores 1.
        Do("hold Fade 1");
        while (logic.states == System_LogicCheck.GAME_STATE.PLAY) Host.Frame();
        Host.Run(10);
        Assert.Equal(System_LogicCheck.GAME_STATE.IDLE, logic.states);
        Assert.Contains("Return [button]", Screen());
        // The challenge run saves only the iron man high score and leaves the normal one
        // untouched.
        Assert.Equal(1, PlayerPrefs.GetInt("ironHighscore"));
        Assert.Equal(0, PlayerPrefs.GetInt("highscore"));
        Do("click Return");
        Assert.Equal(2, Host.SceneIndex);
    }
}
