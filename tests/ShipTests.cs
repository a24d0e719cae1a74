/*
 * Drives the player ship's collision handling with faked collisions. Enemy shots cost HP and
 * sometimes a shot level, and enemy contact ends the game at once. Tagged capsules raise shot
 * level or HP, give points once capped, or make the ship invincible for five seconds. Game over
 * saves the score, shows its texts and returns to the title scene after about three seconds with
 * stage state reset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ShipTests : GameTest
{
    static myShipCollision StartedShip()
    {
        var ship = Program.Ship(new Vector3(0, 40, -490));
        Engine.Frame(FrameTime);
        return ship;
    }

    static void Pick(myShipCollision ship, string tag)
    {
        // Puts a capsule with the given tag near the ship and reports a collision with it.
        var capsule = Tagged(tag);
        capsule.transform.position = new Vector3(3, 40, -480);
        Hit(ship, capsule);
    }

    static float BarRed(myShipCollision ship)
    {
        return ship.SliderBar.GetComponent<UnityEngine.UI.Image>().color.r;
    }

    [Fact]
    public void EnemyShotsCostHpAndShotLevelsUntilTheGameIsOver()
    {
        gameMain.score = 50;
        gameMain.myShotStyle = 3;
        var ship = StartedShip();
        // These are set after the ship has started, so their reset at game over can be seen.
        StageController.stageNo = 2;
        StageController.roopNo = 1;
        StageController.hitLimitM = 4;
        var levels = new List<int>();
        var faces = new List<string>();
        var reds = new List<float>();
        for (int hp = 9; hp >= 0; hp--)
        {
            Hit(ship, Tagged("tamaE"));
            Assert.Equal((hp, (float)hp), (myShipCollision.hitLimit, ship.Slider.value));
            levels.Add(gameMain.myShotStyle);
            faces.Add(ship.Yoyu.sprite.name);
            reds.Add(BarRed(ship));
        }
        // Shot level drops on the third and fourth hits, stays at 1 after that, and becomes 0 when
        // HP reaches 0.
        Assert.Equal(new[] { 3, 3, 2, 1, 1, 1, 1, 1, 1, 0 }, levels);
        Assert.Equal(new[] { "yoyu1", "yoyu1", "yoyu2", "yoyu2", "yoyu2", "yoyu2", "yoyu2", "yoyu3", "yoyu3", "yoyu4" }, faces);
        // The face changes at HP 7, 2 and 0, and the bar turns red from HP 2 down.
        Assert.Equal(new[] { 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 1, 1, 1 }, reds);
        Assert.True(myShipCollision.des);
        Assert.True(ship.gameOverT.enabled);
        Assert.True(ship.rankInT.enabled);
        // The fixture left the table empty, so a score of 50 takes rank 1.
        Assert.Equal(50, PlayerPrefs.GetInt("1", 0));
        Assert.True(ship.GetComponent<ParticleSystem>().isPlaying);
        Assert.Null(GameObject.Find("Cube"));

        // The title scene loads between 2.9 s and 3.1 s after game over.
        Program.Play(2.9f);
        Assert.Equal("gameScene", SceneManager.GetActiveScene().name);
        Program.Play(0.2f);
        Assert.Equal("titleScene", SceneManager.GetActiveScene().name);
        Assert.Equal((1, 1, 0, 10), (StageController.stageNo, StageController.myShotStyle, StageController.roopNo, StageController.hitLimitM));
    }

    [Fact]
    public void EnemyContactEndsTheGameAtFullHpAndLaterHitsChangeNothing()
    {
        gameMain.myShotStyle = 4;
        var ship = StartedShip();
        Hit(ship, Tagged("enemy"));
        Assert.Equal((0, 0f, "yoyu4", 0), (myShipCollision.hitLimit, ship.Slider.value, ship.Yoyu.sprite.name, gameMain.myShotStyle));
        Assert.True(ship.gameOverT.enabled);
        // A score of 0 gets no ranking text.
        Assert.False(ship.rankInT.enabled);

        Hit(ship, Tagged("tamaE"));
        Pick(ship, "capHp");
        Pick(ship, "capPowerF");
        // After death, hits and pickups change nothing, not even the score.
        Assert.Equal((0, 0, 0), (myShipCollision.hitLimit, gameMain.myShotStyle, gameMain.score));
        Program.Play(3.1f);
        Assert.Equal("titleScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PickupsRaiseShotLevelAndHpOrGlowForFiveSecondsWithTheirPopUps()
    {
        StageController.hitLimitM = 5;
        var ship = StartedShip();
        Pick(ship, "capPower");
        Assert.Equal(2, gameMain.myShotStyle);
        Pick(ship, "capHp");
        // hitLimitM was 5 when the ship started, and one capHp brings HP to 6.
        Assert.Equal((6, 6f, "yoyu2"), (myShipCollision.hitLimit, ship.Slider.value, ship.Yoyu.sprite.name));
        Pick(ship, "capPowerF");
        Assert.Equal(6, gameMain.myShotStyle);
        Pick(ship, "capHpF");
        Assert.Equal((10, 10f, "yoyu1"), (myShipCollision.hitLimit, ship.Slider.value, ship.Yoyu.sprite.name));
        Pick(ship, "capMuteki");
        Assert.Equal(12, ship.gameObject.layer);
        Assert.True(ship.myMaterial.IsKeywordEnabled("_EMISSION"));
        Assert.Equal(0, gameMain.score);

        var popUps = new[] { "mojiPower(Clone)", "mojiHp(Clone)", "mojiFullPower(Clone)", "mojiFullHP(Clone)", "mojiMuteki(Clone)" };
        // Pop-ups last between 0.9 s and 1.1 s, and picked capsules are gone by then.
        Program.Play(0.9f);
        Assert.All(popUps, name => Assert.NotNull(GameObject.Find(name)));
        Assert.Empty(GameObject.FindGameObjectsWithTag("capHp"));
        Program.Play(0.2f);
        Assert.All(popUps, name => Assert.Null(GameObject.Find(name)));
        Program.Play(3.8f);
        Assert.Equal(12, ship.gameObject.layer);
        Program.Play(0.2f);
        // Invincibility ends between 4.9 s and 5.1 s after the pickup, and the ship goes back to
        // layer 8.
        Assert.Equal(8, ship.gameObject.layer);
        Assert.False(ship.myMaterial.IsKeywordEnabled("_EMISSION"));
    }

    [Fact]
    public void PickupsPastTheirCapGivePointsInstead()
    {
        gameMain.myShotStyle = 6;
        var ship = StartedShip();
        Pick(ship, "capPower");
        Pick(ship, "capHp");
        Assert.Equal(200, gameMain.score);
        Pick(ship, "capPowerF");
        Pick(ship, "capHpF");
        // At the caps, the two plain pickups add 200 and the two full ones add 1000 more.
        Assert.Equal(1200, gameMain.score);
        Assert.Equal((6, 10), (gameMain.myShotStyle, myShipCollision.hitLimit));
        Assert.NotNull(GameObject.Find("moji100(Clone)"));
        Assert.NotNull(GameObject.Find("moji500(Clone)"));
    }

    [Fact]
    public void StageLongInvincibilityOutlastsThePickupTimer()
    {
        StageController.muteki = true;
        var ship = StartedShip();
        Assert.Equal(12, ship.gameObject.layer);
        Pick(ship, "capMuteki");
        // Past the five-second pickup timer, the stage flag still keeps layer 12 and the glow.
        Program.Play(5.2f);
        Assert.Equal(12, ship.gameObject.layer);
        Assert.True(ship.myMaterial.IsKeywordEnabled("_EMISSION"));
    }
}
