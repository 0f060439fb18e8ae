using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build's scenes, each built with the values that an inspector would set. Sprites are blank placeholders.
/// </summary>
public static partial class Program
{
    static void Setup()
    {
        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
        // Build indices: the tests reach the dance game at 3, the wave at 4, the wine game at 6
        // and the lost screen at 8. After a won stage game they expect one of the other games
        // next.
        manager._StageGameIndices = new[] { 3, 4, 5 };
        manager._BreakGameIndices = new[] { 6 };
        manager._MaxStages = 3;
    }

    static void Splash()
    {
        SpriteFader fader = Render("logo", "logo", 0, 0).gameObject.AddComponent<SpriteFader>();
        fader._preFade = 0.25f;
        fader._fadeIn = 0.5f;
        fader._delay = 0.5f;
        fader._fadeOut = 0.5f;
    }

    static void MainMenu()
    {
        SpriteCycle cycle = Render("title", null, 0, 1).gameObject.AddComponent<SpriteCycle>();
        cycle._sprites = Sprites("title 1", "title 2");
        cycle._delays = new[] { 0.5f, 0.5f };
    }

    static void DanceGame()
    {
        MainCamera();
        GameDDR game = Game<GameDDR>("GameDDR");
        // The beats go under the game object because they are found through its children. The bar,
        // target and start hang off the root bar object instead, so that search never counts them.
        for (int i = 0; i < 8; i++)
        {
            Render("beat", null, 0, 0, game.transform);
        }
        game._BeatBar = Render("beat bar", "beat bar", 0, 0).gameObject;
        game._targetArea = Render("target", "target", 0, 0, game._BeatBar.transform).transform;
        // Beats start 15 units right of the target, which sits at the bar's x of 0.
        game._startArea = Render("start", null, 15, 0, game._BeatBar.transform).transform;
        game._Buttons = Sprites("cross", "circle", "square");
        game._ButtonNames = new[] { "Cross", "Circle", "Square" };
        game._scoreThresholds = new[] { 0.25f, 0.5f };
        // There is one more score than thresholds, and the last is for a miss. Four perfect
        // presses give 4 × 5 = 20, which the tests read as a bar at 0.2; a miss then leaves 0.19.
        game._scorePoints = new[] { 5f, 2f, -1f };
        // Score popups are prefabs outside the scene, so they appear only as clones named like
        // "perfect(Clone)".
        game._scoreSprites = new[] { "perfect", "good", "miss" }.Select(Prefab).ToArray();
        game._speed = 5;
        game._rate = 1;
        game._speedMultipliers = new[] { 1f, 1.25f, 1.5f };
        // The bar hangs under this empty object, whose x scale the tests read as the completion.
        game._progressBarScaler = new GameObject("progress").transform;
        Render("progress bar", "progress bar", 0, 4.5f, game._progressBarScaler);
        game._UITimer = Label("timer", "", 7, 4.5f);
        game._queen = Render("queen", null, 0, 2.5f).gameObject.AddComponent<Queen>();
        (game._queen._Dance1, game._queen._Dance2, game._queen._Dance3) = Dances("queen");
        for (int player = 1; player <= 4; player++)
        {
            // Players 1 to 4 stand at x -6, -2, 2 and 6. The tests look for the name "penguin 2".
            DancingPenguin penguin = Render("penguin " + player, null, player * 4 - 10, 0).gameObject.AddComponent<DancingPenguin>();
            penguin._gameMaster = game;
            penguin._player = player;
            (penguin._Dance1, penguin._Dance2, penguin._Dance3) = Dances("penguin");
        }
    }

    /// <summary>
    /// A dance for each button: rest, first pose, second pose.
    /// </summary>
    static (Sprite[], Sprite[], Sprite[]) Dances(string dancer)
    {
        // The rest sprite is shared as the first frame of all three dances.
        Sprite rest = new Sprite(dancer);
        Sprite[] Dance(string button) => new[] { rest, new Sprite(dancer + " " + button + " 1"), new Sprite(dancer + " " + button + " 2") };
        return (Dance("cross"), Dance("circle"), Dance("square"));
    }

    static void MexicanWave()
    {
        MainCamera();
        GameMexicanWave game = Game<GameMexicanWave>("GameMexicanWave");
        game._PenguinGroup = new GameObject("penguins");
        // Twelve penguins are made, yet the tests find only four of them active in play.
        for (int i = 0; i < 12; i++)
        {
            MexicanPenguin penguin = Render("penguin", null, 0, 0, game._PenguinGroup.transform).gameObject.AddComponent<MexicanPenguin>();
            penguin._sprites = Sprites("penguin", "penguin crouch", "penguin jump");
        }
        // These are input names, which the tests join with a player number, as in "Cross1".
        game._Buttons = new[] { "Cross", "Circle", "Square" };
        // These are made before the success party, so the left cannon at x -8 is the first
        // particle system found, and it is the one the wave tests read.
        game._partyCannons = new[] { Particles("party cannon", -8), Particles("party cannon", 8) };
        game._successParty = new[] { Particles("success party", 0) };
        game._UITimer = Label("timer", "", 7, 4.5f);
        // Each icon's x comes from its index, giving -1, 0 and 1.
        game._ButtonIcons = new[] { "cross", "circle", "square" }.Select((b, i) => Render(b + " icon", b, i - 1, 3).gameObject).ToArray();
    }

    static ParticleSystem Particles(string name, float x)
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = new Vector3(x, 4, 0);
        return obj.AddComponent<ParticleSystem>();
    }

    static void RiverRace()
    {
        MainCamera();
        GameRiver game = Game<GameRiver>("GameRiver");
        game._Rivers = new[] { River("river 1", 4), River("river 2", 3.5f), River("river 3", 3) };
        // Boats at y 0.75 and -0.75 stay inside even the narrowest river, which is 3 wide.
        game._Boats = new[] { Boat(0.75f), Boat(-0.75f) };
        game._GameTime = 30;
        game._UITimer = Label("timer", "", 7, 4.5f);
    }

    /// <summary>
    /// A river layout: a trigger from behind the boats to past the right screen edge.
    /// </summary>
    static GameObject River(string name, float width)
    {
        GameObject river = Render(name, name, 1.5f, 0).gameObject;
        // It is 21 wide around x 1.5, so it runs from -9, behind the boats at -7, to 12.
        river.AddComponent<BoxCollider2D>().size = new Vector2(21, width);
        return river;
    }

    static Transform Boat(float y)
    {
        SpriteRenderer boat = Render("boat", "boat", -7, y);
        Rigidbody2D body = boat.gameObject.AddComponent<Rigidbody2D>();
        body.mass = 1;
        body.drag = 0.2f;
        body.angularDrag = 2;
        Boat rowers = boat.gameObject.AddComponent<Boat>();
        rowers._players = new int[2];
        rowers._leftSprites = Sprites("left oar", "left oar raised", "left oar stroke");
        rowers._leftRow = Render("left oar", null, -7, y + 0.3f, boat.transform);
        // The first sprite of each set is the oar at rest.
        rowers._leftRow.sprite = rowers._leftSprites[0];
        rowers._rightSprites = Sprites("right oar", "right oar raised", "right oar stroke");
        rowers._rightRow = Render("right oar", null, -7, y - 0.3f, boat.transform);
        rowers._rightRow.sprite = rowers._rightSprites[0];
        return boat.transform;
    }

    static void WineWhine()
    {
        MainCamera();
        GameWineWhine game = Game<GameWineWhine>("GameWineWhine");
        game._audio = game.gameObject.AddComponent<AudioSource>();
        game._glasses = new[] { Render("glass", "glass", 0, 0).gameObject, Render("ghost glass", "glass ghost", 0, 0).gameObject, Render("ghost glass", "glass ghost", 0, 0).gameObject };
        game._brokenGlass = Render("broken glass", "broken glass", 0, 0).gameObject;
        // It stays hidden until the glass breaks; the tests watch its activeSelf.
        game._brokenGlass.SetActive(false);
        game._VibrationDist = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        game._UITimer = Label("timer", "", 7, 4.5f);
    }

    static void Win()
    {
        Text output = Label("time", "", 0, 0);
        output.gameObject.AddComponent<EndGameScreen>()._output = output;
    }

    static void Lose()
    {
        Label("lost", "the party is over: the game is lost", 0, 0);
    }

    static SpriteRenderer Render(string name, string sprite, float x, float y, Transform parent = null)
    {
        GameObject obj = new GameObject(name);
        // The parent is set first so the position below becomes an offset from it. Done the other
        // way round, the parent's position would be added a second time.
        if (parent != null)
        {
            obj.transform.parent = parent;
        }
        obj.transform.position = new Vector3(x, y, 0);
        SpriteRenderer renderer = obj.AddComponent<SpriteRenderer>();
        // A null sprite name leaves the renderer blank.
        renderer.sprite = sprite == null ? null : new Sprite(sprite);
        return renderer;
    }

    static SpriteRenderer Prefab(string sprite)
    {
        // This object is not entered into the scene, so it is never found there itself.
        SpriteRenderer renderer = GameObject.Prefab(sprite).AddComponent<SpriteRenderer>();
        renderer.sprite = new Sprite(sprite);
        return renderer;
    }

    static T Game<T>(string name) where T : GameBase, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    static void MainCamera()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
    }

    static Sprite[] Sprites(params string[] names)
    {
        return names.Select(n => new Sprite(n)).ToArray();
    }

    static Text Label(string name, string text, float x, float y)
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = new Vector3(x, y, 0);
        Text label = obj.AddComponent<Text>();
        label.text = text;
        return label;
    }
}
