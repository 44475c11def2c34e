/*
 * Checks buying through GoogleIAB. A purchase answered unpaid grants nothing. With bTestPaid set,
 * the first product removes ads, product 4 adds 15,000 gems and product 6 unlocks scene VI, each
 * saved. A locked chapter shows a money price set in testPrices before the start, and from chapter
 * IV its unlock goes straight to a purchase.
 */
using Xunit;

public class StoreTests : MenuTest
{
    [Fact]
    public void A_buy_answered_unpaid_grants_nothing()
    {
        StartMain();
        // The taps step through products 2, 3 and 4, so the Buy that follows asks for gems_medium.
        Tap("\"Store\"", "\"Product 2\"", "\"Product 3\"", "\"Product 4\"");
        Tap("Button Button_Buy");
        Assert.Contains("> GoogleIAB.purchaseProduct gems_medium\n> GoogleIAB: unpaid", output.ToString());
        Assert.True(Drawn("Button Button_Buy") && Drawn("Label Texts \"0\""));
        Assert.DoesNotContain("Gems", Saved());
    }

    [Fact]
    public void A_paid_purchase_grants_its_product()
    {
        StartMain();
        GoogleIAB.bTestPaid = true;
        Tap("\"Store\"");
        Tap("Button Button_Buy");
        Assert.True(Drawn("\"Purchased\"") && !Drawn("Button Button_Buy"));
        Assert.False(GameManager.settings.AdMob);
        Assert.Contains("NoAds=1", Saved());

        Tap("\"Product 2\"", "\"Product 3\"", "\"Product 4\"");
        Tap("Button Button_Buy");
        Assert.True(Drawn("Label Texts \"15,000\""));
        Tap("\"Product 5\"", "\"Product 6\"");
        Tap("Button Button_Buy");
        Assert.Contains("Gems=15000", Saved());
        Assert.Contains("Unlocked_Scene_VI=1", Saved());
    }

    [Fact]
    public void A_locked_chapter_is_bought_with_money_when_gems_do_not_cover_it_or_from_chapter_IV()
    {
        GoogleIAB.testPrices["unlock_chapter_ii"] = "$0.99";
        StartMain("Gems=100");
        Tap("Button_Play");
        Tap("\"Chapter II\"");
        Assert.True(Drawn("Label Texts \"$0.99\""));
        // The last toggle drawn starts on; tapping it with only 100 gems opens the not-enough-gems
        // dialog.
        Assert.EndsWith("on", scene.lastFrame.FindLast(l => l.StartsWith("Toggle")));
        Tap("Toggle");
        Assert.True(Drawn("\"You do not have enough gems.\""));
        Tap("Button_OK");
        Tap("Button Button_Unlock");
        Assert.Contains("> GoogleIAB.purchaseProduct unlock_chapter_ii", output.ToString());

        // A second StartMain starts afresh on a new save file, here holding 100,000 gems.
        StartMain("Gems=100000");
        Tap("Button_Play");
        Tap("\"Chapter II\"", "\"Chapter III\"", "\"Chapter IV\"");
        Assert.True(Drawn("Label Texts \"Chapter IV\""));
        Tap("Button Button_Unlock");
        Assert.Contains("> GoogleIAB.purchaseProduct unlock_chapter_iv", output.ToString());
        // Even with 100,000 gems, chapter IV offers no gem price: the unlock tap goes straight to
        // a purchase.
        Assert.DoesNotContain("Unlock it for", string.Join("\n", scene.lastFrame));
    }
}
