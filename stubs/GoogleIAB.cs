// Stand-in for the Google in-app billing plug-in: no store is reached, so nothing is ever paid.
// The inventory comes back with no purchases and no products, and every purchase fails.
using System.Collections.Generic;

public static class GoogleIAB
{
    public static void queryInventory(string[] skus)
    {
        GoogleIABManager.queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
    }

    public static void purchaseProduct(string sku)
    {
        System.Console.WriteLine("[Billing] purchase of " + sku + " not paid");
        GoogleIABManager.purchaseFailedEvent?.Invoke("no billing service: " + sku + " not paid");
    }
}
