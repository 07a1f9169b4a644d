/*
 * Checks the first game's rules scene by scene, mostly starting from a checkpoint through
 * FirstGame.StartAt and pressing keys at set times. The tests cover lives and game over, the exit
 * screen, touch controls, the cabinet overlay and display options, the choice of death clip, alt
 * paths, optional, skip and shortcut actions, scenes that replay or respawn, and the arcade scene
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FirstGameRuleTests
{
    [Fact]
    public void MissesCostLivesAndTheThirdEndsTheGameInTheMenu()
    {
        Host host = Play.New();
        // With no input for three seconds the first scene is missed and a life is lost.
        host.Run("scene Scene_2_1_DragonsLair_Game\nwait 3");
        Assert.Equal("1", Play.Get<UILabel>("Lives").text);
        Assert.True(GameManager.JustDied);
        // Steps at most 1000 frames until game over starts, so a stuck run fails an assert instead
        // of hanging.
        for (int i = 0; i < 1000 && !GameManager.DoingGameOver; i++)
        {
            host.Wait(Time.step);
        }
        // Game over first stays in the game scene with the name prompt open, then after three
        // seconds returns to the menu and clears the flag.
        Assert.Equal(Scenes.Game, Application.loadedLevelName);
        Assert.Equal("0", Play.Get<UILabel>("Lives").text);
        Assert.NotNull(HighScoreManager.CurrentHighScorePrompt);
        host.Wait(3f);
        Assert.Equal(Scenes.Menu, Application.loadedLevelName);
        Assert.False(GameManager.DoingGameOver);
    }

    [Fact]
    public void EscapeOpensTheExitScreenAndPausesTheClipUntilEscapeAgain()
    {
        Host host = FirstGame.StartAt("S01 - Drawbridge");
        host.Run("wait 0.5\npress Escape\nwait 3");
        Assert.True(Host.Find("ExitScreen").activeSelf);
        // After three seconds of waiting timePassed is still 0.54 to two decimals, so the clip
        // stopped when Escape was pressed.
        Assert.Equal(0.54f, GameManager.ActiveVideoController.timePassed, 2);
        host.Run("click Resume\nwait 0.2");
        Assert.False(Host.Find("ExitScreen").activeSelf);
        Assert.Contains("Clip pause DragonsLair/S01.mp4", host.Log());
        Assert.Contains("Clip resume DragonsLair/S01.mp4", host.Log());
        // DownBtn is clicked while the exit screen covers it; the host drops the click, so no life
        // is lost.
        host.Run("wait 0.6\npress Escape\nclick DownBtn\nwait 0.1\npress Escape\nwait 0.1");
        Assert.Contains("host: DownBtn is under ExitScreen", host.Log());
        Assert.Equal(2, GameManager.currentLives);
        host.Run("press Escape\nclick ExitToMenu\nwait 0.04");
        Assert.Equal(Scenes.Menu, Application.loadedLevelName);
        host.Run("scene Scene_2_1_DragonsLair_Game\nwait 0.04");
        Assert.Contains("Current round: 0", host.Log());
    }

    [Fact]
    public void JoystickDragsAndOnScreenButtonsActLikeKeys()
    {
        Host host = FirstGame.StartAt("S01 - Drawbridge");
        host.Run("wait 1.2\ndrag Joystick 0 10\nwait 1.5\nclick AttackBtn\nwait 1.3");
        // The joystick drag and the attack button both count as moves, and the knob returns to
        // rest.
        Assert.Equal(300, GameManager.currentScore);
        Assert.Equal("G01 - Game Over", GameManager.GameOverVideoClip);
        Assert.Equal(Vector3.zero, Host.Find("Knob").transform.localPosition);
    }

    [Fact]
    public void TheCabinetOverlayShowsItsDigitsAndFollowsTheMoveHighlights()
    {
        Host host = Play.New();
        // Set before the scene loads so the cabinet overlay is used; its lives digit shows 2 and
        // the clip moves to the cabinet position.
        GameManager.ShowingArcadeCabient = true;
        host.Run("scene Scene_2_1_DragonsLair_Game\nwait 0.5");
        Assert.True(Host.Find("CabinetOverlay").activeSelf);
        Assert.False(Host.Find("NormalOverlay").activeSelf);
        Assert.Equal("Score_Cabinet_2", Play.Get<UISprite>("CabinetLivesDigit0").spriteName);
        Assert.Equal(Define.DragonsLairCabientOverlayPos, GameManager.CurrentVideoClip.transform.localPosition);
        Assert.False(GameManager.ActiveVideoController.UpFeedback.activeSelf);
        host.Wait(Play.CurrentAction().startFrame - GameManager.ActiveVideoController.timePassed + 0.1f);
        Define.ActionKeyType key = Play.CurrentAction().displayMoves[0];
        Assert.Equal(Color.yellow, Play.Get<UISprite>("Cabinet_" + key).color);
        // The attack feedback object shows only when the first displayed move is ATTACK.
        Assert.Equal(key == Define.ActionKeyType.ATTACK, GameManager.ActiveVideoController.AttackFeedback.activeSelf);
    }

    [Fact]
    public void TheOptionsLightOnlyTheFirstMoveAndReplayAFailedSceneAtHome()
    {
        Host host = FirstGame.StartAt("S05 - Cellar");
        // Set after the first window is prepared; in the next window only Right is lit and Left
        // stays inactive.
        SystemOptionSettings.OnlyDisplayFirstActionInput = true;
        host.Take(KeyCode.DownArrow);
        host.Wait(Play.CurrentAction().startFrame - GameManager.ActiveVideoController.timePassed + 0.1f);
        Assert.Equal(Color.yellow, Play.Get<UISprite>("RightFeedback").color);
        Assert.Equal(Define.InactiveColor, Play.Get<UISprite>("LeftFeedback").color);

        host = FirstGame.StartAt("S01 - Drawbridge");
        GameManager.CurrentGameMode = GameManager.GameMode.Home;
        // In home mode with ReplaySceneWhenFailed, a miss replays the same scene and the round
        // stays 0.
        GameManager.ReplaySceneWhenFailed = true;
        host.Wait(4.1f);
        Assert.Equal("S01 - Drawbridge", GameManager.ActiveVideoController.name);
        Assert.Equal(0, GameManager.CurrentRound);
    }

    [Fact]
    public void TheDeathKeysVideoPlaysElseTheActionsDeathClip()
    {
        Host host = FirstGame.StartAt("S05 - Cellar");
        host.Run("wait 1.2\npress UpArrow\nwait 0.1");
        // UpArrow has its own death video, D03, and puts the scene on the redo list; Space uses
        // the action's death clip, D02.
        Assert.Contains("Clip start DragonsLair/D03.mp4", host.Log());
        Assert.Equal(new List<string> { "S05 - Cellar" }, GameManager.ReDoList);

        host = FirstGame.StartAt("S05 - Cellar");
        host.Run("wait 1.2\npress Space\nwait 0.1");
        Assert.Contains("Clip start DragonsLair/D02.mp4", host.Log());
    }

    [Fact]
    public void AnAltPathsDeathPutsTheOriginalSceneOnTheRedoList()
    {
        Host host = FirstGame.StartAt("S06 - Tower");
        host.Run("wait 1\npress RightArrow\nwait 0.1");
        Assert.Equal("S06A - Tower Trap", GameManager.ActiveVideoController.name);
        // The alt scene records where it came from, so a death there puts the original scene, not
        // the alt, on the redo list.
        Assert.Equal("S06 - Tower", GameManager.OriginalSceneForAlt);
        host.Run("wait 1.5\npress Space\nwait 0.1");
        Assert.Contains("Clip start DragonsLair/D03.mp4", host.Log());
        Assert.Equal(new List<string> { "S06 - Tower" }, GameManager.ReDoList);
    }

    [Fact]
    public void AWrongKeyOnAnAltPathOnlyMovesToTheNextAction()
    {
        Host host = FirstGame.StartAt("S04 - Armory");
        host.Run("wait 1\npress UpArrow\nwait 0.1");
        // Here the wrong key moves to the next action in the same scene without costing a life.
        Assert.Equal(1, GameManager.ActiveVideoController.currentActionIndex);
        Assert.Equal("S04 - Armory", GameManager.ActiveVideoController.name);
        Assert.Equal(2, GameManager.currentLives);
    }

    [Fact]
    public void AnOptionalWindowPassesWithoutScoreAndASkipActionEndsTheClipAtOnce()
    {
        Host host = FirstGame.StartAt("S02 - Corridor");
        host.Run("wait 1.2\npress UpArrow\nwait 1.5\npress LeftArrow\nwait 0.04");
        Assert.Equal(150, GameManager.currentScore);
        Assert.NotEqual("S02 - Corridor", GameManager.ActiveVideoController.name);
        Assert.InRange(Time.time, 2.5f, 3f);
    }

    [Fact]
    public void AGotoNextSceneKeyPlaysTheSkipClipThenAFreshArcadeScene()
    {
        Host host = FirstGame.StartAt("S03 - Stairway");
        host.Run("wait 1.2\npress UpArrow\nwait 0.1");
        Assert.Equal("X01 - Shortcut", GameManager.ActiveVideoController.name);
        Assert.False(GameManager.DoingSkipScene);
        host.Wait(1.6f);
        Assert.Equal(2, host.Lines.Count(l => l.Contains("Current round")));
    }

    [Fact]
    public void FailingTheFallingPlatformReplaysItWithoutTheRedoList()
    {
        Host host = FirstGame.StartAt("S20 - Falling Platform 9 levels");
        host.Wait(4.2f);
        // A miss here replays the scene and leaves the redo list empty.
        Assert.Empty(GameManager.ReDoList);
        Assert.Equal("S20 - Falling Platform 9 levels", GameManager.ActiveVideoController.name);
    }

    [Fact]
    public void ARespawnSceneCannotBePausedAndPlaysToItsEnd()
    {
        Host host = FirstGame.StartAt("S07 - Throne Room");
        host.Run("wait 1.2\npress Space\nwait 1.5");
        // In a respawn scene the press lights no feedback, Escape opens no exit screen, and the
        // clip plays through without a life lost.
        Assert.Equal(Define.InactiveColor, Play.Get<UISprite>("AttackFeedback").color);
        host.Run("press Escape\nwait 0.1");
        Assert.False(Host.Find("ExitScreen").activeSelf);
        host.Wait(2f);
        Assert.NotEqual("S07 - Throne Room", GameManager.ActiveVideoController.name);
        Assert.Equal(2, GameManager.currentLives);
    }

    [Fact]
    public void TheArcadeOrderVisitsRoundsInPassesThenTheRedoListThenTheFinale()
    {
        // Calls GetNextArcadeScene directly without loading a scene; Play.New still resets the
        // game's static fields first.
        Play.New();
        GameManager.ResetArcadeVals();
        List<string> picks = new List<string>();
        for (int i = 0; i < 8; i++)
        {
            picks.Add(GameManager.GetNextArcadeScene());
            if (i == 1)
            {
                // The second pick goes on the redo list at once, yet the picker keeps drawing
                // rounds until all eight are done.
                GameManager.ReDoList.Add(picks[1]);
            }
        }
        Assert.Equal(8, picks.Distinct().Count());
        // FindIndex gives the round row holding each pick, so the eight picks run through rounds
        // 0, 1, 2 in turn.
        Assert.Equal(new[] { 0, 1, 2, 0, 1, 2, 0, 1 }, picks.Select(p => ArcadeScenes.DragonsLair_ArcadeSceneList.ToList().FindIndex(r => r.Contains(p))));
        // Only after the round picks does the redo entry return, setting DoingReDoList; with the
        // list emptied and the flag cleared, the next pick is the finale.
        Assert.Equal(picks[1], GameManager.GetNextArcadeScene());
        Assert.True(GameManager.DoingReDoList);
        GameManager.ReDoList.RemoveAt(0);
        GameManager.DoingReDoList = false;
        Assert.Equal("S30 - Dragon's Lair", GameManager.GetNextArcadeScene());
    }
}
