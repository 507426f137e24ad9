/*
 * Runs the app's Google Mobile Ads banner, interstitial and rewarded video from one scene object
 * that makes itself the shared Instance. Start reads the no-ads flag and the saved reward time.
 * Unless ads are off, it builds one AdRequest, hooks GameManager's reset and no-ads events,
 * initialises the SDK and loads all three formats. Game overs show an interstitial every few
 * rounds. The rewarded video is reloaded after each close or failure, but only once 30 minutes
 * have passed since the last reward. A reward adds stars through GameManager and stores its time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System.Timers;
using System.Globalization;


public class AdManager : MonoBehaviour
{
    private const string adBannerId = "ca-app-pub-0000000000000000/0000000000";

    private const string adInterstitialId = "ca-app-pub-0000000000000000/0000000000";

    private const string adRewordId = "ca-app-pub-0000000000000000/0000000000";

    private const string adAppId = "ca-app-pub-0000000000000000~0000000000"; 

    public static AdManager Instance;

    private BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;
    private AdRequest request;
    private bool noAds;
    /// <summary>
    /// Game overs counted since the last interstitial was shown.
    /// </summary>
    private int interstitialCount;

    /// <summary>
    /// Time of the last reward; no rewarded video is loaded until 30 minutes after it.
    /// </summary>
    private DateTime lastReward;

    void Start()
    {
        interstitialCount = 0;
        
        // The first Start to run keeps the Instance; any later copy removes only its own component
        // and stops here.
        if(Instance != null)
        {
            Destroy(this);
            return;
        }
        else
        {
            Instance = this;
        }

        noAds = GameUtils.Instance.gameStatesHolder.GetNoAds();
        // The reward time is stored in the invariant culture; one that doesn't read as a date leaves
        // lastReward at its minimum, so a reward video is asked for at once.
        DateTime.TryParse(GameUtils.Instance.gameStatesHolder.lastRewardTime, CultureInfo.InvariantCulture, DateTimeStyles.None, out lastReward);

        if (!noAds)
        {
            // One request is built here and reused by every load below and by each later reload.
            request = new AdRequest.Builder().Build(); 
            GameManager.Instance.resetGame += GameOver;
            GameManager.Instance.noAds += NoAds;

            MobileAds.Initialize(adAppId);

            RequestInterstitial();
            RequestBanner();
            InitRewordVideo();
        }
    }

    /// <summary>
    /// Reword 
    /// </summary>

    private void InitRewordVideo()
    {
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += RewardUser;
        rewardBasedVideo.OnAdLoaded += RewardLoaded;
        rewardBasedVideo.OnAdFailedToLoad += RewardFaild;
        rewardBasedVideo.OnAdClosed += RewardAdClosed;

        // A zero delay means the first load waits only on the 30-minute rule.
        StartCoroutine(RequestRewardAgain(0));
    }

    private void RewardAdClosed(object sender, System.EventArgs e)
    {
        RequestReward();
        InputManager.Instance.SetOffUiClicked();
    }

    private void RequestReward()
    {
        rewardBasedVideo.LoadAd(request, adRewordId);
    }

    private void RewardFaild(object sender, AdFailedToLoadEventArgs e)
    {
        // A failed load is tried again after 10 seconds, through the same 30-minute check.
        StartCoroutine(RequestRewardAgain(10));
    }

    IEnumerator RequestRewardAgain(float time)
    {
        yield return new WaitForSeconds(time);

        // Example: rewarded at minute 0, a check at minute 20 schedules another check 30 seconds
        // later, and so on until the first check after minute 30 loads the video.
        if(lastReward.AddMinutes(30) < DateTime.Now)
        {
             RequestReward();
        }
        else
        {
            StartCoroutine(RequestRewardAgain(30));
        }
    }

    private void RewardLoaded(object sender, System.EventArgs e)
    { 
        UIManager.Instance.MovieLoaded(true);
    }

    private void GameOver()
    {
        // The post-increment compares the old count, so from zero the first three game overs only
        // count and the fourth shows a loaded ad. If no ad is loaded, the count keeps rising and
        // the next game over with a loaded ad shows it, then resets the count.
        if (interstitialCount++ > 2 && interstitial != null)
        {
            if (interstitial.IsLoaded())
            {
                interstitialCount = 0;
                StartCoroutine(ShowInterstitialAd());
            }
        }
    }

    IEnumerator ShowInterstitialAd()
    {
        yield return new WaitForSeconds(0.5f);

        interstitial.Show();
    }

    private void RequestInterstitial()
    {
        interstitial = new InterstitialAd(adInterstitialId);
        // The same ad object is loaded again after each close, so a later game over can show it.
        interstitial.OnAdClosed += ReLoadInterstitialAd;

        interstitial.LoadAd(request);
    }

    private void ReLoadInterstitialAd(object sender, EventArgs e)
    {
        interstitial.LoadAd(request);
    }

    private void RequestBanner()
    {
        bannerView = new BannerView(adBannerId, AdSize.Banner, AdPosition.Bottom);

        bannerView.LoadAd(request);
        bannerView.Show();
    }
    private void RewardUser(object sender, Reward e)
    {
        lastReward = DateTime.Now;
        // Saved as text in the invariant culture, which is then read back the same way at Start
        // whatever the device's locale; set before the reward so the reward's save stores it.
        GameUtils.Instance.gameStatesHolder.lastRewardTime = lastReward.ToString(CultureInfo.InvariantCulture);

        GameManager.Instance.RewordUser((int)e.Amount);
        InputManager.Instance.SetOffUiClicked();
    }

    /// <summary>
    /// Returns false and does nothing when no video is loaded; otherwise it hides the video offer
    /// in the UI before showing the video.
    /// </summary>
    public bool ShowReword()
    {
        if(rewardBasedVideo.IsLoaded())
        {
            UIManager.Instance.MovieLoaded(false);
            rewardBasedVideo.Show();
            return true;
        }

        return false;
    }

    public void DisableAds()
    {
        // The ad objects stay null when Start skipped loading, so these checks let this run
        // whether ads were ever set up or not.
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        if (interstitial != null)
        {
            interstitial.Destroy();
        }

        UIManager.Instance.MovieLoaded(false);
    }

    private void NoAds()
    {
        DisableAds();
    }
}
