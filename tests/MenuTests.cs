/*
 * Checks the menu scenes, from splash to main menu, level selection and vehicle selection, through
 * commands, scene state and the log. Every logged message is gathered in log by a handler added in
 * the constructor and removed in Dispose, so checks on analytics, opened links, quitting and
 * vehicle choice read that list. The constructor also clears the static ad state, so each test
 * starts with no banner, no loaded ads and no shown count. LoadWithPref writes a saved value after
 * the splash load and before the scene starts, so the scene's startup reads it.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Harness;

public class MenuTests : System.IDisposable
{
    /// <summary>
    /// Holds every logged message in order; the vehicle test compares it whole.
    /// </summary>
    readonly List<string> log = new List<string>();
    readonly Application.LogCallback catcher;

    public MenuTests()
    {
        MoPubAds.bannerCreated = MoPubAds.bannerShown = false;
        MoPubAds.loadedAds.Clear();
        MoPubAds.adsShown = 0;
        catcher = (line, trace, type) => log.Add(line);
        // xUnit builds a new instance for each test and calls Dispose after it, so this handler is
        // detached before the next test adds its own.
        Application.logMessageReceived += catcher;
    }

    public void Dispose() { Application.logMessageReceived -= catcher; }

    /// <summary>The splash's sound manager, a saved value, then the scene.</summary>
    static void LoadWithPref(string scene, string key, int value)
    {
        // The value is set after Load, which resets the engine, and before the two frames that run
        // the scene's startup.
        Load("Splash", false);
        PlayerPrefs.SetInt(key, value);
        SceneManager.LoadScene(scene);
        Engine.Frame(0);
        Engine.Frame(0);
    }

    static string Scene() { return SceneManager.GetActiveScene().name; }

    [Fact]
    public void M1_SplashLoadsMainMenuAfterTwoSecondsKeepingSoundManager()
    {
        Load("Splash", false);
        SoundManager sound = SoundManager.instance;
        // The splash is still active at 1.9 seconds and the main menu by 2.1, with the same sound
        // manager object kept.
        Do("wait 1.9");
        Assert.Equal("Splash", Scene());
        Do("wait 0.2");
        Assert.Equal("MainMenu", Scene());
        Assert.NotNull(Obj("MainMenu"));
        Assert.True(sound != null && sound == SoundManager.instance && Obj("SoundManager") == sound.gameObject);
    }

    [Fact]
    public void M2_MainMenuSetsUpAdsAndRunsItsButtons()
    {
        Load("MainMenu");
        Do("wait 0.02");
        Assert.Contains("Analytics screen: Game Current Status is MainMenu", log);
        Assert.True(MoPubAds.bannerShown);
        // Comparing against a sorted set ignores load order and duplicates, so the expected ids
        // must be listed in sorted order.
        Assert.Equal(new[] { MoPubAds._interstitialOnGpEndId, MoPubAds._interstitialOnStartId }, new SortedSet<string>(MoPubAds.loadedAds));
        Assert.True(Obj("removeads").activeSelf);

        // Escape opens the exit panel and shows one ad; no closes the panel, while yes closes it
        // and logs a quit.
        Do("press escape\nwait 0.1");
        Assert.True(Obj("exitPanel").activeSelf);
        Assert.Equal(1, MoPubAds.adsShown);
        Do("click MainMenu no");
        Assert.False(Obj("exitPanel").activeSelf);

        Do("click MainMenu moreApps\nclick MainMenu feedBack");
        Assert.Contains("OpenURL market://search?q=pub:publisher", log);
        Assert.Contains("OpenURL mailto:feedback@example.com", log);

        Do("press escape\nwait 0.1\nclick MainMenu yes");
        Assert.False(Obj("exitPanel").activeSelf);
        Assert.Contains("Application.Quit", log);

        Do("click MainMenu play\nwait 0.1");
        Assert.Equal("LevelSelection", Scene());
    }

    [Fact]
    public void M3_LevelSelectionChoosesLevelThreeAndLoadsGamePlay()
    {
        Load("MainMenu");
        Do("click MainMenu play\nwait 0.1");
        Assert.True(Obj("vidBtn").activeSelf);
        // The right arrow shows page 2, leaving the left arrow image enabled and the right one
        // disabled; the left arrow goes back to page 1.
        Do("click LevelSelection rightArrowClicked");
        Assert.True(Obj("levelPanel2").activeSelf && !Obj("levelPanel1").activeSelf);
        Assert.True(Get<UnityEngine.UI.Image>("leftArrow").enabled && !Get<UnityEngine.UI.Image>("rightArrow").enabled);
        Do("click LevelSelection leftArrowClicked");
        Assert.True(Obj("levelPanel1").activeSelf && !Obj("levelPanel2").activeSelf);

        // Choosing level 3 saves 3 in both levelno and totallevelsno and shows that level's
        // preview image.
        Do("click LevelSelection levelNoClick 3");
        Assert.Equal(3, PlayerPrefs.GetInt("levelno"));
        Assert.Equal(3, PlayerPrefs.GetInt("totallevelsno"));
        Assert.True(Obj("levelImage3").activeSelf && !Obj("levelImage1").activeSelf);

        Do("click LevelSelection Back\nwait 0.1");
        Assert.Equal("MainMenu", Scene());
        Do("click MainMenu play\nwait 0.1");
        // Coming back, locks up to 3 are off while lock 4 is still on.
        Assert.False(Obj("lock3").activeSelf);
        Assert.True(Obj("lock4").activeSelf);

        Do("click LevelSelection select_Level");
        // Selecting shows the loading object, then hides the banner and opens the gameplay scene
        // within 0.1 seconds.
        Assert.True(Obj("loading").activeSelf);
        Do("wait 0.1");
        Assert.False(MoPubAds.bannerShown);
        Assert.Equal("GamePlayScene", Scene());
        Assert.Equal(3, PlayerPrefs.GetInt("levelno"));
    }

    [Fact]
    public void M4_VehicleSelectionKeepsIndexWithinZeroToFour()
    {
        Load("VehicleSelection", false);
        // vehicleCounter is private, so it is read through reflection.
        FieldInfo counter = typeof(VehicleSelectionMenu).GetField("vehicleCounter", BindingFlags.Instance | BindingFlags.NonPublic);
        Do("click VehicleSelection left");
        Assert.Equal(0, counter.GetValue(Get<VehicleSelectionMenu>("VehicleSelection")));
        // Left at 0 stays at 0 and five rights stop at 4; each click logs its direction with the
        // resulting vehicle, so the extra right logs vehicle4 twice.
        Do("click VehicleSelection right\nclick VehicleSelection right\nclick VehicleSelection right\nclick VehicleSelection right\nclick VehicleSelection right");
        Assert.Equal(4, counter.GetValue(Get<VehicleSelectionMenu>("VehicleSelection")));
        Assert.Equal(new[] { "left vehicle0", "right vehicle1", "right vehicle2", "right vehicle3", "right vehicle4", "right vehicle4" }, log);
    }

    [Theory]
    [InlineData(0, 1, 1)]    // first visit stores 1 and hides the first lock
    [InlineData(15, 10, 10)] // capped at 10, every lock hidden
    public void UnlockCountIsStoredAndCapped(int saved, int stored, int unlocked)
    {
        LoadWithPref("LevelSelection", "totallevelsno", saved);
        Assert.Equal(stored, PlayerPrefs.GetInt("totallevelsno"));
        // Lock i must be active exactly when i is above the unlocked count.
        for (int i = 1; i <= 10; i++) Assert.Equal(i > unlocked, Obj("lock" + i).activeSelf);
    }

    [Theory]
    [InlineData("saved", "removeads.uasbs", true)]
    [InlineData("purchase", "removeads.uasbs", true)]
    [InlineData("restore", "removeads.uasbs", true)]
    [InlineData("purchase", "coins.pack", false)]
    public void RemoveAdsFlagHidesAdsAndTheButton(string how, string sku, bool removed)
    {
        // Only the saved case stores 1 before startup; in the others the banner shows first, and
        // only a remove-ads purchase or restore clears it.
        LoadWithPref("MainMenu", MoPubAds._RemoveAdPrefs, how == "saved" ? 1 : 0);
        Assert.Equal(how != "saved", MoPubAds.bannerShown);
        if (how == "purchase") IAPPlugin.ReportPurchase(sku);
        if (how == "restore") IAPPlugin.ReportRestore(sku);
        Do("press escape\nwait 0.1");
        Assert.Equal(removed ? 1 : 0, PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs));
        Assert.Equal(!removed, MoPubAds.bannerShown);
        Assert.Equal(!removed, Obj("removeads").activeSelf);
        // One ad shows on escape unless the flag was already saved at startup; a purchase or
        // restore made after startup still lets that ad show.
        Assert.Equal(how == "saved" ? 0 : 1, MoPubAds.adsShown);
    }

    [Theory]
    [InlineData(3, 4)]   // one more level unlocked
    [InlineData(10, 10)] // no more than 10
    public void VideoRewardUnlocksOneMoreLevel(int saved, int after)
    {
        LoadWithPref("LevelSelection", "totallevelsno", saved);
        // The video reward adds one unlocked level, but no more than 10.
        Do("click LevelSelection watchVideo");
        Assert.Equal(after, PlayerPrefs.GetInt("totallevelsno"));
        for (int i = 1; i <= 10; i++) Assert.Equal(i > after, Obj("lock" + i).activeSelf);
    }
}
