/*
 * Runs one ad command when its trigger fires: a click on the object, enabling it or disabling it.
 * Every trigger goes through PerformAction, which schedules Action after ActionDelay. Action first
 * fires the inspector events, then calls AdsManager for the chosen ad type with
 * IncludedAdNetworks. For rewarded ads it registers RewardCallbackHandler, which invokes
 * RewardEventCallbackFunctions on a finished result.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class AdHandler : MonoBehaviour, IPointerClickHandler
{
    public List<AdNetworks> IncludedAdNetworks = new List<AdNetworks>();

    [Space(5)]
    public AdTypes AdType;

    public BannerPositions BannerPosition;
    [Space(5)]
    public BannerActions BannerAction = BannerActions.Show;

    [Space(5)]
    public float ActionDelay = 0;
    [Space(5)]
    public ActionTypes ActionType = ActionTypes.Click;
    public enum ActionTypes
    {
        None,
        Click,
        OnEnable,
        OnDisable
    }

    public UnityEvent EventFunctions;

    public UnityEvent RewardEventCallbackFunctions;

    #region MonoBehaviour Callbacks


    void OnEnable()
    {
        if (ActionType == ActionTypes.OnEnable)
        {
            PerformAction();
        }

        // A rewarded handler keeps its object active only while FncCheckRewardedAvailable returns
        // true for IncludedAdNetworks, and deactivates itself when that check returns false.
        if (AdType == AdTypes.Rewarded)
            gameObject.SetActive(AdsManager.Instance.FncCheckRewardedAvailable(IncludedAdNetworks));
    }
    void OnDisable()
    {
        if (ActionType == ActionTypes.OnDisable)
        {
            PerformAction();
        }
    }

    #endregion

    #region Implemented Callbacks

    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData ped)
    {
        if (ActionType == ActionTypes.Click)
        {
            PerformAction();
        }
    }

    #endregion

    /// <summary>
    /// Every trigger type calls this method, which runs Action after ActionDelay seconds.
    /// </summary>
    void PerformAction()
    {
        // Invoke finds the method by its name string, so renaming Action stops every trigger
        // without a compile error.
        Invoke("Action", ActionDelay);
    }
    void Action()
    {

        // Only listeners set up in the inspector are counted, so listeners added only in code are
        // never invoked here.
        if (EventFunctions != null && EventFunctions.GetPersistentEventCount() > 0)
        {
            EventFunctions.Invoke();
        }

        if (AdType == AdTypes.Banner)
        {
            if (BannerAction == BannerActions.Show)
            {
                AdsManager.Instance.FncShowBanner(IncludedAdNetworks);

                // The position is applied after the show call; any position other than Top or
                // Bottom leaves it unchanged.
                if (BannerPosition == BannerPositions.Top)
                    AdsManager.Instance.FncShowBannerAtTop();
                else if (BannerPosition == BannerPositions.Bottom)
                    AdsManager.Instance.FncShowBannerAtBottom();
            }
            else if (BannerAction == BannerActions.Hide)
            {
                AdsManager.Instance.FncHideBanner();
            }
            else if (BannerAction == BannerActions.Destroy)
            {
                AdsManager.Instance.FncDestroyBanner();
            }
        }
        else if (AdType == AdTypes.Interstitial)
            AdsManager.Instance.FncShowInterstitial(IncludedAdNetworks);
        else if (AdType == AdTypes.InterstitialSplash)
            AdsManager.Instance.FncShowInterstitialSplash(IncludedAdNetworks);
        else if (AdType == AdTypes.Rewarded)
        {
            // The handler is assigned with = before the ad is shown, so it replaces whichever
            // handler was registered last and the most recent rewarded handler receives the
            // result.
            AdsManager.Instance.RewardedAdCallback = RewardCallbackHandler;
            AdsManager.Instance.FncShowRewarded(IncludedAdNetworks);
        }
    }


    /// <summary>
    /// The reward events run only for an ad that was watched to the end.
    /// </summary>
    private void RewardCallbackHandler(string result)
    {
        // The comparison is exact, so any other result string, including one that differs only in
        // case, invokes nothing.
        if (result == "Finished")
            RewardEventCallbackFunctions.Invoke();
    }
}
