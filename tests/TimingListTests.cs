/*
 * Runs the timing-list test scene and checks how each action window reacts. The right key advances
 * currentActionIndex, a wrong key or a missed window logs that action's death video, and F10 lets
 * windows pass by themselves. Leaving for the main menu clears DoingXMLTestScene.
 */
using UnityEngine;
using Xunit;

public class TimingListTests
{
    /// <summary>
    /// Each call starts a new host, so the Log checked after each reassignment holds only that run.
    /// </summary>
    static Host TimingList()
    {
        Host host = Play.New();
        host.Run("scene Build_TimingListScene\nwait 0.04");
        return host;
    }

    [Fact]
    public void RightKeysStepThroughTheActionsAndAWrongKeyPlaysItsDeathVideo()
    {
        Host host = TimingList();
        Assert.True(VideoQuestXMLMaker.DoingXMLTestScene);
        host.Run("wait 1.2\npress UpArrow\nwait 0.1");
        Assert.Equal(1, GameManager.ActiveVideoController.currentActionIndex);
        host.Run("wait 1.4\npress Space\nwait 1.5");
        Assert.DoesNotContain("Death video", host.Log());

        host = TimingList();
        // DownArrow and LeftArrow lead to different death videos, D02 and D01, and the log also
        // records the clip path that starts.
        host.Run("wait 1.2\npress DownArrow\nwait 0.1");
        Assert.Contains("Death video: D02 - Fall Death", host.Log());
        Assert.Contains("Clip start DragonsLair/D02.mp4", host.Log());

        host = TimingList();
        host.Run("wait 1.2\npress LeftArrow\nwait 0.1");
        Assert.Contains("Death video: D01 - Drawbridge Death", host.Log());

        host.Run("scene Scene_2_0_DragonsLair_MainMenu\nwait 0.04");
        Assert.False(VideoQuestXMLMaker.DoingXMLTestScene);
    }

    [Fact]
    public void AMissedWindowPlaysTheDeathClipUnlessAutoPlayPassesIt()
    {
        Host host = TimingList();
        host.Run("wait 2.1");
        Assert.Contains("Death video: D01 - Drawbridge Death", host.Log());

        host = TimingList();
        // F10 pressed before the first window opens lets the action pass without input, and
        // nothing later in the run logs a death video.
        host.Run("press F10\nwait 2.1");
        Assert.Equal(1, GameManager.ActiveVideoController.currentActionIndex);
        host.Run("wait 2");
        Assert.DoesNotContain("Death video", host.Log());
    }
}
