using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelDialogTests
{
    static Session AtLevel(int n)
    {
        // Arrays are read at level minus one, so index n - 1 opens level n; level 1 is open even
        // with nothing saved.
        Session session = new Session(saved: setting => setting.IsLevel[n - 1] = true);
        session.PlayLevel(n);
        return session;
    }

    [Fact]
    public void PauseStopsTheBallAndClosingAppliesTheSettingsAndResumes()
    {
        using Session session = AtLevel(1);
        session.Run("click btnPause");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Session.Find("btnHome"));
        Assert.NotNull(Session.Find("btnSelectLevel"));
        Assert.NotNull(Session.Find("btnRestart"));
        Vector3 ball = Session.PlaceOf("Ball");
        // With the time scale at 0, a joystick drag and five frames must leave the ball where it
        // was.
        session.Run("drag 400 250", "frames 5", "release");
        Assert.Equal(ball, Session.PlaceOf("Ball"));

        // The language choice takes effect on close: "Nível 1" and "Moeda:2" are the Portuguese
        // labels, and the coin count is still 2.
        session.Run("toggle cbPortuguese", "click btnClose");
        Assert.Null(Session.Find("dlgPauseSetting"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Nível 1", Session.TextOf("txtLevelNum"));
        Assert.Equal("Moeda:2", Session.TextOf("txtRemainCoin"));
    }

    [Fact]
    public void RestartLoadsTheSameLevelAfresh()
    {
        using Session session = AtLevel(1);
        // One coin is taken before the fail, so "Coin:2" and two tagged coins afterwards show that
        // the level is rebuilt, not resumed; the fail dialog's time scale of 0 is back to 1.
        session.Run("touch Coin", "touch BlackHole", "click btnRestart", "frames 8");
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal("Coin:2", Session.TextOf("txtRemainCoin"));
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Coin").Length);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PlayNextLoadsTheLevelJustOpened()
    {
        using Session session = AtLevel(1);
        // Both coins and then the finish hole win level 1, which opens level 2 for btnPlayNext.
        session.Run("touch Coin", "touch Coin", "touch FinishHole", "click btnPlayNext", "frames 8");
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.Equal("Level 2", Session.TextOf("txtLevelNum"));
    }

    [Fact]
    public void HomeLoadsTheMainMenu()
    {
        using Session session = AtLevel(1);
        session.Run("touch BlackHole", "click btnHome", "frames 8");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal("DROP BALL", Session.TextOf("txtMainMenuLogo"));
    }

    [Fact]
    public void SelectLevelFromALevelLoadsAnOpenBox()
    {
        using Session session = AtLevel(2);
        session.Run("click btnPause", "click btnSelectLevel");
        Assert.NotNull(Session.Find("dlgSelectLevel"));
        session.Run("click LevelBox 1", "frames 8");
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Two fails in a row: on level 2 no interstitial appears, and on level 3 one appears after
    /// each fail, so a fresh ad must be ready for the second.
    /// </summary>
    [Theory]
    [InlineData(2, 0)]
    [InlineData(3, 2)]
    public void InterstitialsShowFromLevelThreeOnAndAreRequestedAgain(int level, int shown)
    {
        using Session session = AtLevel(level);
        session.Run("touch BlackHole", "touch BlackHole");
        Assert.Equal(shown, Regex.Matches(session.Output, "interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown").Count);
    }

    [Fact]
    public void BackKeyOnALevelQuits()
    {
        using Session session = AtLevel(1);
        session.Run("key Escape");
        Assert.True(session.Host.HasQuit);
    }
}
