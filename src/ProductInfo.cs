/*
 * Gathers app-wide compile-time constants: store identity and version, store and policy links,
 * live ad IDs for both networks and a separate test set. Because they are const, their values are
 * copied into calling code at compile time, so code in other assemblies keeps old values until
 * rebuilt.
 */
using UnityEngine;

public class ProductInfo
{
    public const string CompanyName = "Example Studio";
    public const string ProductName = "Sniper Shooting Missions : Zoom and Hit";
    public const string PackageName = "com.examplestudio.Sniper.Shooting.Missions.ZoomandHit";

    /// <summary>
    /// Version is a dotted string, while BundleVersionCode is a separate integer kept alongside it.
    /// </summary>
    public const string Version = "0.1";
    public const int BundleVersionCode = 1;

    //Link----
    public const string LinkRateUs = "https://play.google.com/store/apps/details?id=com.examplestudio.Sniper.Shooting.Missions.ZoomandHit";
    public const string LinkMoreGames = "https://play.google.com/store/apps/developer?id=Example+Studio";
    public const string LinkPrivacyPolicy = "https://examplestudio.example/privacypolicy";

    //Admob ID----
    public const string AdmobAppId = "YOUR_ADMOB_APP_ID";
    public const string AdmobBannerId = "YOUR_ADMOB_BANNER_ID";
    public const string AdmobInterstitialId = "YOUR_ADMOB_INTERSTITIAL_ID";
    /// <summary>
    /// The splash interstitial has its own live ID, but the test set below has no splash entry.
    /// </summary>
    public const string AdmobInterstitialSplashId = "YOUR_ADMOB_INTERSTITIAL_SPLASH_ID";
    public const string AdmobRewardedVideoId = "YOUR_ADMOB_REWARDED_VIDEO_ID";

    //Unity Ads ID
    public const string UnityAppId = "";
    /// <summary>
    /// Keep equal to TestUnityRewardedZone, so test and live builds ask for the same zone.
    /// ClassUnity's RewardedZone defaults to it.
    /// </summary>
    public const string UnityRewardedZone = "rewardedVideo";

    //TEST--
    public const string TestAdmobAppId = "YOUR_TEST_ADMOB_APP_ID";
    /// <summary>
    /// The test AdMob set lists app, banner, interstitial and rewarded IDs only.
    /// </summary>
    public const string TestAdmobBannerId = "YOUR_TEST_ADMOB_BANNER_ID";
    public const string TestAdmobInterstitialId = "YOUR_TEST_ADMOB_INTERSTITIAL_ID";
    public const string TestAdmobRewardedVideoId = "YOUR_TEST_ADMOB_REWARDED_VIDEO_ID";

    //Unity Test
    public const string TestUnityAppId = "YOUR_TEST_UNITY_APP_ID";
    public const string TestUnityRewardedZone = "rewardedVideo";
}
