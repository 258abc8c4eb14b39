using System.Linq;
using GoogleMobileAds.Api;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class AdTests : SceneTest
{
    /// <summary>
    /// Banner unit id that the manager is expected to hold in test mode; the banner lines in the
    /// banner test are matched against it.
    /// </summary>
    const string TestBannerId = "ca-app-pub-3940256099942544/6300978111";
    AdsManager ads;

    /// <summary>
    /// Returns every trimmed line of the captured output that contains part, in print order and
    /// with repeats kept, which is why Assert.Equal on it checks how often and in what order
    /// something happened.
    /// </summary>
    string[] Lines(string part) => Output.ToString().Split('\n').Where(l => l.Contains(part)).Select(l => l.Trim()).ToArray();

    /// <summary>
    /// Builds the manager and one ad button in the same scene and keeps the manager in ads; with no
    /// networks given, the interstitial test below expects the button to fall back to Admob.
    /// </summary>
    AdHandler Scene(AdTypes type, params AdNetworks[] networks) => ExampleScene.Build(scene =>
    {
        ads = ExampleScene.Ads(scene);
        return ExampleScene.AdButton(scene, type, networks);
    });

    /// <summary>
    /// Passes null event data and then steps one frame, so work the click starts in an update has
    /// run before the asserts.
    /// </summary>
    static void Click(AdHandler handler)
    {
        handler.OnPointerClick(null);
        Engine.Step();
    }

    [Fact]
    public void AdsManagerWakesUnderAKeptHolderInTestMode()
    {
        var first = ExampleScene.Build(ExampleScene.Ads);
        var holder = first.transform.parent;
        Assert.Equal("AdsManagerHolder", holder.gameObject.name);
        var second = ExampleScene.Build(ExampleScene.Ads);
        // Compared with == rather than Assert.Null because a destroyed Unity object is still a C#
        // reference that only compares equal to null; the holder keeping one child confirms the
        // second manager did not stay.
        Assert.True(second == null);
        Assert.Equal(1, holder.childCount);
        Engine.Step();
        Assert.Equal(TestBannerId, first.ClsAdmob.BannerId);
        Assert.Equal("33675", first.ClsUnity.AppId);
        Assert.Equal(new[] { "Admob: initialised ca-app-pub-3940256099942544~3347511713" }, Lines("Admob: initialised"));
        Assert.Equal(new[] { "UnityAds: initialised 33675, test mode True" }, Lines("UnityAds: initialised"));
        // Exactly three ads report loaded after the first frame.
        Assert.Equal(3, Lines(": loaded").Length);
        // The manager must outlive a scene load and stay the one Instance.
        SceneManager.LoadScene(1);
        Assert.True(first != null);
        Assert.Same(first, AdsManager.Instance);

        // Runs the context-menu item by its label as written, which switches the ids from the test
        // ones to those in ProductInfo.
        ContextMenu(first, "Get Ad-Ids (ProdcutInfo)");
        Assert.Equal(ProductInfo.AdmobBannerId, first.ClsAdmob.BannerId);
        Assert.Equal(ProductInfo.AdmobRewardedVideoId, first.ClsAdmob.RewardedVideoId);
    }

    [Fact]
    public void TestModeKeepsAUnityAppIdAlreadySet()
    {
        var manager = ExampleScene.Build(ExampleScene.Ads);
        manager.ClsUnity.AppId = "1234";
        // An app id set before the first frame is kept in test mode, and Unity Ads is initialised
        // with it.
        Engine.Step();
        Assert.Equal("1234", manager.ClsUnity.AppId);
        Assert.Equal(new[] { "UnityAds: initialised 1234, test mode True" }, Lines("UnityAds: initialised"));
    }

    [Fact]
    public void BannerIsShownMovedHiddenAndDestroyed()
    {
        var show = Scene(AdTypes.Banner);
        Engine.Step();
        Click(show);
        show.BannerPosition = BannerPositions.Bottom;
        Click(show);
        show.BannerAction = BannerActions.Hide;
        Click(show);
        show.BannerAction = BannerActions.Destroy;
        Click(show);
        show.BannerAction = BannerActions.Show;
        Click(show);
        // Each Show click logs a show at the banner's current position and then a move to the
        // handler's position. After Destroy, the next Show loads a fresh banner, which starts at
        // Bottom before it is moved.
        var banner = "Admob BannerView " + TestBannerId + ": ";
        Assert.Equal(new[] { "loaded", "shown at Bottom", "moved to Top", "shown at Top", "moved to Bottom", "hidden", "destroyed", "loaded", "shown at Bottom", "moved to Bottom" }
            .Select(l => banner + l), Lines("BannerView"));
    }

    [Fact]
    public void InterstitialUsesTheFirstNetworkOfTheList()
    {
        var fallback = Scene(AdTypes.Interstitial);
        var unityFirst = ExampleScene.Build(scene => ExampleScene.AdButton(scene, AdTypes.Interstitial, AdNetworks.Unity, AdNetworks.Admob));
        Engine.Step();
        Click(fallback);
        var interstitial = Lines("Admob InterstitialAd ca-app-pub-3940256099942544/1033173712");
        // Two loads happen before the click, then the show, then one reload after it; Unity Ads
        // shows nothing, because this button has no list of its own.
        Assert.Equal(new[] { "loaded", "loaded", "shown", "loaded" }, interstitial.Select(l => l.Split(": ")[1]));
        Assert.Empty(Lines("UnityAds: default"));

        Click(unityFirst);
        Assert.Equal(new[] { "UnityAds: default ad Finished" }, Lines("UnityAds: default"));
        // While the Unity ad plays, Time.time stands still for two frames even though timeScale
        // reads 1; the third frame moves it on.
        float pausedAt = Time.time;
        Engine.Step(2);
        Assert.Equal(pausedAt, Time.time);
        Assert.Equal(1f, Time.timeScale);
        Engine.Step();
        Assert.True(Time.time > pausedAt);
    }

    [Fact]
    public void UnityInterstitialWaitsUntilUnityAdsIsReady()
    {
        var handler = Scene(AdTypes.Interstitial, AdNetworks.Unity);
        // Removing Unity before the first frame keeps the manager from initialising Unity Ads, so
        // the click waits over later frames until the test initialises it directly.
        ads.IncludedAdNetworks.Remove(AdNetworks.Unity);
        Engine.Step();
        Click(handler);
        Engine.Step(3);
        Assert.Empty(Lines("UnityAds: default"));
        Advertisement.Initialize("33675", true);
        Engine.Step();
        Assert.Equal(new[] { "UnityAds: default ad Finished" }, Lines("UnityAds: default"));
    }

    [Fact]
    public void SplashInterstitialLeadsOnToTheMainMenu()
    {
        var splash = Scene(AdTypes.InterstitialSplash);
        Engine.Step();
        Click(splash);
        // The click only picks the splash delegate; the scene change and the splash's destruction
        // wait for the next frame, while the ads manager survives it.
        Assert.Equal(new[] { "delegateShowInterstitialSplash = ShowAdmobInterstitialSplash" }, Lines("delegateShowInterstitialSplash"));
        Assert.True(splash != null);
        Engine.Step();
        Assert.Equal(new[] { "LoadScene 1" }, Lines("LoadScene"));
        Assert.True(splash == null);
        Assert.True(ads != null);
    }

    [Fact]
    public void SplashThatFailsToLoadLeadsOnToTheMainMenuToo()
    {
        var splash = Scene(AdTypes.InterstitialSplash);
        // With test mode off no ad unit id is set, so the splash fails to load and still moves on
        // to scene 1 within two frames, without a click.
        ads.ClsAdmob.IsTest = false;
        Engine.Step(2);
        Assert.Contains("HandleInterstitialFailedToLoad event received with message: No ad unit id", Lines("FailedToLoad"));
        Assert.Equal(new[] { "LoadScene 1" }, Lines("LoadScene"));
        Assert.True(splash == null);
    }

    [Fact]
    public void WatchedRewardedAdsRunTheRewardEventsAndSkippedOnesDoNot()
    {
        WeaponManager store = null;
        AdHandler admob = null, unity = null;
        ExampleScene.Build(scene =>
        {
            ads = ExampleScene.Ads(scene);
            store = ExampleScene.Store(scene);
            admob = ExampleScene.AdButton(scene, AdTypes.Rewarded);
            unity = ExampleScene.AdButton(scene, AdTypes.Rewarded, AdNetworks.Unity);
            // Persistent listeners are used, as the inspector would set them, so both buttons pay
            // out through the store's Get1000.
            UnityEventTools.AddPersistentListener(admob.RewardEventCallbackFunctions, store.Get1000);
            UnityEventTools.AddPersistentListener(unity.RewardEventCallbackFunctions, store.Get1000);
            return store;
        });
        Engine.Step();
        Click(admob);
        Assert.Equal(1000, SaveManager.Instance.state.cash);
        // The next Admob ad closes before its reward, so the cash stays at 1000. The three loaded
        // lines are one load on waking plus a reload after each of the two shows.
        RewardBasedVideoAd.CloseNextBeforeReward = true;
        Click(admob);
        Assert.Equal(1000, SaveManager.Instance.state.cash);
        Assert.Equal(3, Lines("RewardBasedVideoAd").Count(l => l.EndsWith("loaded")));
        Click(admob);
        Assert.Equal(2000, SaveManager.Instance.state.cash);

        Click(unity);
        Assert.Equal(3000, SaveManager.Instance.state.cash);
        // A skipped Unity ad logs its result but must not pay; the cash text follows the saved
        // 3000.
        Advertisement.NextResult = ShowResult.Skipped;
        Click(unity);
        Assert.Equal(3000, SaveManager.Instance.state.cash);
        Assert.Equal(new[] { "UnityAds: rewardedVideo ad Finished", "UnityAds: rewardedVideo ad Skipped" }, Lines("UnityAds: rewardedVideo"));
        Assert.Equal("3000", store.cashText.text);
    }

    [Fact]
    public void RewardedButtonHidesWhenNoNetworkIsNamed()
    {
        // A button that names Unity itself stays active even though the manager's list is empty.
        var shown = ExampleScene.Build(scene =>
        {
            ads = ExampleScene.Ads(scene);
            ads.IncludedAdNetworks.Clear();
            return ExampleScene.AdButton(scene, AdTypes.Rewarded, AdNetworks.Unity);
        });
        // With no network of its own, this button goes by the manager's empty list and hides
        // itself; once Admob is added, re-enabling shows it again.
        var hidden = ExampleScene.Build(scene => ExampleScene.AdButton(scene, AdTypes.Rewarded));
        Assert.True(shown.gameObject.activeSelf);
        Assert.False(hidden.gameObject.activeSelf);
        ads.IncludedAdNetworks.Add(AdNetworks.Admob);
        hidden.gameObject.SetActive(true);
        Assert.True(hidden.gameObject.activeSelf);
    }

    [Fact]
    public void ClickRunsTheEventsThenTheAdAfterTheDelay()
    {
        var handler = Scene(AdTypes.Interstitial);
        handler.ActionDelay = 0.5f;
        UnityEventTools.AddPersistentListener(handler.EventFunctions, () => Debug.Log("event function"));
        // The delay is not reached within 31 frames and is reached on the 32nd. The events then
        // log ahead of the interstitial delegate line, and the ad shows once.
        handler.OnPointerClick(null);
        Engine.Step(31);
        Assert.Empty(Lines("event function"));
        Engine.Step();
        var lines = Output.ToString().Split('\n').Select(l => l.Trim()).ToList();
        Assert.True(lines.IndexOf("event function") < lines.IndexOf("delegateShowInterstitial = ShowAdmobInterstitial"));
        Assert.Single(Lines("InterstitialAd ca-app-pub-3940256099942544/1033173712: shown"));
    }

    [Theory]
    [InlineData(AdHandler.ActionTypes.None, 0)]
    [InlineData(AdHandler.ActionTypes.OnEnable, 1)]
    [InlineData(AdHandler.ActionTypes.OnDisable, 1)]
    public void TriggersRunTheActionAsTheirTypeSays(AdHandler.ActionTypes trigger, int runs)
    {
        // Across a click, a disable and five frames, None runs the events zero times, so a click
        // alone runs nothing under it; OnEnable and OnDisable each run once from their own
        // trigger.
        int ran = 0;
        var handler = ExampleScene.Build(scene =>
        {
            ads = ExampleScene.Ads(scene);
            var built = ExampleScene.AdButton(scene, AdTypes.Interstitial);
            built.ActionType = trigger;
            UnityEventTools.AddPersistentListener(built.EventFunctions, () => ran++);
            return built;
        });
        handler.OnPointerClick(null);
        handler.gameObject.SetActive(false);
        Engine.Step(5);
        Assert.Equal(runs, ran);
    }
}
