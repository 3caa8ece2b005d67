// What the skater runner does, and the rules it rests on, played from the example.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunnerTests : Play
{
    static PlayerController Player => Get<PlayerController>("Player");
    static int Score => InGameUIController.Static.inGameScoreCount;
    static int Coins => InGameUIController.Static.inGameCoinCount;

    /// <summary>
    /// The splash hands over to MainMenu between 1.96 and 2.02 seconds, so waiting 2.1 seconds
    /// lands on the menu.
    /// </summary>
    void MainMenu(string prefs = "") { Start("runner", prefs); Do("wait 2.1"); }

    void Gameplay(string control = "Buttons", string prefs = "")
    {
        MainMenu(prefs);
        // The steps are Play on the menu, Play on character selection, then a control choice.
        // Loading takes between 1.3 and 1.5 seconds, so waiting 1.6 seconds reaches gameplay.
        Do("click Play; wait 0.1; click Play; wait 0.1; click " + control + "; wait 1.6");
    }

    /// <summary>
    /// Forces the player back to alive so that another crash can happen, puts it at the given x and
    /// reports a touch with an obstacle. The crash test shows that x chooses the crash animation.
    /// </summary>
    void Crash(float x)
    {
        Player.CurrentState = PlayerController.PlayerStates.PayerAlive;
        Player.transform.position = new Vector3(x, 0, Player.transform.position.z);
        Do("wait 0.02; touch Player Obstacle; wait 0.02");
    }

    [Fact]
    public void SplashFadesTheLogoInThenLoadsTheMenu()
    {
        Start("runner");
        // Cleared first so that the check below proves the splash itself sets NeverSleep.
        Screen.sleepTimeout = 0;
        Do("wait 0.5");
        // The logo's alpha is about 0.5 after half a second and exactly 1 by 1.96 seconds.
        Assert.Equal(0.5f, Get<GUITexture>("Logo").color.a, 1);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Do("wait 1.46");
        Assert.Equal(1f, Get<GUITexture>("Logo").color.a);
        Assert.Equal("Splash", Scene);
        Do("wait 0.06");
        Assert.Equal("MainMenu", Scene);
        // Each restart checks one way out of the splash: a mouse press reaches MainMenu within one
        // frame, and Escape quits.
        Start("runner");
        Do("mouse down; wait 0.02");
        Assert.Equal("MainMenu", Scene);
        Start("runner");
        Do("key Escape; wait 0.02");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MainMenuButtonsAndTheSavedCoins()
    {
        MainMenu("TotalCoins=1234");
        Assert.Equal("1234", Get<TextMesh>("TotalCoins").text);
        // A held button shows its down texture and goes back to the up texture once released.
        Do("hold Review; wait 0.02");
        Assert.Equal("button_down", Get<MeshRenderer>("Review").material.mainTexture.name);
        Do("release Review; click More; wait 0.1");
        Assert.Equal("button_up", Get<MeshRenderer>("Review").material.mainTexture.name);
        Assert.Equal(4, log.Count(l => l.StartsWith("open URL")));
        Do("click Store; wait 0.1");
        Assert.True(Shown("StorePanel") && !Shown("MainMenu"));
        // Play and Exit each need a fresh menu, since the step before leaves it or quits.
        MainMenu();
        Do("click Play; wait 0.1");
        Assert.True(Shown("PlayerSelection") && !Shown("MainMenu"));
        MainMenu();
        Do("click Exit; wait 0.1");
        Assert.True(Engine.quit);
        MainMenu();
        // Escape on the main menu quits straight away.
        Do("press Escape; wait 0.1");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SelectionCyclesFiveCharactersWithWrapAndGoesBack()
    {
        // Player3_Purchased=1 marks the fourth character as owned, so it shows Play rather than
        // Buy; the first character is free.
        MainMenu("Player3_Purchased=1");
        Do("click Play; wait 0.1");
        Assert.Equal(("Hitler", "Free"), (Get<TextMesh>("PlayerName").text, Get<TextMesh>("PlayerCost").text));
        Assert.True(Shown("Play") && !Shown("Buy"));
        // Next saves the new PlayerIndex and swaps the model and skateboard textures to that
        // index.
        Do("click Next; wait 0.1");
        Assert.Equal(("Stalin", "1000"), (Get<TextMesh>("PlayerName").text, Get<TextMesh>("PlayerCost").text));
        Assert.True(Shown("Buy") && !Shown("Play"));
        Assert.Equal("player_1", Get<MeshRenderer>("PlayerModel").material.mainTexture.name);
        Assert.Equal("skateboard_1", Get<MeshRenderer>("SkateBoard").material.mainTexture.name);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerIndex"));
        Do("click Next; wait 0.1; click Next; wait 0.1");
        Assert.Equal(("Napoleon", "7000"), (Get<TextMesh>("PlayerName").text, Get<TextMesh>("PlayerCost").text));
        Assert.True(Shown("Play") && !Shown("Buy"));
        Do("click Next; wait 0.1");
        Assert.Equal(("Rajini", "10000"), (Get<TextMesh>("PlayerName").text, Get<TextMesh>("PlayerCost").text));
        // Next from the fifth character wraps to index 0, and Previous from 0 wraps to 4.
        Do("click Next; wait 0.1");
        Assert.Equal(0, PlayerSelection.player_Index);
        Do("click Previous; wait 0.1");
        Assert.Equal(4, PlayerSelection.player_Index);
        Do("click Back; wait 0.1");
        Assert.True(Shown("MainMenu") && !Shown("PlayerSelection"));
        // Escape on the selection screen goes back to the menu without quitting.
        Do("click Play; wait 0.1; press Escape; wait 0.1");
        Assert.True(Shown("MainMenu") && !Shown("PlayerSelection") && !Engine.quit);
    }

    [Fact]
    public void BuyingWithAndWithoutEnoughCoins()
    {
        // With 5000 coins the third character costs 4000. No closes the panel without buying; Yes
        // leaves 1000 in the prefs and on screen and marks the character as bought.
        MainMenu("TotalCoins=5000");
        Do("click Play; wait 0.1; click Next; wait 0.1; click Next; wait 0.1; click Buy; wait 0.1");
        Assert.True(Shown("BuyPanel") && !Shown("PlayerSelection"));
        Assert.Equal("4000", Get<TextMesh>("Price").text);
        Do("click No; wait 0.1");
        Assert.True(Shown("PlayerSelection") && Shown("Buy") && !Shown("BuyPanel"));
        Do("click Buy; wait 0.1; click Yes; wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("Player2_Purchased"));
        Assert.Equal(1000, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("1000", Get<TextMesh>("TotalCoins").text);
        Assert.True(Shown("PlayerSelection") && Shown("Play") && !Shown("Buy"));
        // The fourth character costs 7000, more than the 1000 left, so NotEnoughCoins shows
        // instead of the buy panel.
        Do("click Next; wait 0.1; click Buy; wait 0.1");
        Assert.True(Shown("NotEnoughCoins") && !Shown("BuyPanel"));
        Do("click Okay; wait 0.1");
        Assert.True(!Shown("NotEnoughCoins") && Shown("PlayerSelection"));
        // The second character costs 1000, equal to the coins left, which is enough to open the
        // buy panel. Escape from that panel goes straight to the main menu.
        Do("click Previous; wait 0.1; click Previous; wait 0.1; click Buy; wait 0.1");
        Assert.True(Shown("BuyPanel") && Get<TextMesh>("Price").text == "1000");
        Do("press Escape; wait 0.1");
        Assert.True(Shown("MainMenu") && !Shown("BuyPanel"));
    }

    [Fact]
    public void ControlSelectionSavesTheChoiceAndLoadsGameplay()
    {
        MainMenu();
        Do("click Play; wait 0.1; click Play; wait 0.1");
        Assert.True(Shown("ControlSelection") && !Shown("PlayerSelection"));
        // Accelerometer saves control index 1 and shows Loading; the gameplay scene replaces
        // MainMenu between 1.3 and 1.5 seconds later.
        Do("click Accelerometer; wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("ControlSlectionIndex"));
        Assert.True(Shown("Loading") && !Shown("ControlSelection"));
        Do("wait 1.3");
        Assert.Equal("MainMenu", Scene);
        Do("wait 0.2");
        Assert.Equal("gameplay", Scene);
    }

    [Fact]
    public void ButtonsShowTheControlsAndTheCountdown()
    {
        Gameplay();
        // The default of 9 makes this check prove that Buttons saved 0, rather than that the key
        // was never written.
        Assert.Equal(0, PlayerPrefs.GetInt("ControlSlectionIndex", 9));
        Assert.True(Shown("Left") && Shown("Jump") && Shown("CountDown") && !Shown("TiltInfo"));
        Do("wait 2");
        Assert.False(Shown("Tutorials") || Shown("CountDown"));
    }

    [Fact]
    public void TiltTutorialStepsInOrderForTheFirstThreeRuns()
    {
        // A saved count of 2 still shows the tilt tutorial and raises the count to 3; with 3
        // saved, the next run goes straight to the countdown.
        Gameplay("Accelerometer", "AccelerationTutorials=2");
        Assert.Equal(3, PlayerPrefs.GetInt("AccelerationTutorials"));
        Assert.True(Shown("TiltInfo") && !Shown("Left") && !Shown("CountDown"));
        // The steps must come in order. A swipe down during the tilt step does nothing, and the
        // swipe-up step appears within about 3 seconds. Swipe up then leads to the swipe-down
        // step, and swipe down starts the countdown.
        Do("swipe down; wait 0.1");
        Assert.False(Shown("SwipeDownInfo") || Shown("CountDown"));
        Do("wait 3");
        Assert.True(Shown("SwipeUpInfo") && !Shown("TiltInfo"));
        Do("swipe up; wait 0.1");
        Assert.True(Shown("SwipeDownInfo") && !Shown("SwipeUpInfo"));
        Do("swipe down; wait 0.1");
        Assert.True(Shown("CountDown") && !Shown("SwipeDownInfo"));
        Do("wait 2");
        Assert.False(Shown("Tutorials"));
        Gameplay("Accelerometer", "AccelerationTutorials=3");
        Assert.True(Shown("CountDown") && !Shown("TiltInfo") && !Shown("Left"));
    }

    [Fact]
    public void RunningSteeringJumpingAndBending()
    {
        Gameplay();
        // At speed 8 the player must cover about 12.8 in z over one second, to the nearest whole
        // unit.
        Assert.Equal(8f, Player.speed);
        float z = Player.transform.position.z;
        Do("wait 1");
        Assert.Equal(12.8f, Player.transform.position.z - z, 0);
        Assert.True(Get<AudioSource>("SkateLoop").enabled);
        Do("hold Left; wait 0.5");
        Assert.True(Player.transform.position.x < -0.5f);
        Do("release Left; hold Right; wait 1");
        Assert.True(Player.transform.position.x > 0.5f);
        Do("release Right; wait 0.02");
        // Releasing the steering buttons sets the lerp target back to 0.
        Assert.Equal(0, Player.HorizontalLerpTarget);
        // Space lifts the player and disables the skating loop. The jump sound plays once, between
        // 0.8 and 1.0 seconds after the jump starts, and the player ends at y 0.
        Do("key Space; wait 0.1");
        Assert.True(Player.transform.position.y > 0 && !Get<AudioSource>("SkateLoop").enabled);
        Do("wait 0.4; release Space; wait 0.3");
        Assert.False(Said("sound Jump"));
        Do("wait 0.2");
        Assert.True(Said("sound Jump"));
        Do("wait 1");
        Assert.Single(log.Where(l => l == "sound Jump"));
        Assert.Equal(0, Player.transform.position.y);
        // Down shrinks the character controller to height 1, with its centre at y 0.5.
        Do("click Down; wait 0.1");
        Assert.Equal(1, Get<CharacterController>("Player").height);
        Assert.Equal(new Vector3(0, 0.5f, 0), Get<CharacterController>("Player").center);
        Gameplay("Accelerometer", "AccelerationTutorials=3");
        // A tilt of 0.25 sets the lerp target to 1.5. A tilt of -0.5 held for 3 seconds takes the
        // player past x -2 while it runs on more than 20 in z.
        Do("tilt 0.25; wait 0.1");
        Assert.Equal(1.5f, Player.HorizontalLerpTarget);
        z = Player.transform.position.z;
        Do("tilt -0.5; wait 3");
        Assert.True(Player.transform.position.x < -2 && Player.transform.position.z > z + 20);
    }

    [Fact]
    public void Start_AMalformedCommandIsToldAndTheNextOneIsRead()
    {
        Start("runner");
        // Each of the eight malformed commands is reported and skipped, and the valid wait 2.1
        // still reaches MainMenu.
        Do("wait; wait abc; tap 1; key Foo; press Foo; touch Player; tilt x; mouse sideways; wait 2.1");
        Assert.Equal(8, log.Count(l => l.StartsWith("bad command: ")));
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void ASwipeCountsOncePerTouchAndClearsWhenItEnds()
    {
        Gameplay();
        // Replaces the touch list with a single touch at x 640 and runs one frame.
        void Touch(TouchPhase phase, float y)
        {
            Input.touches = new[] { new UnityEngine.Touch { phase = phase, position = new Vector2(640, y) } };
            Do("wait 0.02");
        }
        // A touch that begins at y 360 and moves to 380 is a 20-pixel upward swipe, which sets
        // isJump. Moving down to 330 in the same touch must not set isDown, and the touch ending
        // clears isJump.
        Touch(TouchPhase.Began, 360);
        Touch(TouchPhase.Moved, 380);
        Assert.True(InputController.Static.isJump);
        Touch(TouchPhase.Moved, 330);
        Assert.False(InputController.Static.isDown);
        Touch(TouchPhase.Ended, 330);
        Assert.False(InputController.Static.isJump);
    }

    [Fact]
    public void CoinsMagnetAndMultiplier()
    {
        Gameplay();
        // With the multiplier at 0 a coin counts 1 coin and 40 score. Its moveToPlayer flag is set
        // and then cleared within 1.5 seconds.
        GameController.Static.CoinMultipler = 0;
        Do("touch Player Coin; wait 0.02");
        Assert.Equal((1, 40), (Coins, Score));
        Assert.True(Said("sound coinhit") && All<coinControl>().Single(c => c.moveToPlayer));
        Do("wait 1.5");
        Assert.DoesNotContain(All<coinControl>(), c => c.moveToPlayer);
        // The multiplier pickup sets CoinMultipler to 1 and hides itself; the next coin still adds
        // one, for 2.
        Do("touch Player Multiplier; wait 0.02");
        Assert.Equal(1, GameController.Static.CoinMultipler);
        Assert.False(Shown("Multiplier"));
        Do("touch Player Coin; wait 0.02");
        Assert.Equal(2, Coins);
        int coins = All<coinControl>().Count();
        // The magnet removes more than one coin within 3 seconds, stays on through 9.9 seconds and
        // is off by 10.
        Do("touch Player Magnet; wait 0.02");
        Assert.True(coinControl.isONMagetPower && Said("sound pickup") && !Shown("Magnet"));
        Do("wait 3");
        Assert.True(All<coinControl>().Count() < coins - 1);
        Do("wait 6.9");
        Assert.True(coinControl.isONMagetPower);
        Do("wait 0.1");
        Assert.False(coinControl.isONMagetPower);
    }

    [Fact]
    public void TrackMarkers()
    {
        Gameplay();
        int raised = 0;
        // Counts CreateNewWay events. Two touches with the marker raise it once, and the marker is
        // hidden after the first.
        System.EventHandler count = (sender, args) => raised++;
        PlayerController.CreateNewWay += count;
        Do("touch Player CreateNewWay; wait 0.02; touch Player CreateNewWay; wait 0.02");
        PlayerController.CreateNewWay -= count;
        Assert.Equal(1, raised);
        Assert.False(Shown("CreateNewWay"));
        // A DeleteThis touch removes the track piece between 29.9 and 30.1 seconds later.
        Do("touch Player DeleteThis; wait 29.9");
        Assert.True(Shown("TrackPiece"));
        Do("wait 0.2");
        Assert.False(Shown("TrackPiece"));
    }

    [Fact]
    public void ACrashEndsTheRunAndSavesItsCoinsOnce()
    {
        Gameplay("Buttons", "TotalCoins=100");
        Do("touch Player Coin; wait 0.02");
        // A crash at x 1 chooses crashLeft; the later ones at -1 and -1.5 choose crash and
        // crashRight.
        Crash(1);
        Assert.Equal("crashLeft", Get<Animator>("Player").state);
        Assert.True(Said("sound Crash") && Said("sound GameEnd") && Said("stop SkateLoop"));
        Assert.All(All<carMovement>(), car => Assert.Equal(0, car.Speed));
        Do("wait 0.3");
        // 0.32 seconds after the hit the player is at y 0.79, to two decimals.
        Assert.Equal(0.79f, Player.transform.position.y, 2);
        Do("wait 1.1");
        // The end panel appears between 1.42 and 1.52 seconds after the hit, replacing the HUD and
        // muting the music.
        Assert.False(Shown("EndPanel"));
        Do("wait 0.1");
        Assert.True(Shown("EndPanel") && !Shown("HUD") && Said("volume Music 0"));
        Assert.Equal(("" + Score, "1"), (Get<TextMesh>("EndScore").text, Get<TextMesh>("EndCoins").text));
        // The 100 saved coins plus the 1 collected give 101, and the two further crashes must not
        // add it again.
        Assert.Equal(101, PlayerPrefs.GetInt("TotalCoins"));
        Crash(-1);
        Assert.Equal("crash", Get<Animator>("Player").state);
        Do("wait 0.32");
        Crash(-1.5f);
        Assert.Equal("crashRight", Get<Animator>("Player").state);
        Do("wait 1.6");
        Assert.Equal(101, PlayerPrefs.GetInt("TotalCoins"));
        Do("click exit; wait 0.1");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal("101", Get<TextMesh>("TotalCoins").text);
    }

    [Fact]
    public void PlayAfterACrashRespawns()
    {
        Gameplay();
        Crash(0);
        Do("wait 1.6");
        // Hidden first, so seeing Left after Play shows that Play turns it back on.
        Obj("LeftControls").SetActive(false);
        float z = Player.transform.position.z;
        // Play after a crash clears every Obstacle, moves the player 70 back in z and restores the
        // music and HUD. The run then moves forward again within half a second.
        Do("click Play; wait 0.04");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Obstacle"));
        Assert.Equal(z - 70, Player.transform.position.z, 0);
        Assert.True(Said("volume Music 1") && Shown("HUD") && Shown("Left") && !Shown("EndPanel"));
        Do("wait 0.5");
        Assert.True(Player.transform.position.z > z - 70 + 5);
    }

    [Fact]
    public void CarsMoveNearThePlayerStopAtACrashAndScoreWhenUnseen()
    {
        Gameplay();
        // Traffic0 is near the player and Traffic1 is far. Only the near car moves, 5 units per
        // second forward, and turned round it moves backward at the same rate.
        Transform near = Obj("Traffic0").transform.children[0], far = Obj("Traffic1").transform.children[0];
        float nearZ = near.position.z, farZ = far.position.z;
        Do("wait 1");
        Assert.Equal(nearZ + 5, near.position.z, 1);
        Assert.Equal(farZ, far.position.z);
        near.rotation = Quaternion.Euler(0, 180, 0);
        nearZ = near.position.z;
        Do("wait 0.2");
        Assert.Equal(nearZ - 1, near.position.z, 1);
        // After a crash the near car stays still. Reporting a car unseen scores 20 and hides
        // Traffic0.
        Crash(0);
        nearZ = near.position.z;
        Do("wait 0.5");
        Assert.Equal(nearZ, near.position.z);
        Do("unseen Car; wait 0.02");
        Assert.Equal(20, Score);
        Assert.False(Shown("Traffic0"));
    }

    [Fact]
    public void OnlyRandomlyPickedCoinGroupsStay()
    {
        Gameplay();
        // Groups that are gone read as null, and one or two must remain, each active.
        var groups = Get<coingroupenabler>("CoinGroups").coinGroups.Where(g => g != null).ToList();
        Assert.InRange(groups.Count, 1, 2);
        Assert.All(groups, g => Assert.True(g.activeSelf));
    }

    [Fact]
    public void GTakesAScreenshotWithACounter()
    {
        Gameplay();
        // G saves a screenshot named by screen size and a counter; the counter starts at 0 and is
        // saved as 1 afterwards.
        Do("press G; wait 0.04");
        string file = "ScreenShot-640X1136-0.png";
        byte[] png = File.ReadAllBytes(file);
        File.Delete(file);
        // Bytes 16 to 23 are the header's width and height, big-endian, after the 8-byte signature
        // and the chunk's length and type: 2·256+128 = 640 and 4·256+112 = 1136.
        Assert.Equal(new byte[] { 0, 0, 2, 128, 0, 0, 4, 112 }, png.Skip(16).Take(8));
        Assert.Equal(1, PlayerPrefs.GetInt("number"));
        Assert.True(Said("screenshot saved " + file));
    }

    [Fact]
    public void TheCleanUpVolumeRemovesWhatEntersIt()
    {
        Gameplay();
        // After a Car touches the clean-up volume, exactly one object named Car must remain.
        Do("touch CleanUp Car; wait 0.02");
        Assert.Single(Engine.objects.Where(g => g.name == "Car"));
    }
}
