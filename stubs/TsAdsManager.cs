// Plain stand-in of the ads and store service: each call prints one line naming it and does nothing
// else. No ad is shown and no store is opened.
using System;

public static class TsAdsManager
{
    static void Say(string call) => Console.WriteLine("TsAdsManager." + call);
    public static void ShowUnityAd() => Say(nameof(ShowUnityAd));
    public static void ShowChartboost() => Say(nameof(ShowChartboost));
    public static void HideAdmob() => Say(nameof(HideAdmob));
    public static void VisibleAdmob() => Say(nameof(VisibleAdmob));
    public static void InitializeAdmobInterstitial() => Say(nameof(InitializeAdmobInterstitial));
    public static void ShowAdmobInterstitial() => Say(nameof(ShowAdmobInterstitial));
    public static void RateUs() => Say(nameof(RateUs));
}
