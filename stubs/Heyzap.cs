// Stand-in for the Heyzap ads and social plug-in (Heyzap, HZVideoAd, HZIncentivizedAd). The service is
// not here: each call prints what it is asked. An ad fetched while online is available until shown.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Heyzap
{
    public static void showLeaderboards(string levelID) { Console.WriteLine("> Heyzap.showLeaderboards " + levelID); }
    public static void showAchievements() { Console.WriteLine("> Heyzap.showAchievements"); }
    public static void checkin() { Console.WriteLine("> Heyzap.checkin"); }
}

public class HZVideoAd
{
    // Whether an ad of each tag is fetched
    static Dictionary<string, bool> fetched = new Dictionary<string, bool>();

    public static void fetch(string tag)
    {
        Console.WriteLine("> HZVideoAd.fetch " + tag);
        fetched[tag] = Application.internetReachability != NetworkReachability.NotReachable;
    }
    public static bool isAvailable(string tag) { return fetched.TryGetValue(tag, out bool bFetched) && bFetched; }
    public static void show(string tag) { Console.WriteLine("> HZVideoAd.show " + tag); fetched[tag] = false; }
}

public class HZIncentivizedAd
{
    // Told (state, tag) when an ad was shown; the state "completed" when it was watched to the end.
    static Action<string, string> listener;
    static bool bFetched;

    public static void setDisplayListener(Action<string, string> displayListener) { listener = displayListener; }
    public static void fetch()
    {
        Console.WriteLine("> HZIncentivizedAd.fetch");
        bFetched = Application.internetReachability != NetworkReachability.NotReachable;
    }
    public static bool isAvailable() { return bFetched; }
    public static void show()
    {
        Console.WriteLine("> HZIncentivizedAd.show");
        bFetched = false;
        if (listener != null) listener("completed", "default");
    }
}
