using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TitleShowsThenStartShowsTheMainMenu()
    {
        Host host = Play.New();
        host.Run("scene Scene_2_0_DragonsLair_MainMenu\nwait 2.5\nclick Start\nwait 1.2");
        Assert.False(Host.Find("TitleScreen").activeSelf);
        Assert.True(Host.Find("MainMenu").activeSelf);
        Assert.Equal(1f, Play.Get<UIPanel>("MainMenu").alpha);
    }
}
