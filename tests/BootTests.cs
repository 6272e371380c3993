/*
 * Tests boot the game's scripts against the Host and check the scene that loads, the PlayerPrefs
 * values written, and which mode-choice panels are shown. They move the game on with Host.Frame,
 * Host.Run by seconds or Host.Key, because LoadScene only records the pending scene and Scene
 * changes once the Host steps. SelectScreen is the shared setup: it boots, builds a SlectGame
 * object with its two panels and its wood, space and search objects, activates the root and runs
 * one frame before returning.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Boot and mode choice.</summary>
public class BootTests : GameTest
{
    [Theory]
    [InlineData(0, "SlectGame")]
    [InlineData(1, "Space_Start")]
    public void AppLoadsTheModeChoiceOrTheSpaceModeLastPlayed(int isspace, string scene)
    {
        // With no isspace key set, the theory expects the mode choice scene "SlectGame" instead.
        if (isspace == 1) PlayerPrefs.SetInt("isspace", 1);
        Add<App>("app");
        Host.Frame();
        Assert.Equal(scene, Scene);
    }

    [Fact]
    public void GameDataWritesDefaultsOnFirstRunAndDropsSavedWordsOnUpgrade()
    {
        Boot();
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(0, PlayerPrefs.GetInt("finishnum"));
        Assert.Equal(200, PlayerPrefs.GetInt("space_coin"));
        Assert.Equal(4.24f, PlayerPrefs.GetFloat("lbanben"));
        Assert.Equal(-1, PlayerPrefs.GetInt("choujL"));

        // An older banben plus a saved FinishWord makes the next GameData treat the run as an
        // upgrade: the test expects FinishWord removed, banben raised to 4.241 and Totalcoin left
        // at 7.
        PlayerPrefs.SetFloat("banben", 4.2f);
        PlayerPrefs.SetString("FinishWord", "AT;,");
        PlayerPrefs.SetInt("Totalcoin", 7);
        Add<GameData>("data");
        Assert.False(PlayerPrefs.HasKey("FinishWord"));
        Assert.Equal(4.241f, PlayerPrefs.GetFloat("banben"));
        Assert.Equal(7, PlayerPrefs.GetInt("Totalcoin"));
    }

    [Fact]
    public void ASecondLaunchKeepsTheSettingsOfTheFirst()
    {
        Add<GameData>("data");
        // Changing Sound between two GameData instances checks that the second one does not write
        // the default of 1 back over the saved 0.
        PlayerPrefs.SetInt("Sound", 0);
        Add<GameData>("again");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
    }

    private static SlectGame SelectScreen()
    {
        Boot();
        var root = Go("SlectGame", null, false);
        var select = root.AddComponent<SlectGame>();
        select.zhengPanl = Go("zhepanl", root, false);
        select.Quitpanl = Go("quit", root, false);
        select.woodObj = Go("wood", root);
        select.spacetran = (RectTransform)Go("space", root).transform;
        select.serchtran = (RectTransform)Go("search", root).transform;
        root.SetActive(true);
        Host.Frame();
        return select;
    }

    [Fact]
    public void ModeChoiceHidesWoodOnThisVersionAndLoadsTheChosenMode()
    {
        var select = SelectScreen();
        Assert.False(select.woodObj.activeSelf);
        Assert.Equal(new Vector2(0, 665), select.spacetran.anchoredPosition);
        // The choice only records the scene to load, so the Host.Frame that follows is what makes
        // Scene report "StartScene".
        select.woods();
        Host.Frame();
        Assert.Equal("StartScene", Scene);

        select = SelectScreen();
        select.Space();
        Host.Frame();
        Assert.Equal("Space_Start", Scene);
        Assert.Equal(1, AD.ad.gameid);
    }

    [Fact]
    public void EscapeOpensTheQuitDialogWhichClosesOrQuits()
    {
        var select = SelectScreen();
        Host.Key(KeyCode.Escape);
        Assert.True(select.Quitpanl.activeSelf);
        Assert.True(select.zhengPanl.activeSelf);
        select.quitNo();
        Assert.False(select.Quitpanl.activeSelf);
        Assert.False(select.zhengPanl.activeSelf);
        Assert.False(Application.QuitCalled);
        select.quitYes();
        Assert.True(Application.QuitCalled);
    }

    [Fact]
    public void SplashLoadsMainAfterHalfASecond()
    {
        Add<UISplash>("splash");
        // 0.4 seconds is under the half-second delay, so no scene is loaded yet; another 0.15
        // makes 0.55 seconds, past it.
        Host.Run(0.4f);
        Assert.Null(Scene);
        Host.Run(0.15f);
        Assert.Equal("main", Scene);
    }
}
