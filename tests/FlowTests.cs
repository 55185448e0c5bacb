/*
 * Drives the gameplay scene through the shared helpers and checks what each stage of a level
 * leaves behind: the setup chosen from the saved level number, the typed objective and skip
 * button, the countdown, the win and fail panels, each level's ending cutscene, saved progress,
 * pause and help, the remove-ads purchase and the lasting sound manager. Each test begins with
 * Play or Load, which reset the engine, and time is moved on only by Do's wait commands. End puts
 * a level into its last-kill state, so an ending can be checked without playing the fight.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Harness;

/// <summary>Gameplay flow: level setup and end, panels, buttons, sounds.</summary>
public class FlowTests
{
    /// <summary>As the last death: enemies gone, count at the limit, cutscene manager on.</summary>
    static void End()
    {
        // levelsArray is indexed from zero while levelno counts from one, so for level 4 this
        // hides levelsArray[3].
        LevelsManager.instance.levelsArray[Pref("levelno") - 1].SetActive(false);
        // The dead count is set equal to the limit, as after the last kill, and the cutscene
        // manager switched on; the single 0.02-second frame lets the scene react before any check
        // runs.
        LevelsManager.instance.currentdeadEnemy = LevelsManager.instance.enemyLimit;
        GamePlayManager.instance.csmgr.SetActive(true);
        Engine.Frame(0.02f);
    }

    /// <summary>
    /// This uses activeInHierarchy, so an object whose parent is off counts as off; the menu tests
    /// use activeSelf instead.
    /// </summary>
    static bool On(string name) { return Obj(name).activeInHierarchy; }
    static string Txt(string name) { return Get<Text>(name).text; }
    static AudioSource Snd(string name) { return Get<AudioSource>(name); }
    /// <summary>
    /// A level counts as won once its complete panel is visible in the hierarchy.
    /// </summary>
    static bool Won { get { return On("levelCompletePanel"); } }
    /// <summary>
    /// PlayerPrefs.GetInt gives 0 for a key that was never set.
    /// </summary>
    static int Pref(string key) { return PlayerPrefs.GetInt(key); }

    /// <summary>
    /// Each row gives a level, the army base expected on, the enemy limit and the timer's starting
    /// minutes.
    /// </summary>
    [Theory]
    [InlineData(1, 1, 1, 2)]
    [InlineData(4, 1, 5, 7)]
    [InlineData(6, 2, 5, 9)]
    [InlineData(10, 2, 11, 14)]
    public void G1_LevelSetup(int level, int army, int limit, int minutes)
    {
        Play(level);
        // 3 - army picks the other base, so for army 2 base 2 must be on and base 1 off.
        Assert.True(On("armyBase" + army) && !On("armyBase" + (3 - army)));
        Assert.Equal(limit, LevelsManager.instance.enemyLimit);
        Assert.Equal(minutes, Get<Timer>("timer").minute);
        // The player ship starts 1000 units further along x for each level, so level 4 places it
        // at x = 3000.
        Assert.Equal((level - 1) * 1000, Obj("PlayerShip").transform.position.x);
        Assert.True(On("level" + level));
        // The objective shown in the info box must equal the whole story the typewriter will type.
        Assert.Equal(Get<UITextTypeWriter>("objectiveText").story, Txt("CurrentObjectiveInfo"));
    }

    [Fact]
    public void G2_ObjectiveTypedThenSkipStartsLevel()
    {
        Play(1);
        // Half a second in, typing has not finished, so the skip button stays locked and the text
        // is incomplete; one more second finishes it and unlocks the button.
        Do("wait 0.5");
        Assert.False(Get<Button>("skipButton").interactable);
        Assert.NotEqual("Go and destroy one enemy ship.", Txt("objectiveText"));
        Do("wait 1");
        Assert.Equal("Go and destroy one enemy ship.", Txt("objectiveText"));
        Assert.True(Get<Button>("skipButton").interactable);
        // Skipping hides the objective panel and starts the level: the level object, the timer and
        // the music all come on.
        Do("click objectiveText skipObjectives");
        Assert.True(!On("ObjectivePanel") && On("level1") && On("timer") && Snd("music").isPlaying);
    }

    [Fact]
    public void G3_TimerRunsOutToTimesUp()
    {
        Play(2);
        // The timer text shows minutes, a spaced colon and unpadded seconds, as in 2 : 58 here and
        // 0 : 0 later.
        Do("wait 2\nclick objectiveText skipObjectives\nwait 2.5");
        Assert.Equal("2 : 58", Txt("timer"));
        Obj("mainUI").SetActive(false); // as a cutscene hides it: the countdown goes on
        Do("wait 1");
        Obj("mainUI").SetActive(true);
        Assert.Equal("2 : 57", Txt("timer"));
        // With 0 minutes and 2 seconds left, the text reaches 0 : 0 within 2.1 seconds, but the
        // times-up panel must wait about another second before it shows.
        Do("set timer minute 0\nset timer countdown 2\nwait 2.1");
        Assert.False(Txt("timer") != "0 : 0" || On("levelTimesUpPanel"));
        Do("wait 1");
        // Times-up plays the fail sound, disables the music source and sets timeScale to 0, and it
        // shows instead of the plain fail panel, not beside it.
        Assert.True(On("levelTimesUpPanel") && Snd("levelFail").isPlaying);
        Assert.False(On("levelFailPanel") || Snd("music").enabled);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void FailWithTimeLeftShowsPlainFailPanel()
    {
        Play(2);
        // With a minute still on the clock, levelFail shows the plain fail panel rather than the
        // times-up one and hides the sub-objectives.
        Do("set timer minute 1\nset timer countdown 0");
        GamePlayManager.instance.levelFail();
        Assert.True(On("levelFailPanel") && Time.timeScale == 0);
        Assert.False(On("levelTimesUpPanel") || On("subObjectives"));
    }

    [Fact]
    public void TimesUpWithoutTheSoundManagerStillFreezesTime()
    {
        // Loading without the splash leaves no sound manager; the level is entered through the
        // selection screen, and times-up must still show its panel and freeze time.
        Load("LevelSelection", false);
        Do("click LevelSelection levelNoClick 1\nclick LevelSelection select_Level\nwait 4");
        Do("set timer minute 0\nset timer countdown 0");
        GamePlayManager.instance.levelFail();
        Assert.True(On("levelTimesUpPanel") && Time.timeScale == 0);
    }

    /// <summary>
    /// Levels 3 and 8 end with a threat cutscene: main UI and skip button hidden, the soldier shown
    /// and the threat fully typed within five seconds, and the win falling between 11 and 13
    /// seconds after the end.
    /// </summary>
    [Theory]
    [InlineData(3)]
    [InlineData(8)]
    public void G10_ThreatLevelsWinEightSecondsAfterTyping(int level)
    {
        Play(level);
        End();
        Assert.False(On("mainUI") || On("skipCutscene"));
        Do("wait 5");
        Assert.True(On("soldier1") && Get<threatText>("threatText").story == Txt("threatText"));
        Do("wait 6");
        Assert.False(Won);
        Do("wait 2");
        Assert.True(Won && On("mainUI") && !On("cutSceneUI"));
    }

    [Fact]
    public void G10_Level4VehiclesStartEachOtherAndWinAtLastPoint()
    {
        Play(4);
        // Skipping the objective, aiming at the level's ship and firing starts level 4 before End
        // brings on its ending.
        Do("click objectiveText skipObjectives\nlook aim L4ship1\nclick GamePlayManager firePlayerShipGunsDown");
        End();
        // The ending plays its own sound and offers a skip button, while the main UI is hidden,
        // the music source disabled and the flak gun no longer firing.
        Assert.True(On("skipCutscene") && Snd("cutscenesound").isPlaying);
        Assert.False(On("mainUI") || Snd("music").enabled || Get<Animator>("flakGun1").GetBool("Firing"));
        Do("wait 9");
        CutSceneL4End l4 = Get<CutSceneL4End>("cutsceneL4");
        // Nine seconds in, the cutscene counter has reached 3 and the fourth vehicle (child index
        // 3) has moved past z = -35.
        Assert.Equal(3, l4.counter);
        Assert.True(l4.vehiclesObjects.transform.GetChild(3).position.z > -35);
        Transform cam = Obj("splineCam").transform, target = l4.camTarget.transform;
        // The spline camera trails the target by 10 units on z at a height of 5, checked to 3
        // decimal places; the win comes in the next four seconds.
        Assert.Equal(target.position.z - 10, cam.position.z, 3);
        Assert.Equal(5, cam.position.y, 3);
        Assert.False(Won);
        Do("wait 4");
        Assert.True(Won);
    }

    [Fact]
    public void G10_Level5ThirteenBlastsThenSkip()
    {
        Play(5);
        End();
        // By 26 seconds all thirteen explosions and the soldier are active, yet the level is not
        // won until the cutscene is skipped.
        Do("wait 26");
        Assert.All(Enumerable.Range(1, 13), i => Assert.True(On("explosion" + i)));
        Assert.True(On("soldier2"));
        Assert.False(Won);
        // Skipping wins at once, brings back the main UI, turns the cutscene manager off and saves
        // level 6 as the next level.
        Do("click csmgr skipCutScene");
        Assert.True(Won && On("mainUI") && !On("csmgr"));
        Assert.Equal(6, Pref("levelno"));
    }

    /// <summary>
    /// Levels 7 and 10 share the same camera: 15 units behind the named cutscene object on z and 12
    /// up, with the win between 9.5 and 10.5 seconds after the end.
    /// </summary>
    [Theory]
    [InlineData(7, "cutsceneL7")]
    [InlineData(10, "cutsceneL10")]
    public void G10_CameraFollowsCutsceneToLastPoint(int level, string cutscene)
    {
        Play(level);
        End();
        Do("wait 1");
        Transform cam = Obj("splineCam").transform, ship = Obj(cutscene).transform;
        Assert.Equal(ship.position.z - 15, cam.position.z, 3);
        Assert.Equal(12, cam.position.y, 3);
        Do("wait 8.5");
        Assert.False(Won);
        Do("wait 1");
        Assert.True(Won);
    }

    [Fact]
    public void G11_LevelOneWonShowsSuccessAndFreezesTime()
    {
        // Only one level is unlocked, so winning level 1 must raise both levelno and totallevelsno
        // to 2.
        Play(1, 1);
        Do("wait 1\nclick objectiveText skipObjectives\nlook aim L1ship1\nclick GamePlayManager firePlayerShipGunsDown\nwait 13");
        Assert.True(Won && On("removeads"));
        Assert.Equal(2, Pref("levelno"));
        Assert.Equal(2, Pref("totallevelsno"));
        Assert.True(Snd("levelComp").isPlaying && !Snd("music").enabled);
        // With timeScale at 0, the timer text stays the same over the next three seconds.
        Assert.Equal(0, Time.timeScale);
        string shown = Txt("timer");
        Do("wait 3");
        Assert.Equal(shown, Txt("timer"));
    }

    /// <summary>
    /// Rows give the played level, the saved unlock count, and the expected next level and unlock
    /// count: level 3 with 3 unlocked raises the unlock to 4, while level 2 with 5 unlocked only
    /// moves levelno to 3.
    /// </summary>
    [Theory]
    [InlineData(3, 3, 4, 4)]
    [InlineData(2, 5, 3, 5)]
    public void CheckNextLevelRaisesUnlockOnlyOnFurthest(int level, int total, int next, int unlocked)
    {
        Play(level, total);
        GamePlayManager.instance.checkNextLevel();
        Assert.Equal(next, Pref("levelno"));
        Assert.Equal(unlocked, Pref("totallevelsno"));
    }

    [Fact]
    public void RateUsEveryThirdSuccessUntilRated()
    {
        Play(1, 1);
        GamePlayManager gp = GamePlayManager.instance;
        // The rate-us panel comes on only at the third success; it sets rateuscount back to 0 and
        // holds back the complete panel and remove-ads button until Cancel is clicked.
        gp.levelSuccess(); gp.levelSuccess();
        Assert.False(On("levelRateUsPanel"));
        gp.levelSuccess();
        Assert.True(On("levelRateUsPanel") && Pref("rateuscount") == 0);
        Assert.False(Won || On("removeads"));
        Do("click GamePlayManager Cancel");
        Assert.True(Won && !On("levelRateUsPanel"));
        string url = null;
        // The rate call is seen through its OpenURL log line, caught by a handler that is cleared
        // again right after the click.
        Application.logMessageReceived = (text, trace, type) => { if (text.StartsWith("OpenURL")) url = text; };
        Do("click GamePlayManager rateUS");
        Application.logMessageReceived = null;
        Assert.True(url != null && Pref("rateus") == 1);
        // Once rateus is 1, three more successes neither show the panel nor raise rateuscount.
        PlayerPrefs.SetInt("levelno", 1);
        gp.levelSuccess(); gp.levelSuccess(); gp.levelSuccess();
        Assert.False(On("levelRateUsPanel") || Pref("rateuscount") > 0);
    }

    [Fact]
    public void CompleteRestartReplaysWonLevel()
    {
        // Winning level 4 with 4 unlocked raises the unlock to 5; restart must then keep levelno
        // at 4 and rebuild that level with its 7-minute timer and no complete panel.
        Play(4, 4);
        End();
        Do("click csmgr skipCutScene");
        Assert.Equal(5, Pref("totallevelsno"));
        Do("click GamePlayManager levelCompleteRestart\nwait 0.04");
        Assert.Equal(4, Pref("levelno"));
        Assert.True(On("level4") && !Won && Get<Timer>("timer").minute == 7);
    }

    /// <summary>
    /// Next after level 9 reloads the gameplay scene, but after level 10 it returns to the main
    /// menu; either way timeScale is back at 1.
    /// </summary>
    [Theory]
    [InlineData(9, "GamePlayScene")]
    [InlineData(10, "MainMenu")]
    public void NextAfterLastLevelGoesToMainMenu(int level, string scene)
    {
        Play(level);
        GamePlayManager.instance.levelSuccess();
        Do("click GamePlayManager Next\nwait 0.02");
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void G12_PauseWaitsThenFreezesAndButtons()
    {
        Play(1);
        // The pause panel shows only after a delay between 0.24 and 0.28 seconds; it then sets
        // both volume and timeScale to 0, so their sum is 0.
        Do("click GamePlayManager pauseButton\nwait 0.24");
        Assert.False(On("pausePanel") || Time.timeScale == 0);
        Do("wait 0.04");
        Assert.True(On("pausePanel") && AudioListener.volume + Time.timeScale == 0);
        Do("click GamePlayManager pauseResume");
        // Resume puts volume and timeScale back to 1, so their product is 1.
        Assert.True(!On("pausePanel") && AudioListener.volume * Time.timeScale == 1);
        Do("click GamePlayManager showHelpPanel\nclick GamePlayManager showInfoPanel");
        // Help and info panels can be open together with time frozen, and hideInfoAndHelp closes
        // both.
        Assert.True(On("helpScreen") && On("InfoPanel") && Time.timeScale == 0);
        Do("click GamePlayManager hideInfoAndHelp");
        Assert.False(On("helpScreen") || On("InfoPanel"));
        // Leaving for the main menu from pause must restore both volume and timeScale to 1.
        Do("click GamePlayManager pauseButton\nwait 0.3\nclick GamePlayManager pauseMainMenu\nwait 0.02");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, AudioListener.volume * Time.timeScale);
    }

    [Fact]
    public void G13_RemoveAdsPurchaseInGame()
    {
        Play(1);
        // A banner is created first so the purchase can be seen to remove it and to store the
        // remove-ads pref as 1.
        MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.BOTTOM);
        IAPPlugin.ReportPurchase("removeads.uasbs");
        Assert.Equal(1, Pref(MoPubAds._RemoveAdPrefs));
        Assert.False(MoPubAds.bannerCreated);
        End();
        // With the flag set, a won level no longer shows the remove-ads button.
        Assert.True(Won && !On("removeads"));
    }

    [Fact]
    public void G16_OneSoundManagerPlaysSingleAndRandomSfx()
    {
        // The splash creates the sound manager; loading City afterwards must keep the same
        // instance and leave only one object of that name.
        Load("Splash", false);
        SoundManager sm = SoundManager.instance;
        SceneManager.LoadScene("City");
        Engine.Run(0.06f);
        Assert.Same(sm, SoundManager.instance);
        Assert.Single(Engine.objects, o => o.name == "SoundManager");
        // Pointing effectsButton at another source is undone within one frame, back to the source
        // named effectsButton.
        sm.effectsButton = sm.blast;
        Engine.Frame(0.02f);
        Assert.Equal("effectsButton", sm.effectsButton.name);
        Do("click SoundManager PlaySingle blast");
        Assert.Same(sm.blast.clip, sm.effectsButton.lastOneShot);
        // A fixed seed makes the eight random picks repeatable: each clip is one of the three
        // named, more than one occurs, every pitch lies between 0.95 and 1.05, and at least one is
        // not 1.
        Random.InitState(3);
        var clips = new HashSet<AudioClip>();
        var pitches = new HashSet<float>();
        for (int i = 0; i < 8; i++)
        {
            Do("click SoundManager RandomizeSfx levelComp levelFail death");
            clips.Add(sm.effectsButton.lastOneShot);
            pitches.Add(sm.effectsButton.pitch);
        }
        Assert.Subset(new HashSet<AudioClip> { sm.levelComp.clip, sm.levelFail.clip, sm.death.clip }, clips);
        Assert.True(clips.Count > 1 && pitches.Any(p => p != 1f));
        Assert.All(pitches, p => Assert.InRange(p, 0.95f, 1.05f));
    }
}
