/*
 * Routes the game's requests for banner, interstitial, splash interstitial and rewarded ads to
 * Admob or Unity Ads. It picks the network from the caller's list, or from IncludedAdNetworks when
 * that list is null or empty. Start initializes each included network and, for Admob, preloads the
 * interstitial, splash interstitial and rewarded video, while the banner is created only by the
 * first banner request. Each public method stores its chosen show routine in a private delegate,
 * and the banner methods compare that delegate with RequestAdmobBanner to tell whether an Admob
 * banner exists. Rewarded results from either network reach the game as a string through
 * RewardedAdCallback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;


public class AdsManager : GenericSingleton<AdsManager>
{

	public ClassAdmob ClsAdmob;
	public ClassUnity ClsUnity;

	/// <summary>
	/// Default network order: in every Fnc method the first Admob or Unity entry wins when the
	/// caller passes null or an empty list.
	/// </summary>
	public List<AdNetworks> IncludedAdNetworks = new List<AdNetworks>();

	/// <summary>
	/// Handed the result ("Finished", "Skipped" or "Failed") of the rewarded ad that was asked for.
	/// </summary>
	public Action<string> RewardedAdCallback;

	/// <summary>
	/// Set by the Admob reward event, then read and cleared when the video closes, so it covers a
	/// single showing.
	/// </summary>
	private bool isRewardedAdFinished;
	private delegate void DelegateShowBanner();
	private DelegateShowBanner delegateShowBanner;
	private delegate void DelegateShowInterstitial();
	private DelegateShowInterstitial delegateShowInterstitial;
	private delegate void DelegateShowInterstitialSplash();
	private DelegateShowInterstitialSplash delegateShowInterstitialSplash;
	private delegate void DelegateShowRewarded();
	private DelegateShowRewarded delegateShowRewarded;
	private bool isAdmobBannerLoaded;
	private float mainMenuLoadDelay = 2f;
	private AdRequest request;
	private BannerView bannerView;
	private InterstitialAd interstitial;
	private InterstitialAd interstitialSplash;
	private RewardBasedVideoAd rewardBasedVideo;


	/// <summary>
	/// Runs from the component's context menu in the Inspector and copies the ids from ProductInfo
	/// into both network settings.
	/// </summary>
	[ContextMenu("Get Ad-Ids (ProdcutInfo)")]
	public void FncGetAdIdsFromProductInfo()
	{
		ClsAdmob.AppId = ProductInfo.AdmobAppId;
		ClsAdmob.BannerId = ProductInfo.AdmobBannerId;
		ClsAdmob.InterstitialId = ProductInfo.AdmobInterstitialId;
		ClsAdmob.InterstitialSplashId = ProductInfo.AdmobInterstitialSplashId;
		ClsAdmob.RewardedVideoId = ProductInfo.AdmobRewardedVideoId;
		ClsUnity.AppId = ProductInfo.UnityAppId;
	}
	private void Awake()
	{
		SetParent("AdsManagerHolder");
		DontDestroyOnLoad(transform.parent.gameObject);
		// If the holder has more than one child, the child at index 1 is destroyed, so the first
		// child under the holder stays.
		if (transform.parent.childCount > 1)
			Destroy(transform.parent.GetChild(1).gameObject);
	}

	private void Start()
	{
		IntializeAdNetworks();
	}



	private void IntializeAdNetworks()
	{
		for (int i = 0; i < IncludedAdNetworks.Count; i++)
		{
			if (IncludedAdNetworks[i] == AdNetworks.Admob)
			{
				// In test mode the Admob ids are overwritten with fixed values before
				// initialization, so test mode ignores any ids set in the Inspector.
				if (ClsAdmob.IsTest)
				{
					ClsAdmob.AppId = "ca-app-pub-3940256099942544~3347511713";
					ClsAdmob.BannerId = "ca-app-pub-3940256099942544/6300978111";
					ClsAdmob.InterstitialId = "ca-app-pub-3940256099942544/1033173712";
					ClsAdmob.InterstitialSplashId = "ca-app-pub-3940256099942544/1033173712";
					ClsAdmob.RewardedVideoId = "ca-app-pub-3940256099942544/5224354917";
				}
				// The SDK is initialized first, then the three full-screen ads are loaded so they
				// can be shown without waiting; the banner is not loaded here.
				MobileAds.Initialize(ClsAdmob.AppId);
				RequestAdmobInterstitial();
				RequestAdmobInterstitialSplash();
				RequestAdmobRewardBasedVideo();
			}
			else if (IncludedAdNetworks[i] == AdNetworks.Unity)
			{
				if (ClsUnity.IsTest)
				{
					// A fixed app id is used only when none was set; a configured id is kept even
					// in test mode.
					if (ClsUnity.AppId == "")
					{
						ClsUnity.AppId = "33675";
					}
					ClsUnity.RewardedZone = ProductInfo.TestUnityRewardedZone;
				}
				// IsTest is passed as the test-mode flag, so the same setting controls both the
				// ids and the SDK mode.
				Advertisement.Initialize(ClsUnity.AppId, ClsUnity.IsTest);
			}
		}
	}



	public void FncRequestBanner(List<AdNetworks> ads)
	{
		if (ads == null || ads.Count == 0)
		{
			ads = IncludedAdNetworks;
		}
		// Only Admob offers a banner, so the loop looks for an Admob entry and ignores every other
		// network.
		for (int i = 0; i < ads.Count; i++)
		{
			if (ads[i] == AdNetworks.Admob)
			{
				delegateShowBanner = RequestAdmobBanner;
				break;
			}
		}
		if (delegateShowBanner != null)
		{
			delegateShowBanner();
		}
	}
	public void FncShowBanner(List<AdNetworks> ads)
	{
		// With no banner chosen yet, showing a banner means creating and loading one first.
		if (delegateShowBanner == null)
		{
			FncRequestBanner(ads);
			return;
		}
		// Delegates built from the same instance method compare equal, so this is true only when
		// the Admob banner path was chosen earlier.
		if (delegateShowBanner == new DelegateShowBanner(RequestAdmobBanner))
		{
			ShowAdmobBanner();
		}
	}
	public void FncHideBanner()
	{
		if (delegateShowBanner == new DelegateShowBanner(RequestAdmobBanner))
		{
			HideAdmobBanner();
		}
	}
	public void FncDestroyBanner()
	{
		if (delegateShowBanner == new DelegateShowBanner(RequestAdmobBanner))
		{
			// Cleared before the destroy so the next FncShowBanner call creates a new banner
			// instead of showing the destroyed one.
			delegateShowBanner = null;
			DestroyAdmobBanner();
		}
	}
	public void FncShowBannerAtTop()
	{
		if (delegateShowBanner == new DelegateShowBanner(RequestAdmobBanner))
		{
			// Moves the existing banner; a new banner is still created at the bottom.
			bannerView.SetPosition(AdPosition.Top);
		}
	}
	public void FncShowBannerAtBottom()
	{
		if (delegateShowBanner == new DelegateShowBanner(RequestAdmobBanner))
		{
			bannerView.SetPosition(AdPosition.Bottom);
		}
	}



	public void FncShowInterstitial(List<AdNetworks> ads)
	{
		if (ads == null || ads.Count == 0)
		{
			ads = IncludedAdNetworks;
		}
		// Reset on every call so an earlier choice is not reused when the current list has no
		// usable network.
		delegateShowInterstitial = null;
		// The first Admob or Unity entry decides. For example, the list [Unity, Admob] stops at
		// index 0 and shows the Unity ad.
		for (int i = 0; i < ads.Count; i++)
		{
			if (ads[i] == AdNetworks.Admob)
			{
				delegateShowInterstitial = ShowAdmobInterstitial;
				Debug.Log("delegateShowInterstitial = ShowAdmobInterstitial");
				break;
			}
			else if (ads[i] == AdNetworks.Unity)
			{
				delegateShowInterstitial = ShowUnityInterstitial;
				Debug.Log("delegateShowInterstitial = ShowUnityInterstitial");
				break;
			}
			else if (delegateShowInterstitial == null)
			{
				Debug.Log("delegateShowInterstitial = null");
			}
			else
			{
				Debug.Log("Ads not loaded.");
			}
		}
		if (delegateShowInterstitial != null)
		{
			delegateShowInterstitial();
		}
	}
	public void FncShowInterstitialSplash(List<AdNetworks> ads)
	{
		if (ads == null || ads.Count == 0)
		{
			ads = IncludedAdNetworks;
		}
		// Same selection as FncShowInterstitial, but Admob uses the separately loaded splash
		// interstitial, and its close or load failure leads to scene 1.
		delegateShowInterstitialSplash = null;
		for (int i = 0; i < ads.Count; i++)
		{
			if (ads[i] == AdNetworks.Admob)
			{
				delegateShowInterstitialSplash = ShowAdmobInterstitialSplash;
				Debug.Log("delegateShowInterstitialSplash = ShowAdmobInterstitialSplash");
				break;
			}
			else if (ads[i] == AdNetworks.Unity)
			{
				delegateShowInterstitialSplash = ShowUnityInterstitial;
				Debug.Log("delegateShowInterstitialSplash = ShowUnityInterstitial");
				break;
			}
			else if (delegateShowInterstitialSplash == null)
			{
				Debug.Log("delegateShowInterstitialSplash = null");
			}
			else
			{
				Debug.Log("Ads not loaded.");
			}
		}
		if (delegateShowInterstitialSplash != null)
		{
			delegateShowInterstitialSplash();
		}
	}



	public void FncShowRewarded(List<AdNetworks> ads)
	{
		if (ads == null || ads.Count == 0)
		{
			ads = IncludedAdNetworks;
		}
		delegateShowRewarded = null;
		for (int i = 0; i < ads.Count; i++)
		{
			if (ads[i] == AdNetworks.Admob)
			{
				delegateShowRewarded = ShowAdmobRewardBasedVideo;
				Debug.Log("delegateShowRewarded = ShowAdmobRewardBasedVideo");
				break;
			}
			else if (ads[i] == AdNetworks.Unity)
			{
				delegateShowRewarded = ShowUnityRewarded;
				Debug.Log("delegateShowRewarded = ShowUnityRewarded");
				break;
			}
		}
		if (delegateShowRewarded != null)
		{
			delegateShowRewarded();
		}
	}
	/// <summary>
	/// The result depends only on whether the list holds Admob or Unity; neither SDK is asked
	/// whether a video is loaded.
	/// </summary>
	public bool FncCheckRewardedAvailable(List<AdNetworks> ads)
	{
		if (ads == null || ads.Count == 0)
		{
			ads = IncludedAdNetworks;
		}
		bool isAvailable = false;
		for (int i = 0; i < ads.Count; i++)
		{
			if (ads[i] == AdNetworks.Admob)
			{
				isAvailable = true;
				break;
			}
			else if (ads[i] == AdNetworks.Unity)
			{
				isAvailable = true;
				break;
			}
		}
		return isAvailable;
	}



	private void CreateAdRequest()
	{
		// A new request is built for every load and kept in the shared request field.
		request = new AdRequest.Builder().Build();
	}
	/// <summary>
	/// Registers an ad's handlers and loads it with a new request.
	/// </summary>
	private void LoadAdmobAd(Ad ad, EventHandler<EventArgs> loaded, EventHandler<string> failedToLoad, EventHandler<EventArgs> opened, EventHandler<EventArgs> closed, EventHandler<EventArgs> leftApplication)
	{
		ad.OnAdLoaded += loaded;
		ad.OnAdFailedToLoad += failedToLoad;
		ad.OnAdOpened += opened;
		ad.OnAdClosed += closed;
		ad.OnAdLeftApplication += leftApplication;
		// Handlers are attached before LoadAd so the loaded or failed event of this load is
		// received.
		CreateAdRequest();
		ad.LoadAd(request);
	}
	private void RequestAdmobBanner()
	{
		// Each request creates a new banner at the bottom of the screen, whatever position was set
		// before.
		bannerView = new BannerView(ClsAdmob.BannerId, AdPosition.Bottom);
		LoadAdmobAd(bannerView, HandleAdLoaded, HandleAdFailedToLoad, HandleAdOpened, HandleAdClosed, HandleAdLeftApplication);
	}
	private void RequestAdmobInterstitial()
	{
		interstitial = new InterstitialAd(ClsAdmob.InterstitialId);
		LoadAdmobAd(interstitial, HandleInterstitialLoaded, HandleInterstitialFailedToLoad, HandleInterstitialOpened, HandleInterstitialClosed, HandleInterstitialLeftApplication);
	}
	private void RequestAdmobInterstitialSplash()
	{
		interstitialSplash = new InterstitialAd(ClsAdmob.InterstitialSplashId);
		LoadAdmobAd(interstitialSplash, HandleInterstitialSplashLoaded, HandleInterstitialSplashFailedToLoad, HandleInterstitialSplashOpened, HandleInterstitialSplashClosed, HandleInterstitialSplashLeftApplication);
	}
	private void RequestAdmobRewardBasedVideo()
	{
		rewardBasedVideo = new RewardBasedVideoAd(ClsAdmob.RewardedVideoId);
		// Rewarded videos also get start and reward handlers; the reward handler sets the flag
		// that decides Finished or Skipped.
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		LoadAdmobAd(rewardBasedVideo, HandleRewardBasedVideoLoaded, HandleRewardBasedVideoFailedToLoad, HandleRewardBasedVideoOpened, HandleRewardBasedVideoClosed, HandleRewardBasedVideoLeftApplication);
	}

	private void HideAdmobBanner()
	{
		bannerView.Hide();
	}
	private void DestroyAdmobBanner()
	{
		bannerView.Destroy();
	}
	private void ShowAdmobBanner()
	{
		bannerView.Show();
	}
	private void ShowAdmobInterstitial()
	{
		interstitial.Show();
	}
	private void ShowAdmobInterstitialSplash()
	{
		interstitialSplash.Show();
	}
	private void ShowAdmobRewardBasedVideo()
	{
		rewardBasedVideo.Show();
	}

	#region Admob

	public void HandleAdLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdLoaded event received");
		isAdmobBannerLoaded = true;
	}

	public void HandleAdFailedToLoad(object sender, string args)
	{
		MonoBehaviour.print("HandleAdFailedToLoad event received with message: " + args);
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdOpened event received");
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdLeftApplication event received");
	}

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialLoaded event received");
	}

	public void HandleInterstitialFailedToLoad(object sender, string args)
	{
		MonoBehaviour.print("HandleInterstitialFailedToLoad event received with message: " + args);
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialOpened event received");
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialClosed event received");
		// A shown interstitial is replaced by a new instance that is loaded at once, so the next
		// FncShowInterstitial has an ad ready.
		RequestAdmobInterstitial();
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialLeftApplication event received");
	}

	public void HandleInterstitialSplashLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialLoaded event received");
	}

	public void HandleInterstitialSplashFailedToLoad(object sender, string args)
	{
		MonoBehaviour.print("HandleInterstitialFailedToLoad event received with message: " + args);
		// When the splash ad cannot load, the game still moves on to the main menu.
		StartCoroutine(LoadSceneMainMenu());
	}

	public void HandleInterstitialSplashOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialOpened event received");
	}

	public void HandleInterstitialSplashClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialClosed event received");
		RequestAdmobInterstitial();
		// Both closing and failing to load lead to LoadSceneMainMenu, so the splash step ends in
		// either case.
		StartCoroutine(LoadSceneMainMenu());
	}

	public void HandleInterstitialSplashLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialLeftApplication event received");
	}

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, string args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoFailedToLoad event received with message: " + args);
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
	}

	/// <summary>
	/// The result is Finished only when the reward was earned before the video closed.
	/// </summary>
	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
		// The callback is optional; with no subscriber the result is dropped, but the flag is
		// still reset.
		RewardedAdCallback?.Invoke(isRewardedAdFinished ? "Finished" : "Skipped");
		isRewardedAdFinished = false;
		// A new video object is created and loaded for the next rewarded request.
		RequestAdmobRewardBasedVideo();
	}

	public void HandleRewardBasedVideoRewarded(object sender, string args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoRewarded event received for " + args);
		isRewardedAdFinished = true;
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
	}

	#endregion Admob



	#region Unity

	private void ShowUnityInterstitial()
	{
		StartCoroutine(ShowAdWhenReady());
	}
	private void ShowUnityRewarded()
	{
		ShowRewardedAd();
	}

	private IEnumerator ShowAdWhenReady()
	{
		// Checked once per frame with no time limit, so the coroutine keeps running until Unity
		// Ads reports ready.
		while (!Advertisement.IsReady())
		{
			yield return null;
		}
		ShowUnityAd();
	}

	public void ShowUnityAd(string zone = "")
	{
		// An empty zone is passed to Advertisement.Show as null.
		if (string.Equals(zone, ""))
		{
			zone = null;
		}
		Advertisement.Show(zone);
		// Runs alongside the ad that was just shown.
		StartCoroutine(WaitForAd());
	}

	private IEnumerator WaitForAd()
	{
		// Saves the current scale, pauses for two frames, then restores it. For example, 1 goes to
		// 0 and back to 1, and a scale already at 0 stays 0.
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;
		yield return null;
		yield return null;
		Time.timeScale = currentTimeScale;
	}

	public void ShowRewardedAd()
	{
		// The result string from Unity Ads goes to the game unchanged through
		// UnityAdCallbackHandleShowResult.
		Advertisement.Show(ClsUnity.RewardedZone, UnityAdCallbackHandleShowResult);
	}

	private void UnityAdCallbackHandleShowResult(string result)
	{
		RewardedAdCallback?.Invoke(result);
	}

	#endregion Unity



	private IEnumerator LoadSceneMainMenu()
	{
		// Waits one frame, then loads the scene at build index 1, replacing the current scene.
		yield return null;
		SceneManager.LoadScene(1);
	}

}
