// Stand-in for the two ad SDKs: Unity Ads (UnityEngine.Advertisements) and AppLovin. No ad
// network is reached: the Unity Ads stand-in has an ad ready and reports it watched to the end;
// the AppLovin stand-in has nothing loaded.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId, ShowOptions options) =>
            options?.resultCallback?.Invoke(ShowResult.Finished);
    }
}

public static class AppLovin
{
    public static bool IsIncentInterstitialReady() => false;

    public static void ShowRewardedInterstitial() { }
}
