// Stand-in for the Google Play billing plug-in. The billing service is not here: it prints what it is
// asked and answers unpaid: the inventory holds no prices and nothing owned, and a purchase fails.
using System;
using System.Collections.Generic;

public class GoogleIAB
{
    // Answers to queryInventory (prices by SKU, owned SKUs) and to a purchase that went through.
    public static event Action<Dictionary<string, string>, List<string>> queryInventorySucceededEvent;
    public static event Action<string> purchaseSucceededEvent;

    // Set by a test's own call alone: the prices that the service reports, and a purchase paid.
    public static Dictionary<string, string> testPrices = new Dictionary<string, string>();
    public static bool bTestPaid;

    public static void init(string publicKey) { Console.WriteLine("> GoogleIAB.init"); }

    public static void queryInventory(string[] skus)
    {
        Console.WriteLine("> GoogleIAB.queryInventory " + string.Join(",", skus));
        if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(new Dictionary<string, string>(testPrices), new List<string>());
    }

    public static void purchaseProduct(string sku, string developerPayload)
    {
        Console.WriteLine("> GoogleIAB.purchaseProduct " + sku);
        if (!bTestPaid) Console.WriteLine("> GoogleIAB: unpaid, the purchase failed");
        else if (purchaseSucceededEvent != null) purchaseSucceededEvent(sku);
    }
}
