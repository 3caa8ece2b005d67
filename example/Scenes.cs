// The scenes of both games, built in code from the project's classes as the editor would hold them:
// objects, components, inspector values, prefabs and blank placeholder art (textures, clips and
// styles are named only, so that `show` can tell them apart).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // Materials are assets: they outlive a scene, so the skin picked in the menu is the one played.
    static readonly Material PlayerSkin = Skin("player_0"), BoardSkin = Skin("skateboard_0");

    /// <summary>
    /// The list position is the scene's build index: Preloader 0, Main 1, Splash 2, MainMenu 3,
    /// gameplay 4. Clearing it first keeps a second Start from registering the scenes twice.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes.Clear();
        Engine.Scenes.Add(new("Preloader", Preloader));
        Engine.Scenes.Add(new("Main", Racer));
        Engine.Scenes.Add(new("Splash", Splash));
        Engine.Scenes.Add(new("MainMenu", RunnerMenu));
        Engine.Scenes.Add(new("gameplay", Gameplay));
    }

    /// <summary>
    /// The banner is created enabled, unlike the other GUI textures made by Gui.
    /// </summary>
    static void Preloader() => Add<PreLoader>(Obj("PreLoader")).banner = Gui("Banner", "banner", true);

    static void Racer()
    {
        Camera();
        GameObject main = Obj("Main");
        Add<AudioSource>(main);
        // The scene object "Main" carries both an AudioSource and the Main script.
        Add<Main>(main).Button = Clip("button");
        Add<Preferences>(Obj("Preferences"));
        SoundManager sound = Add<SoundManager>(Obj("SoundManager"));
        // The music and engine sources are child objects of the SoundManager. The effects source
        // has no clip of its own.
        sound.Level = Source("LevelMusic", sound.gameObject, "level_music");
        sound.Bike = Source("BikeSound", sound.gameObject, "engine");
        sound.effects = Source("Effects", sound.gameObject, null);
        sound.crashClip = Clip("crash");
        sound.crashClip1 = Clip("crash_glass");
        sound.coinClip = Clip("coin");
        sound.bagClip = Clip("bag");
        Add<InputManager>(Obj("InputManager"));

        GUIManager_Main gui = Add<GUIManager_Main>(Obj("GUIManager"));
        // The rectangles use the 1280x720 screen that Host sets. The menu buttons at x 490, width
        // 300, are centred on x 640 and stacked 100 pixels apart.
        gui.rects = new Rects
        {
            RECT_Screen = new Rect(0, 0, 1280, 720),
            RECT_MainMenu_Start = new Rect(490, 200, 300, 80),
            RECT_MainMenu_Options = new Rect(490, 300, 300, 80),
            RECT_MainMenu_Leaderboard = new Rect(490, 400, 300, 80),
            RECT_Quit = new Rect(490, 500, 300, 80),
            RECT_Quit_BG = new Rect(340, 80, 600, 620),
            RECT_Quit_YES = new Rect(420, 600, 180, 80),
            RECT_Quit_NO = new Rect(680, 600, 180, 80),
            RECT_Settings_Music = new Rect(340, 200, 280, 80),
            RECT_Settings_MusicOnOff = new Rect(660, 200, 280, 80),
            RECT_BtnForeground = new Rect(440, 180, 400, 420),
            RECT_BtnBackground = new Rect(430, 170, 420, 440),
            RECT_Pause = new Rect(1160, 20, 100, 100),
        };
        // Each style only carries a name, which `show` prints for the GUI boxes drawn with it.
        gui.styles = new Styles
        {
            stylePlay = Style("play"), styleOptions = Style("options"), styleLeaderboard = Style("leaderboard"),
            styleQuit = Style("quit"), styleShare = Style("share"), styleMore = Style("more"),
            styleSoundsOn = Style("soundsOn"), styleMusic = Style("music"), styleSoundsOff = Style("soundsOff"),
            stileResume = Style("resume"), styleRestart = Style("restart"), styleMainMenu = Style("mainMenu"),
            styleQuitYes = Style("quitYes"), styleQuitNo = Style("quitNo"), stylePause = Style("pause"),
        };
        // All of these start hidden: the textures through Gui's default, and the score texts
        // through Off.
        gui.guiTextures = new GUITextures
        {
            GUI_MainMenu = Gui("MenuBackground", "menu_background"),
            GUI_Quit = Gui("QuitDialog", "quit_dialog"),
            GUI_BtnForeground = Gui("ButtonsFront", "buttons_front"),
            GUI_BtnBackground = Gui("ButtonsBack", "buttons_back"),
            GUI_Settings_Tutorial = Gui("SettingsTutorial", "settings_tutorial"),
            GUI_Tutorial = Gui("Tutorial", "tutorial"),
            GUI_YouScore = Off(Add<GUIText>(Obj("YouScore"))),
            GUI_Score1 = Off(Add<GUIText>(Obj("Score1"))),
            GUI_Score2 = Off(Add<GUIText>(Obj("Score2"))),
            GUI_Score3 = Off(Add<GUIText>(Obj("Score3"))),
            Distance = Off(Add<Text>(Obj("Distance"))),
            Score = Off(Add<Text>(Obj("Score"))),
            Coins = Off(Add<Text>(Obj("Coins"))),
        };

        // The lamppost in the scene doubles as the road's decoration prefab, and its Light is the
        // one the Lamppost script switches.
        GameObject lamp = Art("Lamppost", null, "lamppost");
        Add<Lamppost>(lamp).slight = Add<Light>(lamp);
        Road road = Add<Road>(Art("Road", null, "road"));
        road.mesh = road.GetComponent<MeshRenderer>();
        // A scale of (1, 10) repeats the road texture ten times along its length.
        road.mesh.material.mainTextureScale = new Vector2(1, 10);
        road.speedRoll = 2;
        // Prefab registers the lamp with Engine.Prefab and returns the same object.
        road.decorations = new[] { Prefab(lamp) };
        road.numDecorations = 4;

        LevelManager level = Add<LevelManager>(Obj("LevelManager"));
        level.road = road;
        level.player = PlayerCar();
        level.enemys = new[] { EnemyCar("Truck"), EnemyCar("Taxi"), EnemyCar("Bus") };
        level.add_coin = Pickup("Coin");
        level.add_sack = Pickup("Sack");
        // Each pattern pairs the x positions where enemies appear with those of the add-ons, all
        // drawn from -3, 0 and 3.
        level.callArray = new[]
        {
            Pattern(new[] { -3f, 0 }, new[] { 3f, 3, 3 }),
            Pattern(new[] { 0f, 3 }, new[] { -3f, -3, -3 }),
            Pattern(new[] { -3f, 3 }, new[] { 0f, 0, 0 }),
            Pattern(new[] { 0f }, new[] { -3f, 3, 3 }),
        };
    }

    static GameObject PlayerCar()
    {
        GameObject car = Art("PlayerCar", null, "player_car");
        // The Player tag is what Host's `show` and FindGameObjectWithTag look for.
        car.tag = "Player";
        GamePlayer player = Add<GamePlayer>(car);
        player.controller = Add<CharacterController>(car);
        player.motor_sound = Add<AudioSource>(car);
        player.motor_sound.clip = Clip("motor");
        player.F_Wheels = Wheels(car);
        GameObject scanner = Obj("HitScanner", car);
        // The hit scanner is a child trigger, so contacts with the car reach PlayerHitScanner
        // rather than the car's CharacterController.
        Add<BoxCollider>(scanner).isTrigger = true;
        Add<PlayerHitScanner>(scanner).player = player;
        // The shadow is a child with its own art, and Projetor is pointed back at the car.
        Add<Projetor>(Art("Shadow", car, "shadow")).target = car.transform;
        return Prefab(car);
    }

    static GameObject EnemyCar(string name)
    {
        // The texture name is the lower-cased object name: "Truck" uses "truck".
        GameObject car = Art(name, null, name.ToLower());
        Enemy enemy = Add<Enemy>(car);
        enemy.controller = Add<CharacterController>(car);
        // Enemies keep only the wheel transforms, while the player car keeps the wheel objects
        // themselves.
        enemy.F_Wheels = Wheels(car).Select(w => w.transform).ToArray();
        // The Enemy tag and a solid box collider sit on a child "Body", not on the car root.
        GameObject body = Obj("Body", car);
        body.tag = "Enemy";
        Add<BoxCollider>(body);
        return Prefab(car);
    }

    static GameObject Pickup(string name)
    {
        GameObject item = Art(name, null, name.ToLower());
        PowerUp power = Add<PowerUp>(item);
        power.controller = Add<CharacterController>(item);
        power.starsystem = Add<ParticleSystem>(item);
        power.speedAcceleration = 30;
        // The child trigger carries the pickup's name as its tag, so a "Coin" pickup has a trigger
        // tagged "Coin".
        Trigger(Obj(name + "Trigger", item), name);
        return Prefab(item);
    }

    static CallArray Pattern(float[] enemies, float[] addOns) => new CallArray { enemy_position = enemies, addcall_position = addOns };

    static void Splash()
    {
        GUITexture logo = Gui("Logo", "logo", true);
        // The logo starts fully transparent, which `show` prints as " alpha 0.00".
        logo.color.a = 0;
        Add<SpalshScreen>(Obj("SplashScreen")).logo = logo.gameObject;
    }

    static void RunnerMenu()
    {
        Camera();
        GameObject mainPanel = Obj("MainMenu");
        MainMenuController menu = Add<MainMenuController>(mainPanel);
        // All five buttons are built on the main panel, but only the fifth, "Exit", is kept as
        // ExitButton.
        menu.ExitButton = new[] { "Play", "Store", "Review", "More", "Exit" }.Select(n => Button(n, mainPanel)).ToArray()[4];
        Add<TotalCoins>(Label("TotalCoins", mainPanel, "").gameObject);
        // The store panel starts hidden. PlayerSelection and UnSufficentCoins hold it to show it
        // later.
        GameObject store = Hidden(Art("StorePanel", null, "store"));

        GameObject selection = Hidden(Obj("PlayerSelection"));
        PlayerSelection pick = Add<PlayerSelection>(selection);
        pick.playerMaterial = PlayerSkin;
        pick.skateBoard = BoardSkin;
        // There are five skins per slot, player_0 to player_4 and skateboard_0 to skateboard_4.
        pick.playerTextures = Enumerable.Range(0, 5).Select(i => Texture("player_" + i)).ToArray();
        pick.skateBoardTex = Enumerable.Range(0, 5).Select(i => Texture("skateboard_" + i)).ToArray();
        // The preview model and board render the very Material objects PlayerSelection changes, so
        // a changed skin shows on them at once.
        Add<MeshRenderer>(Obj("PlayerModel", selection)).material = PlayerSkin;
        Add<MeshRenderer>(Obj("SkateBoard", selection)).material = BoardSkin;
        pick.playerName = Label("PlayerName", selection, "");
        pick.playerCost = Label("PlayerCost", selection, "");
        Button("Previous", selection);
        Button("Next", selection);
        pick.buyButton = Button("Buy", selection);
        pick.playButton = Button("Play", selection);
        Button("Back", selection);

        GameObject buy = Hidden(Obj("BuyPanel"));
        BuyPlayer buyPlayer = Add<BuyPlayer>(buy);
        buyPlayer.playerSelectionParent = selection;
        buyPlayer.mainMenuParent = mainPanel;
        buyPlayer.ByinfoText = Label("Price", buy, "");
        Button("Yes", buy);
        Button("No", buy);

        GameObject notEnough = Hidden(Obj("NotEnoughCoins"));
        Add<UnSufficentCoins>(notEnough).storeParent = store;
        Label("Notice", notEnough, "Not enough coins");
        Button("Okay", notEnough);

        GameObject loading = Hidden(Obj("Loading"));
        Add<LoadingMenu>(loading);
        Label("LoadingText", loading, "Loading...");
        GameObject controls = Hidden(Obj("ControlSelection"));
        Add<ControleSelection>(controls).loadingParent = loading;
        Button("Buttons", controls);
        Button("Accelerometer", controls);

        // These links are set only after every panel exists, since the panels refer to one
        // another.
        pick.buyPlayerParent = buy;
        pick.inAppMenu = store;
        pick.loadingParent = loading;
        pick.UnsufficentCoinsParent = notEnough;
        pick.ControleSelectionParent = controls;
        // The chained assignment gives PlayerSelection and MainMenuController the same main panel.
        pick.mainMenuParent = menu.mainMenuParent = mainPanel;
        menu.playerSelectionParent = selection;
        menu.storeMenuParent = store;
        // With this object present, every ButtonScript swaps between these two textures when
        // pressed and released.
        SameButtonTextures textures = Add<SameButtonTextures>(Obj("ButtonTextures"));
        textures.SameButtonDown = Texture("button_down");
        textures.SameButtonUp = Texture("button_up");
    }

    static void Gameplay()
    {
        Camera();
        GameObject body = Obj("Player");
        body.tag = "Player";
        // The same PlayerSkin and BoardSkin materials as the menu's preview, so the skin chosen
        // there is the one shown here.
        Add<MeshRenderer>(body).material = PlayerSkin;
        CharacterController controller = Add<CharacterController>(body);
        PlayerController player = Add<PlayerController>(body);
        player.CurrentState = PlayerController.PlayerStates.PayerAlive;
        player.playerAnimator = Add<Animator>(body);
        player.boxCollider = Add<BoxCollider>(body);
        GameObject board = Obj("Skateboard", body);
        Add<MeshRenderer>(board).material = BoardSkin;
        player.skateBoardTransform = board.transform;
        // The controller is 2 tall with its centre at y 1, so its bottom sits at the object's
        // origin. The down pose keeps that: height 1, centre y 0.5.
        player.StandingHeight = controller.height = 2;
        player.DownHeight = 1;
        player.StandingPosition = controller.center = new Vector3(0, 1, 0);
        player.DownPosistion = new Vector3(0, 0.5f, 0);
        player.tilt = 0.2f;
        player.horizontalLerpSpeed = 5;
        Add<InputController>(Obj("InputController"));
        Add<GameController>(Obj("GameController"));

        SoundController sound = Add<SoundController>(Obj("SoundController"));
        // The SoundController object gets its own AudioSource besides the two child sources.
        Add<AudioSource>(sound.gameObject);
        sound.skateLoop = Source("SkateLoop", sound.gameObject, "skate_loop", true);
        // The skate loop is disabled at first, and the music plays on awake.
        sound.skateLoop.enabled = false;
        sound.bgSound = Source("Music", sound.gameObject, "gameplay_music", true);
        // Clip order follows this list: coinhit, pickup, Crash, GameEnd, Jump.
        sound.clips = new[] { "coinhit", "pickup", "Crash", "GameEnd", "Jump" }.Select(Clip).ToArray();

        InGameUIController ui = Add<InGameUIController>(Obj("InGameUI"));
        GameObject hud = ui.inGameHud = Obj("HUD", ui.gameObject);
        ui.scoreText = Label("Score", hud, "0");
        ui.coinsText = Label("Coins", hud, "0");
        GameObject left = Obj("LeftControls", hud), right = Obj("RightControls", hud);
        Button("Left", left);
        Button("Right", left);
        Button("Jump", right);
        Button("Down", right);
        // The respawn script gets the left and right control groups to switch.
        Add<activateButtonsOnRespawn>(hud).buttons = new[] { left, right };
        // The button names "Play" and "exit" are the ones InGameUIController's release handler
        // tests.
        GameObject end = ui.endScorePanel = Hidden(Obj("EndPanel", ui.gameObject));
        Button("Play", end);
        Button("exit", end);
        ui.endScoreText = Label("EndScore", end, "");
        ui.endCoinsText = Label("EndCoins", end, "");
        ui.player = player;

        Tutorials tutorials = Add<Tutorials>(Obj("Tutorials"));
        GameObject buttonHints = tutorials.buttonTurorialsParent = Obj("ButtonTutorials", tutorials.gameObject);
        // Only the left hint starts visible. The other hints are hidden, and all four arrows stay
        // visible.
        tutorials.left_BtnInfo = Art("LeftInfo", buttonHints, "left_info");
        tutorials.right_BtnInfo = Hidden(Art("RightInfo", buttonHints, "right_info"));
        tutorials.jump_BtnInfo = Hidden(Art("JumpInfo", buttonHints, "jump_info"));
        tutorials.down_BtnInfo = Hidden(Art("DownInfo", buttonHints, "down_info"));
        tutorials.left_Arrow = Art("LeftArrow", buttonHints, "arrow");
        tutorials.right_Arrow = Art("RightArrow", buttonHints, "arrow");
        tutorials.jump_Arrow = Art("JumpArrow", buttonHints, "arrow");
        tutorials.down_Arrow = Art("DownArrow", buttonHints, "arrow");
        GameObject tiltHints = tutorials.accelerationTurorialsParent = Obj("AccelerationTutorials", tutorials.gameObject);
        tutorials.tiltDevice_Info = Hidden(Art("TiltInfo", tiltHints, "tilt_info"));
        tutorials.swipeUp_Info = Hidden(Art("SwipeUpInfo", tiltHints, "swipe_up_info"));
        tutorials.swipeDown_Info = Hidden(Art("SwipeDownInfo", tiltHints, "swipe_down_info"));
        // The countdown is a hidden text label under the Tutorials object.
        tutorials.countDownParent = Hidden(Label("CountDown", tutorials.gameObject, "3 2 1 Go").gameObject);
        tutorials.leftbuttons_controlesParent = left;
        tutorials.rightbuttons_controlesParent = right;

        for (int i = 0; i < 2; i++)
        {
            // The car art sits at the parent's origin. The parents are at i = 0: (-1.5, 0, 40) and
            // i = 1: (1.5, 0, 100).
            GameObject car = Art("Car", Obj("Traffic" + i, null, i * 3 - 1.5f, 0, 40 + i * 60), "car");
            Add<BoxCollider>(car);
            carMovement movement = Add<carMovement>(car);
            movement.Speed = 5;
            movement.wheels = Wheels(car).Select(w => w.transform).ToArray();
        }
        coingroupenabler coins = Add<coingroupenabler>(Obj("CoinGroups"));
        coins.numberOfGroupsTobeEnabled = 1;
        // Group i sits at x = i - 1.5, y 1, z = 15 + 15i. That gives x -1.5 to 1.5 and z 15 to 60.
        coins.coinGroups = Enumerable.Range(0, 4).Select(i => Obj("CoinGroup" + i, null, i - 1.5f, 1, 15 + i * 15)).ToArray();
        foreach (GameObject group in coins.coinGroups)
            for (int k = 0; k < 3; k++) Add<coinControl>(Trigger(Art("Coin", group, "coin", 0, 0, k * 2), "Coin"));
        Trigger(Art("Magnet", null, "magnet", 1, 1, 25), "Magnet");
        Trigger(Art("Multiplier", null, "multiplier", -1, 1, 35), "Multiplier");
        // Barriers are solid colliders tagged Obstacle: i = 0 at (-1, 0, 50) and i = 1 at (1, 0,
        // 90).
        for (int i = 0; i < 2; i++) Add<BoxCollider>(Art("Barrier", null, "barrier", i * 2 - 1, 0, 50 + i * 40)).gameObject.tag = "Obstacle";
        GameObject piece = Art("TrackPiece", null, "track", 0, 0, 60);
        // The track piece's two child triggers are untagged, so they are told apart by name.
        Trigger(Obj("CreateNewWay", piece), "Untagged");
        Trigger(Obj("DeleteThis", piece), "Untagged");
        // A trigger behind the start, at z -30, carries TriggerTest.
        Add<TriggerTest>(Trigger(Obj("CleanUp", null, 0, 0, -30), "Untagged"));
        Add<takeScreenShot>(Obj("ScreenShot"));
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        // A null parent leaves the object at the root, where the local position is also its world
        // position.
        g.transform.SetParent(parent?.transform);
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static T Add<T>(GameObject g) where T : Component, new() => g.AddComponent<T>();
    /// <summary>
    /// The component is disabled in place and returned, so the call fits inside initializers.
    /// </summary>
    static T Off<T>(T b) where T : Behaviour { b.enabled = false; return b; }
    /// <summary>
    /// The object is deactivated, which also stops Host's Find and `show` from seeing it and its
    /// children.
    /// </summary>
    static GameObject Hidden(GameObject g) { g.SetActive(false); return g; }
    static GameObject Prefab(GameObject g) { Engine.Prefab(g); return g; }
    /// <summary>
    /// Each call makes a new named placeholder, so two uses of the same name are still separate
    /// objects.
    /// </summary>
    static Texture Texture(string name) => new Texture { name = name };
    static AudioClip Clip(string name) => new AudioClip { name = name };
    static GUIStyle Style(string name) => new GUIStyle { name = name };
    /// <summary>
    /// Every Skin call makes its own material. Only PlayerSkin and BoardSkin are shared between
    /// objects and scenes.
    /// </summary>
    static Material Skin(string texture) => new Material { mainTexture = Texture(texture) };
    static void Camera() => Add<Camera>(Obj("Main Camera")).gameObject.tag = "MainCamera";
    /// <summary>
    /// Four children named Wheel1 to Wheel4, all at the car's origin.
    /// </summary>
    static GameObject[] Wheels(GameObject car) => Enumerable.Range(1, 4).Select(i => Obj("Wheel" + i, car)).ToArray();

    static GameObject Art(string name, GameObject parent, string texture, float x = 0, float y = 0, float z = 0)
    {
        GameObject g = Obj(name, parent, x, y, z);
        // The material is new for each object, so changing one Art object's texture leaves the
        // others as they are.
        Add<MeshRenderer>(g).material = Skin(texture);
        return g;
    }

    static GameObject Button(string name, GameObject parent)
    {
        // Buttons start with the released texture. The box collider is what mouse events hit, and
        // ButtonScript raises them under the object's name.
        GameObject g = Art(name, parent, "button_up");
        Add<BoxCollider>(g);
        Add<ButtonScript>(g);
        return g;
    }

    static GameObject Trigger(GameObject g, string tag)
    {
        g.tag = tag;
        // The tag is set before the collider is added. Callers pass "Untagged" when only the
        // trigger matters.
        Add<BoxCollider>(g).isTrigger = true;
        return g;
    }

    static TextMesh Label(string name, GameObject parent, string text)
    {
        TextMesh label = Add<TextMesh>(Obj(name, parent));
        label.text = text;
        return label;
    }

    static GUITexture Gui(string name, string texture, bool enabled = false)
    {
        // GUI textures are root objects, and they start disabled unless `enabled` is passed.
        GUITexture gui = Add<GUITexture>(Obj(name));
        gui.texture = Texture(texture);
        gui.enabled = enabled;
        return gui;
    }

    static AudioSource Source(string name, GameObject parent, string clip, bool playOnAwake = false)
    {
        AudioSource source = Add<AudioSource>(Obj(name, parent));
        // A null clip name leaves the source without a clip instead of making an unnamed one.
        source.clip = clip == null ? null : Clip(clip);
        source.playOnAwake = playOnAwake;
        return source;
    }
}
