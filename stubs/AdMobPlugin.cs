// Stand-in for the AdMob banner ads plug-in. The service is not here: each call prints what it is
// asked, and a banner request is answered at once with a received banner.
using System;

public class AdMobPlugin
{
    public static event Action ReceivedAd;

    public static void RequestBannerAd(bool isTesting)
    {
        Console.WriteLine("> AdMobPlugin.RequestBannerAd" + (isTesting ? " (test ad)" : ""));
        if (ReceivedAd != null) ReceivedAd();
    }
    public static void ShowBannerView() { Console.WriteLine("> AdMobPlugin.ShowBannerView"); }
    public static void HideBannerView() { Console.WriteLine("> AdMobPlugin.HideBannerView"); }
}
