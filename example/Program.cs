using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The start, doing the host's part: it gives the engine's stand-in the build's scenes (Scenes.cs), loads
/// scene 0 and plays the steps that the lines of standard input give.
/// </summary>
public static partial class Program
{
    public static void Main()
    {
        Boot();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.Write(Play(line));
        }
    }

    public static void Boot()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Boot(Setup, Splash, MainMenu, DanceGame, MexicanWave, RiverRace, WineWhine, Win, Lose);
    }

    /// <summary>
    /// One step: an optional number of frames (1 when left out), then names. A KeyCode goes down in the
    /// step's first frame, show returns what is on screen after the step, mic=level is the level that the
    /// players whine at through the step (silence otherwise), and any other name is an axis held through it.
    /// </summary>
    public static string Play(string line)
    {
        int frames = 1;
        bool show = false;
        Input.axes.Clear();
        Microphone.level = 0;
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            if (int.TryParse(word, out int count))
            {
                frames = count;
            }
            else if (word == "show")
            {
                show = true;
            }
            else if (word.StartsWith("mic="))
            {
                Microphone.level = float.Parse(word.Substring(4));
            }
            else if (Enum.IsDefined(typeof(KeyCode), word))
            {
                Input.keys.Add(Enum.Parse<KeyCode>(word));
            }
            else
            {
                Input.axes.Add(word);
            }
        }
        for (int i = 0; i < frames && !Engine.quit; i++)
        {
            Engine.Frame();
        }
        return show ? Show() : "";
    }

    /// <summary>
    /// Each active object with a visible sprite (its name, its sprite's name, its position), then each UI Text.
    /// </summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder();
        foreach (SpriteRenderer r in Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.enabled && r.sprite != null && r.color.a > 0))
        {
            screen.AppendLine($"{r.name}: {r.sprite.name} at ({r.transform.position.x:0.00}, {r.transform.position.y:0.00})");
        }
        foreach (Text t in Object.FindObjectsOfType<Text>().Where(t => t.enabled))
        {
            screen.AppendLine(t.text);
        }
        return screen.ToString();
    }
}
