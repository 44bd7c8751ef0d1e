/*
 * Checks the 1_Levels scene: which level buttons show as open for the saved Level value, which
 * page the scroll view starts on, what the play button does on an unlocked or a locked page, and
 * that Escape returns to 0_MainMenu.
 */
using UnityEngine;
using Xunit;

public class LevelSelectTests : SceneTest
{
    static void Open(int level = 0, int levelConditions = 0)
    {
        // With level 0 nothing is written, so the prefs cleared by the base constructor stand for
        // no saved progress.
        if (level > 0)
        {
            PlayerPrefs.SetInt("Level", level);
            PlayerPrefs.SetInt("levelConditions", levelConditions);
        }
        // One frame runs after the load so the scene's start code has read the prefs before any
        // assertion.
        Engine.Load("1_Levels");
        Engine.Frame();
    }

    /// <summary>
    /// A level counts as open when its first child is shown and its second child is hidden.
    /// </summary>
    static bool IsOpen(int level) =>
        Get("Level" + level).transform.GetChild(0).gameObject.activeSelf && !Get("Level" + level).transform.GetChild(1).gameObject.activeSelf;

    static int Page => Get("Scroll Snap").GetComponent<ScrollSnapRect>()._currentPage;

    [Fact]
    public void LevelsUpToTheSavedOneAreOpen()
    {
        Open(3, 1);
        Assert.True(IsOpen(1) && IsOpen(2) && IsOpen(3));
        Assert.False(IsOpen(4) || IsOpen(8));
    }

    [Fact]
    public void NoSavedProgressOpensOnlyLevelOneOnItsPage()
    {
        Open();
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelConditions"));
        Assert.True(IsOpen(1));
        Assert.False(IsOpen(2));
        Assert.Equal(0, Page);
    }

    [Fact]
    public void ViewOpensOnTheCurrentLevelsPage()
    {
        Open(3, 3);
        Assert.Equal(2, Page);
    }

    [Fact]
    public void PlayOnAnUnlockedPageStartsThatLevel()
    {
        Open(2, 1);
        // With Level 2 saved, the tap on page 1 stores 2 as levelConditions and shows the loading
        // screen; the interstitial call is printed once the wait lets the load finish.
        Do("page 1", "tap btnLevel");
        Assert.Equal(2, PlayerPrefs.GetInt("levelConditions"));
        Assert.True(Get("Loading").activeSelf);
        Assert.False(Get("Canvas").activeSelf);
        Do("wait 1");
        Assert.Equal("2_GamePlay", Engine.scene);
        Assert.Contains("TsAdsManager.ShowAdmobInterstitial", Printed);
    }

    [Fact]
    public void PlayOnALockedPageDoesNothing()
    {
        Open(1, 1);
        // With only level 1 unlocked, the same tap changes neither levelConditions nor the scene,
        // even after waiting.
        Do("page 1", "tap btnLevel", "wait 2");
        Assert.Equal(1, PlayerPrefs.GetInt("levelConditions"));
        Assert.False(Get("Loading").activeSelf);
        Assert.Equal("1_Levels", Engine.scene);
    }

    [Fact]
    public void EscapeReturnsToTheMainMenu()
    {
        Open();
        Do("key Escape");
        Assert.Equal("0_MainMenu", Engine.scene);
    }
}
