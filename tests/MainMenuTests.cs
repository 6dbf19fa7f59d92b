/*
 * Checks the main menu scene through the host's text commands. The first start's language comes
 * from the system culture and is then kept in the settings file. The tests also cover the settings
 * dialog's language and sound controls, the level select's paging and locked boxes, the loading
 * dialog's progress, and quitting from a separate host process. Camera, background and cloud must
 * fit a tall screen. Most sessions start with no settings file, so the game writes its own, and
 * Saved() reads it back.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
    /// <summary>
    /// The menu music is the AudioSource on the GameController object.
    /// </summary>
    static AudioSource Music => Session.Find("GameController").GetComponent<AudioSource>();

    [Theory]
    [InlineData("tr-TR", "tr", "TOPU DELİĞE YUVARLA", "DURDUR/AYARLAR")]
    [InlineData("fr-FR", "en", "DROP BALL", "PAUSE/SETTING")]
    public void FirstStartFollowsTheSystemLanguageAndTheNextReadsTheFile(string culture, string code, string logo, string settingHead)
    {
        using Session session = new Session(culture);
        Assert.Equal(code, session.Saved().Language);
        Assert.Equal(logo, Session.TextOf("txtMainMenuLogo"));
        Assert.True(Music.isPlaying);
        Assert.Contains("banner YOUR_BANNER_AD_UNIT_ID shown", session.Output);
        session.Run("click btnMainMenuSetting");
        Assert.Equal(settingHead, Session.TextOf("HeadText"));

        // Starting again in another culture keeps the first start's logo, because the language now
        // comes from the saved file.
        session.Start("de-DE");
        Assert.Equal(logo, Session.TextOf("txtMainMenuLogo"));
    }

    [Fact]
    public void SettingsDialogChangesTheLanguage()
    {
        using Session session = new Session();
        session.Run("click btnMainMenuSetting");
        Assert.True(Session.Find("cbEnglish").GetComponent<Toggle>().isOn);
        Assert.False(Session.Find("cbGerman").GetComponent<Toggle>().isOn);
        // The menu's settings dialog lacks the pause dialog's Home, level select and Restart
        // buttons.
        Assert.Null(Session.Find("btnHome"));
        Assert.Null(Session.Find("btnSelectLevel"));
        Assert.Null(Session.Find("btnRestart"));

        session.Run("toggle cbEnglish", "toggle cbGerman", "click btnClose");
        Assert.Null(Session.Find("dlgPauseSetting"));
        Assert.Equal("TROPFEN BALL", Session.TextOf("txtMainMenuLogo"));
        Assert.Equal("SPIEL BEGINNEN", Session.TextOf("btnMainMenuStartGame"));
        Assert.Equal("de", session.Saved().Language);
        // Debug.LogException prints the exception type's name, so this catches a null dereference
        // during the language switch.
        Assert.DoesNotContain("NullReferenceException", session.Output);
        session.Run("click btnMainMenuStartGame");
        Assert.Equal("STUFE AUSWÄHLEN", Session.TextOf("HeadText"));
    }

    [Fact]
    public void SoundButtonStopsAndRestartsTheMusic()
    {
        using Session session = new Session();
        // Each press flips the music, the button's sprite and the saved IsSound together.
        session.Run("click btnMainMenuSetting", "click btnSound");
        Assert.False(Music.isPlaying);
        Assert.Equal("btnSoundOff", Session.Find("btnSound").GetComponent<Image>().sprite.name);
        Assert.False(session.Saved().IsSound);

        session.Run("click btnSound");
        Assert.True(Music.isPlaying);
        Assert.Equal("btnSoundOn", Session.Find("btnSound").GetComponent<Image>().sprite.name);
        Assert.True(session.Saved().IsSound);
    }

    /// <summary>
    /// Only direct children named LevelBox count, in the dialog's child order.
    /// </summary>
    static List<GameObject> Boxes()
    {
        Transform dialog = Session.Find("dlgSelectLevel").transform;
        return Enumerable.Range(0, dialog.childCount).Select(i => dialog.GetChild(i).gameObject).Where(o => o.name == "LevelBox").ToList();
    }

    [Fact]
    public void LevelSelectShowsOpenAndLockedBoxesAndPagesUpToTheLastLevel()
    {
        using Session session = new Session(saved: setting => setting.IsLevelStar2[0] = true);
        session.Run("click btnMainMenuStartGame");
        List<GameObject> boxes = Boxes();
        Assert.Equal(7, boxes.Count);
        Transform first = boxes[0].transform;
        // Box child 1 is hidden on the open box and shown on locked ones. Children 2 to 4 are the
        // three stars, so the saved second star shows as child 3's "Star".
        Assert.False(first.GetChild(1).gameObject.activeSelf);
        Assert.Equal(new[] { "NoStar", "Star", "NoStar" }, new[] { 2, 3, 4 }.Select(i => first.GetChild(i).GetComponent<Image>().sprite.name));
        Assert.All(boxes.Skip(1), box => Assert.True(box.transform.GetChild(1).gameObject.activeSelf));
        Assert.All(boxes.Skip(1), box => Assert.False(box.transform.GetChild(2).gameObject.activeSelf));
        Assert.Null(Session.Find("btnPrev"));

        // Seven boxes a page, so the first box reads 1, 8 and 15 on pages one to three; on the
        // last page btnNext is gone, as btnPrev is on the first.
        session.Run("click btnNext");
        Assert.Equal("8", boxes[0].GetComponentInChildren<Text>().text);
        session.Run("click btnNext");
        Assert.Equal("15", boxes[0].GetComponentInChildren<Text>().text);
        Assert.Null(Session.Find("btnNext"));
        session.Run("click btnPrev");
        Assert.Equal("8", boxes[0].GetComponentInChildren<Text>().text);
        Assert.NotNull(Session.Find("btnNext"));

        // A locked box starts no load: no loading dialog, and the menu stays.
        session.Run("click LevelBox 2", "frames 8");
        Assert.Null(Session.Find("dlgLoading"));
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AnOpenBoxShowsTheLoadingProgressThenTheLevel()
    {
        using Session session = new Session();
        session.Run("click btnMainMenuStartGame", "click LevelBox 1");
        List<string> seen = new List<string>();
        while (SceneManager.GetActiveScene().name == "MainMenu" && seen.Count < 10)
        {
            seen.Add(Session.TextOf("txtPercent") + " " + Session.Find("imgPercent").transform.localScale.x);
            session.Run("frames 1");
        }
        Assert.Equal(new[] { "%0 0", "%25 0.25", "%50 0.5", "%75 0.75" }, seen);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void QuitButtonAndBackKeyEndTheStart()
    {
        using Session session = new Session();
        // Runs the host as its own dotnet process on the session's data folder, one process per
        // quitting command. Output ending in "quit" and lacking show's scene line means the
        // process stops before it reads "show".
        string host = Path.ChangeExtension(typeof(GameHost).Assembly.Location, ".dll");
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
        foreach (string argument in new[] { host, "--data", session.Data })
        {
            start.ArgumentList.Add(argument);
        }
        foreach (string command in new[] { "click btnMainMenuQuit", "key Escape" })
        {
            using Process process = Process.Start(start);
            process.StandardInput.WriteLine(command);
            process.StandardInput.WriteLine("show");
            string printed = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.EndsWith("quit\n", printed);
            Assert.DoesNotContain("scene MainMenu", printed);
        }
    }

    [Fact]
    public void CameraAndBackgroundFitTheScreenAndTheCloudGoesAndComesBack()
    {
        using Session session = new Session(height: 2400);
        Assert.Equal(12, Camera.main.orthographicSize, 3);
        Assert.Equal(1.25f, Session.Find("Background").transform.localScale.y, 3);
        Assert.Equal(-6, Session.PlaceOf("Cloud").x, 3);
        // The cloud crosses 6 units per 100 frames, from -6 through 0 to 6, and is back at -6
        // after 201 more.
        session.Run("frames 100");
        Assert.Equal(0, Session.PlaceOf("Cloud").x, 1);
        session.Run("frames 100");
        Assert.Equal(6, Session.PlaceOf("Cloud").x, 1);
        session.Run("frames 201");
        Assert.Equal(-6, Session.PlaceOf("Cloud").x, 1);

        CloudController cloud = Session.Find("Cloud").GetComponent<CloudController>();
        // With both end points moved to z 1, the cloud is still expected to pass near x 0 within
        // 300 frames.
        cloud.StartPosition.z = cloud.FinishPosition.z = 1;
        session.Run("frames 300");
        Assert.Equal(0, Session.PlaceOf("Cloud").x, 0);
    }
}
