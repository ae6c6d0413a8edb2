using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstStartSetsUpPluginsSignsInWritesDefaultsAndShowsHighScore()
    {
        Host.Start();
        string shown = Run("wait 1", "show highscore", "prefs music sound tips graphics");
        Assert.Contains("highscore: active", shown);
        Assert.Contains("text \"0\"", shown);
        // Carriage returns are removed so the check does not depend on the platform's line ending.
        Assert.Contains("music = 0.5\nsound = 0.7\ntips = 1\ngraphics = 0", shown.Replace("\r", ""));
        // The first start marks ball 0, game mode 0 and theme 0 as owned and current.
        foreach (string key in new[] { "currentballindex_0", "curgamemode_0", "boughtball_0", "gamemodeisavailable_0", "current_theme0", "theme_0" })
            Assert.Equal("1", Pref(key));
        Assert.True(PlayGameServices.isSignedIn());
        Assert.NotNull(GoogleAnalytics.instance);
    }

    [Fact]
    public void StartShowsTheStoredHighScore()
    {
        PlayerPrefs.SetInt("high", 42);
        Host.Start();
        Assert.Equal("42", Text("highscore"));
    }

    [Fact]
    public void PlayShowsTheLoadBoardAndLoadsTheGame()
    {
        Host.Start();
        Run("tap Play");
        Assert.True(Find("LoadBoard").activeInHierarchy);
        Run("wait 2.1");
        Assert.Equal(1, Application.loadedLevel);
        Run("wait 6");
        Assert.Equal("  LEVEL 1", Text("levelText"));
    }

    [Fact]
    public void SlidersSetTheVolumesAndStopAtTheClamp()
    {
        Host.Start();
        Run("tap Settings", "wait 0.6", "swipe thumb_sound 519 600");
        // Swiping the sound thumb to x 519 gives a slider value of 0.3897 and a sound of 0.6888.
        // The camera's audio volume follows the new sound at once.
        Assert.Equal("0.6888", Pref("sound"));
        Assert.Equal("0.3897", Pref("soundslidervalue"));
        Assert.Equal(0.6888f, Camera.main.audio.volume, 3);
        Run("swipe thumb_music 519 600");
        Assert.Equal("0.6888", Pref("music"));
        Assert.Equal(0.6888f, Find("PlayMainMenuSound").audio.volume, 3);
        // A swipe to x 900 goes past the slider's end and stops at the clamp: slider value 0.4947
        // and sound 0.8988.
        Run("swipe thumb_sound 900 600");
        Assert.Equal("0.4947", Pref("soundslidervalue"));
        Assert.Equal("0.8988", Pref("sound"));
    }

    [Fact]
    public void TipsToggleAndGraphicsAreSavedOnClose()
    {
        Host.Start();
        Run("tap Settings", "wait 0.6", "tap TipOn");
        // Each TipOn tap flips the TipsOnButton renderer, so the third tap leaves tips off.
        Assert.False(Find("TipsOnButton").renderer.enabled);
        Run("wait 0.2", "tap TipOn", "wait 0.2");
        Assert.True(Find("TipsOnButton").renderer.enabled);
        Run("tap TipOn", "wait 0.2", "tap graphics_high");
        menu m = Camera.main.GetComponent<menu>();
        Assert.Same(m.highModeActive, Find("graphics_high").renderer.material.mainTexture);
        Run("tap graphics_medium", "tap SettingClose", "wait 0.3");
        // Tips and graphics are checked only after SettingClose. A fresh Host.Start then still
        // reads graphics level 2.
        Assert.Equal("0", Pref("tips"));
        Assert.Equal("2", Pref("graphics"));
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.False(Find("SettingsBoard").activeInHierarchy);
        Host.Start();
        Assert.Equal("2", Pref("graphics"));
        Assert.Equal(2, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void ScoresShowsTheLeaderboardWithSubmittedScores()
    {
        Host.Start();
        PlayGameServices.submitScore(PlayGameServices.s_leaderBoardID, 17);
        // A score submitted after start appears in the printed all-time leaderboard for the local
        // player.
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID (AllTime): local player 17", Run("tap Scores"));
    }

    [Fact]
    public void InfoOpensClosesAndOpensAgain()
    {
        Host.Start();
        Run("tap Info", "wait 0.2");
        Assert.True(Find("InfoBoard").activeInHierarchy);
        // While the info board is open, the Info button is hidden and cannot be hit. Closing it
        // plays mainMenu_In on the main buttons.
        Assert.False(Find("Info").renderer.enabled);
        Assert.False(Find("Info").collider.enabled);
        Run("tap infoClose", "wait 0.3");
        Assert.False(Find("InfoBoard").activeInHierarchy);
        Assert.Equal("mainMenu_In", Find("MainButtons").GetComponent<Animation>().lastPlayed);
        Run("tap Info", "wait 0.2");
        Assert.True(Find("InfoBoard").activeInHierarchy);
    }

    [Fact]
    public void SettingsOpenNothingWhileInfoIsOpen()
    {
        Host.Start();
        Run("tap Info", "wait 0.2", "tap Settings", "wait 0.6");
        // With the info board open, tapping Settings leaves the settings board closed.
        Assert.False(Find("SettingsBoard").activeInHierarchy);
    }

    [Fact]
    public void MoreAppsShowsEachTime()
    {
        Host.Start();
        string shown = Run("tap MoreApps", "wait 0.2", "tap MoreApps");
        // Splitting on a phrase gives one more piece than the number of times it occurs, so 2
        // means one page per tap.
        Assert.Equal(2, shown.Split("more apps page").Length - 1);
    }

    [Fact]
    public void RateUsPromptsEachTimeAndUnlocksAchievementZeroOnce()
    {
        Host.Start();
        string shown = Run("tap rate", "wait 0.2", "tap rate");
        Assert.Equal(2, shown.Split("rate-us prompt").Length - 1);
        Assert.Equal("1", Pref("ACHIEVEMENT_ID_01"));
        Assert.Equal("1", Pref("BonusPercentage"));
        // Two taps prompt twice, but exactly one ACHIEVEMENT_ID_01 entry is unlocked, and
        // BonusPercentage becomes 1.
        Assert.Single(PlayGameServices.unlockedAchievements, "ACHIEVEMENT_ID_01");
    }
}
