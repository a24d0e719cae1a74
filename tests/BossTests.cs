/*
 * Checks the three bosses by playing frames against a ship and a boss bar built by Program. A boss
 * built by Boss gets inactive prefabs for its round and big shots. The theory follows one fight
 * from the bar's first show to the hand-off into the next scene. Other facts check Boss 2's fan of
 * angles, a ram that ends at the title, and a kill while the ship is down, which hands nothing on.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BossTests : GameTest
{
    static MonoBehaviour Boss(Type type)
    {
        var boss = (MonoBehaviour)Build("Craft", type, new Vector3(0, 0, -395));
        type.GetField("tama005").SetValue(boss, Program.Prefab<TamaE005round>("TamaE005round", "tamaE"));
        type.GetField("tamaBig")?.SetValue(boss, Program.Prefab<TamaBig>("TamaBig", "tamaE"));
        return boss;
    }

    static Color Fill(Slider bar)
    {
        return bar.transform.GetChild(1).GetChild(0).GetComponent<Image>().color;
    }

    /// <summary>
    /// Each row gives the boss type, the hits needed to kill it, the bonus, the z where it settles
    /// and the tolerance, and the stage, loop and scene that should follow. Boss 3 wobbles most
    /// (±6.5) and leads to the ending and loop 1.
    /// </summary>
    [Theory]
    [InlineData(typeof(MoveFireEBos1), 150, 3000, -450f, 0.5f, 2, 0, "gameScene")]
    [InlineData(typeof(MoveFireEBos2), 300, 4000, -440f, 0.5f, 3, 0, "gameScene")]
    [InlineData(typeof(MoveFireEBos3), 500, 5000, -440f, 6.5f, 1, 1, "endingScene")]
    public void BossFightsOnItsBarAndHandsTheGameOnWithItsBonus(Type type, int hp, int bonus, float stopZ, float wobble, int nextStage, int nextLoop, string nextScene)
    {
        StageController.hitLimitM = 7;
        gameMain.score = 100;
        gameMain.myShotStyle = 3;
        Program.Ship(new Vector3(0, 40, -490));
        var bar = Program.BossBar();
        var label = GameObject.Find("Txt_HPBOSS");
        var boss = Boss(type);
        Program.Play(10f);
        // While the boss fights, the bar and the label sit at x -1000; after the clear both return
        // to 0.
        Assert.Equal((-1000f, -1000f), (bar.transform.position.x, label.transform.position.x));
        Assert.InRange(boss.transform.position.z, stopZ - wobble, stopZ + wobble);
        Assert.Contains(GameObject.FindGameObjectsWithTag("tamaE"), shot => shot.GetComponent<TamaE005round>() != null);
        // A full bar is 10 with a blue fill. Each half of the hits takes 5 off, for example 75 of
        // Boss 1's 150. The fill turns to (0.1, 0.5, 1) at half and to red at 0.
        Assert.Equal(10, bar.value);
        Assert.Equal(new Color(0.1f, 0.1f, 1, 1), Fill(bar));

        for (int i = 0; i < hp / 2; i++)
        {
            Hit(boss, Tagged("tama"));
        }
        Assert.Equal(5, bar.value);
        Assert.Equal(new Color(0.1f, 0.5f, 1, 1), Fill(bar));
        for (int i = 0; i < hp / 2; i++)
        {
            Hit(boss, Tagged("tama"));
        }
        Assert.Equal(0, bar.value);
        Assert.Equal(new Color(1, 0.1f, 0.1f, 1), Fill(bar));
        Assert.True(gameMain.stageClearTsw);

        Program.Play(() => GameObject.Find("myShip") == null, 4f);
        Assert.Equal(nextScene, SceneManager.GetActiveScene().name);
        // The score gains the bonus on top of the 100 set above, and hitLimitM 7 and shot level 3
        // carry over unchanged.
        Assert.Equal((100 + bonus, 7, 3), (StageController.score, StageController.hitLimitM, StageController.myShotStyle));
        Assert.Equal((nextStage, nextLoop), (StageController.stageNo, StageController.roopNo));
        Assert.Equal((0f, 0f), (bar.transform.position.x, label.transform.position.x));
        Assert.False(gameMain.stageClearTsw);
    }

    [Fact]
    public void Boss2FiresEachRoundOfItsFanAtItsOwnAngle()
    {
        Program.Ship(new Vector3(0, 40, -490));
        Program.BossBar();
        Boss(typeof(MoveFireEBos2));
        Program.Play(() => GameObject.FindGameObjectsWithTag("tamaE").Length > 0, 10f);
        var degs = GameObject.FindGameObjectsWithTag("tamaE").Select(shot => shot.GetComponent<TamaE005round>().deg).OrderBy(deg => deg);
        // Expects nine angles from 280 to 440 in steps of 20, each fired twice. Because i / 2 is
        // integer division, i = 0 and 1 give 280 and i = 16 and 17 give 440.
        Assert.Equal(Enumerable.Range(0, 18).Select(i => 280.0 + i / 2 * 20), degs);
    }

    [Theory]
    [InlineData(typeof(MoveFireEBos1))]
    [InlineData(typeof(MoveFireEBos2))]
    [InlineData(typeof(MoveFireEBos3))]
    public void RammedBossIsRemovedAndTheTitleLoaded(Type type)
    {
        var ship = Program.Ship(new Vector3(0, 40, -490));
        Program.BossBar();
        var boss = Boss(type);
        Engine.Frame(FrameTime);
        myShipCollision.des = true;
        Hit(boss, ship.gameObject);
        // The title must load between 2.9 and 3.1 s after the ram, and the boss must be gone by
        // then.
        Program.Play(2.9f);
        Assert.Equal("gameScene", SceneManager.GetActiveScene().name);
        Program.Play(0.2f);
        Assert.Null(GameObject.Find(type.Name));
        Assert.Equal("titleScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BossDestroyedWithTheShipDownLoadsTheTitle()
    {
        gameMain.score = 100;
        Program.Ship(new Vector3(0, 40, -490));
        Program.BossBar();
        var boss = Boss(typeof(MoveFireEBos1));
        Engine.Frame(FrameTime);
        myShipCollision.des = true;
        for (int i = 0; i < 150; i++)
        {
            Hit(boss, Tagged("tama"));
        }
        Program.Play(() => GameObject.Find("myShip") == null, 4f);
        Assert.Equal("titleScene", SceneManager.GetActiveScene().name);
        // With the ship down, the kill leaves the score at 100, hands 0 on and keeps stage 1.
        Assert.Equal((100, 0, 1), (gameMain.score, StageController.score, StageController.stageNo));
    }
}
