using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class RiverTests
{
    // Strokes: the players press Cross for 5 frames and release it for 5, until the race ends; a frame at
    // a time, since Cross1 held on the lose screen would go on to the menu.
    static int Row(string players)
    {
        int frames = 0;
        for (; FlowTests.Scene == 5; frames++)
        {
            Program.Play(frames % 10 < 5 ? players : "");
        }
        return frames;
    }

    [Fact]
    public void FourPlayersRowingTogetherBringABoatPastTheEdgeAndTheNextGameLoads()
    {
        FlowTests.Reach(5);
        Row("Cross1 Cross2 Cross3 Cross4");
        Assert.Contains(FlowTests.Scene, new[] { 3, 4, 6 });
    }

    [Fact]
    public void RowingOnOneSideBanksABoatAndBothBankedOrTheTimeRunOutLose()
    {
        FlowTests.Reach(5);
        Boat[] boats = Object.FindObjectsOfType<Boat>();
        Assert.Equal(2, boats.Length);
        while (!boats[0].Banked())
        {
            Program.Play("5 Cross" + boats[0]._players[1]);
            Program.Play("5");
        }
        Vector3 banked = boats[0].transform.position;
        Assert.False(boats[1].Banked());
        Assert.True(Row("Cross" + boats[0]._players[1] + " Cross" + boats[1]._players[1]) < 1500);
        Assert.Equal(banked.x, boats[0].transform.position.x);
        Assert.Equal(8, FlowTests.Scene);

        FlowTests.Reach(5);
        Program.Play("1500");
        Assert.Equal(8, FlowTests.Scene);
    }
}
