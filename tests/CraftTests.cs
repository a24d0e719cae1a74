/*
 * Checks each enemy craft by playing frames on its own against a ship built by Program. Shot
 * prefab fields are filled by reflection from the row data. Each row follows one craft from its
 * first second of flight and its first volley, through the exact hit that kills it and the sinking
 * wreck, to removal and any dropped capsule. A second craft of the same type is then rammed. Other
 * facts check trigger contacts and cases where no volley or no score is expected.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CraftTests : GameTest
{
    static MonoBehaviour Craft(Type type, float z)
    {
        return (MonoBehaviour)Build("Craft", type, new Vector3(0, 0, z));
    }

    static GameObject[] Shots()
    {
        return GameObject.FindGameObjectsWithTag("tamaE");
    }

    /// <summary>
    /// Each row gives the script type and the z change expected over the first second (min and
    /// max). It then gives the hits needed to kill, the points, the seconds from kill to removal,
    /// and the shot fields as name:Type pairs, empty when the craft fires nothing. For
    /// MoveFireE001, z should go from -395 to about -408 in one second.
    /// </summary>
    [Theory]
    [InlineData(typeof(MoveFireE001), -13f, -13f, 2, 10, 1f, "tama001:TamaE001move")]
    [InlineData(typeof(MoveFireE002), -16f, -16f, 2, 15, 1f, "tama00Round:TamaE005round")]
    [InlineData(typeof(MoveFireE003), -8f, -8f, 60, 160, 2f, "tama003:TamaE003move")]
    [InlineData(typeof(MoveFireE004), -15f, -15f, 6, 100, 1f, "tama004:TamaE005round")]
    [InlineData(typeof(MoveFireE005), -15f, -15f, 6, 85, 1f, "tama005:TamaE005round")]
    [InlineData(typeof(MoveFireE007), -15f, -15f, 6, 25, 1f, "tama007:TamaE007round")]
    [InlineData(typeof(MoveFireE008), -12f, -12f, 36, 120, 1f, "tama008:TamaE003move")]
    [InlineData(typeof(MoveFireE009), -12f, -12f, 30, 100, 1f, "tama009s:TamaE009moveSin tama009c:TamaE009moveCos")]
    [InlineData(typeof(MoveFireE010), -15f, -9f, 5, 50, 1f, "tama002:TamaE002move")]
    [InlineData(typeof(MoveFireE011), -5f, -5f, 100, 500, 1f, "")]
    [InlineData(typeof(MoveFireE012B), 22f, 22f, 30, 200, 2f, "tama002:TamaE002move")]
    [InlineData(typeof(MoveFireE012F), -22f, -22f, 30, 180, 2f, "tama002:TamaE002move")]
    public void CraftFliesFiresInTheFieldAndDiesForItsPoints(Type type, float minSpeed, float maxSpeed, int hp, int points, float removal, string shotFields)
    {
        var ship = Program.Ship(new Vector3(0, 40, -490));
        // E012B moves toward higher z, 22 per second, so it starts lower in the field at -450.
        float startZ = type == typeof(MoveFireE012B) ? -450 : -395;
        var craft = Craft(type, startZ);
        foreach (var pair in shotFields.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(f => f.Split(':')))
        {
            // Each named field gets a tamaE-tagged prefab built for the game type named after the
            // colon.
            type.GetField(pair[0]).SetValue(craft, Build("Prefab", typeof(gameMain).Assembly.GetType(pair[1]), pair[1], "tamaE"));
        }
        Program.Play(1f);
        // The change in z must lie within 0.1 of the row's bounds.
        Assert.InRange(craft.transform.position.z - startZ, minSpeed - 0.1f, maxSpeed + 0.1f);

        Program.Play(() => Shots().Length > 0, 3f);
        // Only a row with no shot fields, which is E011, may have no shots after 3 s.
        Assert.Equal(shotFields == "", Shots().Length == 0);
        // Every shot present must lie between z -500 and -400.
        Assert.All(Shots(), shot => Assert.InRange(shot.transform.position.z, -500f, -400f));

        // hp - 1 hits must leave the score at 0, and the hp-th hit must add exactly the row's
        // points, for example 2 hits and 10 points for E001.
        for (int i = 1; i < hp; i++)
        {
            Hit(craft, Tagged("tama"));
        }
        Assert.Equal(0, gameMain.score);
        Hit(craft, Tagged("tama"));
        Assert.Equal(points, gameMain.score);
        Assert.True(craft.GetComponent<ParticleSystem>().isPlaying);
        // The wreck must stay, sunk below y 40, until 0.1 s before its removal time, and then be
        // gone within 0.2 s more.
        Program.Play(removal - 0.1f);
        Assert.True(craft.transform.position.y < 40);
        Assert.NotNull(GameObject.Find(type.Name));
        Program.Play(() => GameObject.Find(type.Name) == null, 0.2f);
        Assert.Null(GameObject.Find(type.Name));
        // Any dropped capsule must sit at the wreck's x and z; y is not compared.
        Assert.All(Program.CapsuleTags.SelectMany(GameObject.FindGameObjectsWithTag), capsule =>
            Assert.Equal((craft.transform.position.x, craft.transform.position.z), (capsule.transform.position.x, capsule.transform.position.z)));

        // A second craft at -420 is rammed by the ship. It must vanish within removal + 0.1 s and
        // add nothing to the score.
        var rammed = Craft(type, -420);
        Engine.Frame(FrameTime);
        Hit(rammed, ship.gameObject);
        Program.Play(removal + 0.1f);
        Assert.Null(GameObject.Find(type.Name));
        Assert.Equal(points, gameMain.score);
    }

    [Fact]
    public void DestroyedE011DropsItsCapsuleWhereItDied()
    {
        var craft = Craft(typeof(MoveFireE011), -450);
        Engine.Frame(FrameTime);
        for (int i = 0; i < 100; i++)
        {
            Hit(craft, Tagged("tama"));
        }
        Program.Play(() => GameObject.Find("MoveFireE011") == null, 2f);
        var capsule = Program.CapsuleTags.SelectMany(GameObject.FindGameObjectsWithTag).Single();
        // The capsule must match the whole death position and still be found one frame later.
        Assert.Equal(craft.transform.position, capsule.transform.position);
        Engine.Frame(FrameTime);
        Assert.NotNull(GameObject.Find(capsule.name));
    }

    [Fact]
    public void E012BComesUpFromBehindAndLeavesPastTheTop()
    {
        Program.Ship(new Vector3(0, 40, -490));
        var craft = (MoveFireE012B)Craft(typeof(MoveFireE012B), -520);
        craft.tama002 = Program.Prefab<TamaE002move>("TamaE002move", "tamaE");
        Program.Play(0.5f);
        Assert.NotNull(GameObject.Find("MoveFireE012B"));
        Program.Play(() => GameObject.Find("MoveFireE012B") == null, 6f);
        // Starting behind the ship at -520, the craft must still exist at 0.5 s and be gone within
        // 6 s, last seen at z -400 to -399.
        Assert.InRange(craft.transform.position.z, -400f, -399f);
    }

    [Theory]
    [InlineData(typeof(MoveFireE001), 4)]
    [InlineData(typeof(MoveFireE010), 13)]
    public void TriggerContactDrainsHalfOrTwoFifthsAStep(Type type, int steps)
    {
        var craft = Craft(type, -450);
        Engine.Frame(FrameTime);
        var beam = Tagged("tama").AddComponent<Collider>();
        for (int i = 1; i < steps; i++)
        {
            craft.gameObject.SendMessage("OnTriggerStay", beam);
        }
        Assert.Equal(0, gameMain.score);
        craft.gameObject.SendMessage("OnTriggerStay", beam);
        Assert.True(gameMain.score > 0);
        // The contacts must leave the beam object in place.
        Assert.NotNull(GameObject.Find("tama"));
    }

    [Fact]
    public void NoVolleyAboveTheLineNorWhileTheShipIsDown()
    {
        Program.Ship(new Vector3(0, 40, -490));
        var craft = (MoveFireE001)Craft(typeof(MoveFireE001), -395);
        craft.tama001 = Program.Prefab<TamaE001move>("TamaE001move", "tamaE");
        // The craft must not fire until it passes z -409.5.
        Program.Play(() => craft.transform.position.z < -409.5f);
        Assert.Empty(Shots());

        // With myShipCollision.des set, the craft must not fire either.
        myShipCollision.des = true;
        Program.Play(2f);
        Assert.Empty(Shots());
    }

    [Fact]
    public void E010FiresNoVolleyBelowItsBand()
    {
        Program.Ship(new Vector3(0, 40, -490));
        // Starting at -481, below its firing band, the craft must still exist after 1.6 s with no
        // shots fired.
        var craft = (MoveFireE010)Craft(typeof(MoveFireE010), -481);
        craft.tama002 = Program.Prefab<TamaE002move>("TamaE002move", "tamaE");
        Program.Play(1.6f);
        Assert.NotNull(GameObject.Find("MoveFireE010"));
        Assert.Empty(Shots());
    }

    [Fact]
    public void KillWhileTheShipIsDownScoresNothing()
    {
        var craft = Craft(typeof(MoveFireE001), -450);
        Engine.Frame(FrameTime);
        // With des set before the kill, two hits must still remove E001 within 1.1 s, but the
        // score must stay 0.
        myShipCollision.des = true;
        Hit(craft, Tagged("tama"));
        Hit(craft, Tagged("tama"));
        Assert.Equal(0, gameMain.score);
        Program.Play(1.1f);
        Assert.Null(GameObject.Find("MoveFireE001"));
    }
}
