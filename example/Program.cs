/*
 * Runs the game's scripts through one session on the engine imitation: a stage with a craft and
 * boss 1, a next stage ended by a ram, and then the ending roll. Main builds each scene's objects
 * by hand after every load. Play and Shoot advance Engine.Frame in 1/60 s steps until a condition
 * holds. Contacts are delivered through SendMessage because nothing detects them. Static state in
 * gameMain and StageController carries between scenes, so each step relies on the ones before it,
 * and every load removes all objects, including gameMain.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's and the scenes' part (building the objects a scene holds, playing
/// frames and delivering contacts) for a stage, a game over and the ending, and prints what the
/// game's scripts computed.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each frame this code plays advances time by this amount, so Play's default cap of 60 s is
    /// 3600 frames.
    /// </summary>
    public const float FrameTime = 1f / 60;
    public static readonly string[] CapsuleTags = { "capHp", "capPower", "capHpF", "capPowerF", "capMuteki" };

    public static void Main()
    {
        // A fixed seed makes the draws of UnityEngine.Random repeat from run to run.
        UnityEngine.Random.InitState(2);
        SceneManager.LoadScene("gameScene");
        // A zero-length frame applies the pending load, which clears every object, so the stage
        // must be built after it, not before.
        Engine.Frame(0);

        // Its Start runs in the frame called below and copies StageController's score and shot
        // level in.
        new GameObject("gameMain").AddComponent<gameMain>();
        var ship = Ship(new Vector3(0, 40, -490));
        var bossBar = BossBar();
        // Prefabs stay inactive, so frames skip their scripts; each Instantiate makes an active
        // copy whose scripts start in a later frame.
        var playerShot = Prefab<JikiTamaController0>("JikiTamaController0", "tama");
        var craft = Craft<MoveFireE001>(new Vector3(0, 40, -395));
        craft.tama001 = Prefab<TamaE001move>("TamaE001move", "tamaE");
        Engine.Frame(FrameTime);
        Console.WriteLine("1. Stage built: ship HP " + myShipCollision.hitLimit + ", shot level " + gameMain.myShotStyle + ", score " + gameMain.score);

        Play(() => GameObject.FindGameObjectsWithTag("tamaE").Length > 0);
        var enemyShot = GameObject.FindGameObjectsWithTag("tamaE")[0];
        // Waits until the shot is level with or past the ship along z; the ship sits at -490.
        Play(() => enemyShot.transform.position.z <= ship.transform.position.z);
        // Only the ship receives this contact; the shot's own scripts get none.
        ship.gameObject.SendMessage("OnCollisionEnter", new Collision(enemyShot));
        Console.WriteLine("2. The craft's shot hit the ship at " + Time.time.ToString("0.00") + " s: ship HP " + myShipCollision.hitLimit + ", HP slider " + ship.Slider.value + ", face " + ship.Yoyu.sprite.name);

        Shoot(playerShot, ship.gameObject, craft.gameObject);
        Shoot(playerShot, ship.gameObject, craft.gameObject);
        Console.Write("3. Two shots downed the craft: score " + gameMain.score);
        Play(() => GameObject.Find(craft.name) == null);
        // The first object carrying any capsule tag, or null if nothing was dropped.
        var capsule = CapsuleTags.SelectMany(GameObject.FindGameObjectsWithTag).FirstOrDefault();
        Console.WriteLine("; removed, capsule dropped: " + (capsule == null ? "none" : capsule.tag));

        var boss = Craft<MoveFireEBos1>(new Vector3(0, 40, -395));
        boss.tama005 = Prefab<TamaE005round>("TamaE005round", "tamaE");
        Play(() => GameObject.FindGameObjectsWithTag("tamaE").Any(o => o.GetComponent<TamaE005round>() != null));
        Console.Write("4. Boss 1 fired at z " + boss.transform.position.z.ToString("0.0") + "; bar at half HP ");
        // BossTests expects MoveFireEBos1 to take 150 hits, so these 75 should leave the bar at 5
        // of 10.
        for (int i = 0; i < 75; i++)
        {
            Shoot(playerShot, ship.gameObject, boss.gameObject);
        }
        Console.Write(bossBar.value + ", at the end ");
        // Keeps shooting until the boss's death sets gameMain.stageClearTsw.
        while (!gameMain.stageClearTsw)
        {
            Shoot(playerShot, ship.gameObject, boss.gameObject);
        }
        Console.Write(bossBar.value);
        // The ship goes only when the next scene load clears all objects, so this waits for the
        // stage change.
        Play(() => GameObject.Find("myShip") == null);
        // StageController's statics survive the load, and that is how the score reaches the next
        // stage.
        Console.WriteLine("; loaded " + SceneManager.GetActiveScene().name + ", stage " + StageController.stageNo + ", score handed on " + StageController.score);

        // The load removed the old gameMain, and its Start must run again to take the handed-on
        // score and shot level.
        new GameObject("gameMain").AddComponent<gameMain>();
        ship = Ship(new Vector3(0, 40, -490));
        Engine.Frame(FrameTime);
        Console.Write("5. Next stage: score " + gameMain.score + ", shot level " + gameMain.myShotStyle);
        // Placed on the ship itself, so the ram needs no flight.
        var rammer = Craft<MoveFireE001>(ship.transform.position);
        Engine.Frame(FrameTime);
        // Each side gets its own contact, as physics would report the collision to both.
        ship.gameObject.SendMessage("OnCollisionEnter", new Collision(rammer.gameObject));
        rammer.gameObject.SendMessage("OnCollisionEnter", new Collision(ship.gameObject));
        // Reads the saved ranks under the keys 1 to 8, with 0 for any key not yet saved.
        Console.Write("; rammed: game over " + ship.gameOverT.enabled + ", rank-in " + ship.rankInT.enabled + ", high scores " + string.Join(" ", Enumerable.Range(1, 8).Select(k => PlayerPrefs.GetInt(k.ToString(), 0))));
        Play(() => SceneManager.GetActiveScene().name != "gameScene");
        Console.WriteLine("; loaded " + SceneManager.GetActiveScene().name);

        // Set before the ending objects exist, so their scripts see loop 1 when they start.
        StageController.roopNo = 1;
        var roll = EndRoll();
        var picture = EndingPicture();
        Engine.Frame(FrameTime);
        // An early touch while the text still rolls; the next print shows the active scene after
        // it.
        roll.touchScreen();
        Engine.Frame(FrameTime);
        Console.Write("6. Ending (loop 1): picture " + picture.BgImage.sprite.name + "; touchScreen while rolling leaves " + SceneManager.GetActiveScene().name);
        // With Screen.height at 10, this wait ends once the roll's y passes 20.
        Play(() => roll.transform.position.y > Screen.height * 2);
        // Roughly 66 more frames, so the touch below comes more than a second after the roll has
        // passed.
        Play(1.1f);
        roll.touchScreen();
        Engine.Frame(FrameTime);
        Console.WriteLine("; after the roll and a second it loads " + SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// The condition is checked before every frame, so one that is already true plays no frame.
    /// Otherwise play stops after seconds / FrameTime frames, whether or not the condition was met.
    /// </summary>
    public static void Play(Func<bool> until, float seconds = 60)
    {
        for (int frame = 0; frame < seconds / FrameTime && !until(); frame++)
        {
            Engine.Frame(FrameTime);
        }
    }

    public static void Play(float seconds)
    {
        Play(() => false, seconds);
    }

    /// <summary>
    /// The player steers under the target and fires one shot; once it reaches the target's z it
    /// delivers the contact, as the physics would.
    /// </summary>
    public static void Shoot(GameObject shotPrefab, GameObject ship, GameObject target)
    {
        // Keeps the ship's z and sets y to 40 but matches the target's x, so the shot's path along
        // z meets the target.
        ship.transform.position = new Vector3(target.transform.position.x, 40, ship.transform.position.z);
        var shot = GameObject.Instantiate(shotPrefab, ship.transform.position, Quaternion.identity);
        // Waits until the shot has reached or passed the target's z; the 60 s cap ends the wait if
        // it never does.
        Play(() => shot.transform.position.z >= target.transform.position.z);
        // Only the target receives this contact; the shot's scripts get none.
        target.SendMessage("OnCollisionEnter", new Collision(shot));
    }

    public static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        // Inactive, so Find, FindGameObjectsWithTag and Engine.Frame all skip the prefab, and only
        // its clones act.
        prefab.SetActive(false);
        return prefab;
    }

    public static GameObject Prefab<T>(string name, string tag) where T : Component, new()
    {
        var prefab = Prefab(name);
        // Must be set here because Instantiate copies the tag to every clone.
        prefab.tag = tag;
        prefab.AddComponent<T>();
        return prefab;
    }

    /// <summary>
    /// An enemy craft or boss in the scene, with its sound, explosion and capsule prefabs.
    /// </summary>
    public static T Craft<T>(Vector3 position) where T : MonoBehaviour, new()
    {
        // Named after the script type, which is how GameObject.Find later looks for the craft.
        var craft = new GameObject(typeof(T).Name) { tag = "enemy" };
        craft.transform.position = position;
        craft.AddComponent<AudioSource>();
        craft.AddComponent<ParticleSystem>();
        var script = craft.AddComponent<T>();
        foreach (var name in new[] { "CapPower", "CapHp", "CapPowerF", "CapHpF", "GapMuteki" })
        {
            // Each listed field the script declares gets its own inactive moveCapsule prefab; the
            // ?. skips any name that the type lacks.
            typeof(T).GetField(name)?.SetValue(script, Prefab<moveCapsule>(name, "Untagged"));
        }
        return script;
    }

    /// <summary>
    /// The player's ship "myShip" with its HP slider and bar, face icon, texts, material, cube and
    /// pop-up prefabs.
    /// </summary>
    public static myShipCollision Ship(Vector3 position)
    {
        var ship = new GameObject("myShip") { tag = "myship" };
        ship.transform.position = position;
        ship.AddComponent<AudioSource>();
        ship.AddComponent<ParticleSystem>();
        var script = ship.AddComponent<myShipCollision>();
        script.Slider = new GameObject("HPSlider").AddComponent<Slider>();
        script.SliderBar = new GameObject("SliderBar");
        script.SliderBar.AddComponent<Image>();
        script.Yoyu = new GameObject("Yoyu").AddComponent<Image>();
        script.yoyu1 = new Sprite { name = "yoyu1" };
        script.yoyu2 = new Sprite { name = "yoyu2" };
        script.yoyu3 = new Sprite { name = "yoyu3" };
        script.yoyu4 = new Sprite { name = "yoyu4" };
        script.gameOverT = new GameObject("GameOverText").AddComponent<Text>();
        script.rankInT = new GameObject("RankInText").AddComponent<Text>();
        script.myMaterial = new Material { name = "myShipMaterial" };
        script.myshipCube = new GameObject("Cube");
        // Parented so that removing the ship also removes the cube, because Engine's removal walks
        // the children.
        script.myshipCube.transform.SetParent(ship.transform);
        foreach (var name in new[] { "mojiPower", "mojiHp", "mojiFullPower", "mojiFullHP", "mojiMuteki", "moji100", "moji500" })
        {
            // Unlike Craft, there is no ?. here: every name must be a field of myShipCollision or
            // this throws.
            typeof(myShipCollision).GetField(name).SetValue(script, Prefab(name));
        }
        return script;
    }

    /// <summary>
    /// The ending scene's scrolling text, on a screen small enough for a short roll.
    /// </summary>
    public static endingControllerforTxt EndRoll()
    {
        // The load and a zero-length frame clear the previous scene's objects before the ending is
        // built.
        SceneManager.LoadScene("endingScene");
        Engine.Frame(0);
        Screen.height = 10;
        return new GameObject("EndRoll").AddComponent<endingControllerforTxt>();
    }

    public static endingImageExchanger EndingPicture()
    {
        var picture = new GameObject("EndingImage").AddComponent<endingImageExchanger>();
        picture.BgImage = new GameObject("BgImage").AddComponent<Image>();
        // Named so that the printed sprite name shows which of the three sprites the picture
        // shows.
        picture.SP1 = new Sprite { name = "SP1" };
        picture.SP2 = new Sprite { name = "SP2" };
        picture.SP3 = new Sprite { name = "SP3" };
        return picture;
    }

    /// <summary>
    /// The boss HP bar "BOSSHP", whose child 1 is the fill area holding the fill Image, and its
    /// label "Txt_HPBOSS".
    /// </summary>
    public static Slider BossBar()
    {
        var bar = new GameObject("BOSSHP").AddComponent<Slider>();
        // The order matters. Background is child 0 and Fill Area is child 1, whose child 0 is the
        // fill Image that BossTests reads through GetChild(1).GetChild(0).
        new GameObject("Background").transform.SetParent(bar.transform);
        var fillArea = new GameObject("Fill Area");
        fillArea.transform.SetParent(bar.transform);
        new GameObject("Fill").AddComponent<Image>().transform.SetParent(fillArea.transform);
        // Left unparented, so it is found by name rather than through the bar.
        new GameObject("Txt_HPBOSS").AddComponent<Text>();
        return bar;
    }
}
