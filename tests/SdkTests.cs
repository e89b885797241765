/*
 * Drives the boot scene and the SDK bridge on the engine's simulated clock, and checks the
 * captured log for the SDK commands, events and messages each step produces. Started boots the
 * game, runs past start-up and clears the log, so later assertions see only what the test itself
 * caused. U3dPlugin.Send injects an SDK answer, and the tests run a frame before checking its
 * effect. U3dPlugin.Switches and U3dPlugin.Paid decide how the SDK answers, and the base class
 * resets them before each test.
 */
using System.Collections.Generic;
using com.xstargame.sdk;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The bridge to the Android ad and billing SDK, started from the boot scene.</summary>
public class SdkTests : SceneTest
{
    /// <summary>
    /// Set only by Started; the progress-event test calls static methods and never boots, so this
    /// stays null there.
    /// </summary>
    UnityConnectSDK sdk;

    /// <summary>The boot scene, run until the SDK has started; seenFirstAd saves firstAd 0 first, as an earlier launch does.</summary>
    void Started(bool seenFirstAd = true)
    {
        // Without this saved 0 the launch counts as a first one, because the base class deleted
        // the saved PlayerPrefs.
        if (seenFirstAd)
            PlayerPrefs.SetInt("firstAd", 0);
        Program.BootScene();
        sdk = UnityConnectSDK.instance;
        // Start-up finishes between 0.19 s and 0.29 s (see the first test), so 0.5 s covers it.
        Engine.Run(0.5f);
        ClearLog();
    }

    [Fact]
    public void StartUpSendsInitThenOpensTheGameOnTheSdksAnswer()
    {
        Program.BootScene();
        AdManager ads = Object.FindObjectOfType<AdManager>();
        Engine.Run(0.19f);
        Assert.DoesNotContain("SDK command 800", Log);
        Assert.False(ads.enabled);

        // 0.19 + 0.1 = 0.29 s crosses the start-up moment.
        Engine.Run(0.1f);
        string[] order = { "SDK command 800", "sdk call u3d：801", "SDK command 500", "SDK command 103",
            "SDK event OpenGame", "SDK event HealthNotice" };
        // Each marker must exist and appear before the next one; the message names the step that
        // is out of order.
        for (int i = 1; i < order.Length; i++)
            Assert.True(Log.IndexOf(order[i - 1]) >= 0 && Log.IndexOf(order[i - 1]) < Log.IndexOf(order[i]), order[i]);
        Assert.True(ads.enabled);

        U3dPlugin.Send("802");
        Engine.Frame();
        Assert.Contains("广告sdk初始化失败", Log);
    }

    [Fact]
    public void AdsWaitTwoMinutesOnFirstLaunchThenFollowTheirIntervals()
    {
        // A first launch: none of the five requests may reach the SDK before the two-minute delay
        // ends.
        Started(false);
        foreach (string id in new[] { "104", "105", "106", "113", "132" })
            UnityConnectSDK.U3dCallSDK(id);
        Engine.Run(119.5f);
        // "SDK command 1" matches any of 104, 105, 106, 113 and 132, so one check covers all five.
        Assert.DoesNotContain("SDK command 1", Log);

        // 119.5 + 0.5 = 120 s releases ads 104 and 106 once each and saves firstAd 0.
        Engine.Run(0.5f);
        Assert.Equal(1, Count("SDK command 104"));
        Assert.Equal(1, Count("SDK command 106"));
        Assert.Equal(0, PlayerPrefs.GetInt("firstAd", 1));

        // After 30.1 s the banner repeats once; 106 repeats only by 50.1 s after its first
        // showing.
        Engine.Run(30.1f);
        Assert.Equal(2, Count("SDK command 104"));
        Engine.Run(20);
        Assert.Equal(2, Count("SDK command 106"));

        // The player closed the banner: the next one waits 60 s.
        U3dPlugin.Send("150");
        // 59 s after the close the banner count is unchanged; by 60.2 s it has grown.
        Engine.Run(59);
        Assert.Equal(2, Count("SDK command 104"));
        Engine.Run(1.2f);
        Assert.Equal(3, Count("SDK command 104"));

        // The next launch reads firstAd 0 and waits 30 s for the banner.
        Engine.Reset();
        // Engine.Reset keeps the saved prefs, so this launch reads firstAd 0; the static field is
        // reset as the base constructor does.
        AdManager.firstAd = 1;
        Started(false);
        Engine.Run(30);
        Assert.Equal(1, Count("SDK command 104"));
        Assert.Equal(0, Count("SDK command 106"));
    }

    [Fact]
    public void InterstitialStopsTimeUntilTheSdkClosesIt()
    {
        Started();
        // InsertAD raises this overlay and stops time at once; the SDK's answer on the next frame
        // lowers it and sets timeScale back to 1.
        GameObject overlay = UtilityBlockAD.instance.transform.GetChild(0).gameObject;
        sdk.InsertAD(AdID.InsertAD_01);
        Assert.Contains("SDK command 106", Log);
        Assert.True(overlay.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Engine.Frame();
        Assert.False(overlay.activeSelf);
        Assert.Equal(1, Time.timeScale);

        UtilityBlockAD.instance.Show();
        U3dPlugin.Send("105");
        Engine.Frame();
        Assert.False(overlay.activeSelf);
        Assert.Equal(1, Time.timeScale);

        ClearLog();
        // With the switch off, InsertAD sends nothing and leaves the overlay down.
        U3dPlugin.Switches["106"] = "0";
        sdk.InsertAD(AdID.InsertAD_01);
        Assert.DoesNotContain("SDK command", Log);
        Assert.False(overlay.activeSelf);
    }

    [Fact]
    public void LoadingAdRunsItsActionWhenTheSdkAnswers()
    {
        Started();
        bool loaded = false;
        sdk.InsertLoading(() => loaded = true);
        Assert.Contains("SDK command 113", Log);
        Engine.Frame();
        Assert.True(loaded);
    }

    [Fact]
    public void RewardVideosRunTheirOwnCallbacks()
    {
        Started();
        List<string> rewards = new List<string>();
        sdk.WaterForVideo(() => rewards.Add("water"));
        sdk.FuelForVideo(() => rewards.Add("fuel"));
        sdk.MoneyForVideo(() => rewards.Add("money"));
        Assert.Contains("SDK command 50", Log);
        Assert.Contains("SDK command 51", Log);
        Assert.Contains("SDK command 52", Log);
        Engine.Frame();
        Assert.Equal(new[] { "water", "fuel", "money" }, rewards);
    }

    [Fact]
    public void CoinsComeBackOnlyForAPaidPurchase()
    {
        Started();
        List<string> bought = new List<string>();
        // The trailing space separates command 1 from 104 and the others; with Paid empty no
        // purchase returns, even after 1 s.
        sdk.BuyMoney("com.jallerel.fes.12k", bought.Add);
        Assert.Contains("SDK command 1 ", Log);
        Engine.Run(1);
        Assert.Empty(bought);

        // The 30k purchase is expected to come back once id 2 counts as paid.
        U3dPlugin.Paid.Add("2");
        sdk.BuyMoney("com.jallerel.fes.30k", bought.Add);
        Engine.Frame();
        Assert.Equal(new[] { "com.jallerel.fes.30k" }, bought);

        ClearLog();
        // An unknown product logs an error and sends no command.
        sdk.BuyMoney("com.jallerel.fes.1k", bought.Add);
        Assert.Contains("Error: 不存在的购买形式", Log);
        Assert.DoesNotContain("SDK command", Log);
    }

    [Fact]
    public void BannerCallback151ShowsAd132()
    {
        Started();
        U3dPlugin.Send("151");
        Engine.Frame();
        Assert.Contains("SDK command 132", Log);
    }

    [Fact]
    public void ProgressEventsAndTestReportsReachTheSdk()
    {
        // Works without booting; the arguments reach the log separated by spaces.
        UnityConnectSDK.U3dCallSDKGameProgress("Level", "k1", "v1", "k2", "v2");
        Assert.Contains("SDK event Level k1 v1 k2 v2", Log);

        Assert.Equal("1", UnityConnectSDK.U3dCallSDKReturnTestStatus("7", "a"));
        Assert.Contains("SDK status 7 a strNull", Log);
        UnityConnectSDK.U3dTestReport("8", "a", "b");
        Assert.Contains("SDK test report 8 a b", Log);

        // A failure is caught and logged.
        Assert.Equal("0", UnityConnectSDK.U3dCallSDKReturnTestStatus("9", new object[] { null }));
        // A null argument makes the status call return "0" and the report log "not find func"
        // instead of throwing.
        ClearLog();
        UnityConnectSDK.U3dTestReport("9", new object[] { null });
        Assert.Contains("not find func", Log);
    }

    [Fact]
    public void MoreGamesButtonFollowsItsSwitch()
    {
        Started();
        Button button = Add<Button>("MoreGames");
        U3dPlugin.Switches["902"] = "0";
        // Added inactive, so its button is assigned before it wakes and applies switch 902.
        MoreBrilliant hidden = Add<MoreBrilliant>("MoreBrilliant", null, false);
        hidden.morebrilliantBtn = button;
        hidden.gameObject.SetActive(true);
        Assert.False(button.gameObject.activeSelf);

        U3dPlugin.Switches["902"] = "1";
        MoreBrilliant shown = Add<MoreBrilliant>("MoreBrilliant", null, false);
        shown.morebrilliantBtn = button;
        shown.gameObject.SetActive(true);
        Assert.True(button.gameObject.activeSelf);
        // A click sends command 902 to the SDK.
        button.onClick.Invoke();
        Assert.Contains("SDK command 902", Log);
    }
}
