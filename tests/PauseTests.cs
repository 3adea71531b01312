/*
 * Tests pausing in the game scenes and the smudge effect shown after a miss. While paused,
 * timeSinceLevelLoad and the targets' positions must not change, and the targets' renderers and
 * colliders are off so taps find nothing. Menu from pause must leave timeScale at 1. The smudge
 * alpha is 0 before a miss, 1 just after it, and falls once the screen is empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
    [Fact]
    public void PauseStopsTimeAndHidesTheTargetsUntilResume()
    {
        Open(1);
        Host.Run(2.1f);
        var target = Targets("Standard")[0];
        Do("click Pause");
        var position = target.transform.position;
        // Recorded so the test can show that level time stands still during the pause.
        float time = Time.timeSinceLevelLoad;
        Host.Run(1);
        Assert.Equal(time, Time.timeSinceLevelLoad);
        Assert.Equal(position, target.transform.position);
        Assert.False(target.GetComponent<Renderer>().enabled || target.GetComponent<Collider2D>().enabled);
        // When no target can be tapped, Do returns this message instead of acting.
        Assert.Equal("There is no Standard on the screen.", Do("tap Standard"));
        Assert.Contains("Resume [button]", Screen());
        Assert.DoesNotContain("Pause [button]", Screen());
        Do("click Resume");
        Assert.True(target.GetComponent<Renderer>().enabled && target.GetComponent<Collider2D>().enabled);
        Assert.True(Time.timeSinceLevelLoad > time);
        Assert.DoesNotContain("Resume", Screen());
    }

    [Theory]
    [InlineData(1, 0)]
    [InlineData(5, 2)]
    public void MenuLeavesTheGame(int game, int menu)
    {
        Open(game);
        Do("click Pause");
        Do("click Menu");
        Assert.Equal(menu, Host.SceneIndex);
        // A timeScale left at 0 would freeze the scene that opens next.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void NoPauseControlsAfterAMiss()
    {
        Open(1);
        var logic = Find<System_LogicCheck>();
        while (logic.states == System_LogicCheck.GAME_STATE.PLAY) Host.Frame();
        Host.Frame();
        // After a miss the Pause button is gone, and the click changes nothing.
        Assert.Equal("There is no Pause button on the screen.", Do("click Pause"));
        Assert.False(Find<System_Pause>().isPaused);
    }
}

public class SmudgeTests : GameTest
{
    [Fact]
    public void ShownWhileTargetsRemainAfterAMissThenFading()
    {
        Open(1);
        var logic = Find<System_LogicCheck>();
        var smudge = Host.Objects.First(g => g.name == "Smudge").GetComponent<SpriteRenderer>().material;
        Host.Run(2.1f);
        Assert.Equal(0, smudge.color.a);
        while (logic.states == System_LogicCheck.GAME_STATE.PLAY) Host.Frame();
        Host.Run(0.1f);
        Assert.Equal(1, smudge.color.a);
        while (!logic.screenEmpty) Host.Frame();
        Host.Run(0.5f);
        // Half a second after the screen empties, the alpha is near 0.5.
        Assert.InRange(smudge.color.a, 0.4f, 0.6f);
    }
}
