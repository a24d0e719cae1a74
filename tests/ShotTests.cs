/*
 * Checks how player shots, enemy shot patterns and the falling capsule move, by spawning each
 * component on a bare object, stepping frames and comparing positions. Every shot is held at
 * height 40 even though it is spawned at height 0. Each type is removed once it leaves the play
 * field.
 */
using System;
using UnityEngine;
using Xunit;

public class ShotTests : GameTest
{
    /// <summary>
    /// Compares x and z within the tolerance and requires y to be exactly 40.
    /// </summary>
    static void AssertAt(float x, float z, Component shot, float tolerance = 0.05f)
    {
        Assert.InRange(shot.transform.position.x, x - tolerance, x + tolerance);
        Assert.InRange(shot.transform.position.z, z - tolerance, z + tolerance);
        Assert.Equal(40, shot.transform.position.y);
    }

    [Fact]
    public void PlayerShotsFlyTheirHeadingAndAreRemovedOutsideTheField()
    {
        var straight = Spawn<JikiTamaController0>(new Vector3(0, 0, -450));
        var angled = Spawn<JikiTamaControllerMulti>(new Vector3(0, 0, -450));
        angled.deg = 90;
        // In 1 s the straight shot moves 25 in z, and the 90-degree one moves 25 in x.
        Program.Play(1f);
        AssertAt(0, -425, straight);
        AssertAt(25, -450, angled);
        // At that speed, by 2.5 s they would be near z -387.5 and x 62.5.
        Program.Play(1.5f);
        Assert.Null(GameObject.Find("JikiTamaController0"));
        Assert.Null(GameObject.Find("JikiTamaControllerMulti"));
    }

    [Fact]
    public void EnemyShotsFlyTheirPatterns()
    {
        StageController.roopNo = 1;
        // This is the target the aimed patterns head for, as the results below show.
        new GameObject("myShip").transform.position = new Vector3(0, 40, -442);
        var aimed = Spawn<TamaE001move>(new Vector3(-24, 0, -410));
        var nearlyAimed = Spawn<TamaE002move>(new Vector3(0, 0, -410));
        var straight = Spawn<TamaE003move>(new Vector3(10, 0, -410));
        var round = Spawn<TamaE005round>(new Vector3(0, 0, -420));
        round.deg = 90;
        round.bulltmSpeed = 20;
        var turning = Spawn<TamaE005round2>(new Vector3(0, 0, -410));
        turning.bulltmSpeed = 20;
        var wandering = Spawn<TamaE007round>(new Vector3(-10, 0, -410));
        wandering.bulltmSpeed = 20;
        var big = Spawn<TamaBig>(new Vector3(-20, 0, -410));
        var sin = Spawn<TamaE009moveSin>(new Vector3(15, 0, -410));
        var cos = Spawn<TamaE009moveCos>(new Vector3(20, 0, -410));
        float sway = 0;
        for (int i = 0; i < 60; i++)
        {
            Engine.Frame(FrameTime);
            sway = Math.Max(sway, Math.Max(Math.Abs(sin.transform.position.x - 15), Math.Abs(cos.transform.position.x - 20)));
        }

        // From (-24, -410) to the ship at (0, -442) is (24, -32), of length 40. The unit heading
        // is therefore (0.6, -0.8), and 22 units along it lands here.
        AssertAt(-24 + 22 * 0.6f, -410 - 22 * 0.8f, aimed);
        var moved = nearlyAimed.transform.position;
        // It moves 20 units and ends within 2.9 in x of straight below its start.
        Assert.InRange(Math.Sqrt(moved.x * moved.x + (moved.z + 410) * (moved.z + 410)), 19.9, 20.1);
        Assert.InRange(moved.x, -2.9f, 2.9f);
        AssertAt(10, -432, straight);
        AssertAt(22, -420, round);
        Assert.InRange(turning.transform.position.x, 4f, 7f);
        Assert.InRange(turning.transform.position.z, -432f, -430f);
        Assert.NotEqual(-10, wandering.transform.position.x);
        AssertAt(-20, -439, big);
        AssertAt(sin.transform.position.x, -437, sin);
        AssertAt(cos.transform.position.x, -437, cos);
        // The largest x swing seen over the 60 frames is just under 1.
        Assert.InRange(sway, 0.95f, 1f);
    }

    [Fact]
    public void EnemyShotsAreRemovedOutsideTheFieldWidenedByThreeInX()
    {
        new GameObject("myShip").transform.position = new Vector3(0, 40, -490);
        // 27.5 and 28.5 lie on either side of x 28, where all nine enemy shot types are removed
        // after one frame.
        foreach (var (x, tag) in new[] { (27.5f, "inside"), (28.5f, "outside") })
        {
            var at = new Vector3(x, 0, -450);
            Spawn<TamaE001move>(at, tag);
            Spawn<TamaE002move>(at, tag);
            Spawn<TamaE003move>(at, tag);
            Spawn<TamaE005round>(at, tag);
            Spawn<TamaE005round2>(at, tag);
            Spawn<TamaE007round>(at, tag);
            Spawn<TamaE009moveSin>(at, tag);
            Spawn<TamaE009moveCos>(at, tag);
            Spawn<TamaBig>(at, tag);
        }
        Engine.Frame(FrameTime);
        Assert.Equal(9, GameObject.FindGameObjectsWithTag("inside").Length);
        Assert.Empty(GameObject.FindGameObjectsWithTag("outside"));
    }

    [Fact]
    public void CapsuleDriftsDownSpinningAboutXUntilItLeavesTheField()
    {
        var capsule = Spawn<moveCapsule>(new Vector3(5, 0, -490));
        // After 0.5 s it is 5 lower in z, and its rotation has only an x part.
        Program.Play(0.5f);
        AssertAt(5, -495, capsule);
        var spin = capsule.transform.rotation;
        Assert.Equal((0f, 0f), (spin.y, spin.z));
        Assert.InRange(spin.x, 0.96f, 0.97f);
        // At 1.1 s it would be near z -501, and it is gone.
        Program.Play(0.6f);
        Assert.Null(GameObject.Find("moveCapsule"));
    }
}
