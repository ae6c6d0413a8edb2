// Stand-in for the Google in-app billing plug-in's record of a product for sale.
public class GoogleSkuInfo
{
    public string productId;
    public string title;
    public string price;
}
