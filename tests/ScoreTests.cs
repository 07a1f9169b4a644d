/*
 * Checks the first game's high-score table, the name prompt that adds to it, the sample
 * leaderboard and the achievements list. Each test starts a fresh host with Play.New or
 * FirstGame.StartAt and drives it with a newline-separated script of scene, wait, press, type,
 * click and quit commands. It then reads the stored PlayerPrefs arrays and the UI components the
 * scenes built.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScoreTests
{
    [Fact]
    public void TheMenuShowsAFreshTableOfFifteenRowsAndDeleteAllRebuildsIt()
    {
        Host host = Play.New();
        host.Run("scene Scene_2_0_DragonsLair_MainMenu\nwait 0.5");
        // Opening the main menu stores a 15-entry score array under the first game's key, and the
        // grid then shows one row per entry, with "..." as the tag of row 15.
        Assert.Equal(15, PlayerPrefsX.GetIntArray("DRAGONS_LAIR_HighScores").Length);
        Transform grid = Play.Get<HighScoreManager>("HighScores").GridPanel;
        Assert.Equal(15, grid.childCount);
        Assert.Equal("...", grid.GetChild(14).GetComponent<LeaderboardItem>().GamerTag.text);
        // A key that has nothing to do with the table shows that DeleteAllHighScores clears every
        // PlayerPref and not only the score keys, and then writes a fresh 15-name array.
        PlayerPrefs.SetString("Other", "x");
        Play.Get<HighScoreManager>("HighScores").DeleteAllHighScores();
        Assert.False(PlayerPrefs.HasKey("Other"));
        Assert.Equal(15, PlayerPrefsX.GetStringArray("DRAGONS_LAIR_HighScoreNames").Length);
    }

    [Fact]
    public void TheSecondGameKeepsNoTable()
    {
        Host host = Play.New(Define.CurrentGameType.DRAGONS_LAIR_2);
        host.Run("scene Scene_2_0_DragonsLair_MainMenu\nwait 0.5\nquit");
        // With the second game selected, opening the menu and quitting leave no score key for that
        // game.
        Assert.False(PlayerPrefs.HasKey("DRAGONS_LAIR_2_HighScores"));
    }

    [Fact]
    public void ANewHighScoreAtGameCompleteIsEnteredAndShownInTheMenu()
    {
        Host host = FirstGame.StartAt("S30 - Dragon's Lair");
        // From the final scene, these waits and key presses reach the point where the name prompt
        // is up.
        host.Run("wait 1.2\npress Space\nwait 1.5\npress UpArrow\nwait 2.5");
        Assert.NotNull(HighScoreManager.CurrentHighScorePrompt);
        host.Run("type UserName Dirk\nclick Submit\nwait 1.1");
        Assert.Equal(Scenes.Complete, Application.loadedLevelName);
        // The 1500 takes slot 0 and the earlier top value, 0, moves down to slot 1, so the new
        // entry is inserted into the table rather than written over slot 0.
        Assert.Equal(new[] { 1500, 0 }, PlayerPrefsX.GetIntArray("DRAGONS_LAIR_HighScores").Take(2));
        Assert.Equal("Dirk", PlayerPrefsX.GetStringArray("DRAGONS_LAIR_HighScoreNames")[0]);
        // Going back from the complete scene opens the menu on the high-score panel instead of the
        // title screen. The first row shows rank "1" and the score with a thousands separator, and
        // the prompt object is gone.
        host.Run("click Back\nwait 0.5");
        Assert.False(Host.Find("TitleScreen").activeSelf);
        Assert.True(Host.Find("HighScoreUI").activeSelf);
        LeaderboardItem first = Play.Get<HighScoreManager>("HighScores").GridPanel.GetChild(0).GetComponent<LeaderboardItem>();
        Assert.Equal(new[] { "1", "Dirk", "1,500" }, new[] { first.Rank.text, first.GamerTag.text, first.Score.text });
        Assert.Null(Host.Find("HighScorePrompt"));
    }

    [Fact]
    public void TheNamePromptIgnoresInputWhileItFades()
    {
        Host host = FirstGame.StartAt("S01 - Drawbridge");
        GameManager.currentScore = 10;
        HighScoreManager.TriggerSubmitNewHighScorePrompt();
        // A Submit 0.5 s after the trigger falls inside the fade and leaves the top score at 0.
        // The same Submit 0.6 s later records the 10.
        host.Run("wait 0.5\ntype UserName Early\nclick Submit");
        Assert.Equal(0, HighScoreManager.HighScores[0]);
        host.Run("wait 0.6\nclick Submit\nwait 0.04");
        Assert.Equal(10, HighScoreManager.HighScores[0]);
    }

    [Fact]
    public void UpdateListInsertsInPlaceDropsTheLastAndAnEqualScoreGoesAbove()
    {
        Play.New();
        // Trace: inserting 400 into {900, 400, 100} places it above the existing 400 at index 1,
        // pushes "b" down and drops "c". A 399 is below the lowest 400, so UpdateList returns
        // false and DidPlayerSetNewHighScore agrees.
        HighScoreManager.HighScores = new[] { 900, 400, 100 };
        HighScoreManager.HighScoreNames = new[] { "a", "b", "c" };
        Assert.True(HighScoreManager.UpdateList("d", 400));
        Assert.Equal(new[] { 900, 400, 400 }, HighScoreManager.HighScores);
        Assert.Equal(new[] { "a", "d", "b" }, HighScoreManager.HighScoreNames);
        Assert.False(HighScoreManager.UpdateList("e", 399));
        Assert.False(HighScoreManager.DidPlayerSetNewHighScore(399));
    }

    [Fact]
    public void TheLeaderboardShowsFifteenSampleRows()
    {
        Host host = Play.New();
        host.Run("scene Scene_2_0_DragonsLair_MainMenu\nwait 2.5\nclick Start\nwait 1.1\nclick LeaderboardBtn\nwait 1.1");
        Assert.True(Host.Find("LeaderboardUI").activeSelf);
        Transform grid = Play.Get<LeaderboardManager>("Leaderboard").GridPanel;
        Assert.Equal(15, grid.childCount);
        LeaderboardItem last = grid.GetChild(14).GetComponent<LeaderboardItem>();
        Assert.Equal("285,000", last.Score.text);
        Assert.StartsWith("Test_Name_", last.GamerTag.text);
        host.Run("click LeaderboardBack\nwait 1.1");
        Assert.False(Host.Find("LeaderboardUI").activeSelf);
        Assert.True(Host.Find("MainMenu").activeSelf);
    }

    [Fact]
    public void AchievementsListTheirTextsAndTheCompletedOnesOfTheCurrentGame()
    {
        Host host = Play.New(Define.CurrentGameType.SPACE_ACE);
        // Achievement 1 is completed while SPACE_ACE is current. It shows as the second row with a
        // "_1" sprite, while row one keeps "_0". After switching to DRAGONS_LAIR the same
        // achievement reads "0", so completion is kept per game.
        AchievementsMananger.CompletedAchievement(1);
        host.Run("scene Scene_2_0_DragonsLair_MainMenu\nwait 2.5\nclick Start\nwait 1.1\nclick AchievementsBtn\nwait 1.1");
        Transform grid = Play.Get<AchievementsMananger>("Achievements").GridPanel;
        Assert.Equal(13, grid.childCount);
        AchievementItem second = grid.GetChild(1).GetComponent<AchievementItem>();
        Assert.Equal("ACH02_JUSTDEX_1", second.sprite.spriteName);
        Assert.Equal("ACH01_REGAINYOURMANHOOD_0", grid.GetChild(0).GetComponent<AchievementItem>().sprite.spriteName);
        Assert.Equal("Justdex", second.Title.GetComponent<UILabel>().text);
        Assert.Equal("Earn the Justdex achievement.", second.Description.GetComponent<UILabel>().text);
        host.Run("click AchievementsBack\nwait 1.1");
        Assert.False(Host.Find("AchievementsUI").activeSelf);
        Define.CurrentGame = Define.CurrentGameType.DRAGONS_LAIR;
        Assert.Equal("0", AchievementsMananger.HasCompletedAchievement(1));
    }
}
