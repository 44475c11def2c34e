/*
 * Checks the menu's links to ad and game services. An online-only button shows an offline notice
 * until the device is reported online. Each watched ad adds gems, and the total is saved. With no
 * ad fetched, Free Gems and More Games show a no-videos notice instead. Loading a level stops the
 * banner from coming back.
 */
using Xunit;

public class AdsTests : MenuTest
{
    [Fact]
    public void An_online_button_reaches_its_service_only_when_online()
    {
        StartMain();
        Run("offline");
        Tap("Button_Leaderboards");
        Assert.True(Drawn("\"You are offline. Connect to the internet and try again.\""));
        Assert.DoesNotContain("Heyzap.showLeaderboards", output.ToString());
        Tap("Button_OK");
        Run("online");
        Tap("Button_Leaderboards");
        Assert.Contains("> Heyzap.showLeaderboards level_1", output.ToString());
    }

    [Fact]
    public void Free_gems_from_a_watched_ad_are_given_and_saved()
    {
        StartMain();
        Tap("Button_Play", "Button_FreeGems");
        // Each tap on Button_FreeGems adds 50: from 0 to 50, then from 50 to 100.
        Assert.True(Drawn("Label Texts \"50\""));
        Tap("Button_FreeGems");
        Assert.True(Drawn("Label Texts \"100\""));
        Assert.Contains("Gems=100", Saved());
    }

    [Fact]
    public void With_no_ad_fetched_free_gems_and_more_games_say_so()
    {
        // The false starts the game offline, so the Run("online") that follows is needed before
        // More Games gets past the offline notice.
        StartMain("", false);
        Run("online");
        Tap("Button_MoreGames");
        Assert.True(Drawn("\"There are no videos available now. Try again later.\""));
        Tap("Button_OK", "Button_Play", "Button_FreeGems");
        Assert.True(Drawn("\"There are no videos available now. Try again later.\"") && Drawn("Label Texts \"0\""));
        Assert.DoesNotContain("show", output.ToString());
    }

    [Fact]
    public void Loading_a_level_unregisters_the_banner()
    {
        StartMain();
        Tap("Button_Play", "DrawTexture - \"Chapter I\"", "DrawTexture - \"Scene 1\"");
        Assert.Contains("> AdMobPlugin.HideBannerView\n> LoadLevel Scene_I", output.ToString());
        // Clearing the captured output leaves only what the later banner request prints.
        output.GetStringBuilder().Clear();
        AdMobPlugin.RequestBannerAd(true);
        Assert.DoesNotContain("ShowBannerView", output.ToString());
    }
}
