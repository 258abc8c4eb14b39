/*
 * Holds serializable ad settings for two networks, one class each with a test flag and its IDs,
 * plus enums naming the networks, ad kinds, banner positions and banner actions.
 */
using UnityEngine;

[System.Serializable]
public class ClassAdmob
{
    public bool IsTest;
    public string AppId;
    public string BannerId;
    public string InterstitialId;
    public string InterstitialSplashId;
    public string RewardedVideoId;
}

[System.Serializable]
public class ClassUnity
{
    public bool IsTest;
    public string AppId;
    /// <summary>
    /// Defaults to ProductInfo.UnityRewardedZone, so unset inspector values still match.
    /// </summary>
    public string RewardedZone = ProductInfo.UnityRewardedZone;
}

public enum AdNetworks { Admob, Unity }
public enum AdTypes { Banner, Interstitial, InterstitialSplash, Rewarded }
public enum BannerPositions { Top, Bottom }
public enum BannerActions { Show, Hide, Destroy }
