/*
 * Tests each kind of target in the challenge game, scene 5. FirstWaveOf turns on one kind's Poop
 * flag before loading, so only that kind spawns, and runs time up to the first wave. The tests
 * check a Jump's speed, health and heading after a tap, a Fade's hold and release, and the pieces
 * an Explode or a Boss releases on its last hit. The boss test spawns the boss and sets bossFight
 * directly instead of waiting for 70 s.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TargetKindTests : GameTest
{
    /// <summary>The challenge game with one kind chosen, at its first wave.</summary>
    private static void FirstWaveOf(int kind)
    {
        // Must be set before Open, since the challenge game reads the flags when it loads.
        PlayerPrefs.SetInt("Poop" + kind, 1);
        Open(5);
        Host.Run(2.1f);
    }

    private static T[] Live<T>(string name) where T : Component => Targets(name).Select(g => g.GetComponent<T>()).ToArray();

    [Fact]
    public void JumpSpeedsUpAndTurnsOnATap()
    {
        FirstWaveOf(1);
        // Headings are recorded before the tap so the tapped Jump's new heading can be compared.
        var headings = Live<Projectile_Jump>("Jump").ToDictionary(j => j, j => j.transform.right);
        Do("tap Jump");
        // Exactly one Jump, the tapped one, now has speed 3 and health 2.
        var tapped = Assert.Single(Live<Projectile_Jump>("Jump"), j => j.speed == 3);
        Assert.Equal(2, tapped.health);
        Assert.NotEqual(headings[tapped], tapped.transform.right);
        Host.Run(0.5f);
        // The tapped Jump is still alive after half a second.
        Assert.Equal(2, Targets("Jump").Length);
    }

    [Fact]
    public void FadeDiesWhenHeldLongEnoughAndRecoversWhenReleasedEarly()
    {
        FirstWaveOf(2);
        Do("hold Fade 0.2");
        // Holding for 0.2 s drops the Fade's alpha below 0.9 without killing it.
        var faded = Assert.Single(Live<SpriteRenderer>("Fade"), s => s.color.a < 0.9f);
        Host.Run(1);
        Assert.True(faded.color.a > 0.95f);
        Do("hold Fade 1");
        Assert.Single(Targets("Fade"));
        Assert.Contains("Score: 1", Screen());
    }

    [Fact]
    public void ExplodeReleasesItsPiecesOnItsLastHit()
    {
        FirstWaveOf(3);
        // Health 2 makes the first tap only a hit, so the pieces can be checked both before and
        // after the last hit.
        foreach (var explode in Live<Projectile_Explode>("Explode")) explode.health = 2;
        Do("tap Explode");
        Host.Run(0.1f);
        Assert.Equal(2, Targets("Explode").Length);
        Assert.Empty(Targets("Piece"));
        Do("tap Explode");
        Host.Run(0.1f);
        Assert.Single(Targets("Explode"));
        // The last hit releases three pieces and scores 1.
        Assert.Equal(3, Targets("Piece").Length);
        Assert.Contains("Score: 1", Screen());
    }

    [Fact]
    public void BossTakesSeveralTapsThenReleasesItsPiecesAndEndsTheBossFight()
    {
        Open(1);
        var spawner = Find<System_Instantiator>();
        var boss = spawner.bossPoopArray[0];
        // The boss is spawned by hand and the fight is flagged, skipping the 70 s wait.
        Object.Instantiate(boss, boss.transform.position, Quaternion.identity);
        spawner.bossFight = true;
        Host.Frame();
        Do("tap Boss");
        Do("tap Boss");
        Host.Run(0.1f);
        Assert.Single(Targets("Boss"));
        Assert.Empty(Targets("Piece"));
        Do("tap Boss");
        Host.Run(0.1f);
        Assert.Empty(Targets("Boss"));
        // After the third tap the boss is gone, four pieces are out and the fight flag is cleared.
        Assert.Equal(4, Targets("Piece").Length);
        Assert.False(spawner.bossFight);
        Assert.Contains("Score: 1", Screen());
    }
}
