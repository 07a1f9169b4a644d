/*
 * Drives the tutorial scene through its timed captions and input windows. It checks that the first
 * play goes from the menu through the tutorial into the game, and that during a window the
 * expected direction icon turns yellow while the others stay inactive. It also covers a wrong key,
 * which plays a failure clip and then reloads the tutorial through the loader scene, and shows
 * that only the first key in a window counts. The timings are repeated under a culture that writes
 * decimals with a comma.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
    /// <summary>
    /// Highlighted icons are compared with plain yellow, and idle icons with Define.InactiveColor.
    /// </summary>
    static readonly Color Yellow = Color.yellow;

    [Fact]
    public void TheFirstPlayGoesThroughTheTutorialIntoTheGame()
    {
        Host host = Play.New();
        host.Run("scene Scene_2_0_DragonsLair_MainMenu\nwait 2.5\nclick Start\nwait 1.2\nclick Play\nwait 1.1");
        Assert.Equal(Scenes.Tutorial, Application.loadedLevelName);
        host.Run("wait 1.5");
        Assert.Equal("Welcome, adventurer. Watch for the glowing move.", Play.Get<UILabel>("Subtitle").text);
        Assert.False(Play.Get<TutorialManager>("TutorialManager").clipObj.GetComponent<GeneralPlayVideoClip>().HasFinishedPlaying);
        host.Run("wait 1.8");
        Assert.Equal("Press UP now to leap clear!", Play.Get<UILabel>("Subtitle").text);
        Assert.Equal(Yellow, Play.Get<UISprite>("UpIcon").color);
        Assert.Equal(Define.InactiveColor, Play.Get<UISprite>("RightIcon").color);
        host.Run("press UpArrow\nwait 0.1");
        Assert.Equal(Define.InactiveColor, Play.Get<UISprite>("UpIcon").color);
        host.Run("wait 1.9");
        Assert.Equal(Yellow, Play.Get<UISprite>("RightIcon").color);
        // After the right arrow and Space, the game scene is loaded within 5 s and GoingToGame is
        // back to false.
        host.Run("press RightArrow\nwait 2\npress Space\nwait 5");
        Assert.Equal(Scenes.Game, Application.loadedLevelName);
        Assert.False(LoadGame.GoingToGame);
    }

    [Fact]
    public void AWrongKeyPlaysTheFailureClipThenReloadsTheTutorialFromTheStart()
    {
        Host host = Play.New();
        host.Run("scene Scene_2_3_DragonsLair_Tutorial\nwait 3.3\npress DownArrow\nwait 0.1");
        Assert.Contains("Clip start DragonsLair/TutorialFail1.mp4", host.Log());
        // The subtitle is hidden while the failure clip plays. After 2.1 s the loader scene has
        // run and the tutorial is loaded again with subtitle_Index back at 0.
        Assert.Equal(0f, Play.Get<UILabel>("Subtitle").alpha);
        host.Run("wait 2.1");
        Assert.Contains("Loaded scene " + Scenes.Loader, host.Log());
        Assert.Equal(Scenes.Tutorial, Application.loadedLevelName);
        Assert.Equal(0, Play.Get<TutorialManager>("TutorialManager").subtitle_Index);
    }

    [Fact]
    public void OnlyTheFirstInputOfAWindowCounts()
    {
        Host host = Play.New();
        // The UpArrow at 3.3 s is taken, and the DownArrow 0.1 s later in the same window is
        // ignored, so the index reaches 2 with no failure clip.
        host.Run("scene Scene_2_3_DragonsLair_Tutorial\nwait 3.3\npress UpArrow\nwait 0.1\npress DownArrow\nwait 1.5");
        TutorialManager tutorial = Play.Get<TutorialManager>("TutorialManager");
        Assert.Equal(2, tutorial.subtitle_Index);
        Assert.DoesNotContain("TutorialFail", host.Log());
    }

    [Fact]
    public void CaptionsPassByThemselvesAndAMissedWindowFailsInACommaDecimalLocaleToo()
    {
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma. Under it, the caption must still advance by 2.8 s
        // and the missed window must fail by 4.7 s.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            Host host = Play.New();
            host.Run("scene Scene_2_3_DragonsLair_Tutorial\nwait 2.8");
            Assert.Equal(1, Play.Get<TutorialManager>("TutorialManager").subtitle_Index);
            host.Run("wait 1.9");
            Assert.Contains("Clip start DragonsLair/TutorialFail1.mp4", host.Log());
        }
        finally
        {
            // The previous culture is restored even when an assert throws, so later tests do not
            // run under de-DE.
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }
}
