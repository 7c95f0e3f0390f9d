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
}
