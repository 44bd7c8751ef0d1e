using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DeliveryTests : SceneTest
{
    /// <summary>
    /// True only when the cut scene has at least one child with an Animation and every such
    /// Animation is playing. SecondCop has no children, so it never counts. Because Play never
    /// resets isPlaying, the result stays true once playing starts.
    /// </summary>
    static bool Playing(string cutScene)
    {
        var animations = Get(cutScene).transform.children.Select(c => c.GetComponent<Animation>()).Where(a => a != null).ToList();
        return animations.Count > 0 && animations.All(a => a.isPlaying);
    }

    [Theory]
    [InlineData(1, "AgentAnim", 5, "LevelComplete")]
    [InlineData(2, "CriminalAnim", 3, "LevelComplete")]
    [InlineData(6, "pumpAnim", 6, "LevelComplete")]
    [InlineData(8, "ChallanAnim", 5, "Win")]
    public void DeliveryWinsWithTheLevelsCutScene(int level, string cutScene, float seconds, string panel)
    {
        Play(level, level);
        // The clock text is taken here and compared half a second later, which shows the clock has
        // stopped.
        var clock = Clock;
        Do("enter DeliveryPoint", "wait 0.5");
        Assert.True(GameManager.Instance.win);
        Assert.True(Get("Truck").GetComponent<Rigidbody>().isKinematic);
        Assert.True(Get("FadeImg").activeSelf);
        Assert.Equal(clock, Clock);

        Do("wait 1.5");
        Assert.True(Get(cutScene).activeSelf);
        Assert.True(Playing(cutScene));
        // The delivery point has been moved away to (-254.1, -100).
        AssertAt("DeliveryPoint", -254.1f, -100);
        // Level 1, with 5 seconds, is still shown at 4.6 s and gone 0.4 s later, so the cut scene
        // hides at about the 5-second mark.
        Do($"wait {seconds - 0.4f}");
        Assert.True(Get(cutScene).activeSelf);
        Do("wait 0.4");
        Assert.False(Get(cutScene).activeSelf);
        Do("wait 3");
        AssertAt(panel, 0, 0);
        Assert.Contains("TsAdsManager.ShowChartboost", Printed);
        // The saved Level is one past the level, capped at 8. Level 1 leaves 2, and level 8 leaves
        // 8.
        Assert.Equal(System.Math.Min(level + 1, 8), PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void ReplayingAnOlderLevelKeepsTheSavedLevel()
    {
        // The saved Level stays at 3 after this delivery.
        Play(1, 3);
        Do("enter DeliveryPoint", "wait 3");
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void ParkingStopOnLevelThreeLeadsOnToTheDeliveryPoint()
    {
        Play(3, 3);
        var clock = Clock;
        Do("enter ParkingPoint", "wait 0.5");
        Assert.True(Get("Truck").GetComponent<Rigidbody>().isKinematic);
        // A parking stop swaps the map icons: icon 0 is hidden and icon 1 is shown and set
        // visible.
        Assert.False(Get("MapIcon0").activeSelf);
        Assert.True(Get("MapIcon1").activeSelf && Get("MapIcon1").GetComponent<KGFMapIcon>().visible);
        Assert.Equal(clock, Clock);
        Do("wait 1.5");
        Assert.True(Playing("AgentAnim") && Get("AgentAnim").activeSelf);

        Do("wait 5");
        Assert.False(Get("AgentAnim").activeSelf);
        Assert.False(Get("Truck").GetComponent<Rigidbody>().isKinematic);
        // Once the agent scene ends, the delivery point moves to (1161.36, -19.95, 1093.5) and the
        // parking point moves off to (-254.1, -100).
        AssertAt("DeliveryPoint", 1161.36f, -19.95f, 1093.5f);
        AssertAt("ParkingPoint", -254.1f, -100);
        clock = Clock;
        Do("wait 1");
        // The clock runs again after the stop.
        Assert.NotEqual(clock, Clock);
    }

    [Fact]
    public void TwoParkingStopsOnLevelEightLeadOnToTheDeliveryPoint()
    {
        Play(8, 8);
        Do("enter ParkingPoint", "wait 2");
        Assert.True(Playing("ChallanAnim") && Get("ChallanAnim").activeSelf);
        Do("wait 5");
        // The first stop moves the parking point on to a second spot and icon 0 still marks it.
        // Only the second stop moves the delivery point and switches the icons.
        AssertAt("ParkingPoint", 1181, -78.99f, 1337.1f);
        Assert.True(Get("MapIcon0").activeSelf);

        Do("enter ParkingPoint", "wait 7");
        AssertAt("DeliveryPoint", 1138.6f, 34.7f, 803.7f);
        Assert.False(Get("MapIcon0").activeSelf);
        Assert.True(Get("MapIcon1").activeSelf);
        Assert.Equal(0, GameManager.Instance.challanCounter);
    }

    [Fact]
    public void CrashEndsTheGame()
    {
        Play(1, 1);
        Do("hit Obstacle");
        Assert.True(GameManager.Instance.gameover);
        Do("wait 1.5");
        AssertAt("GameOver", 0, 0);
        Assert.Contains("TsAdsManager.ShowUnityAd", Printed);
        Assert.Equal(1, Time.timeScale);
        // After a game over, another hit and a delivery change nothing: there is still only one
        // ad, no win, and Level stays 1. Meanwhile timeScale falls to 0 between 1.5 s and 3 s
        // after the crash.
        Do("hit Obstacle", "enter DeliveryPoint", "wait 1.5");
        Assert.Equal(0, Time.timeScale);
        Assert.Single(Regex.Matches(Printed, "ShowUnityAd"));
        Assert.False(GameManager.Instance.win);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void OnlyTheGameoverTagCrashesAndNotAfterAWin()
    {
        Play(1, 1);
        Do("hit DeliveryPoint");
        Assert.False(GameManager.Instance.gameover);
        // After a win, a crash still sets the gameover flag, but the GameOver panel stays out at
        // -10.
        Do("enter DeliveryPoint", "hit Obstacle", "wait 2");
        Assert.True(GameManager.Instance.gameover);
        AssertAt("GameOver", -10, 0);
    }

    [Fact]
    public void WaterEndsTheGame()
    {
        Play(1, 1);
        Do("enter Water");
        Assert.True(GameManager.Instance.gameover);
        Assert.False(Get("RCCMainCamera").GetComponent<RCCCarCamera>().enabled);
        Do("wait 1", "enter Water", "wait 1.5");
        AssertAt("GameOver", 0, 0);
        Assert.Contains("TsAdsManager.ShowUnityAd", Printed);
        Do("wait 0.5");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void WaterAfterAWinIsIgnored()
    {
        Play(1, 1);
        // Water after a win neither ends the game nor disables the camera.
        Do("enter DeliveryPoint", "enter Water");
        Assert.False(GameManager.Instance.gameover);
        Assert.True(Get("RCCMainCamera").GetComponent<RCCCarCamera>().enabled);
    }
}
