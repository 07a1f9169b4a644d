/*
 * Plays the second and third games from chosen scenes: each StartAt sets the starting scene, and
 * for the third game the difficulty, before loading the game scene with a fixed seed. Second-game
 * tests cover pickups, mirrored scenes, the finale and continuing a saved run; third-game tests
 * cover difficulty routes, alt and miss scenes, death clips and pausing. Saved runs are checked by
 * starting a second host on the first host's PlayerPrefs file, since Play.New otherwise gives each
 * host empty prefs.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SecondGameTests
{
    static Host StartAt(string scene, int seed = 1)
    {
        Host host = Play.New(Define.CurrentGameType.DRAGONS_LAIR_2, seed: seed);
        GameManager.CurrentSceneName = scene;
        host.Run("scene Scene_2_1_DragonsLair_Game\nwait 0.04");
        return host;
    }

    [Fact]
    public void APickupMovePlaysThePickupClipMarksItAndASavedRunContinuesThere()
    {
        Host host = StartAt("2");
        // Kept so the second host below reads what this run saved.
        string prefs = PlayerPrefs.FilePath;
        // Scene 3 is marked mirrored in advance, so the run reaches it as "13", whose root is "3".
        GameManager.FlippedScenes["3"] = true;
        host.Run("wait 1.2\npress RightArrow\nwait 0.1");
        Assert.Contains("Clip start DragonsLair2/P1.mp4", host.Log());
        Assert.True(GameManager.InGamePickups.Single(p => p.Type == Define.PickupType.PICKUP_1).PickedUp);
        Assert.Equal("5", GameManager.InGamePickups.Single(p => p.Type == Define.PickupType.PICKUP_2).SceneToReplay);
        host.Run("wait 2");
        Assert.Equal("13", GameManager.ActiveVideoController.name);
        host.Take(KeyCode.RightArrow);
        // The scene playing when quit ends the run is the one Continue must restore.
        host.Run("wait 2\nquit");
        string scene = GameManager.ActiveVideoController.name;

        host = Play.New(Define.CurrentGameType.DRAGONS_LAIR_2, prefs: prefs);
        host.Run("scene Scene_2_0_DragonsLair_MainMenu\nwait 2.5\nclick Start\nwait 1.2\nclick ShiftLeft");
        Assert.True(Host.Find("ContinueShield").activeSelf);
        // Play is clicked three times; the host logs each click dropped because ContinueShield
        // covers the button, and two are expected.
        host.Run("click Play\nclick Continue\nclick Play\nwait 0.6\nclick Play\nwait 1.2");
        Assert.Equal(2, host.Lines.Count(l => l.Contains("host: Play is under ContinueShield")));
        Assert.Equal(scene, GameManager.ActiveVideoController.name);
        // The continued run has the saved score and the first pickup but not the second.
        Assert.Equal(100, GameManager.currentScore);
        Assert.True(GameManager.InGamePickups.Single(p => p.Type == Define.PickupType.PICKUP_1).PickedUp);
        Assert.False(GameManager.InGamePickups.Single(p => p.Type == Define.PickupType.PICKUP_2).PickedUp);
    }

    [Fact]
    public void ScenesAreMirroredOnceARootAndStaySo()
    {
        // Whether scene 2 is mirrored depends on the seed, so the asserts accept either outcome as
        // long as the name, the flag and the player's flip agree.
        Host host = StartAt("1", seed: 4);
        host.Run("wait 1.2\npress UpArrow\nwait 2");
        string second = GameManager.ActiveVideoController.name;
        Assert.Equal(GameManager.FlippedScenes["2"], second == "12");
        Assert.Equal(GameManager.FlippedScenes["2"], GameManager.ActiveVideoController.clip.videoPanelMobile.GetComponent<MediaPlayerCtrl>().flip);
        // After the miss the same name replays with a life lost, and scene 2 stays the only
        // FlippedScenes entry, so mirroring is decided once.
        host.Wait(4f);
        Assert.Equal(second, GameManager.ActiveVideoController.name);
        Assert.Equal(1, GameManager.currentLives);
        Assert.Single(GameManager.FlippedScenes);
    }

    [Fact]
    public void TheFinaleWaitsForEveryPickupAndClosingTheExitScreenReplaysAMissingOnesScene()
    {
        // With no pickups taken, the finale at scene 6 opens the exit screen listing them instead
        // of going on.
        Host host = StartAt("6");
        host.Run("wait 1.2\npress Space\nwait 2");
        Assert.True(Host.Find("ExitScreen").activeSelf);
        Assert.True(Host.Find("PickupText").activeSelf);
        Assert.Equal("Pickup1_Base", Play.Get<UISprite>("PickupIcon1").spriteName);
        host.Run("press Escape\nwait 0.1");
        Assert.False(Host.Find("ExitScreen").activeSelf);
        // Closing it with Escape continues in a scene whose root is "2".
        Assert.Equal("2", VideoImporter.GetSceneRoot(GameManager.ActiveVideoController.name));
    }

    [Fact]
    public void TheArcadeFinaleIsTheSeventeenthSceneAndEndsTheGame()
    {
        Host host = StartAt("6");
        // With every pickup taken the finale goes on to scene "17", not mirrored.
        GameManager.InGamePickups.ForEach(p => p.PickedUp = true);
        host.Run("wait 1.2\npress Space\nwait 2");
        Assert.Equal("17", GameManager.ActiveVideoController.name);
        Assert.False(GameManager.FlippedScenes["7"]);
        host.Run("wait 1.1\npress UpArrow\nwait 2");
        Assert.Equal(Scenes.Complete, Application.loadedLevelName);
        // Finishing reaches the complete scene without storing a high-score list for this game.
        Assert.False(PlayerPrefs.HasKey("DRAGONS_LAIR_2_HighScores"));
    }

    [Fact]
    public void TheSceneRootDropsTheMirrorPrefixAndTheSuffix()
    {
        Assert.Equal("3", VideoImporter.GetSceneRoot("13"));
        Assert.Equal("3", VideoImporter.GetSceneRoot("3"));
        Assert.Equal("1", VideoImporter.GetSceneRoot("1"));
        // A "_JUMP" suffix is dropped too, and "1" and "3" come back unchanged.
        Assert.Equal("22", VideoImporter.GetSceneRoot("22_JUMP"));
    }
}

public class ThirdGameTests
{
    static Host StartAt(string scene, GameManager.Diffculty difficulty, int seed = 1)
    {
        Host host = Play.New(Define.CurrentGameType.SPACE_ACE, seed: seed);
        GameManager.CurrentSceneName = scene;
        GameManager.CurrentDiffculty = difficulty;
        host.Run("scene Scene_2_1_DragonsLair_Game\nwait 0.04");
        return host;
    }

    /// <summary>
    /// Each row gives a difficulty, the lower of two scene numbers allowed next, and the action
    /// indices that difficulty stops at in scene 8; CAPTAIN takes windows 1 and 3, then goes to 12
    /// or 13.
    /// </summary>
    [Theory]
    [InlineData(GameManager.Diffculty.CADET, 16, new[] { 0 })]
    [InlineData(GameManager.Diffculty.CAPTAIN, 12, new[] { 1, 3 })]
    [InlineData(GameManager.Diffculty.ACE, 10, new[] { 2, 3 })]
    public void EachDifficultyTakesItsOwnWindowsAndGoesOnToItsNextScenes(GameManager.Diffculty difficulty, int next, int[] windows)
    {
        Host host = StartAt("8", difficulty);
        foreach (int window in windows)
        {
            // The clip must already be at the expected window, so windows of other difficulties
            // were passed over.
            Assert.Equal(window, GameManager.ActiveVideoController.currentActionIndex);
            host.Take(Play.KeyOf(Play.CurrentAction().correctKeys[0]));
        }
        // Waits until 0.1 seconds past the third second whatever the presses took: at Time.time
        // 2.4 it waits 0.7.
        host.Wait(3f - Time.time + 0.1f);
        Assert.Contains(GameManager.ActiveVideoController.name, new[] { next.ToString(), (next + 1).ToString() });
        Assert.Equal(GameManager.ActiveVideoController.name, PlayerPrefs.GetString("SA_CurrentScene"));
    }

    [Fact]
    public void OnlyAceGoesOnToTheJumpScenes()
    {
        foreach (GameManager.Diffculty difficulty in new[] { GameManager.Diffculty.CADET, GameManager.Diffculty.ACE })
        {
            Host host = StartAt("20", difficulty);
            host.Run("wait 1.2\npress UpArrow");
            host.Wait(3f - Time.time + 0.1f);
            // From scene 20 only ACE lands on a name ending in "_JUMP".
            Assert.Equal(difficulty == GameManager.Diffculty.ACE, GameManager.ActiveVideoController.name.EndsWith("_JUMP"));
        }
    }

    [Fact]
    public void AnAltKeyTakesTheAltSceneAndAMissedWindowItsMissSceneInReverse()
    {
        Host host = StartAt("12", GameManager.Diffculty.ACE);
        host.Run("wait 1.2\npress DownArrow\nwait 0.1");
        // DownArrow is the alt key in scene 12 and leads to scene "2401".
        Assert.Equal("2401", GameManager.ActiveVideoController.name);

        host = StartAt("6", GameManager.Diffculty.ACE);
        host.Wait(2.1f);
        // Scene 6 left unanswered goes to scene "7" played in reverse, where the first window
        // taken is index 0; started forward, the first take leaves index 1.
        Assert.Equal("7", GameManager.ActiveVideoController.name);
        Assert.True(VideoImporter.playingReverse);
        host.Take(KeyCode.Space);
        Assert.Equal(0, GameManager.ActiveVideoController.currentActionIndex);

        host = StartAt("7", GameManager.Diffculty.ACE);
        host.Take(KeyCode.Space);
        Assert.Equal(1, GameManager.ActiveVideoController.currentActionIndex);
    }

    [Fact]
    public void AWrongKeyPassesWhereThereIsNoDeathClipAndDiesWhereThereIsOne()
    {
        Host host = StartAt("3", GameManager.Diffculty.ACE);
        host.Run("wait 1.2\npress UpArrow\nwait 2");
        // In scene 3 a wrong key costs no life, scores 100 and moves on; in scenes 4 and 12 it
        // costs a life and replays the scene.
        Assert.Equal(2, GameManager.currentLives);
        Assert.Equal(100, GameManager.currentScore);
        Assert.NotEqual("3", GameManager.ActiveVideoController.name);

        foreach (string scene in new[] { "4", "12" })
        {
            host = StartAt(scene, GameManager.Diffculty.ACE);
            host.Run("wait 1.2\npress UpArrow\nwait 2.2");
            Assert.Equal(1, GameManager.currentLives);
            Assert.Equal(scene, GameManager.ActiveVideoController.name);
        }
    }

    [Fact]
    public void PausingAndQuittingSaveAndContinueResumesSceneDifficultyLivesAndScore()
    {
        Host host = StartAt("4", GameManager.Diffculty.CAPTAIN);
        string prefs = PlayerPrefs.FilePath;
        host.Run("wait 1.2\npress UpArrow\nwait 2.2\npause");
        // The pause has already saved the lost life before quitting.
        Assert.Equal(1, PlayerPrefs.GetInt("SA_CurrentLives"));
        host.Take(KeyCode.DownArrow);
        host.Run("wait 2\nquit");
        int score = GameManager.currentScore;
        string scene = GameManager.ActiveVideoController.name;

        host = Play.New(Define.CurrentGameType.SPACE_ACE);
        host.Run("scene Scene_2_0_DragonsLair_MainMenu\nwait 2.5\nclick Start\nwait 1.2\nclick Play\nwait 0.9");
        // A host with fresh prefs shows no Continue option and starts at scene "1".
        Assert.False(Host.Find("ContinueShield").activeSelf);
        host.Run("wait 0.2");
        Assert.Equal("1", GameManager.ActiveVideoController.name);

        host = Play.New(Define.CurrentGameType.SPACE_ACE, prefs: prefs);
        host.Run("scene Scene_2_0_DragonsLair_MainMenu\nwait 2.5\nclick Start\nwait 1.2\nclick Play\nwait 1");
        Assert.True(Host.Find("ContinueShield").activeSelf);
        host.Run("click Continue\nwait 1.2");
        Assert.Equal(scene, GameManager.ActiveVideoController.name);
        Assert.Equal(GameManager.Diffculty.CAPTAIN, GameManager.CurrentDiffculty);
        Assert.Equal(1, GameManager.currentLives);
        Assert.Equal(score, GameManager.currentScore);
    }
}
