// Stand-in for the IronSource ads SDK (rewarded video and offer wall): once initialized a rewarded video is always available and,
// when shown, completes at once and fires its reward callback with the placement; the offer wall opens and credits only what the
// host or a test passes to CreditOfferwall.
using System;
using System.Collections.Generic;

public static class IronSource
{
    /// <summary>What was asked of the SDK, one line each ("init AppKey", "video Placement", "offerwall", "credit 100").</summary>
    public static readonly List<string> Calls = new List<string>();

    /// <summary>Tests may set these to false to make the video or the wall unavailable.</summary>
    public static bool RewardedVideoAvailable = true;
    public static bool OfferwallAvailable = true;

    public static bool IsInitialized { get; private set; }
    public static string AppKey { get; private set; }
    public static string UserId { get; private set; }

    private static Action<string> rewardedVideoRewarded;
    private static Action<int> offerwallCredited;

    /// <summary>The last initialization's callbacks are the ones that fire.</summary>
    public static void Init(string appKey, string userId, Action<string> onRewardedVideoRewarded, Action<int> onOfferwallCredited)
    {
        AppKey = appKey;
        UserId = userId;
        rewardedVideoRewarded = onRewardedVideoRewarded;
        offerwallCredited = onOfferwallCredited;
        IsInitialized = true;
        Record("init " + appKey);
    }

    public static bool IsRewardedVideoAvailable()
    {
        return IsInitialized && RewardedVideoAvailable;
    }

    public static void ShowRewardedVideo(string placementName)
    {
        Record("video " + placementName);
        if (IsRewardedVideoAvailable() && rewardedVideoRewarded != null)
        {
            rewardedVideoRewarded(placementName);
        }
    }

    public static bool IsOfferwallAvailable()
    {
        return IsInitialized && OfferwallAvailable;
    }

    public static void ShowOfferwall()
    {
        Record("offerwall");
    }

    /// <summary>Host command or test: the person using the wall earned these credits.</summary>
    public static void CreditOfferwall(int credits)
    {
        Record("credit " + credits);
        if (offerwallCredited != null)
        {
            offerwallCredited(credits);
        }
    }

    private static void Record(string line)
    {
        Calls.Add(line);
        Console.WriteLine("[IronSource] " + line);
    }
}
