/*
 * Checks the 0_MainMenu scene, which the constructor loads anew for each test: the entrance
 * animation, the Play and RateUs buttons, and the Escape quit dialog that blocks both buttons
 * until it is dismissed.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : SceneTest
{
    public MainMenuTests() => Engine.Load("0_MainMenu");

    [Fact]
    public void MenuOpensWithItsEntranceAndDecorations()
    {
        // At 0.5 s Play is still off to the side at x -10; by 3 s it has slid in to -2.2.
        Do("wait 0.5");
        AssertAt("Play", -10, -1.1f);
        Do("wait 2.5");
        AssertAt("Play", -2.2f, -1.1f);
        Assert.Equal(1, Get("logo").transform.localScale.x);
        AssertAt("RateUs", -2.07f, -1.8f);
        // RateUs and light are checked only as differing from scale 1 and angle 0, not against
        // exact values.
        Assert.NotEqual(1, Get("RateUs").transform.localScale.y);
        Assert.True(Get("light").transform.localScale.x < 1);
        Assert.NotEqual(0, Get("light").transform.eulerAngles.y);
    }

    [Fact]
    public void PlayOpensTheLevelSelect()
    {
        Do("tap btnPlay");
        Assert.Equal("1_Levels", Engine.scene);
    }

    [Fact]
    public void RateUsCallsTheStore()
    {
        Do("tap btnRateUs");
        Assert.Contains("TsAdsManager.RateUs", Printed);
    }

    [Fact]
    public void EscapeOpensTheQuitDialogThatBlocksTheButtons()
    {
        Do("key Escape", "wait 3");
        AssertAt("Dialog", 0, 0);
        // While the dialog is up, neither tap changes the scene or prints the RateUs call.
        Do("tap btnPlay", "tap btnRateUs");
        Assert.Equal("0_MainMenu", Engine.scene);
        Assert.DoesNotContain("TsAdsManager.RateUs", Printed);

        // btnNo slides the dialog back to x -10 and the buttons respond again.
        Do("tap btnNo", "wait 3");
        AssertAt("Dialog", -10, 0);
        Do("tap btnRateUs");
        Assert.Contains("TsAdsManager.RateUs", Printed);

        Do("tap btnYes");
        Assert.True(Engine.quit);
    }
}
