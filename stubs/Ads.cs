// Stand-ins for the ad networks' plug-ins (AdMob's GoogleMobileAds, Unity Ads, AppLovin, Vungle):
// no ad is fetched or shown; each writes to the log what it would show, and a video always plays to
// the end.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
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

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Debug.Log("AdMob: interstitial " + adUnitId + " loaded");
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Debug.Log("AdMob: interstitial " + adUnitId + " shown");
        }

        public void Destroy()
        {
            loaded = false;
            Debug.Log("AdMob: interstitial " + adUnitId + " destroyed");
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>
        /// Stand-in only: false once the host or a test says that the network has no video.
        /// </summary>
        public static bool hasVideo = true;

        public static bool IsReady(string placementId)
        {
            return hasVideo;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity Ads: video " + placementId + " shown");
            options.resultCallback(ShowResult.Finished);
        }
    }
}

public static class AppLovin
{
    internal static bool ready;
    private static string listener;

    public static void LoadRewardedInterstitial()
    {
        ready = true;
        Debug.Log("AppLovin: rewarded video loaded");
    }

    public static bool IsIncentInterstitialReady()
    {
        return ready;
    }

    public static void SetUnityAdListener(string gameObjectName)
    {
        listener = gameObjectName;
    }

    /// <summary>
    /// Plays the loaded video to the end and sends its events to the listener's object; the next
    /// one must be loaded again.
    /// </summary>
    public static void ShowRewardedInterstitial()
    {
        if (!ready)
            return;
        ready = false;
        Debug.Log("AppLovin: rewarded video shown");
        var target = GameObject.Find(listener);
        if (target == null)
            return;
        target.SendMessage("onAppLovinEventReceived", "REWARDAPPROVEDINFO");
        target.SendMessage("onAppLovinEventReceived", "HIDDENREWARDED");
    }
}

public class AdFinishedEventArgs
{
    public bool IsCompletedView;
}

public static class Vungle
{
    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;

    public static void playAd()
    {
        Debug.Log("Vungle: video shown");
        if (onAdFinishedEvent != null)
            onAdFinishedEvent(new AdFinishedEventArgs { IsCompletedView = true });
    }
}
