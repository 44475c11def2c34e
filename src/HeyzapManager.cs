public class HeyzapManager
{
    ///<summary>
    ///	HeyzapManager: the Heyzap ads; a rewarded video watched to the end gives free gems.
    ///</summary>
    public const int freeGems = 50;

    // Set once the intro has played
    public static bool bStartVideoPlayed;

    public static void Init()
    {
        ///<summary>
        ///	Init: at the menu's start, fetches the ads and listens to the rewarded one.
        ///</summary>
        if (GameManager.isPC || !GameManager.settings.HeyZap)
        {
            return;
        }

        HZIncentivizedAd.setDisplayListener(OnIncentivizedAd);
        HZIncentivizedAd.fetch();
        HZVideoAd.fetch("more_games_button");
    }

    public static string GetStringLevelID(int nLevel)
    {
        ///<summary>
        ///	GetStringLevelID: the Heyzap id of a leaderboard level (a placeholder until the account's ids are set).
        ///</summary>
        return "level_" + nLevel;
    }

    private static void OnIncentivizedAd(string state, string tag)
    {
        if (state == "completed")
        {
            PlayerManager.GetStats().AddGems(freeGems);
        }
    }
}
