/*
 * Sells products through the billing plug-in and grants them to the player. Init hooks the
 * inventory and purchase events, then asks about every SKU. The inventory answer stores the prices
 * by SKU, grants each owned product through the same handler a purchase uses, and only then marks
 * the query ready. Because SKUs and products are matched by position, productIDs must stay in
 * eProducts' order.
 */
using System;
using System.Collections.Generic;

public class IABPluginManager
{
    ///<summary>
    ///	IABPluginManager: the products sold through Google Play billing, in the store's order.
    ///</summary>
    public enum eProducts
    {
        ID_NoAds, ID_GemsDoubler, ID_GemsSmall, ID_GemsMedium, ID_GemsBig,
        // The unlocks of chapters II to V
        ID_MiniLaser, ID_ChapterIII, ID_ChapterIV, ID_ChapterV,
        ID_UnlockAll
    };

    // The products' SKUs, in eProducts' order
    private static readonly string[] productIDs =
    {
        "no_ads", "gems_doubler", "gems_small", "gems_medium", "gems_big",
        "unlock_chapter_ii", "unlock_chapter_iii", "unlock_chapter_iv", "unlock_chapter_v", "unlock_all"
    };

    private static Dictionary<string, string> prices = new Dictionary<string, string>();
    private static bool bQueryReady;

    public static void Init()
    {
        ///<summary>
        ///	Init: at the menu's start, starts billing and asks for the prices and the products owned.
        ///</summary>
        if (GameManager.isPC)
        {
            return;
        }

        // Registered once, however often the menu starts
        GoogleIAB.queryInventorySucceededEvent -= OnQueryInventory;
        GoogleIAB.queryInventorySucceededEvent += OnQueryInventory;
        GoogleIAB.purchaseSucceededEvent -= OnPurchase;
        GoogleIAB.purchaseSucceededEvent += OnPurchase;

        GoogleIAB.init(GameManager.sSecretKey);
        GoogleIAB.queryInventory(productIDs);
    }

    public static bool IsQueryReady()
    {
        return bQueryReady;
    }

    public static string GetProductID(eProducts product)
    {
        // Indexes by the enum's value, so for example ID_GemsBig (4) gives "gems_big".
        return productIDs[(int)product];
    }

    public static string GetPriceFromProductID(string productID)
    {
        string price;
        // Null when the price is unknown, such as before the inventory answer or for a SKU the
        // store did not report.
        return prices.TryGetValue(productID, out price) ? price : null;
    }

    public static int GetNGems(eProducts product)
    {
        // Only the three gem packs carry gems. Every other product gives 0.
        switch (product)
        {
            case eProducts.ID_GemsSmall:
                return 5000;
            case eProducts.ID_GemsMedium:
                return 15000;
            case eProducts.ID_GemsBig:
                return 40000;
            default:
                return 0;
        }
    }

    private static void OnQueryInventory(Dictionary<string, string> productPrices, List<string> ownedProductIDs)
    {
        // Replaces the whole map with the store's answer instead of merging into it.
        prices = productPrices;

        foreach (string productID in ownedProductIDs)
        {
            OnPurchase(productID);
        }
        // Set last, so a caller that sees true also finds the owned products already granted.
        bQueryReady = true;
    }

    private static void OnPurchase(string productID)
    {
        ///<summary>
        ///	OnPurchase: grants a product that was paid, saved at once.
        ///</summary>
        eProducts product = (eProducts)Array.IndexOf(productIDs, productID);
        PlayerStats stats = PlayerManager.GetStats();

        switch (product)
        {
            case eProducts.ID_NoAds:
                GameManager.settings.bNoAds = true;
                GameManager.settings.AdMob = false;
                break;

            case eProducts.ID_GemsDoubler:
                GameManager.settings.bGemsDoubler = true;
                break;

            case eProducts.ID_GemsSmall:
            case eProducts.ID_GemsMedium:
            case eProducts.ID_GemsBig:
                stats.AddGems(GetNGems(product));
                break;

            case eProducts.ID_UnlockAll:
                GameManager.settings.bUnlockAll = true;
                // Unlocks the flat scenes 0 to 24, which are every playing scene.
                for (int i = 0; i < GameManager.maxScenes; i++)
                {
                    stats.UnlockScene(i);
                }
                break;

            case eProducts.ID_MiniLaser:
            case eProducts.ID_ChapterIII:
            case eProducts.ID_ChapterIV:
            case eProducts.ID_ChapterV:
                // A chapter's unlock opens its first scene
                stats.UnlockScene((product - eProducts.ID_MiniLaser + 1) * PlayerStats.scenesPerChapter);
                break;
        }
    }
}
