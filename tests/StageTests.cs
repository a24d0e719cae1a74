/*
 * Checks that a new gameMain copies the score and shot level from StageController as it starts,
 * and that it reports field limits of x -25 to 25 and z -400 to -500.
 */
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
    [Fact]
    public void GameMainTakesScoreAndShotLevelHandedOnAsTheSceneStarts()
    {
        StageController.score = 3010;
        StageController.myShotStyle = 4;
        new GameObject("gameMain").AddComponent<gameMain>();
        Engine.Frame(FrameTime);
        Assert.Equal(3010, gameMain.score);
        Assert.Equal(4, gameMain.myShotStyle);
        Assert.Equal((-25f, 25f, -400f, -500f), (gameMain.xlimit1, gameMain.xlimit2, gameMain.zlimit1, gameMain.zlimit2));
    }
}
