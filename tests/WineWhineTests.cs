/*
 * Feeds the glass game, scene 6, a microphone level each frame. Breaking the glass leads on to
 * stage 2, while silence ends in scene 8.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class WineWhineTests
{
    static GameObject BrokenGlass => Object.FindObjectsOfType<GameWineWhine>()[0]._brokenGlass;

    [Fact]
    public void WhiningBreaksTheGlassAndTheNextStageLoadsWhileSilenceLoses()
    {
        FlowTests.Reach(6);
        GameObject broken = BrokenGlass;
        // Up to 500 frames at mic level 0.5 are allowed for the glass to break.
        for (int frame = 0; frame < 500 && !broken.activeSelf; frame++)
        {
            Program.Play("mic=0.5");
        }
        Assert.True(broken.activeSelf);
        Program.Play("95");
        Assert.Equal(6, FlowTests.Scene);
        Program.Play("10");
        Assert.InRange(FlowTests.Scene, 3, 5);
        Assert.Equal(2, GameManager.Instance.Stage());

        FlowTests.Reach(6);
        // This is read again so that the check uses the object found in the newly reached scene.
        broken = BrokenGlass;
        Program.Play("640");
        Assert.False(broken.activeSelf);
        Assert.Equal(6, FlowTests.Scene);
        Program.Play("20");
        Assert.Equal(8, FlowTests.Scene);
    }
}
