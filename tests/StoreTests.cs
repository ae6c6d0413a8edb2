/*
 * Opens the menu's store with a chosen number of points and checks buying, selecting and restoring
 * balls, game modes, wallpapers, themes and the large basket through the store's GUI. It also
 * checks the objectives and points tabs and closing the store. GUI points are given from the top
 * of the screen and turned into touches by Gui. Items further down are reached by ScrollDown, and
 * the results are read from prefs and from the StoreRenderer's flags. Owned items are selected
 * again without cost.
 */
using System.Collections.Generic;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
    // The store tab's GUI buttons, measured from the top of the screen with the scroll view at 300.
    const string ScrollDown = "swipe 620 850 620 900"; // scrolls the store tab 550 pixels down
    /// <summary>
    /// Balls sit four to a row, 150 pixels apart, with rows 134 apart, starting from (100, 660).
    /// Ball(1) is (250, 660) and Ball(5) is (250, 794).
    /// </summary>
    static string Ball(int i) { return Gui(100 + 150 * (i % 4), 660 + 134 * (i / 4)); }

    StoreRenderer Store { get { return Find("StoreBoard").GetComponent<StoreRenderer>(); } }

    /// <summary>
    /// Points are written before Host.Start so the store sees them, and the store is open 1.2 s
    /// after its button is tapped.
    /// </summary>
    void OpenStore(int points)
    {
        PlayerPrefs.SetInt("totalpoints", points);
        Host.Start();
        Run("tap Store", "wait 1.2");
        Assert.True(Store.ShowStore);
    }

    [Fact]
    public void ObjectivesTabRateUsUnlocksAchievementZero()
    {
        OpenStore(0);
        Run("tap objectives_button");
        Assert.True(Store.ShowObjectives);
        // The first button of the objectives tab prints the rate-us prompt and sets
        // ACHIEVEMENT_ID_01.
        Assert.Contains("rate-us prompt", Run(Gui(100, 360)));
        Assert.Equal("1", Pref("ACHIEVEMENT_ID_01"));
    }

    [Fact]
    public void BuyingABallSpendsPointsAndSelectsIt()
    {
        OpenStore(5000);
        // Ball 1 costs 3000 (5000 becomes 2000). It becomes the only current ball, and the bought
        // count becomes 1.
        Run(Ball(1));
        Assert.Equal("2000", Pref("totalpoints"));
        Assert.Equal("1", Pref("boughtball_1"));
        Assert.Equal("1", Pref("currentballindex_1"));
        Assert.Equal("0", Pref("currentballindex_0"));
        Assert.Equal("1", Pref("boughtballcount"));
        // Choosing the owned ball 0 switches the current ball back and costs nothing.
        Run(Ball(0));
        Assert.Equal("1", Pref("currentballindex_0"));
        Assert.Equal("0", Pref("currentballindex_1"));
        Assert.Equal("2000", Pref("totalpoints"));
    }

    [Fact]
    public void TooFewPointsGivesTheMessageAndChangesNothing()
    {
        OpenStore(2000);
        // Two thousand points are not enough for ball 2: the message is printed and neither
        // ownership nor points change.
        Assert.Contains("You don't have enough points", Run(Ball(2)));
        Assert.Equal("not set", Pref("boughtball_2"));
        Assert.Equal("2000", Pref("totalpoints"));
    }

    [Fact]
    public void ThreeBallsBoughtUnlockAchievement24()
    {
        OpenStore(20000);
        // Two bought balls leave ACHIEVEMENT_ID_25 unset, and a third sets it.
        Run(Ball(1), Ball(2));
        Assert.Equal("not set", Pref("ACHIEVEMENT_ID_25"));
        Run(Ball(3));
        Assert.Equal("1", Pref("ACHIEVEMENT_ID_25"));
    }

    [Fact]
    public void BuyingAGameModeMakesItCurrentAndTheGameSpawnsItsBalls()
    {
        OpenStore(15000);
        // After one scroll, (276, 560) buys game mode 1 for 10000 (15000 becomes 5000) and makes
        // it current. (126, 560) switches back to the owned mode 0 for free.
        Run(ScrollDown, Gui(276, 560));
        Assert.Equal("1", Pref("gamemodeisavailable_1"));
        Assert.Equal("1", Pref("curgamemode_1"));
        Assert.Equal("0", Pref("curgamemode_0"));
        Assert.Equal("5000", Pref("totalpoints"));
        Run(Gui(126, 560));
        Assert.Equal("1", Pref("curgamemode_0"));
        Assert.Equal("5000", Pref("totalpoints"));
        // With mode 1 chosen again, the level 3 s after Play holds 7 balls.
        Run(Gui(276, 560), "tap StoreClose", "wait 0.7", "tap Play", "wait 3");
        Assert.Equal(7, Count("ball"));
    }

    [Fact]
    public void BuyingAWallpaperSavesItsPicture()
    {
        string picture = Path.Combine(NativeStuffWrapper.PictureFolder, "Wallpaper_0.png");
        // A picture left from an earlier run is removed so the byte comparison checks this
        // purchase.
        if (File.Exists(picture)) File.Delete(picture);
        OpenStore(5000);
        Run(ScrollDown, Gui(88, 700));
        Assert.Equal("3000", Pref("totalpoints"));
        Assert.Equal("1", Pref("wallpaper_0"));
        Assert.Equal("1", Pref("ACHIEVEMENT_ID_21"));
        // The saved picture is byte for byte the wp_0.png resource. Wallpaper 0 costs 2000 and
        // sets ACHIEVEMENT_ID_21.
        Assert.Equal(File.ReadAllBytes(Path.Combine(System.AppContext.BaseDirectory, "Resources/wallpapers/iphone5/wp_0.png")), File.ReadAllBytes(picture));
        File.Delete(picture);
        // Tapping the owned wallpaper writes the picture again without charging.
        Run(Gui(88, 700));
        Assert.True(File.Exists(picture));
        Assert.Equal("3000", Pref("totalpoints"));
    }

    [Fact]
    public void BuyingAThemeMakesItCurrentAndAnOwnedOneIsFree()
    {
        OpenStore(20000);
        // Theme 1 costs 15000 (20000 becomes 5000), becomes current and sets ACHIEVEMENT_ID_29.
        // Theme 0 is taken back for free.
        Run(ScrollDown, Gui(236, 890));
        Assert.Equal("5000", Pref("totalpoints"));
        Assert.Equal("1", Pref("theme_1"));
        Assert.Equal("1", Pref("current_theme1"));
        Assert.Equal("0", Pref("current_theme0"));
        Assert.Equal("1", Pref("ACHIEVEMENT_ID_29"));
        Run(Gui(86, 890));
        Assert.Equal("1", Pref("current_theme0"));
        Assert.Equal("0", Pref("current_theme1"));
        Assert.Equal("5000", Pref("totalpoints"));
    }

    [Fact]
    public void TheLargeBasketIsBoughtChosenAndEnlargedInTheGame()
    {
        OpenStore(60000);
        // After two scrolls the large basket costs 50000 (60000 becomes 10000) and is chosen. (89,
        // 550) unchooses it, and choosing it again makes the basket's scale 1.1 in the level.
        Run(ScrollDown, ScrollDown, Gui(229, 550));
        Assert.Equal("1", Pref("large_basket"));
        Assert.Equal("1", Pref("largebasketchosen"));
        Assert.Equal("10000", Pref("totalpoints"));
        Run(Gui(89, 550));
        Assert.Equal("0", Pref("largebasketchosen"));
        Run(Gui(229, 550), "tap StoreClose", "wait 0.7", "tap Play", "wait 2.2");
        Assert.Equal(1.1f, Find("basket").transform.localScale.x, 3);
        Assert.Equal("10000", Pref("totalpoints"));
    }

    [Fact]
    public void PointsTabAsksBillingWhichAnswersUnpaidAndHasNoVideo()
    {
        OpenStore(100);
        Run("tap point_button");
        Assert.True(Store.ShowPoint);
        Assert.Same(Store.mainBcPoints_iPhone5, Find("Store_Menu_Background").renderer.material.mainTexture);
        // The first points product is com.basketball.inapp_1. Billing answers it as not paid,
        // which raises purchaseFailedEvent and leaves the points at 100.
        string bought = Run(Gui(500, 336));
        Assert.Contains("purchase of com.basketball.inapp_1 not paid", bought);
        Assert.Contains("purchaseFailedEvent", bought);
        Assert.Equal("100", Pref("totalpoints"));
        // The video button finds no ad available. A VungleVideoFinished message sent by hand still
        // adds 150 points (100 becomes 250).
        Assert.Contains("toast: No video available.", Run(Gui(500, 746)));
        Camera.main.gameObject.SendMessage("VungleVideoFinished", "");
        Assert.Equal("250", Pref("totalpoints"));
    }

    [Fact]
    public void CloseBringsTheMainButtonsBackAndClearsTheFlags()
    {
        OpenStore(0);
        Run("tap StoreClose", "wait 0.7");
        Assert.False(Store.ShowStore || Store.ShowPoint || Store.ShowObjectives);
        Assert.True(Find("settings_button").renderer.enabled);
        Assert.Equal("mainMenu_In", Find("MainButtons").GetComponent<Animation>().lastPlayed);
    }

    [Fact]
    public void PurchasesReportedByBillingAreRestoredAndPointsAdded()
    {
        OpenStore(100);
        string[] ids = Store.m_inAppIds;
        List<GooglePurchase> restored = new List<GooglePurchase>();
        // The restored purchases are m_inAppIds entries 5, 6, 8 and 9. Together they give balls 9
        // and 10 (bought count 2), game mode 3 and the large basket.
        foreach (int i in new[] { 5, 6, 8, 9 }) restored.Add(new GooglePurchase { productId = ids[i] });
        List<GoogleSkuInfo> products = new List<GoogleSkuInfo>();
        for (int i = 0; i < 5; i++) products.Add(new GoogleSkuInfo { productId = ids[i], title = (i + 1) * 500 + " Points (Basketball)", price = "$" + i + ".99" });
        GoogleIABManager.queryInventorySucceededEvent(restored, products);
        Assert.Equal("1", Pref("boughtball_9"));
        Assert.Equal("1", Pref("boughtball_10"));
        Assert.Equal("2", Pref("boughtballcount"));
        Assert.Equal("1", Pref("gamemodeisavailable_3"));
        Assert.Equal("1", Pref("large_basket"));
        // A successful purchase of m_inAppIds[1] adds 1000 points, so 100 becomes 1100.
        GoogleIABManager.purchaseSucceededEvent(new GooglePurchase { productId = ids[1] });
        Assert.Equal("1100", Pref("totalpoints"));
    }
}
