/*
 * Checks the main menu scene through the host's script commands: scene loads, waits, clicks and
 * calls on named objects. The tests cover the title and wall animations, background shifting,
 * scene loading and fades, saved audio levels, platform and dev extras, and the quit and reset
 * buttons. Most tests click Start and wait 1.1 seconds so the main menu is in before the next
 * click.
 */
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The 2.5 second wait covers the wall slide-in, which the walls test shows still moving at 1
    /// second and holding at the title by 2.5.
    /// </summary>
    static Host Menu(Define.CurrentGameType game = Define.CurrentGameType.DRAGONS_LAIR, bool mobile = false, bool dev = false)
    {
        Host host = Play.New(game, mobile, dev);
        host.Run("scene Scene_2_0_DragonsLair_MainMenu\nwait 2.5");
        return host;
    }

    static float X(string name)
    {
        return Host.Find(name).transform.localPosition.x;
    }

    [Fact]
    public void TitleShowsThenStartFadesItOutAndTheMainMenuIn()
    {
        Host host = Menu();
        host.Run("click Start\nwait 0.3");
        // At 0.3 seconds the title is part way through its fade and the main menu is still
        // inactive; by 0.6 they have swapped, and by 1.2 the main menu is fully opaque.
        Assert.True(Play.Get<UIPanel>("TitleScreen").alpha < 1f);
        Assert.False(Host.Find("MainMenu").activeSelf);
        host.Run("wait 0.3");
        Assert.False(Host.Find("TitleScreen").activeSelf);
        Assert.True(Host.Find("MainMenu").activeSelf);
        host.Run("wait 0.6");
        Assert.Equal(1f, Play.Get<UIPanel>("MainMenu").alpha);
    }

    [Fact]
    public void TheWallsSlideInHoldAtTheTitleAndMoveOnToTheMainMenu()
    {
        Host host = Play.New();
        host.Run("scene Scene_2_0_DragonsLair_MainMenu\nwait 1");
        // Below -961 means the left wall has not yet reached its hold position of -960.
        Assert.InRange(X("LeftThorns"), -2000f, -961f);
        host.Run("wait 1.5");
        Assert.Equal(MainMenuBackgroundManager.BackgroundState.TitleScreen, MainMenuBackgroundManager.currentState);
        Assert.Equal(new[] { -960f, 1210f, -30f, 960f }, new[] { X("LeftThorns"), X("RightThorns"), X("MainBg"), X("WallofThorns") });
        host.Run("click Start\nwait 2.1");
        // After Start the side walls each move 250 further left and the background goes from -30
        // to 30.
        Assert.Equal(new[] { -1210f, 960f, 30f }, new[] { X("LeftThorns"), X("RightThorns"), X("MainBg") });
    }

    [Fact]
    public void TheBackgroundsShiftThroughTheirThreePositionsAndStopAtEachEnd()
    {
        Host host = Menu();
        host.Run("click Start\nwait 1.1\nclick ShiftRight\nwait 0.6");
        // ShiftRight from the starting position leaves Bg_Near at 0, so that is the right-hand
        // end.
        Assert.Equal(0f, X("Bg_Near"));
        host.Run("click ShiftLeft\nwait 0.25");
        // A quarter second into the shift the layer is between two positions.
        Assert.InRange(X("Bg_Near"), -959f, -1f);
        host.Run("wait 0.3\nclick ShiftLeft\nwait 0.6\nclick ShiftLeft\nwait 0.6");
        // The third ShiftLeft finds Bg_Near already at -1920, the left end; Bg_Far has moved a
        // third as far.
        Assert.Equal(-1920f, X("Bg_Near"));
        Assert.Equal(-640f, X("Bg_Far"));
        host.Run("click ShiftRight\nwait 0.6");
        Assert.Equal(-960f, X("Bg_Near"));
    }

    [Fact]
    public void AReloadOfTheMenuSkipsTheTitle()
    {
        Host host = Menu();
        // A second load in the same host keeps the statics, and the title, PressStart and KeyHint
        // stay hidden.
        host.Run("scene Scene_2_0_DragonsLair_MainMenu\nwait 2.5");
        Assert.False(Host.Find("TitleScreen").activeSelf);
        Assert.True(Host.Find("MainMenu").activeSelf);
        Assert.False(Host.Find("PressStart").activeInHierarchy);
        Assert.False(Host.Find("KeyHint").activeInHierarchy);
    }

    [Fact]
    public void PlayFadesToBlackAndTakesTheTutorialOnlyOnce()
    {
        Host host = Menu();
        host.Run("click Start\nwait 1.1\nclick Play\nwait 0.5");
        Assert.True(Play.Get<UITexture>("FadeToBlack").alpha > 0.3f);
        host.Run("wait 0.6");
        Assert.Equal(Scenes.Tutorial, Application.loadedLevelName);
        Assert.True(LoadGame.GoingToGame);
        // Leaves the tutorial by calling StartLoadLevel on Back; after that, Play from the menu
        // goes straight to the game.
        host.Run("call Back StartLoadLevel\nwait 0.1");
        Assert.Equal(Scenes.Game, Application.loadedLevelName);
        host.Run("scene Scene_2_0_DragonsLair_MainMenu\nwait 0.6\nclick Play\nwait 1.1");
        Assert.Equal(Scenes.Game, Application.loadedLevelName);
    }

    [Fact]
    public void ANewGameOfTheSecondGameClearsTheSavedState()
    {
        Host host = Menu(Define.CurrentGameType.DRAGONS_LAIR_2);
        // A mid-run state is saved first, so the checks below show NewGame overwriting it.
        GameManager.CurrentSceneName = "5";
        GameManager.FlippedScenes["3"] = true;
        GameManager.currentScore = 400;
        GameManager.currentLives = 1;
        GameManager.SaveGame();
        host.Run("click Start\nwait 1.1\nclick ShiftLeft\nclick NewGame\nwait 0.6\nclick Play\nwait 1.1");
        Assert.False(Define.Continuing);
        // A new game saves scene "1", no flipped scenes, score 0 and 2 lives, and starts on clip
        // "1".
        Assert.Equal("1", PlayerPrefs.GetString("CurrentScene"));
        Assert.Equal("[]", PlayerPrefs.GetString("FlippedScenes_Scenes"));
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentScore"));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLives"));
        Assert.Equal("1", GameManager.ActiveVideoController.name);
    }

    [Fact]
    public void LevelLoadersWaitTheirDelayAndPickTheBuildsSlot()
    {
        Host host = Menu();
        host.Run("click Start\nwait 1.1\nclick TimingTest\nwait 0.9");
        // The menu is still loaded at 0.9 seconds and the timing list by 1.1, so the loader waits
        // before loading.
        Assert.Equal(Scenes.Menu, Application.loadedLevelName);
        host.Run("wait 0.2");
        Assert.Equal(Scenes.TimingList, Application.loadedLevelName);

        host = Menu();
        host.Run("click Start\nwait 1.1\nclick Credits\nwait 1.1");
        Assert.Equal(Scenes.Complete, Application.loadedLevelName);

        // On mobile, Credits goes through the Loader scene and ends with the menu loaded.
        host = Menu(mobile: true);
        host.Run("click Start\nwait 1.1\nclick Credits\nwait 1.1");
        Assert.Contains("Loaded scene " + Scenes.Loader, host.Log());
        Assert.Equal(Scenes.Menu, Application.loadedLevelName);
    }

    [Fact]
    public void FadeControllerFadesItsChildrenAndTheDimmerFollowsTheShownPanels()
    {
        Host host = Menu();
        host.Run("call Glows TriggerFadeOuts\nwait 1.1");
        Assert.Equal(0f, Play.Get<UITexture>("Glow").alpha);
        Assert.Equal(0f, Play.Get<UISprite>("Sparkle").alpha);
        host.Run("call Glows TriggerFadeIns\nwait 1.1");
        Assert.Equal(1f, Play.Get<UISprite>("Sparkle").alpha);

        host.Run("click Start\nwait 1.1\nclick HighScoresBtn\nwait 1.6");
        // The dimmer is opaque while the high scores panel shows and clear once it closes.
        Assert.Equal(1f, Play.Get<UITexture>("Dimmer").alpha);
        host.Run("click HighScoresBack\nwait 1.1");
        Assert.Equal(0f, Play.Get<UITexture>("Dimmer").alpha);
    }

    [Fact]
    public void TheSavedAudioLevelsAreGivenToTheMixer()
    {
        Host host = Play.New();
        // Set before the scene loads so the launch script reads it; Background_Vol has no saved
        // value and comes through as 0.
        PlayerPrefs.SetFloat("SFX_Vol", -12f);
        host.Run("scene Scene_2_0_DragonsLair_MainMenu\nwait 0.1");
        float sfx, music;
        AudioMixer mixer = Play.Get<SetAudioSettingsOnLaunch>("Audio").MasterMixer;
        Assert.True(mixer.GetFloat("SFX_Vol", out sfx));
        Assert.True(mixer.GetFloat("Background_Vol", out music));
        Assert.Equal(-12f, sfx);
        Assert.Equal(0f, music);
    }

    [Fact]
    public void TheMenuExtrasRun()
    {
        Host host = Menu(dev: true);
        Assert.True(Host.Find("KeyHint").activeSelf);
        Assert.False(Host.Find("TouchHint").activeSelf);
        Assert.True(Host.Find("DevTools").activeSelf);
        Assert.Contains(GUI.labels, l => l.EndsWith("fps)"));
        Assert.True(Host.Find("PressStart").activeSelf);
        Assert.NotNull(Play.Get<UITexture>("Logo").mainTexture);
        host.Wait(1.5f);
        GameObject bats = Host.Find("BatsPrefab");
        Assert.InRange(bats.transform.localPosition.x, -1500f, -1000f);
        host.Wait(5.1f);
        // Unity's overloaded equality makes a destroyed object equal null, which Assert.Null would
        // not detect.
        Assert.True(bats == null);
        host.Wait(3f);
        Assert.NotNull(Host.Find("BatsPrefab"));
        Assert.InRange(Host.Find("Ember").transform.localPosition.y, -15f, 20f);

        host = Menu(mobile: true);
        Assert.False(Host.Find("KeyHint").activeSelf);
        Assert.True(Host.Find("TouchHint").activeSelf);
        Assert.False(Host.Find("DevTools").activeSelf);
    }

    [Fact]
    public void QuitEndsTheRunAndResetArcadeClearsTheCheckpoint()
    {
        Host host = Menu();
        GameManager.CheckPtScene = "S04 - Armory";
        // ResetArcade clears the checkpoint set above; Quit shows both as a flag and in the log.
        host.Run("click Start\nwait 1.1\nclick ResetArcade\nclick Quit\nwait 1");
        Assert.Null(GameManager.CheckPtScene);
        Assert.True(Application.hasQuit);
        Assert.Contains("Application.Quit", host.Log());
    }
}
