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
    }

    static void MexicanWave()
    {
    }

    static void RiverRace()
    {
    }

    static void WineWhine()
    {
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
        if (parent != null)
        {
            obj.transform.parent = parent;
        }
        obj.transform.position = new Vector3(x, y, 0);
        SpriteRenderer renderer = obj.AddComponent<SpriteRenderer>();
        renderer.sprite = sprite == null ? null : new Sprite(sprite);
        return renderer;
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
