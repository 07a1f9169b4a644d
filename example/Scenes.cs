// The host's scenes and prefabs, built the way Unity would load them from its scene files: the
// objects, their components, the inspector values and the wiring, and nothing more than the
// components look up or are given.
using UnityEngine;
using UnityEngine.Audio;
using I2.Loc;

/// <summary>
/// Each builder lays out one scene's objects and wiring, and each prefab factory returns a fresh
/// root object; Register must run before any scene load or prefab lookup by these names, which the
/// Host constructor ensures by calling it after Engine.Reset.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These names key both the scene registry and the fields that name a level to load, so
    /// changing a constant changes both sides at once; script "scene" commands still spell the name
    /// out.
    /// </summary>
    public const string Loader = "Scene_1_0_Loader";
    public const string Menu = "Scene_2_0_DragonsLair_MainMenu";
    public const string Game = "Scene_2_1_DragonsLair_Game";
    public const string Complete = "Scene_2_2_DragonsLair_GameComplete";
    public const string Tutorial = "Scene_2_3_DragonsLair_Tutorial";
    public const string TimingList = "Build_TimingListScene";

    public static void Register()
    {
        Engine.RegisterScene(Loader, BuildLoader);
        Engine.RegisterScene(Menu, BuildMenu);
        Engine.RegisterScene(Game, BuildGame);
        Engine.RegisterScene(Complete, BuildComplete);
        Engine.RegisterScene(Tutorial, BuildTutorial);
        Engine.RegisterScene(TimingList, BuildTimingList);
        Resources.RegisterPrefab("Prefabs/VideoClipPrefab", VideoClipPrefab);
        Resources.RegisterPrefab("Prefabs/ScorePrefab", ScorePrefab);
        Resources.RegisterPrefab("Prefabs/AchievementPrefab", AchievementPrefab);
        Resources.RegisterPrefab("Prefabs/HighScorePrompt", HighScorePromptPrefab);
        // The bats prefab is built inline: a single root object named BatsPrefab holding one
        // sprite.
        Resources.RegisterPrefab("Prefabs/BatsPrefab", () => Sprite("BatsPrefab", null, "Bats").gameObject);
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        // An inactive object, and everything under it, is skipped by Host.Screen and refused by
        // Host.Click; Host.Find still returns it, but only when no active object has the same
        // name.
        go.SetActive(active);
        return go;
    }

    static UILabel Label(string name, GameObject parent, string text = "")
    {
        UILabel label = Obj(name, parent).AddComponent<UILabel>();
        // Empty by default, which Host.Print shows as label "".
        label.text = text;
        return label;
    }

    static UISprite Sprite(string name, GameObject parent, string spriteName)
    {
        UISprite sprite = Obj(name, parent).AddComponent<UISprite>();
        sprite.spriteName = spriteName;
        return sprite;
    }

    static UITexture Texture(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<UITexture>();
    }

    static GameObject Panel(string name, GameObject parent, bool active)
    {
        GameObject go = Obj(name, parent, active);
        // The UIPanel is what makes Host.Print add "panel alpha" to the object's line; the active
        // flag is how the menu panels start hidden.
        go.AddComponent<UIPanel>();
        return go;
    }

    static T On<T>(string name, GameObject parent = null) where T : Component
    {
        // Returns the component rather than the object, so callers reach the object through
        // .gameObject or .transform.
        return Obj(name, parent).AddComponent<T>();
    }

    /// <summary>A button's taps: its EventDelegates, run in order after the object's own OnClick.</summary>
    static void Tap(Component button, params EventDelegate[] calls)
    {
        // Each call adds a new SceneButton. Tap takes any Component, so a bare object from Obj is
        // passed as its transform.
        button.gameObject.AddComponent<SceneButton>().onClick.AddRange(calls);
    }

    static AudioSource Sound(string name, GameObject parent, float seconds)
    {
        AudioSource source = On<AudioSource>(name, parent);
        // Mono PCM at 44100 Hz, so the length in samples is 44100 times the seconds, truncated: 60
        // s gives 2,646,000 samples and 0.1 s gives 4410.
        source.clip = AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
        return source;
    }

    /// <summary>The camera NGUI draws with, and the black overlay that level loads fade in.</summary>
    static void Common()
    {
        On<Camera>("UI_Camera");
        FadeToBlackManager fade = On<FadeToBlackManager>("FadeToBlack");
        // The overlay starts fully transparent and switched off, so Host.Screen prints "texture
        // alpha 0.00 (off)" for it until something changes it.
        fade.texture = fade.gameObject.AddComponent<UITexture>();
        fade.texture.alpha = 0f;
        fade.texture.enabled = false;
        // The 60-second Music source is a child of the fade object.
        fade.audioclip = Sound("Music", fade.gameObject, 60f);
    }

    static void BuildLoader()
    {
        Common();
        // Besides the camera and fade overlay, the loader scene holds only this component.
        On<LoadSceneOnStart>("Loader");
    }

    static void BuildComplete()
    {
        Common();
        Label("Congratulations", null, "Quest complete");
        TriggerLevelLoad back = On<TriggerLevelLoad>("Back");
        back.levelName = Menu;
        // Tapping Back runs the object's own StartLoadLevel, which loads levelName, the menu.
        Tap(back, new EventDelegate(back, "StartLoadLevel"));
    }

    static void BuildMenu()
    {
        Common();
        On<SetAudioSettingsOnLaunch>("Audio").MasterMixer = new AudioMixer { name = "MasterMixer" };

        MainMenuBackgroundManager background = On<MainMenuBackgroundManager>("Background");
        background.MainBg = Texture("MainBg", background.gameObject).gameObject;
        background.LeftThorns = Texture("LeftThorns", background.gameObject).gameObject;
        background.RightThorns = Texture("RightThorns", background.gameObject).gameObject;
        background.WallofThorns = Texture("WallofThorns", background.gameObject).gameObject;
        // The thorns start far off to the sides: LeftThorns at x -2000, RightThorns and
        // WallofThorns at x 2000.
        background.LeftThorns.transform.localPosition = new Vector3(-2000f, 0f, 0f);
        background.RightThorns.transform.localPosition = new Vector3(2000f, 0f, 0f);
        background.WallofThorns.transform.localPosition = new Vector3(2000f, 0f, 0f);
        background.ThronsCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);

        // Two background layers shift over 0.5 s each; the near layer's stops (-960, -1920) are
        // three times the far layer's (-320, -640).
        GenericShiftBackground far = On<GenericShiftBackground>("Bg_Far", background.gameObject);
        far.ShiftDuration = 0.5f;
        far.middlePosition = new Vector3(-320f, 0f, 0f);
        far.endPosition = new Vector3(-640f, 0f, 0f);
        GenericShiftBackground near = On<GenericShiftBackground>("Bg_Near", background.gameObject);
        near.ShiftDuration = 0.5f;
        near.middlePosition = new Vector3(-960f, 0f, 0f);
        near.endPosition = new Vector3(-1920f, 0f, 0f);

        On<GenericShowHideObject>("ShowHide").UseThisAsInstance = true;

        GameObject menu = Obj("Menu");
        MainMenuBackgroundController controller = menu.AddComponent<MainMenuBackgroundController>();
        // The controller starts in the ShowWall state.
        controller.state = MainMenuBackgroundManager.ThornState.ShowWall;
        controller.BackgroundObjects = new[] { far, near };
        // Of the six panels under Menu, only TitleScreen starts shown.
        GameObject title = Panel("TitleScreen", menu, true);
        GameObject mainMenu = Panel("MainMenu", menu, false);
        GameObject continueShield = Panel("ContinueShield", menu, false);
        GameObject highScoreUI = Panel("HighScoreUI", menu, false);
        GameObject leaderboardUI = Panel("LeaderboardUI", menu, false);
        GameObject achievementsUI = Panel("AchievementsUI", menu, false);
        controller.TitleScreen = title;
        controller.ContinueShield = continueShield;
        Label("ContinueText", continueShield, "Continue your saved game?");

        GenericShowHideObject start = On<GenericShowHideObject>("Start", title);
        start.Show = new[] { mainMenu };
        start.Hide = new[] { title };
        controller.StartButton = start;
        // Start shows the main menu and hides the title, and the same tap also calls GotoMainMenu
        // on the background manager.
        Tap(start, new EventDelegate(background, "GotoMainMenu"));

        DelayScriptOnFirstGameLoad delayed = On<DelayScriptOnFirstGameLoad>("PressStartDelay", title);
        delayed.obj = Label("PressStart", delayed.gameObject, "Press Start").gameObject;
        // Press Start starts hidden.
        delayed.obj.SetActive(false);

        // The load sits outside the main menu, which Play's fade switches off before the load's
        // delay is over.
        LoadGame loader = On<LoadGame>("PlayLoader");
        loader.type = LoadGame.LoadBtnType.PlayGame;
        loader.MenuScene = Menu;
        loader.GamePlayScene = Game;
        loader.TutoiralScene = Tutorial;
        loader.delay = 1f;
        // Play shows nothing and hides the main menu; the load itself runs from the separate
        // PlayLoader object.
        GenericShowHideObject play = ShowHideButton("Play", mainMenu, null, mainMenu);
        // While the continue shield is up (Space Ace's Play opens it with a saved game) it covers
        // Play, and the shield's own buttons go on.
        Tap(play, new EventDelegate(() => { if (!continueShield.activeSelf) loader.StartLoadLevel(); }));
        // Chosen when the scene is built, from the game the Host set: Space Ace loads the game at
        // once, the other games hand over to the controller's ConfirmMove.
        EventDelegate goOn = Define.CurrentGame == Define.CurrentGameType.SPACE_ACE ? new EventDelegate(loader, "StartLoadLevel") : new EventDelegate(controller, "ConfirmMove");
        // Both shield buttons hide the shield, then set or reset continuing before the shared goOn
        // step, so both end the same way.
        Tap(ShowHideButton("Continue", continueShield, null, continueShield), new EventDelegate(controller, "SetContinuing"), goOn);
        Tap(ShowHideButton("NewGame", continueShield, null, continueShield), new EventDelegate(controller, "ResetContinuing"), goOn);
        // ShiftLeft and ShiftRight have no component of their own; SceneButton is all a tap
        // reaches.
        Tap(Obj("ShiftLeft", mainMenu).transform, new EventDelegate(controller, "ShiftBackgroundLeft"));
        Tap(Obj("ShiftRight", mainMenu).transform, new EventDelegate(controller, "ShiftBackgroundRight"));

        HighScoreManager highScores = On<HighScoreManager>("HighScores");
        highScores.TitleScreen = title;
        highScores.HighScoreUI = highScoreUI;
        // All three list panels name their grid "Grid", so Host.Find("Grid") picks by activity and
        // then by order in Engine.objects, not by panel.
        highScores.GridPanel = Obj("Grid", highScoreUI).transform;
        LeaderboardManager leaderboard = On<LeaderboardManager>("Leaderboard");
        leaderboard.GridPanel = Obj("Grid", leaderboardUI).transform;
        AchievementsMananger achievements = On<AchievementsMananger>("Achievements");
        achievements.GridPanel = Obj("Grid", achievementsUI).transform;
        // Each list button hides the main menu, shows its panel and asks its manager to refresh;
        // the Back buttons below only swap the panels back.
        Tap(ShowHideButton("HighScoresBtn", mainMenu, highScoreUI, mainMenu), new EventDelegate(highScores, "TriggerRefreshHighScore"));
        Tap(ShowHideButton("LeaderboardBtn", mainMenu, leaderboardUI, mainMenu), new EventDelegate(leaderboard, "TriggerRefreshLeaderBoard"));
        Tap(ShowHideButton("AchievementsBtn", mainMenu, achievementsUI, mainMenu), new EventDelegate(achievements, "TriggerRefreshAchievements"));
        ShowHideButton("HighScoresBack", highScoreUI, mainMenu, highScoreUI);
        ShowHideButton("LeaderboardBack", leaderboardUI, mainMenu, leaderboardUI);
        ShowHideButton("AchievementsBack", achievementsUI, mainMenu, achievementsUI);
        CloseGame quit = On<CloseGame>("Quit", mainMenu);
        Tap(quit, new EventDelegate(quit, "ExitGame"));
        ResetArcadeValuesBtn reset = On<ResetArcadeValuesBtn>("ResetArcade", mainMenu);
        Tap(reset, new EventDelegate(reset, "ResetTheArcadeValues"));
        TriggerLevelLoad timing = On<TriggerLevelLoad>("TimingTest", mainMenu);
        timing.levelName = TimingList;
        // The timing test loads the TimingList scene after a 1-second delay.
        timing.delay = 1f;
        Tap(timing, new EventDelegate(timing, "StartLoadLevel"));
        TriggerLevelLoadBasedOnBuild credits = On<TriggerLevelLoadBasedOnBuild>("Credits", mainMenu);
        // Four entries, two of them empty strings.
        credits.levelName = new[] { Complete, string.Empty, string.Empty, Loader };
        credits.delay = 1f;
        Tap(credits, new EventDelegate(credits, "StartLoadLevel"));

        FadeInOutBaseOnObjectsShown dimmer = On<FadeInOutBaseOnObjectsShown>("Dimmer");
        dimmer.texture = dimmer.gameObject.AddComponent<UITexture>();
        // The dimmer is given the three list panels and a 0.5-second duration.
        dimmer.ShowWhenOneOfTheseAreShowing = new[] { highScoreUI, leaderboardUI, achievementsUI };
        dimmer.dur = 0.5f;

        FadeController glows = On<FadeController>("Glows");
        Texture("Glow", glows.gameObject);
        Sprite("Sparkle", glows.gameObject, "Sparkle");
        // Reset is called here by hand, once both Glow and Sparkle exist as children.
        glows.Reset();

        On<DragonsLairBatManager>("Bats");
        MoveRightToLeft ember = On<MoveRightToLeft>("Ember");
        // The ember starts at (0, 15, 10).
        ember.transform.localPosition = new Vector3(0f, 15f, 10f);
        ReloadTextureOnStart logo = On<ReloadTextureOnStart>("Logo");
        logo.texture = logo.gameObject.AddComponent<UITexture>();
        logo.path = "Textures/Blank";

        HideObjIfNotCorrectPlatform platform = On<HideObjIfNotCorrectPlatform>("PlatformHints", title);
        // Both hints are built; HideObjIfNotCorrectPlatform gets one list per platform, and the
        // Host's --mobile flag sets Application.isMobilePlatform.
        platform.MobileObjs = new[] { Label("TouchHint", platform.gameObject, "Tap to play").gameObject };
        platform.OtherObjs = new[] { Label("KeyHint", platform.gameObject, "Click Start").gameObject };
        GameObject dev = Obj("DevTools");
        // HideIfNotDevBuild sits on DevTools, the FPS display's parent; the Host's --dev flag sets
        // Debug.isDebugBuild.
        dev.AddComponent<HideIfNotDevBuild>();
        On<FPSDisplay>("FPS", dev);
    }

    static GenericShowHideObject ShowHideButton(string name, GameObject parent, GameObject show, GameObject hide)
    {
        GenericShowHideObject button = On<GenericShowHideObject>(name, parent);
        // A null show becomes an empty array, so Show is never null; Hide always holds exactly one
        // object.
        button.Show = show == null ? new GameObject[0] : new[] { show };
        button.Hide = new[] { hide };
        return button;
    }

    static void BuildGame()
    {
        Common();
        GameManager manager = On<GameManager>("GameManager");
        // Both game over and exiting lead back to the menu.
        manager.GameOverScene = Menu;
        manager.ExitToLevel = Menu;
        // Each beep is 0.1 s, 4410 samples.
        manager.GoodMoveBeep = Sound("GoodMoveBeep", manager.gameObject, 0.1f);
        manager.BadMoveBeep = Sound("BadMoveBeep", manager.gameObject, 0.1f);

        manager.NormalOverlay = Obj("NormalOverlay");
        manager.score = Label("Score", manager.NormalOverlay);
        manager.lives = Label("Lives", manager.NormalOverlay);
        // Six score digits and one lives digit, named ScoreDigit0 to ScoreDigit5 and LivesDigit0,
        // all starting on sprite Score_0; the cabinet overlay gets its own set.
        manager.scoreSprites = Digits("ScoreDigit", manager.NormalOverlay, 6);
        manager.liveSprites = Digits("LivesDigit", manager.NormalOverlay, 1);
        manager.CabinetOverlay = Obj("CabinetOverlay");
        manager.CabinetScoreSprites = Digits("CabinetScoreDigit", manager.CabinetOverlay, 6);
        manager.CabinetLiveSprites = Digits("CabinetLivesDigit", manager.CabinetOverlay, 1);
        foreach (Define.ActionKeyType key in new[] { Define.ActionKeyType.UP, Define.ActionKeyType.DOWN, Define.ActionKeyType.LEFT, Define.ActionKeyType.RIGHT, Define.ActionKeyType.ATTACK })
        {
            // The names come from the enum names, giving Cabinet_UP, Cabinet_DOWN, Cabinet_LEFT,
            // Cabinet_RIGHT and Cabinet_ATTACK for both object and sprite.
            CabinetOverlayFeedback feedback = On<CabinetOverlayFeedback>("Cabinet_" + key, manager.CabinetOverlay);
            feedback.type = key;
            feedback.sprite = feedback.gameObject.AddComponent<UISprite>();
            feedback.sprite.spriteName = "Cabinet_" + key;
        }

        // ExitScreen sits at the root and starts hidden; its name is in Host.Modal, so while shown
        // it refuses taps on anything not under it.
        manager.ExitScreen_Editor = Panel("ExitScreen", null, false);
        Label("ExitText", manager.ExitScreen_Editor, "Leave the quest?");
        manager.PickupObjects_Editor = Obj("PickupObjects", manager.ExitScreen_Editor, false);
        // The pickup icons sit under PickupObjects, which starts hidden, and the pickup text
        // starts hidden too.
        manager.PickupIcons_Editor = new[] { Sprite("PickupIcon1", manager.PickupObjects_Editor, "Pickup1_Base"), Sprite("PickupIcon2", manager.PickupObjects_Editor, "Pickup2_Base") };
        manager.PickupText_Editor = Label("PickupText", manager.ExitScreen_Editor, "Find every item before the final battle").gameObject;
        manager.PickupText_Editor.SetActive(false);
        // Both buttons are children of ExitScreen, so Host.Within lets taps reach them while the
        // exit screen covers the rest.
        Tap(Obj("ExitToMenu", manager.ExitScreen_Editor).transform, new EventDelegate(manager, "ExitGame"));
        Tap(Obj("Resume", manager.ExitScreen_Editor).transform, new EventDelegate(manager, "CloseExitScreen_Editor"));
        GameObject moves = Obj("MoveButtons");
        foreach (string move in new[] { "Up", "Down", "Left", "Right", "Attack" })
        {
            // "On" plus the move name gives OnUp, OnDown, OnLeft, OnRight and OnAttack on the game
            // manager.
            Tap(Obj(move + "Btn", moves).transform, new EventDelegate(manager, "On" + move));
        }

        VideoImporter importer = On<VideoImporter>("VideoImporter");
        importer.clipParent = Obj("Clips").transform;
        importer.GameCompleteScene = Complete;

        NGUIJoyStick joystick = On<NGUIJoyStick>("Joystick");
        joystick.target = Sprite("Knob", joystick.gameObject, "Knob").transform;
        // The joystick's holding lists cover the four directions only; attack comes from AttackBtn
        // or the keyboard.
        joystick.On_Holding_Up.Add(new EventDelegate(manager, "OnUp"));
        joystick.On_Holding_Down.Add(new EventDelegate(manager, "OnDown"));
        joystick.On_Holding_Left.Add(new EventDelegate(manager, "OnLeft"));
        joystick.On_Holding_Right.Add(new EventDelegate(manager, "OnRight"));
    }

    static UISprite[] Digits(string name, GameObject parent, int count)
    {
        UISprite[] digits = new UISprite[count];
        for (int i = 0; i < count; i++)
        {
            // Every digit starts on sprite Score_0.
            digits[i] = Sprite(name + i, parent, "Score_0");
        }
        return digits;
    }

    static void BuildTutorial()
    {
        Common();
        LoadGame back = On<LoadGame>("Back");
        // Back uses the TutorialManager load type; it is also what OnVideoFinishedPlaying calls
        // below.
        back.type = LoadGame.LoadBtnType.TutorialManager;
        back.MenuScene = Menu;
        back.GamePlayScene = Game;
        TriggerLevelLoad reload = On<TriggerLevelLoad>("Reload");
        // Reload points at the loader scene and is handed to the tutorial as _reloadScene.
        reload.levelName = Loader;

        TutorialManager tutorial = On<TutorialManager>("TutorialManager");
        tutorial.xmlpath = "Tutorial/DragonsLairTutorial";
        tutorial.subtitleLabel = Label("Subtitle", tutorial.gameObject);
        // The Localize component shares the subtitle label's object.
        tutorial.subtitleKey = tutorial.subtitleLabel.gameObject.AddComponent<Localize>();
        tutorial.clipParent = Obj("Clips").transform;
        tutorial._UpIcon = Sprite("UpIcon", tutorial.gameObject, "Arrow_Up");
        tutorial._DownIcon = Sprite("DownIcon", tutorial.gameObject, "Arrow_Down");
        tutorial._LeftIcon = Sprite("LeftIcon", tutorial.gameObject, "Arrow_Left");
        tutorial._RightIcon = Sprite("RightIcon", tutorial.gameObject, "Arrow_Right");
        tutorial._AttackIcon = Sprite("AttackIcon", tutorial.gameObject, "Attack");
        tutorial.timer = Label("Timer", tutorial.gameObject);
        tutorial._reloadScene = reload;
        tutorial.OnPlayerFailed = new EventDelegate(tutorial, "FinishedDeathClip");
        tutorial.OnVideoFinishedPlaying = new EventDelegate(back, "StartLoadLevel");
    }

    static void BuildTimingList()
    {
        // Unlike the other scenes, TimingList skips Common, so it has no FadeToBlack object.
        On<Camera>("UI_Camera");
        VideoImporter importer = On<VideoImporter>("VideoImporter");
        importer.clipParent = Obj("Clips").transform;
        // For Dragon's Lair the test scene is the first round's first scene in ArcadeScenes; every
        // other game gets "2".
        On<VideoQuestXMLMaker>("UI Root").SceneToTest = Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR ? "S01 - Drawbridge" : "2";
    }

    /// <summary>A clip: the video texture and sound, the player on its panel, and the move arrows.</summary>
    static GameObject VideoClipPrefab()
    {
        GameObject root = Obj("VideoClipPrefab");
        root.AddComponent<UITexture>();
        root.AddComponent<AudioSource>();
        GeneralPlayVideoClip video = root.AddComponent<GeneralPlayVideoClip>();
        // The mobile video panel starts hidden and holds a Renderer and a MediaPlayerCtrl.
        video.videoPanelMobile = Obj("videoPanelMobile", root, false);
        video.videoPanelMobile.AddComponent<Renderer>();
        video.videoPanelMobile.AddComponent<MediaPlayerCtrl>();

        VideoController controller = root.AddComponent<VideoController>();
        // The controller is added switched off.
        controller.enabled = false;
        controller.UpFeedbackSprite = Sprite("UpFeedback", root, "Arrow_Up");
        controller.DownFeedbackSprite = Sprite("DownFeedback", root, "Arrow_Down");
        controller.LeftFeedbackSprite = Sprite("LeftFeedback", root, "Arrow_Left");
        controller.RightFeedbackSprite = Sprite("RightFeedback", root, "Arrow_Right");
        controller.AttackFeedbackSprite = Sprite("AttackFeedback", root, "Attack");
        controller.AnyFeedbackSprite = Sprite("AnyFeedback", root, "Any");
        controller.UpFeedback = controller.UpFeedbackSprite.gameObject;
        controller.DownFeedback = controller.DownFeedbackSprite.gameObject;
        controller.LeftFeedback = controller.LeftFeedbackSprite.gameObject;
        controller.RightFeedback = controller.RightFeedbackSprite.gameObject;
        controller.AttackFeedback = controller.AttackFeedbackSprite.gameObject;
        controller.AnyFeedback = controller.AnyFeedbackSprite.gameObject;
        // Of the six feedback objects, only AnyFeedback starts hidden.
        controller.AnyFeedback.SetActive(false);
        return root;
    }

    static GameObject ScorePrefab()
    {
        LeaderboardItem item = On<LeaderboardItem>("ScorePrefab");
        item.Rank = Label("Rank", item.gameObject);
        item.GamerTag = Label("GamerTag", item.gameObject);
        item.Score = Label("Score", item.gameObject);
        // Each row holds rank, gamer tag, score labels and a background sprite.
        item.bg = Sprite("bg", item.gameObject, "RowBackground");
        return item.gameObject;
    }

    static GameObject AchievementPrefab()
    {
        AchievementItem item = On<AchievementItem>("AchievementPrefab");
        // The icon sprite starts with an empty sprite name.
        item.sprite = Sprite("Icon", item.gameObject, string.Empty);
        item.Title = On<Localize>("Title", item.gameObject);
        // Title and Description each hold a Localize and a UILabel on the same object.
        item.Title.gameObject.AddComponent<UILabel>();
        item.Description = On<Localize>("Description", item.gameObject);
        item.Description.gameObject.AddComponent<UILabel>();
        return item.gameObject;
    }

    static GameObject HighScorePromptPrefab()
    {
        HighScorePrompt prompt = On<HighScorePrompt>("HighScorePrompt");
        prompt.panel = prompt.gameObject.AddComponent<UIPanel>();
        prompt.texture = prompt.gameObject.AddComponent<UITexture>();
        prompt.texturePath = "Textures/Blank";
        Label("Title", prompt.gameObject, "New high score! Enter your name");
        prompt.userName = Label("UserName", prompt.gameObject);
        // Tapping OK calls SubmitUserName on the prompt; the title label is not kept in any field.
        Tap(Label("Submit", prompt.gameObject, "OK"), new EventDelegate(prompt, "SubmitUserName"));
        return prompt.gameObject;
    }
}
