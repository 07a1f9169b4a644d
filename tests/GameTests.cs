/*
 * Plays the first game from its game scene to the end with PlayRight, then checks the round
 * sequence and final clip in the log, the completion flag, the high-score prompt and the score and
 * lives labels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Plays until the game scene is left or the name prompt opens, taking every window with its
    /// first correct key; an alt path's window gets a wrong key, which only moves on.
    /// </summary>
    static void PlayRight(Host host, float seconds = 120f)
    {
        // These remember the clip and action index last pressed for, so each window gets one press
        // even though its start stays behind timePassed for many frames.
        VideoController pressedFor = null;
        int pressedIndex = -1;
        // The loop runs at most seconds / Time.step frames and ends early once the game scene
        // unloads or the name prompt appears.
        for (int frame = 0; frame < seconds / Time.step && Application.loadedLevelName == Scenes.Game && HighScoreManager.CurrentHighScorePrompt == null; frame++)
        {
            VideoController clip = GameManager.ActiveVideoController;
            if (clip != null && clip.clipData.actions.Count > 0 && Play.CurrentAction().startFrame < clip.timePassed && (clip != pressedFor || clip.currentActionIndex != pressedIndex))
            {
                pressedFor = clip;
                pressedIndex = clip.currentActionIndex;
                VideoImporter.ActionData action = Play.CurrentAction();
                Define.ActionKeyType key = action.correctKeys[0];
                if (action.flags.Contains("AltScene"))
                {
                    // UP becomes DOWN and any other key becomes UP, so the pressed key always
                    // differs from the first correct one.
                    key = key == Define.ActionKeyType.UP ? Define.ActionKeyType.DOWN : Define.ActionKeyType.UP;
                }
                host.Hold(Play.KeyOf(key), Time.step);
                // Hold has already advanced one step, so the Wait below is skipped for this frame.
                continue;
            }
            host.Wait(Time.step);
        }
    }

    [Fact]
    public void TheFirstGamePlaysRoundByRoundToGameComplete()
    {
        Host host = Play.New();
        host.Run("scene Scene_2_1_DragonsLair_Game\nwait 0.1");
        PlayRight(host);

        string log = host.Log();
        // Takes the number between "Current round: " and the next comma, so "Current round: 2,
        // ..." yields 2.
        int[] rounds = host.Lines.Where(l => l.Contains("Current round: ")).Select(l => int.Parse(l.Split("Current round: ")[1].Split(',')[0])).ToArray();
        Assert.Equal(new[] { 0, 1, 2, 0, 1, 2, 0, 1 }, rounds);
        Assert.Contains("Finished all clips", log);
        Assert.Contains("Clip start DragonsLair/S30.mp4", log);
        Assert.True(HighScoreManager.PlayerCompletedGame);
        Assert.NotNull(HighScoreManager.CurrentHighScorePrompt);
        Assert.True(GameManager.currentScore > 0);
        host.Wait(1f);
        // The label groups thousands, so a score of 12345 reads "12,345".
        Assert.Equal(GameManager.currentScore.ToString("#,##0"), Play.Get<UILabel>("Score").text);
        Assert.Equal("2", Play.Get<UILabel>("Lives").text);
    }
}
