using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's stand-in keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FlowTests
{
    internal static int Scene => SceneManager.GetActiveScene().buildIndex;

    /// <summary>
    /// Boots, waits out the splash, skips games with S from the menu until the scene is loaded, and
    /// plays its first frame.
    /// </summary>
    internal static void Reach(int scene)
    {
        Program.Boot();
        Program.Play("100");
        do
        {
            Program.Play("S");
        } while (Scene != scene);
        Program.Play("");
    }

    [Fact]
    public void SplashMenuThreeStagesWinThenMenuAgainAndQuit()
    {
        Program.Boot();
        Assert.Contains("logo: logo", Program.Play("30 show"));
        Program.Play("70");
        Assert.Equal(2, Scene);
        string title = Program.Play("show");
        Assert.NotEqual(title, Program.Play("25 show"));

        Program.Play("S");
        int frames = 0;
        for (int stage = 1; stage <= 3; stage++)
        {
            Assert.Equal(stage, GameManager.Instance.Stage());
            int[] games = new int[3];
            for (int i = 0; i < 3; i++)
            {
                games[i] = Scene;
                Program.Play("10");
                Program.Play("S");
                frames += 11;
            }
            Assert.Equal(new[] { 3, 4, 5 }, games.OrderBy(g => g));
            if (stage < 3)
            {
                Assert.Equal(6, Scene);
                Program.Play("S");
                frames++;
            }
        }
        Program.Play("");
        Assert.Equal($"all waves completed in {frames * 0.02f:0.0}s", Program.Show().Trim());

        Program.Play("3 Cross1");
        Assert.Equal(2, Scene);
        Program.Play("S");
        Assert.InRange(Scene, 3, 5);
        Program.Play("R");
        Assert.Equal(2, Scene);
        Program.Play("Escape");
        Assert.True(Engine.quit);
    }
}
