using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    [Fact]
    public void OpeningTheMenuOnAFirstRunOpensLevelOneAndResetsSoundAndTime()
    {
        AudioListener.volume = 0;
        Time.timeScale = 0;
        Game.Load("MainMenu");
        Assert.Equal(1, PlayerPrefs.GetInt("unlock"));
        Assert.True(Open("Level1"));
        Assert.False(Open("Level2") || Open("Joe"));
        Assert.Equal((1f, 1f), (AudioListener.volume, Time.timeScale));
        Assert.Contains("Analytics: screen Main Menu", output.ToString());
        Assert.False(Shown("Loading"));
    }

    [Theory]
    [InlineData("", 1)]
    [InlineData("Joe", 6)]
    [InlineData("Brad", 11)]
    [InlineData("Lina", 16)]
    public void EachCarouselStopsAtBothEndsOfItsBlock(string who, int first)
    {
        PlayerPrefs.SetInt("unlock", 20);
        Game.Load("MainMenu");
        Do(Enumerable.Repeat("MainMenu " + who + "RightButton", 4).ToArray());
        Assert.True(Shown("Level" + (first + 4)) && Shown(who + "Left"));
        Assert.False(Shown("Level" + (first + 3)) || Shown(who + "Right"));
        Do(Enumerable.Repeat("MainMenu " + who + "LeftButton", 4).ToArray());
        Assert.True(Shown("Level" + first) && Shown(who + "Right"));
        Assert.False(Shown("Level" + (first + 1)) || Shown(who + "Left"));
        Do("MainMenu PlayGame");
        Assert.Equal(first, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void PlayGameStartsTheNewestUnlockedLevelButNotALockedOne()
    {
        PlayerPrefs.SetInt("unlock", 2);
        Game.Load("MainMenu");
        Do("MainMenu SelectLevel 3", "MainMenu PlayGame");
        Assert.Equal("MainMenu", Game.scene);
        Assert.False(PlayerPrefs.HasKey("Level"));
        Do("MainMenu SelectLevel 2");
        Find("MainMenu").SendMessage("PlayGame");
        Assert.True(Shown("LoadingImage"));
        Game.Frame();
        Assert.Equal("FarmScene", Game.scene);
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
    }
}
