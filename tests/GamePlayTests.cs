/*
 * Checks how a gameplay level starts, counts down, pauses, takes a control choice, and is left by
 * the menu, replay, next-level and Escape routes. Each test starts a level with Play, steps it
 * with the start's commands, and reads objects, GameManager.Instance flags, the saved prefs and
 * the printed ad calls. A route out is checked through Engine.scene, which changes at the end of
 * the frame that asked for the load. It is also checked through timeScale and AudioListener.pause,
 * which are expected back at 1 and false.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : SceneTest
{
    /// <summary>
    /// Each row gives the level, the clock text after 0.5 s, the truck's start x and yaw, the first
    /// goal and its x, and the map icon that is on. Levels 3 and 8 start at ParkingPoint with icon
    /// 0, and the rest at DeliveryPoint with icon 1.
    /// </summary>
    [Theory]
    [InlineData(1, "01:59", 1716.27f, 90f, "DeliveryPoint", 1686.27f, 1)]
    [InlineData(2, "01:29", 1666.02f, -51.5f, "DeliveryPoint", 1498.29f, 1)]
    [InlineData(3, "01:59", 1511.71f, 150.14f, "ParkingPoint", 1137.5f, 0)]
    [InlineData(4, "01:04", 1167.34f, 227.26f, "DeliveryPoint", 1785.61f, 1)]
    [InlineData(5, "02:29", 1788.23f, 96.87f, "DeliveryPoint", 1403.54f, 1)]
    [InlineData(6, "02:04", 1541.67f, -87.78f, "DeliveryPoint", 1303.39f, 1)]
    [InlineData(7, "01:59", 1290.89f, 19.37f, "DeliveryPoint", 1759.03f, 1)]
    [InlineData(8, "02:29", 1762.67f, 167.98f, "ParkingPoint", 1943.3f, 0)]
    public void LevelStartsAsSet(int level, string clock, float truckX, float truckTurn, string target, float targetX, int icon)
    {
        Play(level, level);
        Do("wait 0.5");
        Assert.Equal(clock, Clock);
        // The third argument compares to two decimal places.
        Assert.Equal(truckX, Get("Truck").transform.localPosition.x, 2);
        Assert.Equal(truckTurn, Get("Truck").transform.eulerAngles.y, 2);
        Assert.Equal(targetX, Get(target).transform.localPosition.x, 2);
        Assert.True(Get("MapIcon" + icon).activeSelf);
        Assert.False(Get("MapIcon" + (1 - icon)).activeSelf);
        Assert.True(Get("LPlay" + level).activeSelf);
        Assert.Equal(4.84f, Get("RCCMainCamera").GetComponent<RCCCarCamera>().height);
        Assert.Equal(8.17f, Get("RCCMainCamera").GetComponent<RCCCarCamera>().distance);
        foreach (var shown in new[] { "Gas", "Brake", "Control1", "Control2" })
            Assert.Equal(1, Get(shown).GetComponent<Image>().color.a);
        // Control0 stays at alpha 0 while Gas, Brake, Control1 and Control2 are opaque.
        Assert.Equal(0, Get("Control0").GetComponent<Image>().color.a);
        Assert.False(Get("Truck").GetComponent<Rigidbody>().isKinematic);
        Assert.Contains("TsAdsManager.HideAdmob", Printed);
        Assert.Contains("TsAdsManager.InitializeAdmobInterstitial", Printed);
    }

    [Fact]
    public void ClockCountsDownToTimeUp()
    {
        Play(4, 4);
        // Level 4 shows 01:04 at 0.5 s, and 63.5 s later, 64 s in, it shows 00:01. One more second
        // sets timeover.
        Do("wait 63.5");
        Assert.Equal("00:01", Clock);
        Assert.False(GameManager.Instance.timeover);
        Do("wait 1");
        Assert.True(GameManager.Instance.timeover);
        Assert.True(Get("Truck").GetComponent<Rigidbody>().isKinematic);
        Assert.True(AudioListener.pause);
        Do("wait 1.5");
        AssertAt("TimesUp", 0, 0);
        Assert.Contains("TsAdsManager.ShowUnityAd", Printed);
        // The TimesUp panel is in 2.5 s after time-up while timeScale is still 1. One second later
        // timeScale is 0.
        Assert.Equal(1, Time.timeScale);
        Do("wait 1");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TimeUpOverAWinLeavesThePanelOut()
    {
        Play(4, 4);
        // The win is set directly, with no delivery, just before the clock runs out.
        GameManager.Instance.win = true;
        Do("wait 66");
        Assert.True(GameManager.Instance.timeover);
        AssertAt("TimesUp", -10, 0);
        Assert.DoesNotContain("TsAdsManager.ShowUnityAd", Printed);
    }

    [Fact]
    public void PauseStopsTheClockUntilResumeHasSlidTheMenuOut()
    {
        Play(1, 1);
        Do("wait 2", "tap btnPause", "wait 3");
        var paused = Clock;
        AssertAt("PauseMenu", 0, 0);
        Assert.True(Get("Truck").GetComponent<Rigidbody>().isKinematic);

        // 0.4 s after resume the truck moves again but the clock text is unchanged. The clock runs
        // only after the menu has slid out.
        Do("tap btnResume", "wait 0.4");
        Assert.False(Get("Truck").GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(paused, Clock);
        Do("wait 1.5");
        AssertAt("PauseMenu", -10, 0);
        Assert.NotEqual(paused, Clock);
    }

    [Fact]
    public void ControlChoiceSetsHandlingOnceInThreeSeconds()
    {
        Play(1, 1);
        Assert.Equal(1, GameManager.Instance.vehicleHandling);
        // Tilt gives handling 3 and btns gives 2. A second choice within 3 s is ignored, so
        // steering right after tilt leaves 3.
        Do("tap btnPause", "wait 1", "tap tilt");
        Assert.Equal(3, GameManager.Instance.vehicleHandling);
        Do("tap steering");
        Assert.Equal(3, GameManager.Instance.vehicleHandling);
        Do("wait 3", "tap btns");
        Assert.Equal(2, GameManager.Instance.vehicleHandling);
    }

    [Fact]
    public void MenuShowsLoadingThenTheMainMenuWithAds()
    {
        Play(1, 1);
        Do("tap btnMenu");
        // Loading is shown in the tap's own frame, before any wait.
        Assert.True(Get("Loading").activeSelf);
        Do("wait 1");
        Assert.Equal("0_MainMenu", Engine.scene);
        Assert.Contains("TsAdsManager.VisibleAdmob", Printed);
        Assert.Contains("TsAdsManager.ShowAdmobInterstitial", Printed);
    }

    [Fact]
    public void ReplayRestartsTheLevelRunning()
    {
        Play(1, 1);
        Do("hit Obstacle", "wait 3");
        Assert.Equal(0, Time.timeScale);
        // timeScale is 0, so no timed step can come due. The tap's frame must ask for the load
        // itself, and Engine loads it at that frame's end.
        Do("tap btnReplay");
        Assert.Equal("2_GamePlay", Engine.scene);
        AssertAt("GameOver", -10, 0);
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void NextLevelOpensTheLevelSelectOnTheNextPage()
    {
        // After the tap, levelConditions holds 2 and the level select opens on page index 1.
        Play(1, 2);
        Do("tap btnNextLevel", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("levelConditions"));
        Assert.Equal("1_Levels", Engine.scene);
        Assert.Equal(1, Get("Scroll Snap").GetComponent<ScrollSnapRect>()._currentPage);
    }

    [Fact]
    public void EscapeReturnsToTheLevelSelectRunning()
    {
        Play(1, 1);
        // Escape is held for one frame after the game over has stopped time.
        Do("hit Obstacle", "wait 3", "key Escape");
        Assert.Equal("1_Levels", Engine.scene);
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
    }
}
