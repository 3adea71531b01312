/*
 * Plays the normal game in scene 1 by advancing time with Host.Run and Host.Frame and sending
 * taps. The tests check when the first wave arrives, how a tap scores, how a miss costs a life,
 * how LOSE ends and how the run ends in IDLE with the high score saved. MissAWave waits out a
 * whole miss: it waits until PLAY is left, then until LOSE is left, then runs one more frame.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class NormalGameTests : GameTest
{
    private static System_LogicCheck Logic => Find<System_LogicCheck>();

    /// <summary>Lets every target fly off, until the run has gone back to PLAY or gone idle.</summary>
    private static void MissAWave()
    {
        // 2.1 s is just past the arrival of the first wave, which comes between 1.9 and 2.1 s.
        Host.Run(2.1f);
        while (Logic.states == System_LogicCheck.GAME_STATE.PLAY) Host.Frame();
        while (Logic.states == System_LogicCheck.GAME_STATE.LOSE) Host.Frame();
        Host.Frame();
    }

    [Fact]
    public void TheFirstWaveComesAfterWaitTimeAndATapScoresAndRemovesATarget()
    {
        Open(1);
        Host.Run(1.9f);
        Assert.Empty(Targets("Standard"));
        Host.Run(0.2f);
        // The first wave has two Standard targets.
        Assert.Equal(2, Targets("Standard").Length);
        Do("tap Standard");
        // The tapped target only disappears once time has run on.
        Host.Run(0.1f);
        Assert.Single(Targets("Standard"));
        Assert.Contains("Score: 1", Screen());
    }

    [Fact]
    public void AMissCostsALifeAndLoseLastsUntilTheScreenIsClear()
    {
        Open(1);
        Assert.Contains("Lives: 1", Screen());
        Host.Run(2.1f);
        while (Logic.states == System_LogicCheck.GAME_STATE.PLAY) Host.Frame();
        Host.Frame();
        Assert.Equal(1, Logic.checkAmount);
        Assert.Contains("Lives: 0", Screen());
        while (Targets("Standard").Any())
        {
            Assert.Equal(System_LogicCheck.GAME_STATE.LOSE, Logic.states);
            Host.Frame();
        }
        // checkAmount does not change while LOSE lasts, so one miss is counted once, however many
        // targets then leave the screen.
        Assert.Equal(1, Logic.checkAmount);
        Host.Run(Logic.loseTime + 0.1f);
        Assert.Equal(System_LogicCheck.GAME_STATE.PLAY, Logic.states);
        Host.Run(0.1f);
        Assert.NotEmpty(Targets("Standard"));
    }

    [Fact]
    public void AfterTheLastLifeTheRunIsIdleAndReturnGoesToTheMenuWithTheNewHighScore()
    {
        Open(1);
        Host.Run(2.1f);
        Do("tap Standard");
        // One tap scores 1; after the first missed wave there is no Return button yet, and after
        // the second the run is IDLE.
        MissAWave();
        Assert.DoesNotContain("Return", Screen());
        MissAWave();
        Assert.Equal(System_LogicCheck.GAME_STATE.IDLE, Logic.states);
        Assert.Contains("Return [button]", Screen());
        Assert.Contains("highscore\tint\t1", File.ReadAllText(prefsFile));
        Do("click Return");
        Assert.Contains("High score: 1", Screen());
    }

    [Fact]
    public void ALowerScoreLeavesTheSavedHighScore()
    {
        // The saved 5 is above this run's score of 0, so both the value in memory and the value in
        // the file stay at 5.
        StartWithSaved("highscore\tint\t5\n");
        Open(1);
        MissAWave();
        MissAWave();
        Assert.Equal(5, PlayerPrefs.GetInt("highscore"));
        Assert.Contains("highscore\tint\t5", File.ReadAllText(prefsFile));
    }
}
