public class AdMobPluginManager
{
    ///<summary>
    ///	AdMobPluginManager: the AdMob banner, shown each time one is received.
    ///</summary>
    public static bool sIsTesting = true;

    public static void Init()
    {
        ///<summary>
        ///	Init: at the menu's start, registers the banner's handler and requests a banner.
        ///</summary>
        if (GameManager.isPC || !GameManager.settings.AdMob)
        {
            return;
        }

        // Registered once, however often the menu starts
        AdMobPlugin.ReceivedAd -= OnReceivedAd;
        AdMobPlugin.ReceivedAd += OnReceivedAd;
        AdMobPlugin.RequestBannerAd(sIsTesting);
    }

    public static void UnregisterAdMobEvents()
    {
        AdMobPlugin.ReceivedAd -= OnReceivedAd;
    }

    private static void OnReceivedAd()
    {
        AdMobPlugin.ShowBannerView();
    }
}
