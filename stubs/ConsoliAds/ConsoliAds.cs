// Stand-in for the ConsoliAds ad plugin (ad services are not rebuilt): each call prints one line;
// a rewarded video of a loaded placement completes at once, as one watched to its end would.
using System;
using System.Collections.Generic;
using ConsoliDLL.Ads;

namespace ConsoliDLL.Ads
{
    public delegate void RewardedVideoAdCompleted();
}

public class ConsoliAds
{
    static ConsoliAds instance;
    public static ConsoliAds Instance { get { return instance ?? (instance = new ConsoliAds()); } }
    public static event RewardedVideoAdCompleted onRewardedVideoAdCompletedEvent;

    public string rateUsURL = "https://play.google.com/store/apps/details?id=com.example.bike.eagle";
    public string moreFunURL = "https://play.google.com/store/apps/developer?id=Example+Games";
    readonly HashSet<int> loaded = new HashSet<int>();

    public void ShowBanner(int placement) { Console.WriteLine("ConsoliAds ShowBanner " + placement); }
    public void HideBanner() { Console.WriteLine("ConsoliAds HideBanner"); }
    public void ShowInterstitial(int placement) { Console.WriteLine("ConsoliAds ShowInterstitial " + placement); }
    public void LoadRewarded(int placement) { loaded.Add(placement); Console.WriteLine("ConsoliAds LoadRewarded " + placement); }
    public void ShowRewardedVideo(int placement)
    {
        Console.WriteLine("ConsoliAds ShowRewardedVideo " + placement);
        if (!loaded.Contains(placement)) { Console.WriteLine("ConsoliAds no rewarded video loaded for " + placement); return; }
        onRewardedVideoAdCompletedEvent?.Invoke();
    }
    public string RateUsURL() { return rateUsURL; }
    public string MoreFunURL() { return moreFunURL; }
}
