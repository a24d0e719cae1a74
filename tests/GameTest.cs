using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a fresh scene with the game's static state as a new game has it.
/// </summary>
public abstract class GameTest
{
    protected const float FrameTime = Program.FrameTime;

    protected GameTest()
    {
        SceneManager.LoadScene("gameScene");
        Engine.Frame(0);
        StageController.stageNo = 1;
        StageController.myShotStyle = 1;
        StageController.roopNo = 0;
        StageController.score = 0;
        StageController.hitLimitM = 10;
        StageController.muteki = false;
        gameMain.score = 0;
        gameMain.myShotStyle = 1;
        gameMain.stageClearTsw = false;
        myShipCollision.des = false;
        myShipCollision.hitLimit = 10;
        PlayerPrefs.DeleteAll();
        Screen.height = 1920;
        UnityEngine.Random.InitState(1);
    }

    protected static void Hit(Component target, GameObject other)
    {
        target.gameObject.SendMessage("OnCollisionEnter", new Collision(other));
    }

    protected static GameObject Tagged(string tag)
    {
        return new GameObject(tag) { tag = tag };
    }

    protected static T Spawn<T>(Vector3 position, string tag = "Untagged") where T : Component, new()
    {
        var spawned = new GameObject(typeof(T).Name) { tag = tag };
        spawned.transform.position = position;
        return spawned.AddComponent<T>();
    }

    /// <summary>
    /// Calls one of the start's generic scene builders (Craft, Prefab) for a type named at run time.
    /// </summary>
    protected static object Build(string method, System.Type type, params object[] args)
    {
        return System.Linq.Enumerable.Single(typeof(Program).GetMethods(), m => m.Name == method && m.IsGenericMethod)
            .MakeGenericMethod(type).Invoke(null, args);
    }
}
