/*
 * Tests for the ads controller and for a few small menu behaviours, each starting the Menu scene
 * through G and then driving time with Engine.Run or Engine.Step. Ad requests are checked as
 * strings recorded in AndroidJavaObject.calls, and SDK results are fed back by sending
 * AndroidSdkResult to the YAdsController object. The controller's callbacks and settings are
 * static, so a test that hooks one may clear it again before it ends.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdsTests
{
    /// <summary>
    /// Counts exact matches only, so a call string must carry the same arguments to be counted.
    /// </summary>
    static int Count(string call) { return AndroidJavaObject.calls.Count(c => c == call); }

    [Fact]
    public void TheBannerShowsAtStartAndTheSettingsFallBackToTheDefaults()
    {
        // Set to something other than the expected 1, so the later check proves the value was
        // replaced once the custom text was fetched after about five seconds.
        YAdsController.RewardLifeNum = 7;
        G.Menu();
        Assert.True(G.Called("showBannerAD(BOTTOM)"));
        Assert.NotNull(GameObject.Find("YAdsController"));
        Engine.Run(5.1f);
        Assert.True(G.Called("GetCustomText()"));
        Assert.Equal(1, YAdsController.RewardLifeNum);

        // Reloading the menu must not duplicate the controller: exactly one root object keeps that
        // name.
        Application.LoadLevel(Scenes.Menu);
        Engine.Step(G.Frame);
        Assert.Single(Engine.Roots(), g => g.name == "YAdsController");
    }

    [Fact]
    public void TheTimedVideoAndInterstitialFireOncePerInterval()
    {
        G.Menu();
        int rewards = 0;
        YAdsController.VidioAction += n => rewards++;
        // After 299 s the two-minute interstitial is expected twice and the five-minute video not
        // yet; 2 more seconds bring the first video and with it one reward callback.
        Engine.Run(299);
        Assert.Equal(0, Count("showRewardVideo(3, 五分钟激励)"));
        Assert.Equal(2, Count("showInteractionAD(5, 两分钟插屏)"));
        Engine.Run(2);
        Assert.Equal(1, Count("showRewardVideo(3, 五分钟激励)"));
        Assert.Equal(1, rewards);
        // The callback is static, so it is cleared here to keep it from counting in later tests.
        YAdsController.VidioAction = null;
    }

    [Fact]
    public void OddsOfHundredAlwaysShowAndOfZeroNever()
    {
        G.Menu();
        // Each rate is sampled 1000 times: odds 100 must pass every time and odds 0 none of the
        // times.
        Assert.True(Enumerable.Range(0, 1000).All(i => YAdsController.Rate(100)));
        Assert.DoesNotContain(Enumerable.Range(0, 1000), i => YAdsController.Rate(0));

        YAdsController.ShowInsert(1, "odds 100");
        YAdsController.ShowFullVideo(3, "odds 100");
        // Both full-video calls are expected to reach showFullRewardVideo(), so the count below is
        // 2.
        YAdsController.ShowFullVideo(7, "no odds");
        Assert.True(G.Called("showInteractionAD(1, odds 100)"));
        Assert.Equal(2, Count("showFullRewardVideo()"));
        YAdsController.ShowVideo(2, "gems");
        YAdsController.CloseBanner();
        YAdsController.Exit();
        // The last three recorded calls, in the order the three methods were called.
        Assert.Equal(new[] { "showRewardVideo(2, gems)", "closeBannerAD()", "logout()" }, AndroidJavaObject.calls.Skip(AndroidJavaObject.calls.Count - 3));
    }

    [Fact]
    public void ASuccessfulVideoFiresAndClearsThePendingRewards()
    {
        G.Menu();
        int life = 0, coin = 0;
        YAdsController.LiftAction = n => life++;
        YAdsController.CoinAction = n => coin++;
        // A plain "closed" result pays nothing; the first "video success" runs each pending action
        // once, and the second runs none, so both counts end at 1.
        G.Send("YAdsController", "AndroidSdkResult", "closed");
        Assert.Equal(0, life + coin);
        G.Send("YAdsController", "AndroidSdkResult", "video success");
        G.Send("YAdsController", "AndroidSdkResult", "video success");
        Assert.Equal(new[] { 1, 1 }, new[] { life, coin });
    }
}

public class SmallBehaviourTests
{
    [Fact]
    public void TheLoadingBarCrossesInItsTimeAndLoops()
    {
        G.Menu();
        UIPanel panel = GameObject.Find("Loading").GetComponent<UIPanel>();
        Engine.Run(1.45f);
        // The precision of 1 compares the offset rounded to one decimal.
        Assert.Equal(-327.5f, panel.clipOffset.x, 1);
        Engine.Run(1.55f);
        // By 3 s the bar has passed -230, and one more frame takes it back to -425.
        Assert.True(panel.clipOffset.x > -230);
        Engine.Step(G.Frame);
        Assert.Equal(-425f, panel.clipOffset.x);
    }

    [Fact]
    public void TheButtonTakesNoTapForOneSecond()
    {
        G.Menu();
        UIButton bt = GameObject.Find("Enter").GetComponent<UIButton>();
        // At 0.9 s the button is still disabled and at 1.1 s it is enabled again.
        Engine.Run(0.9f);
        Assert.False(bt.enabled);
        Engine.Run(0.2f);
        Assert.True(bt.enabled);
    }

    [Fact]
    public void TheEventTesterLogsEachEvent()
    {
        G.Menu();
        var log = new StringWriter();
        TextWriter console = System.Console.Out;
        // Console output is captured so the Debug.Log lines can be compared, and it is restored
        // before the assertion runs.
        System.Console.SetOut(log);
        GameObject tester = GameObject.Find("EventTester");
        tester.SendMessage("OnPress", true);
        tester.SendMessage("OnClick");
        tester.SendMessage("OnDrop", GameObject.Find("CarStage"));
        tester.SendMessage("OnScroll", 2f);
        System.Console.SetOut(console);
        // The four log lines are joined with "|" in the order the messages were sent.
        Assert.Equal("log: EventTester Pressed: True|log: EventTester Clicked|log: CarStage dropped on EventTester|log: Scroll of 2 on EventTester",
            log.ToString().Trim().Replace(System.Environment.NewLine, "|"));
    }

    [Fact]
    public void TheLightsBlinkAtTheirSpeedAndStopFreezesThem()
    {
        G.Menu();
        UIManager.Instance.ShowPopup1(WindowName.TurnTableWin);
        TurnTableWin tt = G.Win<TurnTableWin>(WindowName.TurnTableWin);
        Engine.Step(G.Frame);
        UISprite red = G.Sprite("Red");
        // The red light is sampled six times, 0.3 s apart, and only the two distinct sprite names
        // are compared, in sorted order.
        string[] seen = Enumerable.Range(0, 6).Select(i => { Engine.Run(0.3f); return red.spriteName; }).ToArray();
        Assert.Equal(new[] { "RedLight", "YellowLight2" }, seen.Distinct().OrderBy(x => x));
        // After Stop, a further second of frames must leave the sprite as it was.
        tt.lights.SetLightSpeed(ShowLights.ShineSpeed.Stop);
        string frozen = red.spriteName;
        Engine.Run(1);
        Assert.Equal(frozen, red.spriteName);
    }
}
