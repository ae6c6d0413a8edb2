// Stand-in for the Chartboost ad plug-in: prints what would be shown.
public static class Chartboost
{
    public static void init(string appId, string appSignature, string iosAppId, string iosAppSignature, bool shouldRequestInterstitialsInFirstSession)
    {
        System.Console.WriteLine("[Chartboost] set up for " + appId);
    }

    public static void cacheInterstitial(string location) { }

    public static void showInterstitial(string location) { System.Console.WriteLine("[Chartboost] interstitial ad"); }
}
