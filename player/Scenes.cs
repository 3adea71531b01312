/*
 * Builds each scene as plain objects: Register stores one builder per build index in Host.Scenes,
 * and Add wraps each so it first empties Buttons and makes the camera. A builder creates objects
 * with Text, Image or SpriteRenderer components, adds the game's scripts and then fills their
 * fields. Each script's Awake has already run inside AddComponent by the time its fields are
 * filled, while Start only comes in the next frame, after all of them are set. Buttons holds no
 * components; they are entries in the shared Buttons dictionary, which the player reads to find
 * and click them by name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of each scene that the editor would hold: the objects the scripts look up, their
/// fields, and the buttons wired to the scripts' methods.
/// </summary>
public static class Scenes
{
    /// <summary>The buttons of the scene that is open, by name.</summary>
    public static readonly Dictionary<string, (GameObject button, Action onClick)> Buttons = new Dictionary<string, (GameObject, Action)>();

    /// <summary>The seven target kinds, in the order of the challenge selector's icons.</summary>
    public static readonly string[] Kinds = { "Standard", "Jump", "Fade", "Explode", "Boss", "Speedy", "Tough" };

    /// <summary>
    /// Must run before the first LoadScene, or index 0 is not found. Scenes 1 and 5 are the same
    /// game without and with iron man, and 3 and 4 are the same page script with different text.
    /// </summary>
    public static void Register()
    {
        Add(0, MainMenu);
        Add(1, () => Game(false));
        Add(2, ChallengeMenu);
        Add(3, () => Page("Credits: code, art and sound by the game's makers."));
        Add(4, () => Page("How to play: tap the targets before they leave the screen. Each miss costs a life."));
        Add(5, () => Game(true));
    }

    /// <summary>
    /// Emptying Buttons first means a name from the old scene can't be clicked once the new one is
    /// open. The camera comes before build() so Camera.main finds it during any Awake that runs
    /// inside build.
    /// </summary>
    private static void Add(int index, Action build) => Host.Scenes[index] = () =>
    {
        Buttons.Clear();
        Camera();
        build();
    };

    /// <summary>The swipe test scene, which is in no build index.</summary>
    public static void Museum()
    {
        // Opened through Host.Open rather than by index, so it repeats Add's two steps itself.
        Buttons.Clear();
        Camera();
        Sprite("Museum", 0, 0).tag = "Museum";
        new GameObject("Swipe Test").AddComponent<Museum_Menu_Test>();
    }

    private static void MainMenu()
    {
        var menu = new GameObject("Main Menu").AddComponent<MainMenu>();
        menu.scoreBox = Box("High score", "").transform;
        menu.ironScoreBox = Box("Iron man high score", "").transform;
        menu.loading_main = Box("Loading", "Loading...").transform;
        menu.loading_ironMan = Box("Loading iron man", "Loading iron man...").transform;
        // Each field gets the button's Transform, and its click calls the method bound to this
        // menu.
        menu.mainButton = Button("Play", menu.PlayGame).transform;
        menu.ironManButton = Button("IronMan", menu.IronMan).transform;
        menu.howToButton = Button("HowTo", menu.HowTo).transform;
        menu.creditButton = Button("Credits", menu.Credits).transform;
        menu.quitButton = Button("Quit", menu.Quit).transform;
    }

    private static void ChallengeMenu()
    {
        var menu = new GameObject("Challenge Menu").AddComponent<Menu_Challenge>();
        // Icons are made in the order of Kinds, so icons[i] shows Kinds[i]; the tuple takes only
        // the first seven.
        var icons = Array.ConvertAll(Kinds, kind => Icon(kind).transform);
        (menu.poop0, menu.poop1, menu.poop2, menu.poop3, menu.poop4, menu.poop5, menu.poop6) =
            (icons[0], icons[1], icons[2], icons[3], icons[4], icons[5], icons[6]);
        menu.title = Box("Title", "").transform;
        (menu.name0, menu.name1, menu.name2, menu.name3, menu.name4, menu.name5, menu.name6, menu.name7, menu.name8) =
            ("Warm Up", "Ghosts", "Fireworks", "Hop and Boss", "Fade and Dash", "Tough Crowd", "Trio", "Heavy Trio", "Everything");
        // These four buttons go into no field and are reached only by name through Buttons.
        Button("Left", menu.CycleLeft);
        Button("Right", menu.CycleRight);
        Button("Start", menu.StartGame);
        Button("Menu", menu.MainMenu);
    }

    private static void Page(string text)
    {
        // The credits and how-to pages both use Menu_Credits; the text box goes into no field and
        // shows only on the player's screen.
        var page = new GameObject("Page").AddComponent<Menu_Credits>();
        Box("Text", text);
        page.loading = Box("Loading", "Loading...").transform;
        page.mainMenuButton = Button("Menu", page.MainMenu).transform;
    }

    private static void Game(bool ironMan)
    {
        // The game's system scripts all share this one object.
        var checker = new GameObject("Checker") { tag = "Checker" };
        var logic = checker.AddComponent<System_LogicCheck>();
        var audio = checker.AddComponent<System_AudioCheck>();
        checker.AddComponent<AudioSource>();
        var pause = checker.AddComponent<System_Pause>();
        (audio.spawnSound, audio.deathSound, audio.missedSound, audio.victorySound, audio.volume) =
            (new AudioClip("spawn"), new AudioClip("death"), new AudioClip("missed"), new AudioClip("victory"), 1);

        // The piece prefab is the fragment for Explode and Boss. Its half scale also halves its
        // tap box, since the hit test multiplies the collider size by localScale.
        var piece = Target<Projectile_Standard>("Piece", 1, 3);
        piece.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        // Same order as Kinds. The arguments are health, speed and tag: Boss has health 3, speed 1
        // and tag "Boss"; Speedy is Standard at speed 4; Tough is Jump with health 5.
        var kinds = new GameObject[]
        {
            Target<Projectile_Standard>("Standard"),
            Target<Projectile_Jump>("Jump", 3),
            Target<Projectile_Fade>("Fade"),
            Target<Projectile_Explode>("Explode"),
            Target<Projectile_BossDie>("Boss", 3, 1, "Boss"),
            Target<Projectile_Standard>("Speedy", 1, 4),
            Target<Projectile_Jump>("Tough", 5),
        };
        // Index 2 is Fade, 3 is Explode (3 pieces) and 4 is Boss (4 pieces).
        kinds[2].GetComponent<Projectile_Fade>().fadeSpeed = 3;
        (kinds[3].GetComponent<Projectile_Explode>().explodeNum, kinds[3].GetComponent<Projectile_Explode>().prefab) = (3, piece);
        (kinds[4].GetComponent<Projectile_BossDie>().explodeNum, kinds[4].GetComponent<Projectile_BossDie>().prefab) = (4, piece);

        if (ironMan)
        {
            // Iron man gives its spawner all seven kinds as options and starts with an empty list;
            // this mode adds no System_PlayerPrefs.
            var spawner = checker.AddComponent<System_InstantiatorChal>();
            spawner.poopArray = new List<GameObject>();
            spawner.poopOptions = kinds;
            (spawner.poopNum, spawner.createTime, spawner.progressNum, spawner.waitTime, spawner.progressTime) = (2, 3, 0, 2, 5);
        }
        else
        {
            var spawner = checker.AddComponent<System_Instantiator>();
            // Set on the prefab, so every Instantiate copy gets it through the field copy. The
            // prefab is new on each Game call, so the iron man boss keeps the default.
            kinds[4].GetComponent<Projectile_BossDie>().lastStage = true;
            spawner.poopArray = new[] { kinds[0], kinds[1], kinds[2], kinds[3] };
            spawner.bossPoopArray = new[] { kinds[4] };
            (spawner.poopNum, spawner.maxPoopType, spawner.createTime, spawner.progressNum, spawner.waitTime, spawner.progressTime) = (2, 1, 3, 0, 2, 5);
            checker.AddComponent<System_PlayerPrefs>();
        }

        var smudge = Sprite("Smudge", 0, 0);
        smudge.transform.parent = checker.transform;
        // A child of the checker, so it counts as active only while the checker is.
        smudge.AddComponent<System_Smudge>().fadeTime = 1;

        (logic.ironMan, logic.loseTime) = (ironMan, 2);
        logic.scoreGUI = Box("Score", "0").GetComponent<Text>();
        logic.healthBar = Icon("Health bar").transform;
        logic.health1 = Icon("Health 1").transform;
        logic.healthNum = Box("Lives", "").GetComponent<Text>();
        // With the camera at the origin and 960/10 = 96 pixels per unit, the head at (-2, 4.2) is
        // drawn at screen (78, 883).
        logic.DogHead = Sprite("Dog head", -2, 4.2f).transform;
        logic.DogBody = Sprite("Dog body", -2, 3.6f).transform;
        logic.DogTail = Sprite("Dog tail", -1.5f, 3.6f).transform;
        logic.returnButton = Button("Return", pause.MainMenu);
        // Hidden, so a click on Return reports no such button until something activates it.
        logic.returnButton.SetActive(false);
        pause.pauseButton = Button("Pause", pause.Pause).transform;
        pause.resumeButton = Button("Resume", pause.Resume).transform;
        pause.mainMenuButton = Button("Menu", pause.MainMenu).transform;
        pause.splat = Icon("Splat").transform;
        pause.loading = Box("Loading", "Loading...").transform;
    }

    /// <summary>A target prefab at the spawn point near the bottom of the screen.</summary>
    private static GameObject Target<T>(string name, int health = 1, float speed = 2, string tag = "Poop") where T : Projectile_Parent, new()
    {
        // A prefab is outside the scene: AddComponent sends no Awake, and the player doesn't list
        // it.
        var target = Host.Prefab(name);
        target.tag = tag;
        target.transform.position = new Vector3(0, -4, 0);
        target.AddComponent<SpriteRenderer>();
        // The default collider size of one unit makes a tap box of about 96 by 96 pixels.
        target.AddComponent<Collider2D>();
        var script = target.AddComponent<T>();
        (script.health, script.speed) = (health, speed);
        return target;
    }

    private static void Camera()
    {
        // The tag is what Camera.main looks for. orthographicSize keeps its default of 5, so the
        // screen is 10 units tall.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
    }

    private static GameObject Box(string name, string text)
    {
        var box = new GameObject(name);
        // The player prints a Text object as its name followed by the text.
        box.AddComponent<Text>().text = text;
        return box;
    }

    private static GameObject Icon(string name)
    {
        var icon = new GameObject(name);
        icon.AddComponent<Image>();
        return icon;
    }

    private static GameObject Sprite(string name, float x, float y)
    {
        var sprite = new GameObject(name);
        sprite.transform.position = new Vector3(x, y, 0);
        sprite.AddComponent<SpriteRenderer>();
        return sprite;
    }

    private static GameObject Button(string name, Action onClick)
    {
        var button = new GameObject(name);
        // A later button with the same name replaces the entry, and the player marks an object as
        // a button only if it is the one stored here.
        Buttons[name] = (button, onClick);
        return button;
    }
}
