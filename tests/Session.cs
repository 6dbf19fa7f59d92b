using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the host in a settings folder of its own, with the system language and screen size
/// of a test's choosing; it keeps what the game logged.
/// </summary>
public sealed class Session : IDisposable
{
    public readonly string Data = Directory.CreateTempSubdirectory("game").FullName;
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    public GameHost Host;

    public Session(string culture = "en-US", int width = 1080, int height = 1920, Action<GameSetting> saved = null)
    {
        Console.SetOut(output);
        if (saved != null)
        {
            Application.persistentDataPath = Data;
            GameSetting setting = new GameSetting();
            saved(setting);
            setting.SaveSetting();
        }
        Start(culture, width, height);
    }

    public string Output => output.ToString();

    public void Start(string culture = "en-US", int width = 1080, int height = 1920)
    {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        Host = new GameHost(Data, width, height);
    }

    public void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    /// <summary>
    /// From the main menu through the level select to level n, which must be open.
    /// </summary>
    public void PlayLevel(int n)
    {
        Run("click btnMainMenuStartGame", "click LevelBox " + n, "frames 8");
        Assert.Equal("Level" + n, SceneManager.GetActiveScene().name);
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static string TextOf(string name) => Find(name).GetComponentInChildren<Text>().text;
    public static Vector3 PlaceOf(string name) => Find(name).transform.position;

    public GameSetting Saved()
    {
        GameSetting setting = new GameSetting();
        setting.LoadSetting();
        return setting;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(Data, true);
    }
}
