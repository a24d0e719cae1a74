/*
 * Checks the ending scene. The end roll keeps touches from leaving until a little while after it
 * has risen past y 20. Its skip handler returns to gameScene while the roll is still scrolling.
 * The ending picture's sprite is chosen by the loop count. Each roll is built through Program and
 * stepped one frame before use.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EndingTests : GameTest
{
    static endingControllerforTxt Roll()
    {
        var roll = Program.EndRoll();
        Engine.Frame(FrameTime);
        return roll;
    }

    /// <summary>
    /// Runs the handler, then one more frame so that any scene change it asks for shows up in the
    /// active scene's name.
    /// </summary>
    static string SceneAfter(System.Action touch)
    {
        touch();
        Engine.Frame(FrameTime);
        return SceneManager.GetActiveScene().name;
    }

    [Fact]
    public void TouchLeavesOnlyASecondAfterTheRollHasPassedTwiceTheScreenHeight()
    {
        var roll = Roll();
        Program.Play(0.1f);
        Assert.InRange(roll.transform.position.y, 11f, 12f);
        Assert.Equal("endingScene", SceneAfter(roll.touchScreen));
        Program.Play(() => roll.transform.position.y > 20);
        // A touch 0.5 s after passing y 20 stays put, and one 1.1 s after leaves, so the wait ends
        // between the two.
        Program.Play(0.5f);
        Assert.InRange(roll.transform.position.y, 20f, 22f);
        Assert.Equal("endingScene", SceneAfter(roll.touchScreen));
        Program.Play(0.6f);
        Assert.Equal("gameScene", SceneAfter(roll.touchScreen));
    }

    [Fact]
    public void PassEndingLeavesWhileTheRollScrolls()
    {
        var roll = Roll();
        Assert.Equal("gameScene", SceneAfter(roll.passEnding));
    }

    [Theory]
    [InlineData(0, "scene")]
    [InlineData(1, "SP1")]
    [InlineData(2, "SP2")]
    [InlineData(3, "SP3")]
    public void EndingPictureFollowsTheLoop(int loop, string sprite)
    {
        StageController.roopNo = loop;
        var picture = Program.EndingPicture();
        // Loop 0 keeps this sprite, and loops 1 to 3 replace it.
        picture.BgImage.sprite = new Sprite { name = "scene" };
        Engine.Frame(FrameTime);
        Assert.Equal(sprite, picture.BgImage.sprite.name);
    }
}
