/*
 * Plays the game end to end. Each test sends the host text commands such as "click Object Method
 * [argument]", "frames N", "key Escape" and "move Name x y z", or calls Engine.Frame and game
 * scripts directly. It then checks the engine's output log, the GUI items recorded for the current
 * frame, PlayerPrefs, and what GameObject.Find can still see. Tests that need saved data in place
 * before start-up call Engine.Reset again, set or load prefs, and only then call Host.Start. Game
 * time is a fixed 1/60 s per frame, so every wait in seconds becomes an exact frame count.
 */
using System;
using System.IO;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the jobs through the host's scenes and commands, each test from a fresh start: no saved
/// data, MainMenu loaded afresh, time scale 1.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this Reset-then-Start pair runs before each
    /// one. Start must come after Reset, or it would run on the previous test's leftover state.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        Host.Start();
    }

    /// <summary>
    /// Commands run strictly in the order given, so a click placed before "frames N" acts before
    /// those frames advance.
    /// </summary>
    static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Command(command);
        }
    }

    static bool Logged(string line)
    {
        // List.Contains matches a whole line exactly, not a substring. Ads below uses FindAll when
        // a substring is enough.
        return Engine.Output.Contains(line);
    }

    /// <summary>How many ads were shown: every ad stand-in logs "NETWORK shows ...".</summary>
    static int Ads()
    {
        // The count covers the whole log of the test so far, so the expected numbers in later
        // tests are running totals, not per-step counts.
        return Engine.Output.FindAll(line => line.Contains(" shows ")).Count;
    }

    static bool Shows(string name)
    {
        // Find skips inactive objects, and Object's == makes a destroyed one equal null, so both
        // cases read as not shown.
        return GameObject.Find(name) != null;
    }

    static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    static string TextOf(string name)
    {
        // Throws NullReferenceException when no active object has that name, so a failed lookup
        // shows up as an error rather than a failed assertion.
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    static T Script<T>(string name) where T : class
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>Picks the level in the level select; its first frame has run, the thieves' not yet.</summary>
    static ScriptManager Play(int level)
    {
        // The frame counts fix where every level test starts. For example, right after Play(1) the
        // single car still sits exactly on its first waypoint.
        Do("click MainMenuUIManager StartGame", "frames 2", "click LevelSelect LevelSelect " + level, "frames 3");
        return Script<ScriptManager>("ScriptManager");
    }

    /// <summary>Keeps the bike on the car, a frame at a time, until a bust or the frames run out.</summary>
    static void Chase(GameObject car, int frames)
    {
        // The bike is moved onto the car before each frame runs, so the game sees zero distance on
        // every frame. The loop stops on any "Busted" line in the log, so a Chase after an earlier
        // bust returns at once.
        Transform bike = GameObject.Find("Bike").transform;
        for (int i = 0; i < frames && !Logged("Busted"); i++)
        {
            bike.position = car.transform.position;
            Engine.Frame();
        }
    }

    static double Angle(Vector3 a, Vector3 b)
    {
        // Clamping the cosine to [-1, 1] keeps Acos from giving NaN when rounding pushes it just
        // past 1. A zero-length vector still gives NaN, which no InRange check accepts.
        double dot = (a.x * b.x + a.y * b.y + a.z * b.z) / (a.magnitude * b.magnitude);
        return Math.Acos(Math.Max(-1, Math.Min(1, dot))) * 180 / Math.PI;
    }

    [Fact]
    public void FirstLaunchSavesTheLevelTimesAndLocks()
    {
        string file = Path.GetTempFileName();
        // GetTempFileName creates the file. Deleting it leaves a path with no file behind it,
        // which is what a first launch looks like to Load.
        File.Delete(file);
        Engine.Reset();
        // Loading before Start points Save at this file, so whatever start-up writes lands on
        // disk.
        PlayerPrefs.Load(file);
        Host.Start();
        // Load clears the in-memory values before reading, so the asserts below check what was
        // written to the file, not what stayed in memory.
        PlayerPrefs.Load(file);
        // Key case differs between the two families, "level{i}Time" and "Level{i}Lock", and
        // lookups are case-sensitive.
        Assert.Equal(new float[] { 300, 300, 250, 200, 300, 250, 300, 250, 250, 200 }, Array.ConvertAll(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, i => PlayerPrefs.GetFloat("level" + i + "Time")));
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, Array.ConvertAll(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, i => PlayerPrefs.GetInt("Level" + i + "Lock")));
        Assert.True(PlayerPrefs.HasKey("settingsDone12215"));
        // Paired with the next test: the "yes" line is expected only when the settings key was
        // already saved before start.
        Assert.False(Logged("yes"));
        File.Delete(file);
    }

    [Fact]
    public void LaterLaunchKeepsSavedDataAndTheReloadedCopyNeverStarts()
    {
        Engine.Reset();
        // Keys set between Reset and Start look to the game as if an earlier launch had saved
        // them.
        PlayerPrefs.SetInt("settingsDone12215", 2000);
        PlayerPrefs.SetInt("Level2Lock", 1);
        PlayerPrefs.SetFloat("level1Time", 50);
        Host.Start();
        // The reference is held so that, after returning to MainMenu, the test can check that the
        // very same object survived.
        GameObject global = GameObject.Find("GlobalGameObject");
        Do("click MainMenuUIManager StartGame", "frames 2");
        // Level2Lock is saved; Level3Lock is missing, which keeps level 3 locked.
        Assert.True(Shows("Level2") && !Shows("Locked2") && !Shows("Level3") && Shows("Locked3"));
        Do("click LevelSelect BackToMain", "frames 3");
        Assert.Equal("MainMenu", Scene());
        // The same instance plus a single "yes" line show that reloading MainMenu kept the
        // original object and that no second copy ran its start-up.
        Assert.Same(global, GameObject.Find("GlobalGameObject"));
        Assert.Single(Engine.Output.FindAll(line => line == "yes"));
        // The saved 50 survives instead of being replaced by level 1's default of 300 seen in the
        // first test.
        Assert.Equal(50, PlayerPrefs.GetFloat("level1Time"));
    }

    [Fact]
    public void MainMenuButtonsOpenPagesPlayAndQuit()
    {
        Do("click MainMenuUIManager MoreGames", "click MainMenuUIManager RateUs", "click MainMenuUIManager PrivacyButtonPressed");
        Assert.Equal(new[] { "open https://play.google.com/store/apps/dev?id=1000000000000000002", "open market://details?id=com.example.bikechase", "open http://www.studio-two.example/privacy/" }, Engine.Output.FindAll(line => line.StartsWith("open ")));
        // Input.GetKeyDown reads the pressed keys during the frame, so the key needs at least one
        // frame before the popup appears.
        Do("key Escape", "frames 1");
        Assert.True(Shows("QuitPopUp"));
        Do("click PopupManager QuitNoClicked");
        Assert.False(Shows("QuitPopUp"));
        // Application.Quit only sets a flag in this engine, so the test keeps playing after
        // quitting.
        Do("click PopupManager QuitYesClicked");
        Assert.True(Engine.QuitRequested);
        Do("click MainMenuUIManager StartGame", "frames 1");
        Assert.Equal("LevelSelect", Scene());
        Assert.False(Shows("CrossPromotionIcon"));
    }

    [Fact]
    public void UnpaidPurchaseAndEmptyRestoreOnlyCloseTheOverlay()
    {
        // The count of 1 matches the one product in the stub's billing settings.
        Assert.True(Logged("Totally 1 billing products information were received."));
        Do("click MainMenuUIManager removeAdsClicked", "frames 1");
        Assert.Contains("label \"Please wait while processing your purchase...\"", Engine.Drawn);
        // GUI calls are recorded per frame. The unpaid answer arrives by this frame and the
        // overlay is no longer drawn, so Drawn is empty.
        Do("frames 1");
        Assert.Empty(Engine.Drawn);
        Do("click MainMenuUIManager restorePurchaseClicked", "frames 1");
        Assert.NotEmpty(Engine.Drawn);
        Do("frames 1");
        Assert.Empty(Engine.Drawn);
        // GetInt gives 0 for a missing key too, so this cannot tell "saved as 0" apart from "never
        // saved".
        Assert.Equal(0, PlayerPrefs.GetInt("inAppPurchased"));
        Assert.False(Shows("PopUp") || Logged("AdMob banner hidden"));
    }

    [Fact]
    public void PaidPurchaseAndRestoredRestoreRemoveAds()
    {
        Billing.AnswerPaidOnce();
        Do("click MainMenuUIManager removeAdsClicked", "frames 2");
        Assert.Equal(1, PlayerPrefs.GetInt("inAppPurchased"));
        Assert.Equal("Success", TextOf("PopUpHeading"));
        Assert.Equal("Removed Ads Successfully!", TextOf("PopUpMessage"));
        Assert.True(Logged("AdMob banner hidden"));
        Do("click PopupManager OkClicked");
        Assert.False(Shows("PopUp"));

        // Clearing the flag first means the check that follows proves the restore itself set it
        // back to 1.
        PlayerPrefs.SetInt("inAppPurchased", 0);
        // The paid flag is cleared by the purchase above, so it has to be set again before the
        // restore.
        Billing.AnswerPaidOnce();
        Do("click MainMenuUIManager restorePurchaseClicked", "frames 2");
        Assert.Equal(1, PlayerPrefs.GetInt("inAppPurchased"));
        Assert.True(Shows("PopUp"));
    }

    [Fact]
    public void LevelSelectShowsOpenLevelsAndLoadsThePickedOne()
    {
        // Only level 3 is opened here. Nothing opens level 2, so it stays locked even though a
        // later level is open.
        PlayerPrefs.SetInt("Level3Lock", 1);
        Do("click MainMenuUIManager StartGame", "frames 2");
        Assert.True(Shows("Level3") && !Shows("Locked3") && !Shows("Level2") && Shows("Locked2"));
        Do("key Escape", "frames 2");
        Assert.Equal("MainMenu", Scene());
        // This is the first ad of the test, shown on the way back to MainMenu. The 2 below is a
        // running total.
        Assert.Equal(1, Ads());
        Assert.True(Shows("CrossPromotionIcon"));

        Do("click MainMenuUIManager StartGame", "frames 2", "click LevelSelect LevelSelect 3", "frames 1");
        // Picking a level saves it as Currentlevel before the Loading scene runs.
        Assert.Equal(3, PlayerPrefs.GetInt("Currentlevel"));
        Assert.Equal("Loading", Scene());
        Assert.Equal(2, Ads());
    }

    [Fact]
    public void LoadingResetsTheTimeScaleAndLoadsTheGame()
    {
        Do("click MainMenuUIManager StartGame", "frames 2", "click LevelSelect LevelSelect 1", "frames 1");
        Assert.Equal("Loading", Scene());
        // With timeScale 0, deltaTime is 0. Loading still reaches MainGame within one frame and
        // puts the scale back to 1.
        Time.timeScale = 0;
        Do("frames 1");
        Assert.Equal("MainGame", Scene());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PlayingALevelSpawnsTheThiefAndDrivesIt()
    {
        // 125.7 seconds is 2 minutes and 5.7 seconds. The timer text below shows "2:5", with no
        // zero padding and no tenths.
        PlayerPrefs.SetFloat("level1Time", 125.7f);
        ScriptManager manager = Play(1);
        // Music is off during play. The win and fail tests expect it to come back on.
        Assert.False(Script<AudioSource>("MusicManager").enabled);
        GameObject car = Assert.Single(manager.Cars);
        Vector3 start = manager.path1.waypoints[0].position;
        Assert.Equal(start, car.transform.position);
        Assert.Equal(" Catch 1 Thieves ", TextOf("ObjectiveText"));
        Assert.Equal("Time: 2:5", TextOf("TimerText"));
        Assert.Equal("0/1", TextOf("BustedCarsText"));
        Assert.True(Logged("Flurry event: Level 1 Started"));
        Do("click ScriptManager OK");
        Assert.False(Shows("ObjectivePopup"));

        Transform wheel = car.GetComponent<CarWheelRotation>().Fl;
        Quaternion before = wheel.rotation;
        Do("frames 6");
        // Six frames at 1/60 s each, at level 1's speed of 10 from the table below, cover 10 ×
        // 6/60 = 1 unit along the path, hence the tight range.
        Assert.InRange(Vector3.Distance(start, car.transform.position), 0.99f, 1.01f);
        Assert.Same(car.transform, wheel.parent);
        Assert.NotEqual(before, wheel.rotation);
    }

    [Fact]
    public void EachLevelSpawnsItsPathsAndSpeedAndNoneOutsideOneToTen()
    {
        // Index is the level. Each entry is the spawned cars' path names minus their first four
        // characters, joined, then ":" and the last car's speed. For example, level 7 expects
        // three cars on paths ending 3, 2 and 4 at speed 18. Levels 0 and 11 expect no cars.
        string[] table = { "", "1:10", "12:10", "3:14", "4:14", "23:14", "13:18", "324:18", "134:18", "134:20", "134:20", "" };
        for (int level = 0; level <= 11; level++)
        {
            PlayerPrefs.SetInt("Currentlevel", level);
            SceneManager.LoadScene("MainGame");
            Do("frames 1");
            ScriptManager manager = Script<ScriptManager>("ScriptManager");
            Do("frames 1");
            string spawned = string.Empty, speed = string.Empty;
            foreach (GameObject car in manager.Cars)
            {
                spawned += car.GetComponent<splineMove>().pathContainer.gameObject.name.Substring(4);
                // Overwritten on every pass, so only the last car's speed is compared.
                speed = ":" + car.GetComponent<splineMove>().speed;
            }
            Assert.Equal(table[level], spawned + speed);
        }
    }

    [Fact]
    public void StayingNearAThiefForThreeSecondsBustsIt()
    {
        ScriptManager manager = Play(2);
        Do("frames 1");
        GameObject car = manager.Cars[0], other = manager.Cars[1];
        // 100 frames is about 1.7 s, short of the 3 s (180 frames) a bust needs, but the thief
        // should already be slowed below level 2's speed of 10.
        Chase(car, 100);
        Assert.True(car.GetComponent<splineMove>().speed < 10);
        Chase(car, 100);
        Assert.True(Logged("Busted"));
        Assert.True(car.GetComponent<CarWheelRotation>().isStopped);
        Assert.Equal(new[] { other }, manager.Cars);
        Assert.Same(other.transform, Script<LookAtTargetController>("Rider").Target);
        // Between 58 and 60 frames after the bust the car goes from alive to destroyed. Object's
        // == makes the destroyed car equal null.
        Do("frames 58");
        Assert.Equal("1/2", TextOf("BustedCarsText"));
        Assert.True(car != null);
        Do("frames 2");
        Assert.True(car == null);
    }

    [Fact]
    public void LeavingRangeResetsTheTimerAndACarStartingNearIsNotSlowed()
    {
        GameObject car = Play(1).Cars[0];
        Chase(car, 100);
        // This car starts near the bike, yet stays at full speed after 100 close frames.
        Assert.Equal(10, car.GetComponent<splineMove>().speed);
        // Moving the bike away for one frame breaks the run. Had the earlier 100 frames counted,
        // the 120 below would have made 220 frames, well past 180, and busted the car.
        Do("move Bike 0 0 0", "frames 1");
        Chase(car, 120);
        Assert.False(Logged("Busted"));
        Assert.Equal(0, car.GetComponent<splineMove>().speed);
        Assert.True(car.GetComponent<CarWheelRotation>().isStopped);
        Chase(car, 70);
        // 120 + 70 = 190 frames since the reset passes the 180 needed for 3 s.
        Assert.True(Logged("Busted"));
    }

    [Fact]
    public void TheBikeStartsOnTheFirstCarAndTurnsTowardsIt()
    {
        GameObject car = Play(1).Cars[0];
        LookAtTargetController look = Script<LookAtTargetController>("Rider");
        Assert.Same(car.transform, look.Target);
        // Smooth: each frame covers a tenth of the angle left to the look rotation.
        double before = Angle(look.transform.forward, car.transform.position - look.transform.position);
        Do("frames 1");
        double after = Angle(look.transform.forward, car.transform.position - look.transform.position);
        // A tenth of the angle per frame leaves 0.9 of it, so the ratio is checked around 0.9.
        Assert.InRange(after / before, 0.85, 0.95);
        look.smooth = false;
        Do("frames 1");
        // With smoothing off, one frame turns the rider fully onto the car, to within a degree.
        Assert.InRange(Angle(look.transform.forward, car.transform.position - look.transform.position), 0, 1);
    }

    [Fact]
    public void TheLastCarInRangeIsTheTargetAndOutOfRangeItIsKept()
    {
        ScriptManager manager = Play(8);
        LookAtTargetController look = Script<LookAtTargetController>("Rider");
        Do("frames 1");
        // A zero timeScale gives a zero deltaTime, so the cars stay exactly where they are placed
        // below.
        Time.timeScale = 0;
        manager.Cars[0].transform.position = new Vector3(5, 0, 0);
        manager.Cars[1].transform.position = new Vector3(0, 0, 5);
        Do("frames 1");
        Assert.Same(manager.Cars[1].transform, look.Target);
        // Both cars are now far out of range, yet the target stays on the last car that was in
        // range.
        Do("move Bike 100 0 100", "frames 1");
        Assert.Same(manager.Cars[1].transform, look.Target);
    }

    [Fact]
    public void BustingEveryThiefWinsAndUnlocksTheNextLevel()
    {
        GameObject car = Play(1).Cars[0];
        Do("frames 1");
        Chase(car, 200);
        Do("frames 1");
        Assert.Equal("levelComplete", Scene());
        // On a win Currentlevel advances to the next level, and that level's lock is saved as
        // open.
        Assert.Equal(2, PlayerPrefs.GetInt("Currentlevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level2Lock"));
        Assert.True(Script<AudioSource>("MusicManager").enabled);
        Assert.True(Logged("Flurry event: Level 1 Completed"));
    }

    [Fact]
    public void RunningOutOfTimeLosesWithoutSavingProgress()
    {
        // 0.02 s is just over one frame's 1/60 s, so the timer runs out within the frames below.
        PlayerPrefs.SetFloat("level1Time", 0.02f);
        Play(1);
        Do("frames 3");
        Assert.Equal("LevelFailed", Scene());
        Assert.Equal(1, PlayerPrefs.GetInt("Currentlevel"));
        // The lock stays at 0 and Currentlevel stays at 1, so a failed level saves no progress.
        Assert.Equal(0, PlayerPrefs.GetInt("Level2Lock"));
        Assert.True(Script<AudioSource>("MusicManager").enabled);
        Assert.True(Logged("Flurry event: Level 1 Failed"));
    }

    [Fact]
    public void PauseFreezesTheTimerAndCarsUntilResumed()
    {
        ScriptManager manager = Play(1);
        Do("key Escape", "frames 1");
        Assert.True(Shows("PausedScreen"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(2, Ads());
        string timer = TextOf("TimerText");
        Vector3 position = manager.Cars[0].transform.position;
        // At timeScale 0, thirty frames move neither the timer text nor the car.
        Do("frames 30");
        Assert.Equal(timer, TextOf("TimerText"));
        Assert.Equal(position, manager.Cars[0].transform.position);
        // 60 frames is 1 s of game time at scale 1, enough to change the timer text.
        Do("click ScriptManager TooglePauseScreen false", "frames 60");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shows("PausedScreen"));
        Assert.NotEqual(timer, TextOf("TimerText"));

        Do("click ScriptManager ReplayGame", "frames 2");
        Assert.NotSame(manager, Script<ScriptManager>("ScriptManager"));
        // The replayed level starts again from level 1's default of 300 s, shown as 5 minutes and
        // 0 seconds.
        Assert.Equal("Time: 5:0", TextOf("TimerText"));
        Do("click ScriptManager MainMenu", "frames 1");
        Assert.Equal("MainMenu", Scene());
        Assert.Equal(3, Ads());
        Assert.True(Shows("CrossPromotionIcon"));
    }

    [Fact]
    public void LevelResultButtonsAndNextHiddenAfterTheLastLevel()
    {
        // With the icon hidden at the start, the last check passes only if the way back to
        // MainMenu shows it again.
        Do("click CrossPromotion hideCPIcon");
        PlayerPrefs.SetInt("Currentlevel", 10);
        SceneManager.LoadScene("levelComplete");
        Do("frames 2");
        Assert.Equal(1, Ads());
        Do("click LevelResult MoreGames", "click LevelResult NextLevel", "frames 3");
        Assert.True(Logged("open https://play.google.com/store/apps/dev?id=1000000000000000002"));
        // Currentlevel holds the level to play next, so NextLevel from 10 starts level 10.
        Assert.True(Logged("Flurry event: Level 10 Started"));

        PlayerPrefs.SetInt("Currentlevel", 11);
        SceneManager.LoadScene("levelComplete");
        Do("frames 2");
        // No Next button appears past level 10, and the spawn table gives level 11 no cars.
        Assert.False(Shows("NextButton"));
        Do("click LevelResult Replay", "frames 1");
        Assert.Equal("MainGame", Scene());
        SceneManager.LoadScene("LevelFailed");
        Do("frames 2", "click LevelResult MainMenu", "frames 1");
        Assert.Equal("MainMenu", Scene());
        Assert.Equal(4, Ads());
        Assert.True(Shows("CrossPromotionIcon"));
    }

    [Fact]
    public void AdsStartEveryNetworkAndShowInPriorityOrder()
    {
        Assert.True(Logged("AdMob banner shown"));
        AdsInappManager ads = Script<AdsInappManager>("AdsInappManager");
        ads.showInterstitialAd();
        ads.showInterstitialAd();
        // The first interstitial goes to the video network and the second to the next network in
        // priority order, so the order of calls matters.
        Assert.Equal(new[] { "Unity Ads shows video", "Chartboost shows interstitial GameScreen" }, Engine.Output.FindAll(line => line.Contains(" shows ")));
        Assert.True(ads.isRewardedVideoAvailable());
        ads.showRewardedVideo();
        Assert.True(Logged("Chartboost shows rewarded video Default"));
        ads.logEvent("event");
        Assert.True(Logged("Flurry event: event"));
        ads.hideBannerAd();
        Assert.True(Logged("AdMob banner hidden"));
    }

    [Fact]
    public void RemovedAdsShowNoInterstitialOrBannerButRewardedVideo()
    {
        Engine.Reset();
        // Saved before start-up, so the ads manager sees the purchase from its first frame.
        PlayerPrefs.SetInt("inAppPurchased", 1);
        Host.Start();
        AdsInappManager ads = Script<AdsInappManager>("AdsInappManager");
        ads.showInterstitialAd();
        ads.hideBannerAd();
        // Ads counts only lines containing " shows ", so hiding the banner cannot change this
        // count.
        Assert.Equal(0, Ads());
        Assert.False(Logged("AdMob banner shown"));
        ads.showRewardedVideo();
        Assert.Equal(1, Ads());
    }

    [Fact]
    public void LoadGameLoadsThePlaceholderScene()
    {
        Do("click LoadGame StartGame", "frames 1");
        // The command loads a scene of this name in the next frame.
        Assert.Equal("Free_w.props", Scene());
    }
}
