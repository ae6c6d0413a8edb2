/*
 * Static front end that routes calls to a native helper wrapper, ad wrappers and the Chartboost
 * class. InitNativeStuff must run first: it creates each wrapper once and caches it in a static
 * field. Every other method except ShowCharboostInterstitial dereferences one of those fields, so
 * calling it before init throws a null reference. Each init step checks its own field, so later
 * InitNativeStuff calls start nothing again.
 */
#define ANDROID

using System.Collections.Generic;

/// <summary>
/// Facad class for all native plugins.
/// </summary>
public class NativePlugin
{
    static NativeStuffWrapper s_nativeStuff = null;

    /// <summary>
    /// Chartboost.init is a static call with no object to null-check, so this flag is the only
    /// guard against running it twice.
    /// </summary>
    static bool s_chartBoostInited = false;
    static string s_chartBoostAppId = "YOUR_CHARTBOOST_APP_ID";
    static string s_chartBoostAppSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";

    static string s_vungleAppID = "YOUR_VUNGLE_APP_ID";
    static VungleWarpper s_vungleWrapper = null;

    public static int s_vungleAward = 150;

    /// <summary>
    /// Keyed by platform name and passed whole to RevMob.Start together with the GameObject name.
    /// </summary>
    static readonly Dictionary<string, string> s_revmobAppIds =
    new Dictionary<string, string>()
    {
      { "Android"      , "YOUR_REVMOB_ANDROID_APP_ID"},
      { "IOS"         , string.Empty}
    };

    static RevMob s_revMob = null;

    /// <summary>
    /// gameObjName is used only by the call that creates s_revMob. Later calls with a different
    /// name leave the first one in place.
    /// </summary>
    public static void InitNativeStuff(string gameObjName)
    {
        if (s_nativeStuff == null)
        {
            s_nativeStuff = new NativeStuffWrapper();
            s_nativeStuff.init();
        }

        if (!s_chartBoostInited)
        {
            s_chartBoostInited = true;
            Chartboost.init(s_chartBoostAppId, s_chartBoostAppSignature, string.Empty, string.Empty, false);
            // Caches an interstitial right after init. ShowCharboostInterstitial later shows one
            // using the same null argument.
            Chartboost.cacheInterstitial(null);
        }

        if (s_vungleWrapper == null)
        {
            s_vungleWrapper = new VungleWarpper();
            s_vungleWrapper.init(s_vungleAppID, 0, VungleWarpper.Gender.FEMALE);
        }

        if (s_revMob == null)
        {
            s_revMob = RevMob.Start(s_revmobAppIds, gameObjName);
        }
    }

    public static void MessageBox(string gameObject, string title, string text, string posBtn, string negBtn)
    {
        s_nativeStuff.MessageBox(gameObject, title, text, posBtn, negBtn);
    }

    public static void ShowToast(string text)
    {
        s_nativeStuff.ShowToast(text);
    }

    public static void ShowRateUS()
    {
        s_nativeStuff.ShowRateUS();
    }

    public static void ShowMoreApps()
    {
        s_nativeStuff.ShowMoreApps();
    }

    public static void ShowVungle()
    {
        // When no video is ready, a toast is shown instead. That toast goes through s_nativeStuff,
        // so this path needs both wrappers to be initialised.
        if (s_vungleWrapper.isVideoAvailable())
        {
            s_vungleWrapper.displayAdvert();
        }
        else
        {
            s_nativeStuff.ShowToast("No video available.");
        }
    }

    public static void ShowRevmob()
    {
        // A new fullscreen object is created on each call rather than reused.
        RevMobFullscreen fullscreen = s_revMob.CreateFullscreen();
        fullscreen.Show();
    }

    public static void ShowCharboostInterstitial()
    {
        Chartboost.showInterstitial(null);
    }

    public static void SaveImageToLibrary(string name, byte[] data)
    {
        s_nativeStuff.SaveImageToLibrary(name, data);
    }
}
