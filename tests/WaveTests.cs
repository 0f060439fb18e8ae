/*
 * Plays the wave game, scene 4, by pressing and releasing each penguin's button. It checks that
 * jumps in left-to-right order carry the wave to success, that jumps out of turn or too late leave
 * the cannon's particle count unchanged, and that the timer running out loads scene 8.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class WaveTests
{
    static ParticleSystem Cannon => Object.FindObjectsOfType<ParticleSystem>()[0];

    // The penguins in play, from left to right.
    static MexicanPenguin[] Penguins()
    {
        return Object.FindObjectsOfType<MexicanPenguin>().OrderBy(p => p.transform.position.x).ToArray();
    }

    // The penguin's player presses its button, crouching, and releases it, jumping.
    static void Jump(MexicanPenguin penguin)
    {
        // The button name followed by the player number makes the input, held for one frame and
        // released on the next.
        Program.Play(penguin._button + penguin._playerNumber);
        Program.Play("");
    }

    [Fact]
    public void AWavePassedAlongTheFourPenguinsCompletesAndTheNextGameLoads()
    {
        FlowTests.Reach(4);
        MexicanPenguin[] penguins = Penguins();
        Assert.Equal(4, penguins.Length);
        foreach (MexicanPenguin penguin in penguins)
        {
            Jump(penguin);
        }
        // After 90 frames the success particles play while scene 4 is still showing; 15 more
        // frames load the next game.
        Program.Play("90");
        Assert.Equal(4, FlowTests.Scene);
        Assert.True(Object.FindObjectsOfType<ParticleSystem>().Single(p => p.name == "success party").isPlaying);
        Program.Play("15");
        Assert.Contains(FlowTests.Scene, new[] { 3, 5, 6 });
    }

    [Fact]
    public void JumpsOutOfTurnOrTooLateDoNotCarryTheWaveAndTheTimerRunningOutLoses()
    {
        FlowTests.Reach(4);
        MexicanPenguin[] penguins = Penguins();
        Jump(penguins[1]);
        Program.Play("30");
        Assert.Equal(0, Cannon.particleCount);

        Jump(penguins[0]);
        Program.Play("30");
        // Only the leftmost penguin starts the wave: its jump fires 25 particles, where the
        // out-of-turn jump fired none.
        Assert.Equal(25, Cannon.particleCount);
        Jump(penguins[1]);
        Program.Play("");
        Assert.Equal(25, Cannon.particleCount);

        Program.Play("1500");
        Assert.Equal(8, FlowTests.Scene);
    }
}
