/*
 * Exercises the eight-entry high-score table kept in PlayerPrefs under keys "1" to "8". A new
 * score goes below every equal or higher entry, and the lowest entry falls out. The ship's static
 * fields report whether it ranked and where.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HighScoreTests : GameTest
{
    static myShipCollision ShipWithTable()
    {
        for (int rank = 1; rank <= 8; rank++)
        {
            PlayerPrefs.SetInt(rank.ToString(), 900 - rank * 100);
        }
        var ship = Program.Ship(new Vector3(0, 40, -490));
        Engine.Frame(FrameTime);
        return ship;
    }

    static int[] Table()
    {
        // Missing keys read as -1, so a gap in the table would show.
        return Enumerable.Range(1, 8).Select(rank => PlayerPrefs.GetInt(rank.ToString(), -1)).ToArray();
    }

    [Fact]
    public void ScoreBetweenTwoEntriesGoesBetweenThemAndPushesTheLastOut()
    {
        var ship = ShipWithTable();
        gameMain.score = 450;
        ship.chkHsc();
        Assert.Equal(new[] { 800, 700, 600, 500, 450, 400, 300, 200 }, Table());
        Assert.True(myShipCollision.rankin);
        // 450 lands in the fifth slot, and the reported rank counts from 0.
        Assert.Equal(4, myShipCollision.tanmatuRanking);
    }

    [Fact]
    public void EqualScoreGoesBelowTheEntry()
    {
        var ship = ShipWithTable();
        gameMain.score = 800;
        ship.chkHsc();
        Assert.Equal(new[] { 800, 800, 700, 600, 500, 400, 300, 200 }, Table());
        Assert.Equal(1, myShipCollision.tanmatuRanking);
    }

    [Fact]
    public void ScoreThatRanksNowhereSavesNothing()
    {
        var ship = ShipWithTable();
        // The table now ends in 100, so a score of 100 would go below it and fall off.
        PlayerPrefs.SetInt("1", 999);
        gameMain.score = 100;
        ship.chkHsc();
        Assert.Equal(999, PlayerPrefs.GetInt("1", 0));
        Assert.False(myShipCollision.rankin);
        Assert.Equal(-1, myShipCollision.tanmatuRanking);
    }
}
