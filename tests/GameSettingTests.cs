/*
 * Checks that the saved settings round-trip through a file in persistentDataPath. The first test
 * loads from an empty folder to get the defaults, then expects a later load to see values saved by
 * another instance. The second test shows that the per-level arrays are read at index level minus
 * one.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GameSettingTests
{
    [Fact]
    public void SavesAndLoadsBackLevelsSoundAndLanguage()
    {
        // A fresh temporary folder means LoadSetting finds no file, so the defaults checked below
        // are what a first start gets.
        Application.persistentDataPath = Directory.CreateTempSubdirectory("setting").FullName;
        GameSetting fresh = new GameSetting();
        fresh.LoadSetting();
        Assert.True(fresh.IsSound);
        Assert.Equal(string.Empty, fresh.Language);
        Assert.True(fresh.isLevelActive(1));
        Assert.False(fresh.isLevelActive(2));

        GameSetting saved = new GameSetting { IsSound = false, Language = "de", MaxLevel = 4 };
        saved.IsLevelFinish[2] = true;
        // SetLevelActive is the only save here, yet the load below sees IsSound, Language,
        // MaxLevel and the finish flag, so the whole object is expected to be written.
        saved.SetLevelActive(3);
        GameSetting loaded = new GameSetting();
        loaded.LoadSetting();
        Assert.True(loaded.isLevelActive(3));
        Assert.False(loaded.isLevelActive(2));
        Assert.False(loaded.IsSound);
        Assert.Equal("de", loaded.Language);
        Assert.Equal(4, loaded.MaxLevel);
        Assert.True(loaded.isLevelFinish(3));
        Directory.Delete(Application.persistentDataPath, true);
    }

    [Fact]
    public void LevelsAndStarsAreReadAtIndexLevelLessOne()
    {
        GameSetting setting = new GameSetting();
        setting.IsLevelStar2[0] = true;
        setting.IsLevelStar3[99] = true;
        Assert.True(setting.isStar(1, 2));
        Assert.False(setting.isStar(2, 2));
        Assert.True(setting.isStar(100, 3));
        // Level 101 would read index 100, and it is expected to answer false rather than throw.
        Assert.False(setting.isStar(101, 1));
        Assert.False(setting.isLevelActive(101));
    }
}
