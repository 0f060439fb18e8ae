/*
 * Drives the dance game, scene 3, frame by frame: BeatOnTarget decides when to press, Progress
 * reads the completion bar, and the scene index shows a win (another game loads) or a loss (scene
 * 8).
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class DanceTests
{
    static GameDDR Game => Object.FindObjectsOfType<GameDDR>()[0];

    // The bar shows the completion in the frame after a press.
    static float Progress
    {
        get
        {
            // Reading the bar costs one empty frame, so each Progress read also advances the game.
            Program.Play("");
            return Game._progressBarScaler.localScale.x;
        }
    }

    static bool BeatOnTarget()
    {
        // Every sprite renderer under the game is treated as a beat.
        return Game.GetComponentsInChildren<SpriteRenderer>().Any(b => b.enabled && Math.Abs(b.transform.position.x - Game._targetArea.position.x) < 0.15f);
    }

    [Fact]
    public void AllFourPressingOnEachBeatFillTheBarAndTheNextGameLoads()
    {
        FlowTests.Reach(3);
        for (int frame = 0, pressed = -100; FlowTests.Scene == 3; frame++)
        {
            // The gap of over 10 frames keeps one beat from being pressed twice; pressed starts at
            // -100 so frame 0 may press.
            bool press = frame - pressed > 10 && BeatOnTarget();
            pressed = press ? frame : pressed;
            Program.Play(press ? "Cross1 Cross2 Cross3 Cross4" : "");
        }
        Assert.Contains(FlowTests.Scene, new[] { 4, 5, 6 });
    }

    [Fact]
    public void APressHoldsThePenguinsFirstPoseHalfASecondThenItsSecond()
    {
        FlowTests.Reach(3);
        Program.Play("Cross2");
        Assert.Contains("penguin 2: penguin cross 1", Program.Play("20 show"));
        // With 0.02 s frames, 20 frames are 0.4 s, still in the first pose, and 30 are 0.6 s, past
        // half a second.
        Assert.Contains("penguin 2: penguin cross 2", Program.Play("10 show"));
    }

    [Fact]
    public void FarOrWrongPressesCostThePenaltyARepeatScoresNothingAndTheTimerRunningOutLoses()
    {
        FlowTests.Reach(3);
        while (!BeatOnTarget())
        {
            Program.Play("");
        }
        Assert.Contains("perfect(Clone): perfect", Program.Play("Cross1 Cross2 Cross3 Cross4 show"));
        // A perfect hit fills 0.2 of the bar; the miss then costs 0.01, and the repeated Cross2
        // adds nothing.
        Assert.Equal(0.2f, Progress, 3);
        Assert.Contains("miss(Clone): miss", Program.Play("Circle1 show"));
        Assert.Equal(0.19f, Progress, 3);
        Program.Play("Cross2");
        Assert.Equal(0.19f, Progress, 3);

        SpriteRenderer[] beats = Game.GetComponentsInChildren<SpriteRenderer>();
        SpriteRenderer first = beats.Where(b => b.enabled).OrderBy(b => b.transform.position.x).First();
        // This waits until the leftmost beat is gone and another is showing, so Cross1 lands away
        // from any beat.
        while (first.enabled || !beats.Any(b => b.enabled))
        {
            Program.Play("");
        }
        Program.Play("Cross1");
        Assert.Equal(0.18f, Progress, 3);

        Program.Play("1500");
        Assert.Equal(8, FlowTests.Scene);
    }
}
