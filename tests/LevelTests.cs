/*
 * Plays level one through the host's text commands and checks its mechanics. These cover labels in
 * the saved language, joystick and arrow-key movement, coins opening the finish hole, the fixed
 * and moving black holes, the key and locked wall, the teleports, and the danger wall and
 * rotators. Each test saves only a language, then enters level one from the main menu. "touch"
 * commands stand in for the ball meeting a named object, and "frames" advances the game.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    static Vector2 BallVelocity => Session.Find("Ball").GetComponent<Rigidbody2D>().velocity;
    static float Angle(string name) => Session.Find(name).transform.rotation.eulerAngles.z;

    /// <summary>
    /// Level 1 needs nothing saved to be open, so the saved setting only carries the language.
    /// </summary>
    static Session AtLevelOne(string language = "en")
    {
        Session session = new Session(saved: setting => setting.Language = language);
        session.PlayLevel(1);
        return session;
    }

    static void AssertVelocity(float x, float y)
    {
        // Velocities are compared to three decimal places, as they come from float arithmetic.
        Assert.Equal(x, BallVelocity.x, 3);
        Assert.Equal(y, BallVelocity.y, 3);
    }

    [Fact]
    public void LevelStartsRunningWithItsLabelsInTheSavedLanguage()
    {
        using Session session = AtLevelOne("de");
        Assert.Equal("Niveau 1", Session.TextOf("txtLevelNum"));
        Assert.Equal("Münze:2", Session.TextOf("txtRemainCoin"));
        Assert.Equal(1, Time.timeScale);
        // show prints the host's state: a line with scene, time scale and music, then one line per
        // text label.
        session.Run("show");
        Assert.Contains("scene Level1, time scale 1, music on\n", session.Output);
        Assert.Contains("\ntxtRemainCoin \"Münze:2\"\n", session.Output);
    }

    [Fact]
    public void JoystickAndArrowKeysMoveTheBallInEveryDirection()
    {
        using Session session = AtLevelOne();
        float start = Session.PlaceOf("Ball").x;
        session.Run("drag 400 250", "frames 4");
        AssertVelocity(6, 0);
        // 0.6 units is speed 6 held for 0.1 seconds of game time.
        Assert.Equal(start + 0.6f, Session.PlaceOf("Ball").x, 3);
        Assert.Equal(100, Session.Find("JoystickBall").GetComponent<RectTransform>().anchoredPosition.x, 3);
        session.Run("release");
        AssertVelocity(0, 0);
        Assert.Equal(0, Session.Find("JoystickBall").GetComponent<RectTransform>().anchoredPosition.x);

        // Each unit arrow-key direction is expected to give velocity 6 times that direction, the
        // same speed as the joystick.
        foreach ((int h, int v) in new[] { (0, 1), (-1, 0), (0, -1), (1, 0) })
        {
            session.Run("axis " + h + " " + v);
            AssertVelocity(6 * h, 6 * v);
        }
        // Doubling the frame time for one frame must leave the velocity at 6, so speed does not
        // scale with frame length; FrameTime is static and is put back to 0.02 for the tests that
        // follow.
        Player.FrameTime = 0.04f;
        session.Run("frames 1");
        Player.FrameTime = 0.02f;
        AssertVelocity(6, 0);
    }

    [Fact]
    public void CoinsCountDownAndThenTheFinishHoleOpens()
    {
        using Session session = AtLevelOne();
        session.Run("touch Coin");
        Assert.Equal("Coin:1", Session.TextOf("txtRemainCoin"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Coin"));
        // While coins remain, the finish hole wears the BlackHole sprite, and it only takes its
        // own sprite once the count reaches 0.
        Assert.Equal("BlackHole", Session.Find("FinishHole").GetComponent<SpriteRenderer>().sprite.name);
        session.Run("touch Coin");
        Assert.Equal("Coin:0", Session.TextOf("txtRemainCoin"));
        Assert.Equal("FinishHole", Session.Find("FinishHole").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void FinishWithCoinsLeftFailsAndWithNoneWinsTheNextLevel()
    {
        // Two separate sessions, disposed one after the other, since each owns the console and its
        // own data folder: one coin short gives the fail dialog, and both coins give level-up and
        // a saved open level 2.
        using (Session session = AtLevelOne())
        {
            session.Run("touch Coin", "touch FinishHole");
            Assert.NotNull(Session.Find("dlgFail"));
            Assert.Null(Session.Find("dlgLevelUp"));
            Assert.Equal(0, Time.timeScale);
        }
        using (Session session = AtLevelOne())
        {
            session.Run("touch Coin", "touch Coin", "touch FinishHole");
            Assert.NotNull(Session.Find("dlgLevelUp"));
            Assert.Null(Session.Find("dlgFail"));
            Assert.Equal(0, Time.timeScale);
            Assert.True(session.Saved().isLevelActive(2));
        }
    }

    [Fact]
    public void BlackHolesFailAndTheMovingOneShuttlesInItsPlane()
    {
        using Session session = AtLevelOne();
        List<Vector3> places = new List<Vector3>();
        // 150 single frames, recording the hole's place after each, cover one full swing out to x
        // 2 and part of the way back below 0, with y and z fixed.
        for (int i = 0; i < 150; i++)
        {
            session.Run("frames 1");
            places.Add(Session.PlaceOf("MovingBlackHole"));
        }
        Assert.Equal(2, places.Max(p => p.x));
        Assert.True(places.Last().x < 0);
        Assert.All(places, p => Assert.Equal(-4, p.y));
        Assert.All(places, p => Assert.Equal(0, p.z));

        // The end point is changed mid-run, and the hole is expected to head for the new one, near
        // x 1.475 after 125 more frames.
        Session.Find("MovingBlackHole").GetComponent<HoleController>().FinishPoint.x = -0.1f;
        session.Run("frames 125");
        Assert.Equal(1.475f, Session.PlaceOf("MovingBlackHole").x, 1);

        session.Run("touch MovingBlackHole");
        Assert.NotNull(Session.Find("dlgFail"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void KeyOpensTheLockedWallAndTeleportsWaitBeforeSendingBack()
    {
        using Session session = AtLevelOne();
        session.Run("touch Key");
        Assert.Null(Session.Find("Key"));
        Assert.Null(Session.Find("LockedWall"));

        // Right after a jump neither teleport moves the ball on; only after 50 frames does
        // touching Teleport2 send it back to Teleport1.
        session.Run("touch Teleport1");
        Assert.Equal(Session.PlaceOf("Teleport2"), Session.PlaceOf("Ball"));
        session.Run("touch Teleport2", "touch Teleport1");
        Assert.Equal(Session.PlaceOf("Teleport2"), Session.PlaceOf("Ball"));
        session.Run("frames 50", "touch Teleport2");
        Assert.Equal(Session.PlaceOf("Teleport1"), Session.PlaceOf("Ball"));
    }

    [Fact]
    public void DangerWallMovesAndFailsAndRotatorAndBallTurn()
    {
        using Session session = AtLevelOne();
        // After 50 frames the rotator is expected to have turned 270°, the ball 110° and the
        // danger wall to have moved 4 units; the % 360 keeps the angles in Euler range.
        float rotator = Angle("Rotator"), ball = Angle("Ball"), wall = Session.PlaceOf("WallDanger").x;
        session.Run("frames 50");
        Assert.Equal((rotator + 270) % 360, Angle("Rotator"), 1);
        Assert.Equal((ball + 110) % 360, Angle("Ball"), 1);
        Assert.Equal(wall + 4, Session.PlaceOf("WallDanger").x, 1);
        WallDangerController danger = Session.Find("WallDanger").GetComponent<WallDangerController>();
        // Both end points are moved to z 1, and after 100 more frames the wall is still expected
        // to pass near x 0.
        danger.StartPosition.z = danger.FinishPosition.z = 1;
        session.Run("frames 100");
        Assert.Equal(0, Session.PlaceOf("WallDanger").x, 0);

        session.Run("touch WallDanger");
        Assert.NotNull(Session.Find("dlgFail"));
    }
}
