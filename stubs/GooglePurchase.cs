// Stand-in for the Google in-app billing plug-in's record of a purchase.
public class GooglePurchase
{
    public string productId;
    public override string ToString() { return "GooglePurchase " + productId; }
}
