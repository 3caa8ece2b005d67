// What the traffic racer does, and the rules it rests on, played from the example.
using System.Linq;
using UnityEngine;
using Xunit;

public class RacerTests : Play
{
    /// <summary>
    /// Tap points for the menu boxes, stacked at x 640 from y 240 down in steps of 100. They hit
    /// the first to fourth box of whichever menu is up, so their meaning depends on that menu. In
    /// the pause menu Play resumes, Options restarts and Third goes to the main menu. At game over
    /// Play restarts and Options goes to the main menu.
    /// </summary>
    const string Play = "tap 640 240", Options = "tap 640 340", Third = "tap 640 440", Quit = "tap 640 540";
    /// <summary>
    /// Yes and No are the two boxes of the quit prompt, Sound is the toggle on the settings screen
    /// and Pause is the in-game pause button.
    /// </summary>
    const string Yes = "tap 510 640", No = "tap 770 640", Sound = "tap 800 240", Pause = "tap 1210 70";

    static Main.MainStates State => Main.Instance.mainstate;
    static GamePlayer Car => GamePlayer.Instance;

    /// <summary>
    /// The preloader hands over to Main between 0.46 and 0.52 seconds, so waiting 0.6 seconds
    /// leaves the main menu up.
    /// </summary>
    void Menu(string prefs = "") { Start("racer", prefs); Do("wait 0.6"); }
    void Run() { Menu(); Do(Play + "; wait 0.2"); }

    /// <summary>
    /// Waits two seconds so that an enemy is active, puts the player's car on it and reports the
    /// hit-scanner touch that starts the crash. First throws if no enemy is active by then.
    /// </summary>
    void Crash()
    {
        Do("wait 2");
        Enemy enemy = All<Enemy>().First(e => e.isActive);
        Car.transform.position = enemy.transform.position;
        Do("touch HitScanner Enemy; wait 0.1");
    }

    [Fact]
    public void PreloaderBannerFillsTheScreenThenLoadsMain()
    {
        Start("racer");
        // The banner is inset one pixel past every edge of the 1280 by 720 screen: x and y at -1,
        // width 1280 + 2 and height 720 + 2.
        Assert.Equal(new Rect(-1, -1, 1282, 722), Get<GUITexture>("Banner").pixelInset);
        Do("wait 0.46");
        Assert.Equal("Preloader", Scene);
        Do("wait 0.06");
        Assert.Equal("Main", Scene);
    }

    [Fact]
    public void MainMenuShowsItsBoxesBannerAndAdAndTriesSignIn()
    {
        Menu();
        Assert.Equal(new[] { "play", "options", "quit" }, Boxes());
        Assert.True(Get<GUITexture>("MenuBackground").enabled);
        // The sign-in callback always receives false here, so the menu is expected to log Success:
        // False.
        Assert.True(Said("ad: banner shown") && Said("ad: sequence 0") && Said("Success: False"));
        Assert.Equal(12f, Camera.main.orthographicSize);
    }

    [Fact]
    public void QuitAsksFirstNoReturnsYesQuits()
    {
        Menu();
        // Escape on the main menu opens the quit prompt rather than quitting; in this sequence it
        // is Yes on that prompt that sets Engine.quit.
        Do("press Escape; wait 0.1");
        Assert.Equal(Main.MainStates.QUIT, State);
        Assert.True(Said("ad: sequence 4"));
        Assert.Equal(new[] { "quitYes", "quitNo" }, Boxes());
        Do(No + "; wait 0.1");
        Assert.Equal(Main.MainStates.MENU, State);
        Do(Quit + "; wait 0.1;" + Yes + "; wait 0.1");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SettingsFlipAndSaveTheSoundOpenMoreAndGoBack()
    {
        Menu();
        Do(Options + "; wait 0.1");
        Assert.Equal(new[] { "music", "soundsOn", "more", "quit" }, Boxes());
        // One toggle turns off both music and effects and saves musicenabled as 0; the box then
        // changes to soundsOff.
        Do(Sound + "; wait 0.1");
        Assert.False(Preferences.Instance.musicEnabled || Preferences.Instance.fxEnabled);
        Assert.Equal(0, PlayerPrefs.GetInt("musicenabled"));
        Assert.Contains("soundsOff", Boxes());
        // On the settings screen Third is the more box, which opens the developer's store page,
        // and Quit is the fourth box, which leads back to the menu instead of quitting.
        Do(Third + "; wait 0.1");
        Assert.Contains(log, l => l.StartsWith("open URL https://play.google.com/store/apps/developer"));
        Do(Quit + "; wait 0.1");
        Assert.Equal(Main.MainStates.MENU, State);
    }

    [Fact]
    public void ARunSpawnsCarsAndPickupsScrollsTheRoadAndShowsTheHud()
    {
        Run();
        Assert.True(Said("ad: banner hidden") && Said("play LevelMusic: level_music") && Said("play BikeSound: engine"));
        // After about 3.2 seconds of play the following are expected: enemies at speed 32 or more,
        // an active pickup and the road texture scrolled past -6. A lit lamp must stand at x -8.5,
        // another lamp at 8.5 below z 100, and every HUD text must be enabled.
        Do("wait 3");
        Assert.True(Said("play PlayerCar(Clone): motor"));
        Assert.Contains(All<Enemy>(), e => e.isActive && e.speedAcceleration >= 32);
        Assert.Contains(All<PowerUp>(), p => p.isActive);
        Assert.True(Get<Road>("Road").mesh.material.mainTextureOffset.y < -6);
        var lamps = All<Lamppost>().Where(l => l.isActive).ToList();
        Assert.Contains(lamps, l => l.transform.position.x == -8.5f && l.slight.enabled);
        Assert.Contains(lamps, l => l.transform.position.x == 8.5f && l.transform.position.z < 100);
        Assert.True(All<UnityEngine.UI.Text>().All(text => text.enabled));
        // About 0.13 km after 3.2 seconds, shown in the same three-and-three digit form as the
        // 12345 case below.
        Assert.Matches(@"^Distance: 000\.13\d Km$", Get<UnityEngine.UI.Text>("Distance").text);
        Assert.Matches(@"^Score: 3\d$", Get<UnityEngine.UI.Text>("Score").text);
        Assert.Equal("Coins: 0", Get<UnityEngine.UI.Text>("Coins").text);
    }

    [Fact]
    public void LamppostsArePutAwayPastTheDisablerPointAndAtGameOver()
    {
        Run();
        Do("wait 8");
        // These lamps are taken while still active. One 0.02-second frame later each must be put
        // away, and put-away lamps are parked at x -120.
        var passed = All<Lamppost>().Where(l => l.isActive && l.transform.position.z < LevelManager.disablerPoint).ToList();
        Do("wait 0.02");
        Assert.All(passed, l => Assert.False(l.isActive));
        Assert.Contains(All<Lamppost>(), l => !l.isActive && l.transform.position.x == -120);
        Crash();
        // 1.1 seconds after the crash no lamp may be active or lit.
        Do("wait 1.1");
        Assert.DoesNotContain(All<Lamppost>(), l => l.isActive || l.slight.enabled);
    }

    [Fact]
    public void SpawnSpeedAndIntervalGrowWithCoinsAndPatternsDoNotRepeat()
    {
        Run();
        LevelManager level = LevelManager.Instance;
        // With 86 coins the log's argument is 1 + 86/50 = 2.72. The spawn timer must fall from 0.8
        // by 0.15 per unit of that growth. Each active enemy's speed must lie between 32 +
        // 3·growth and 1.25 times that.
        Car.Coins = 86;
        level.CreateArray();
        float growth = Mathf.Log(1 + 86 / 50f, LevelManager.EulerNumber);
        Assert.Equal(0.8f - 0.15f * growth, level.spawntimer, 4);
        Assert.All(All<Enemy>().Where(e => e.isActive), e => Assert.InRange(e.speedAcceleration, 32 + 3 * growth, (32 + 3 * growth) * 1.25f));
        int enemies = All<Enemy>().Count();
        // Twenty more waves must add enemy objects, so repeated CreateArray calls grow the set of
        // enemies.
        for (int i = 0; i < 20; i++) level.CreateArray();
        Assert.True(All<Enemy>().Count() > enemies);
        var patterns = level.callArray.ToList();
        int last = -1;
        // Each round clears every enemy and spawns one wave. It then finds the wave's pattern as
        // the first one whose listed x values all have an active enemy at spawndistance. That
        // index must differ from the previous round's, and the starting -1 lets the first round
        // match anything.
        for (int i = 0; i < 30; i++)
        {
            foreach (Enemy e in All<Enemy>()) e.Deativate();
            level.CreateArray();
            int now = patterns.FindIndex(p => p.enemy_position.All(x => All<Enemy>().Any(e => e.isActive && e.transform.position.x == x && e.transform.position.z == level.spawndistance)));
            Assert.NotEqual(last, now);
            last = now;
        }
    }

    [Fact]
    public void KeysAndTiltSteerWithinTheLimitTiltingTheCarAndTurningTheWheels()
    {
        Run();
        // A held RightArrow moves the car right, rolls it (positive z in its local rotation) and
        // turns the front wheels away from identity.
        Do("key RightArrow; wait 0.2");
        Assert.True(Car.transform.position.x > 1);
        Assert.True(Car.transform.localRotation.z > 0);
        Assert.NotEqual(Quaternion.identity.w, Car.F_Wheels[0].transform.localRotation.w);
        Do("wait 1; release RightArrow; wait 0.1");
        // After 1.2 seconds the car rests at the limit, with up to 0.2 of slack past it, and A
        // steers it to the mirrored limit on the left.
        Assert.InRange(Car.transform.position.x, Car.limit, Car.limit + 0.2f);
        Do("key A; wait 2; release A; wait 0.1");
        Assert.InRange(Car.transform.position.x, -Car.limit - 0.2f, -Car.limit);
        // A short D press from the left limit leaves x between -2 and -1, a start well inside both
        // limits for the tilt check.
        Do("key D; wait 0.3; release D; wait 0.02");
        float x = Car.transform.position.x;
        Assert.InRange(x, -2, -1);
        // A tilt of 0.5 held for half a second must move the car 2.5 to the right, to one decimal
        // place.
        Do("tilt 0.5; wait 0.5");
        Assert.Equal(x + 2.5f, Car.transform.position.x, 1);
    }

    [Fact]
    public void CoinsAndSacksAddAndGoBackToTheirPool()
    {
        Run();
        // A coin adds 25, and afterwards exactly three pooled coins must be inactive and parked at
        // x -120.
        Do("wait 2; touch HitScanner Coin; wait 0.02");
        Assert.Equal(25, Car.Coins);
        Assert.True(Said("sound coin"));
        Assert.Equal(3, All<PowerUp>().Count(p => p.name == "Coin(Clone)" && !p.isActive && p.transform.position.x == -120));
        // A sack adds 100, taking the coins from 25 to 125, and the score must be at least that.
        Do("touch HitScanner Sack; wait 0.02");
        Assert.Equal(125, Car.Coins);
        Assert.True(Car.Score >= 125 && Said("sound bag"));
    }

    [Fact]
    public void ACrashStopsTheCarSkidsTheLaneEndsTheGameAndSavesTheScore()
    {
        // Saved scores of 300, 100 and 0 with 200 coins at the crash give the table 300, 200, 100,
        // and the new second place is written to score_1 straight away.
        Menu("fxenabled=1;musicenabled=1;score_0=300;score_1=100;score_2=0");
        Do(Play + "; wait 0.2");
        Car.Coins = 200;
        Crash();
        Assert.True(Said("sound crash") && Said("sound crash_glass") && Said("vibrate"));
        Assert.Contains(All<Enemy>(), e => e.isActive && e.speedAcceleration == 0);
        Assert.Equal(new[] { 300, 200, 100 }, Preferences.Instance.score);
        Assert.Equal(200, PlayerPrefs.GetInt("score_1"));
        // Game over arrives between 0.9 and 1.1 seconds after the hit, counting the 0.1-second
        // wait inside Crash.
        Do("wait 0.8");
        Assert.NotEqual(Main.MainStates.GAMEOVER, State);
        Do("wait 0.2");
        Assert.Equal(Main.MainStates.GAMEOVER, State);
        Assert.True(Said("ad: sequence 3"));
        Assert.Equal(new[] { "restart", "mainMenu", "share" }, Boxes());
    }

    [Fact]
    public void StopAllCarsSkidsOnlyTheCarsInThePlayersLane()
    {
        Run();
        Enemy[] enemies = All<Enemy>().Take(2).ToArray();
        // Two enemies stand at z 10 with speed 40, one at x 1 and one at x 3. StopAllCars must
        // stop only the one at x 1, which counts as the player's lane.
        enemies[0].Activate(new Vector3(1, 0, 10), 40);
        enemies[1].Activate(new Vector3(3, 0, 10), 40);
        LevelManager.Instance.StopAllCars();
        Do("wait 1");
        Assert.Equal(0, enemies[0].speedAcceleration);
        Assert.Equal(40, enemies[1].speedAcceleration);
    }

    [Fact]
    public void PauseResumeRestartAndMainMenu()
    {
        Run();
        Do(Pause + "; wait 0.1");
        Assert.Equal(Main.MainStates.PAUSE, State);
        Assert.True(Said("ad: sequence 2") && Said("stop LevelMusic"));
        Assert.Equal(new[] { "resume", "restart", "mainMenu" }, Boxes());
        Do(Play + "; wait 0.1");
        Assert.Equal(LevelManager.LevelStates.GAME, LevelManager.Instance.levelstate);
        // Resuming starts the level music again, so its play line appears twice: once at the start
        // of the run and once after resuming.
        Assert.Equal(2, log.Count(l => l == "play LevelMusic: level_music"));
        // Options in the pause menu restarts the run: the state is GAME again and the distance is
        // near zero half a second later.
        Do("wait 1;" + Pause + "; wait 0.1;" + Options + "; wait 0.5");
        Assert.Equal(Main.MainStates.GAME, State);
        Assert.True(Car.Distance < 10);
        Do(Pause + "; wait 0.1;" + Third + "; wait 0.1");
        Assert.Equal(Main.MainStates.MENU, State);
        // The banner is shown twice: once on the first menu and once on the return from the pause
        // menu.
        Assert.Equal(2, log.Count(l => l == "ad: banner shown"));
    }

    [Fact]
    public void GameOverRestartsFromZeroOrReturnsToTheMenu()
    {
        Run();
        Car.Coins = 75;
        Crash();
        // At game over Play restarts with the coins back at 0 and the distance near zero. After
        // the next crash Options returns to the main menu with its three boxes.
        Do("wait 1.1;" + Play + "; wait 0.5");
        Assert.Equal(Main.MainStates.GAME, State);
        Assert.Equal(0, Car.Coins);
        Assert.True(Car.Distance < 10);
        Crash();
        Do("wait 1.1;" + Options + "; wait 0.1");
        Assert.Equal(Main.MainStates.MENU, State);
        Assert.Equal(new[] { "play", "options", "quit" }, Boxes());
    }

    [Fact]
    public void AFirstStartSavesDefaultsALaterOneLoadsThem()
    {
        // A null prefs string leaves no file, so the defaults must be saved: both sounds on and
        // three zero scores, listed in the ordinal key order of the saved table.
        Start("racer", null);
        Do("wait 0.6");
        Assert.Equal(new[] { "fxenabled=1", "musicenabled=1", "score_0=0", "score_1=0", "score_2=0" },
            PlayerPrefs.Values.Select(p => p.Key + "=" + p.Value));
        // A later start reads the file, so the saved sound settings and scores are loaded, and no
        // level music plays while music is off.
        Menu("fxenabled=0;musicenabled=0;score_0=9;score_1=5;score_2=1");
        Assert.False(Preferences.Instance.musicEnabled || Preferences.Instance.fxEnabled);
        Assert.Equal(new[] { 9, 5, 1 }, Preferences.Instance.score);
        Do(Play + "; wait 0.5");
        Assert.False(Said("play LevelMusic: level_music"));
    }

    [Fact]
    public void InsertScoreKeepsTheTopThreeInOrder()
    {
        Menu("fxenabled=1;musicenabled=1;score_0=300;score_1=200;score_2=100");
        Preferences preferences = Preferences.Instance;
        // 50 is below all three scores and changes nothing. 200 ties second place, goes in beside
        // it and pushes 100 out. 400 goes on top and becomes lastScore.
        preferences.InsertScore(50);
        Assert.Equal(new[] { 300, 200, 100 }, preferences.score);
        preferences.InsertScore(200);
        Assert.Equal(new[] { 300, 200, 200 }, preferences.score);
        preferences.InsertScore(400);
        Assert.Equal(new[] { 400, 300, 200 }, preferences.score);
        Assert.Equal(400, preferences.lastScore);
    }

    [Fact]
    public void TheShadowFollowsThePlayerCar()
    {
        Run();
        // After half a second of steering left, the shadow's x must equal the car's exactly.
        Do("key LeftArrow; wait 0.5");
        Assert.True(Car.transform.position.x < -1);
        Assert.Equal(Car.transform.position.x, Get<Projetor>("Shadow").transform.position.x);
    }

    [Fact]
    public void GuiRectsFlipToScreenSpaceAndTheDistanceKeepsItsDigits()
    {
        Run();
        GUIManager_Main gui = GUIManager_Main.Instance;
        // Read with y from the bottom of the 720-high screen, Start covers 200 to 280 from the
        // top, around the Play tap at y 240. Pause covers 20 to 120 from the top, around its tap
        // at y 70.
        Assert.Equal(new Rect(490, 440, 300, 80), gui.GUI_MainMenu_Start);
        Assert.Equal(new Rect(1160, 600, 100, 100), gui.GUI_Game_Pause);
        // 12345 shows as 012.345 Km: the value in thousandths, padded to three digits before the
        // point and kept to three after it.
        Car.Distance = 12345;
        Do("wait 0.02");
        Assert.Equal("Distance: 012.345 Km", Get<UnityEngine.UI.Text>("Distance").text);
        // During play, a tap inside the menu's Start rect must leave the state at GAME.
        Do("tap 640 235; wait 0.1");
        Assert.Equal(Main.MainStates.GAME, State);
    }
}
