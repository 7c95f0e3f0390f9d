/*
 * Tests the main menu scene through the GameTest helpers. Each test sets PlayerPrefs, loads
 * "MainMenu", sends commands through Do or SendMessage, and then checks shown objects, button
 * interactability, PlayerPrefs, the scene name and console output. The base constructor clears
 * PlayerPrefs and the quit and URL flags, and it captures Console, so every test starts from empty
 * prefs. Tests run one at a time because the engine state is static and shared.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    [Fact]
    public void OpeningTheMenuOnAFirstRunOpensLevelOneAndResetsSoundAndTime()
    {
        // Volume and time scale start at zero, so the later check proves that loading the menu
        // sets both back to 1.
        AudioListener.volume = 0;
        Time.timeScale = 0;
        Game.Load("MainMenu");
        // With empty prefs, loading the menu writes an "unlock" value of 1.
        Assert.Equal(1, PlayerPrefs.GetInt("unlock"));
        Assert.True(Open("Level1"));
        Assert.False(Open("Level2") || Open("Joe"));
        Assert.Equal((1f, 1f), (AudioListener.volume, Time.timeScale));
        Assert.Contains("Analytics: screen Main Menu", output.ToString());
        Assert.False(Shown("Loading"));
    }

    [Fact]
    public void FarmersOpenAtTheFirstLevelOfTheirBlock()
    {
        // Farmers start at levels 6, 11 and 16, as the carousel data below shows. An unlock of 11
        // therefore opens Joe and Brad but not Lina.
        PlayerPrefs.SetInt("unlock", 11);
        Game.Load("MainMenu");
        Assert.True(Open("Level11") && Open("Joe") && Open("Brad"));
        Assert.False(Open("Level12") || Open("Lina"));
    }

    [Fact]
    public void PlayOnAFirstRunGoesStraightToTheFarmAndAsksForAnAd()
    {
        Game.Load("MainMenu");
        // SendMessage is used here so the state before a frame can be checked. The switch to
        // FarmScene is asserted only after Game.Frame.
        Find("MainMenu").SendMessage("Play");
        AudioSource click = Find("MainMenu").GetComponent<AudioSource>();
        Assert.True(click.isPlaying && click.clip.name == "Click");
        Assert.False(Shown("MainPanel") || Shown("LoadingImage"));
        Game.Frame();
        Assert.Equal("FarmScene", Game.scene);
        Assert.Contains("Ads: load", output.ToString());
    }

    [Fact]
    public void PlayLaterOpensTheSelectionPanelAndNoAdWhenAdsAreOff()
    {
        // "FirstLevelCleared" is what lets Play open the selection panel instead of going to the
        // farm.
        PlayerPrefs.SetInt("FirstLevelCleared", 1);
        PlayerPrefs.SetInt("isAdsoff", 1);
        Game.Load("MainMenu");
        Do("MainMenu Play");
        Assert.True(Shown("SelectionPanel"));
        Assert.Equal("MainMenu", Game.scene);
        Assert.DoesNotContain("Ads:", output.ToString());
    }

    [Fact]
    public void PanelsLeadBackAndForth()
    {
        PlayerPrefs.SetInt("FirstLevelCleared", 1);
        Game.Load("MainMenu");
        Do("MainMenu Play", "MainMenu BackToMain");
        Assert.True(Shown("MainPanel"));
        Assert.False(Shown("SelectionPanel"));
        Do("MainMenu Play", "MainMenu LevelSelection");
        Assert.True(Shown("LevelSelectionPanel"));
        Assert.False(Shown("SelectionPanel"));
        Do("MainMenu Return");
        Assert.True(Shown("SelectionPanel"));
        Assert.False(Shown("LevelSelectionPanel"));
    }

    [Fact]
    public void ChoosingAFarmerOpensHisBlockAtItsFirstLevel()
    {
        PlayerPrefs.SetInt("unlock", 11);
        Game.Load("MainMenu");
        // Index 2 shows only Farmer2 and stores 2 under "ExtraWork". It also shows BradLevels, and
        // with an unlock of 11 PlayGame then stores Level 11.
        Do("ExtraWork ChangeFormer 2", "MainMenu SelectFun");
        Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(0, 4).Select(k => Shown("Farmer" + k)));
        Assert.Equal(2, PlayerPrefs.GetInt("ExtraWork"));
        Assert.True(Shown("BradLevels"));
        Do("MainMenu PlayGame");
        Assert.Equal(11, PlayerPrefs.GetInt("Level"));
    }

    [Theory]
    [InlineData("", 1)]
    [InlineData("Joe", 6)]
    [InlineData("Brad", 11)]
    [InlineData("Lina", 16)]
    public void EachCarouselStopsAtBothEndsOfItsBlock(string who, int first)
    {
        // An unlock of 20 opens every level in every block, so the arrows alone limit the
        // carousel.
        PlayerPrefs.SetInt("unlock", 20);
        Game.Load("MainMenu");
        // Four right presses move from the first level to first+4, for example Brad from 11 to 15.
        // After that the right arrow is hidden, and the left presses undo the move.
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
        // Level 3 is above the unlock of 2, so PlayGame stays in the menu and writes no "Level"
        // key.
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

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void EscapeTogglesTheQuitPanelWithAdsUnlessPurchased(int purchasing)
    {
        // With a "Purchasing" value of 0, Ad1 to Ad3 show with the quit panel. A second Escape
        // hides them and shows Ad4 instead.
        PlayerPrefs.SetInt("Purchasing", purchasing);
        Game.Load("MainMenu");
        Do("key Escape");
        Assert.True(Shown("QuitPanel"));
        Assert.Equal(purchasing == 0, Shown("Ad1") && Shown("Ad2") && Shown("Ad3"));
        Assert.False(Shown("Ad4"));
        Do("key Escape");
        Assert.False(Shown("QuitPanel") || Shown("Ad1") || Shown("Ad2") || Shown("Ad3"));
        Assert.Equal(purchasing == 0, Shown("Ad4"));
        Do("MainMenu QuitLevel");
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void RateUsAndMoreGamesOpenTheStorePages()
    {
        Game.Load("MainMenu");
        Do("MainMenu RateUs");
        // Only the store path of the opened URL is checked.
        Assert.Contains("/store/apps/details?id=", Application.openedURL);
        Do("MainMenu Moregames");
        Assert.Contains("/store/apps/developer?id=", Application.openedURL);
    }

    [Fact]
    public void BuyingGoldCreditsNothingWhenTheStoreAnswersUnpaid()
    {
        Game.Load("MainMenu");
        // The store answers unpaid here, so the purchase is logged and "TotalEarning" stays at 0.
        Do("MainMenu Buy1000");
        Assert.Contains("Store: 1000 gold not paid", output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("TotalEarning"));
    }
}
