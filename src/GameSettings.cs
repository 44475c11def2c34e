/*
 * Reports which ad services are switched on, and keeps three bought flags in PlayerPrefs. Each
 * flag is read on every get and saved at once on every set, as 1 or 0.
 */
using UnityEngine;

public class GameSettings
{
    ///<summary>
    ///	GameSettings: the services in use, and the bought flags, saved in PlayerPrefs.
    ///</summary>
    public bool AdMob = true;
    public bool HeyZap = true;
    public bool debugInfo = false;

    public bool bNoAds
    {
        // Any stored value other than 1 reads as false, and so does a key that was never set.
        get { return PlayerPrefs.GetInt("NoAds") == 1; }
        set { SaveFlag("NoAds", value); }
    }

    public bool bGemsDoubler
    {
        get { return PlayerPrefs.GetInt("GemsDoubler") == 1; }
        set { SaveFlag("GemsDoubler", value); }
    }

    public bool bUnlockAll
    {
        get { return PlayerPrefs.GetInt("UnlockAll") == 1; }
        set { SaveFlag("UnlockAll", value); }
    }

    private static void SaveFlag(string key, bool bValue)
    {
        PlayerPrefs.SetInt(key, bValue ? 1 : 0);
        PlayerPrefs.Save();
    }
}
