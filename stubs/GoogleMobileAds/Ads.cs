// Stand-in for Google Mobile Ads (the ad network is not rebuilt): loading always succeeds, showing
// prints what is shown, an interstitial closes at once, a rewarded video rewards and closes.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("Ads initialised");
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
    }

    public class Reward : EventArgs
    {
        public double Amount;
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
            Debug.Log("Banner ad shown");
        }

        public void Destroy()
        {
            Debug.Log("Banner ad removed");
        }
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Loading completes at once in this stub, unlike the SDK, which loads over the network
        /// asynchronously.
        /// </summary>
        public void LoadAd(AdRequest request) { loaded = true; }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            loaded = false;
            Debug.Log("Interstitial ad shown");
            // Closed fires inside Show here, whereas the SDK fires it only when the user dismisses
            // the ad.
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
            Debug.Log("Interstitial ad removed");
        }
    }

    public class RewardBasedVideoAd
    {
        /// <summary>The stars one watched video gives.</summary>
        public static double rewardAmount = 20;

        bool loaded;

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
            Debug.Log("Rewarded video loaded");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            loaded = false;
            Debug.Log("Rewarded video shown");
            // The amount is the fixed rewardAmount, not the reward configured on the ad unit as in
            // the SDK.
            OnAdRewarded?.Invoke(this, new Reward { Amount = rewardAmount });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
