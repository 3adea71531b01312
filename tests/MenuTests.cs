/*
 * Tests the main menu, the challenge selector, the Credits and HowTo pages and the museum swipe.
 * Each test drives the player through text commands and then checks the screen text, the saved
 * PlayerPrefs and Host.SceneIndex. The menu buttons map to scenes 1 to 4, and the selector's Start
 * opens scene 5. In the selector, the seven Poop flags and the seven icon alphas are each turned
 * into a seven-digit string and compared with one pattern per state.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    [Fact]
    public void FirstStartCreatesBothHighScoreKeysAtZero()
    {
        Open(0);
        Assert.True(PlayerPrefs.HasKey("highscore") && PlayerPrefs.HasKey("ironHighscore"));
        Assert.Contains("High score: 0", Screen());
        Assert.Contains("Iron man high score: 0", Screen());
    }

    [Fact]
    public void SavedHighScoresShow()
    {
        // Saved values are written one per line as name, type and value separated by tabs, the
        // same form the Quit test later reads back from the file.
        StartWithSaved("highscore\tint\t12\nironHighscore\tint\t5\n");
        Open(0);
        Assert.Contains("High score: 12", Screen());
        Assert.Contains("Iron man high score: 5", Screen());
    }

    [Theory]
    [InlineData("Play", 1)]
    [InlineData("IronMan", 2)]
    [InlineData("Credits", 3)]
    [InlineData("HowTo", 4)]
    public void EachButtonHidesTheMenuAndLoadsItsScene(string button, int scene)
    {
        Open(0);
        // The button objects are collected before the click, so the check afterwards looks at the
        // same objects that the menu showed.
        var menuButtons = Scenes.Buttons.Values.Select(b => b.button).ToList();
        Do("click " + button);
        Assert.All(menuButtons, b => Assert.False(b.activeSelf));
        Assert.Equal(scene, Host.SceneIndex);
    }

    [Fact]
    public void QuitEndsTheProgramAndSaves()
    {
        Open(0);
        Do("click Quit");
        Assert.True(Host.HasQuit);
        // Quitting writes the prefs file, and the zero high score created when the menu opened
        // must be in it.
        Assert.Contains("highscore\tint\t0", File.ReadAllText(prefsFile));
    }
}

public class ChallengeSelectorTests : GameTest
{
    // Full icons (1) of the seven kinds, by state.
    private static readonly string[] Patterns =
        { "1100000", "0010000", "1001000", "0100100", "0010010", "0000001", "1110000", "0001110", "1111111" };

    /// <summary>
    /// Reads Poop0 to Poop6 as one string of digits; a flag other than 0 or 1 would add extra
    /// digits and fail the comparison.
    /// </summary>
    private static string Flags() => string.Concat(Enumerable.Range(0, 7).Select(i => PlayerPrefs.GetInt("Poop" + i)));

    /// <summary>
    /// An icon counts as full only when its alpha is exactly 1, in the order of Scenes.Kinds, so
    /// the result has the same seven-digit form as Flags.
    /// </summary>
    private static string Icons() => string.Concat(Scenes.Kinds.Select(kind =>
        Host.Objects.First(g => g.name == kind).GetComponent<UnityEngine.UI.Image>().color.a == 1 ? "1" : "0"));

    [Fact]
    public void RightCyclesThroughNineStatesWithTheirTitlesIconsAndFlags()
    {
        Open(2);
        var titles = new System.Collections.Generic.HashSet<string>();
        // Nine Right clicks go through every state once, so after the loop the selector should be
        // back at state 0.
        for (int state = 0; state < 9; state++)
        {
            Assert.Equal(Patterns[state], Icons());
            Assert.Equal(Patterns[state], Flags());
            titles.Add(Find<UnityEngine.UI.Text>().text);
            Do("click Right");
        }
        Assert.Equal(9, titles.Count);
        Assert.Equal(Patterns[0], Icons());
        // Icons that are not chosen are shown half transparent.
        Assert.Contains("alpha 0.5", Screen());
    }

    [Fact]
    public void LeftFromTheFirstStateWrapsToTheLast()
    {
        Open(2);
        Do("click Left");
        // Left from state 0 wraps to state 8, the last of the nine.
        Assert.Equal(8, Find<Menu_Challenge>().challengeNum);
        Assert.Contains("Title: Everything", Screen());
    }

    [Fact]
    public void StartSavesTheChoiceAndOpensTheChallengeGame()
    {
        Open(2);
        Do("click Left");
        Do("click Left");
        // Two Lefts go from 0 to 8 to 7; the pattern for state 7, 0001110, has three full icons,
        // which is why poopNumChal is expected to be 3.
        Do("click Start");
        Assert.Equal(5, Host.SceneIndex);
        Assert.Equal(3, PlayerPrefs.GetInt("poopNumChal"));
        Assert.Equal(7, PlayerPrefs.GetInt("stateNumChal"));
    }

    [Fact]
    public void ReopensOnTheSavedStateAndMenuResetsIt()
    {
        // Set before Open so the selector reads it when the scene loads.
        PlayerPrefs.SetInt("stateNumChal", 6);
        Open(2);
        Assert.Equal(Patterns[6], Icons());
        Do("click Menu");
        Assert.Equal(0, Host.SceneIndex);
        Assert.Equal(0, PlayerPrefs.GetInt("stateNumChal"));
    }
}

public class PageTests : GameTest
{
    [Theory]
    [InlineData(3)]
    [InlineData(4)]
    public void MenuGoesBackToTheMainMenu(int page)
    {
        Open(page);
        // Open runs only one frame, so by then the page must show its content and no loading text.
        Assert.DoesNotContain("Loading", Screen());
        Do("click Menu");
        Assert.Equal(0, Host.SceneIndex);
    }
}

public class SwipeTests : GameTest
{
    [Fact]
    public void ADragOfMoreThanHalfAUnitMovesTheMuseumByItsDistanceTimesDeltaTime()
    {
        Host.Open(Scenes.Museum);
        Host.Frame();
        var museum = GameObject.FindGameObjectWithTag("Museum").transform;
        // 30 pixels is about 0.31 world units, not more than half a unit, so the museum must not
        // move.
        Do("drag 270 480 300 480");
        Assert.Equal(0, museum.position.x);
        // 96 pixels are one world unit.
        Do("drag 100 480 388 480");
        // 288 pixels is 3 units, and the move is scaled by one frame's deltaTime.
        Assert.Equal(3 * Time.deltaTime, museum.position.x, 4);
        Do("drag 388 480 292 480");
        // Dragging back 96 pixels is 1 unit to the left, so 3 minus 1 gives 2 times deltaTime.
        Assert.Equal(2 * Time.deltaTime, museum.position.x, 4);
    }
}
