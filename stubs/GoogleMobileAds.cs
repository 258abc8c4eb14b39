// Stand-in for Google's mobile ads plug-in: no ad service, only loads and shows that print what they do, with the ad unit id.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public enum AdPosition { Top, Bottom }

    public static class MobileAds
    {
        public static void Initialize(string appId) => Console.WriteLine("Admob: initialised " + appId);
    }

    /// <summary>An ad for one ad unit id: a load with an id succeeds, an empty id fails to load.</summary>
    public class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpened, OnAdClosed, OnAdLeftApplication;
        public event EventHandler<string> OnAdFailedToLoad;
        protected readonly string adUnitId;
        protected bool loaded;

        protected Ad(string adUnitId) { this.adUnitId = adUnitId; }
        protected void Print(string what) => Console.WriteLine($"Admob {GetType().Name} {adUnitId}: {what}");

        public virtual void LoadAd(AdRequest request)
        {
            loaded = !string.IsNullOrEmpty(adUnitId);
            Print(loaded ? "loaded" : "failed to load");
            if (loaded)
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else
                OnAdFailedToLoad?.Invoke(this, "No ad unit id");
        }

        /// <summary>A full-screen ad: shown once per load, it opens, plays and closes.</summary>
        public virtual void Show()
        {
            if (!loaded)
            {
                Print("not loaded");
                return;
            }
            loaded = false;
            Print("shown");
            OnAdOpened?.Invoke(this, EventArgs.Empty);
            Play();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void Play() { }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }
    }

    public class RewardBasedVideoAd : Ad
    {
        /// <summary>Set by a test's own call: the next video closes before its reward.</summary>
        public static bool CloseNextBeforeReward;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<string> OnAdRewarded;

        public RewardBasedVideoAd(string adUnitId) : base(adUnitId) { }

        protected override void Play()
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            if (CloseNextBeforeReward)
            {
                CloseNextBeforeReward = false;
                Print("closed before its reward");
                return;
            }
            OnAdRewarded?.Invoke(this, "Reward");
        }
    }

    /// <summary>A banner shows once loaded and stays until hidden or destroyed.</summary>
    public class BannerView : Ad
    {
        AdPosition position;

        public BannerView(string adUnitId, AdPosition position) : base(adUnitId) { this.position = position; }

        public override void LoadAd(AdRequest request)
        {
            base.LoadAd(request);
            if (loaded)
                Show();
        }

        public override void Show() => Print(loaded ? "shown at " + position : "not loaded");
        public void Hide() => Print("hidden");

        public void SetPosition(AdPosition adPosition)
        {
            position = adPosition;
            Print("moved to " + position);
        }

        public void Destroy()
        {
            loaded = false;
            Print("destroyed");
        }
    }
}
