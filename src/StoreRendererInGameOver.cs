/*
 * Draws the store overlay that sits over the game-over screen, using Unity's immediate-mode GUI.
 * It has three tabs: objectives, store and points. Each tab is drawn only while its show flag is
 * set and while the main camera's main component has storeModeIsEnabled. Update scrolls the
 * visible list from touch drags and raycasts the latest tap or click against tagged 3D buttons,
 * and LoadMenuTab turns those tags into a tab choice. Ownership and selection of balls, game
 * modes, wallpapers, themes and the basket live in PlayerPrefs under prefixed keys with an index
 * suffix, and the renderers re-read those keys on every GUI event. Point packs and paid unlocks
 * use GoogleIAB events, which are subscribed in OnEnable and removed in OnDisable. Start must run
 * before drawing, because it computes the screen ratios, scroll rects and font sizes.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class StoreRendererInGameOver : MonoBehaviour
{
    /// <summary>
    /// Seconds over which a released flick's velocity is lerped down to zero in Scroll and
    /// ScrollStore.
    /// </summary>
    private const float m_inertiaDuration = 0.5f;
    /// <summary>
    /// Vertical step between objective rows, in 640-wide layout units, multiplied by screenRatio
    /// wherever it is used. It also sizes the objectives scroll content, at one step per entry of
    /// objectivesArray.
    /// </summary>
    private const float listRowDelta = 64.0f;
    /// <summary>
    /// X of the column of completed or uncompleted icons in the objectives list, before scaling by
    /// screenRatio.
    /// </summary>
    private const float achievementsCompletionStartX = 560.0f;
    private const int inappsarraylength = 10;
    
    public Texture2D storeOff;
    public Texture2D storeOn;

    public Texture2D pointsOn;
    public Texture2D pointsOff;

    public Texture2D objectivesOn;
    public Texture2D objectivesOff;
    
    /// <summary>
    /// Tab backgrounds. LoadMenuTab, BgChanger and OnEnable assign the _iPhone5 set to the
    /// Store_Menu_Background object.
    /// </summary>
    public Texture2D mainBcObjectives;
    public Texture2D mainBcStore;
    public Texture2D mainBcPoints;

    public Texture2D mainBcObjectives_High;
    public Texture2D mainBcStore_High;
    public Texture2D mainBcPoints_High;

    public Texture2D mainBcObjectives_iPhone5;
    public Texture2D mainBcStore_iPhone5;
    public Texture2D mainBcPoints_iPhone5;

    public Texture separatorTexture;
    public Texture2D BonusTexture; 
    
    public Texture2D restoreInappTexture;
    /// <summary>
    /// Set by DetectPlatform to "desktop" or "phone". On any other runtime it keeps this value, so
    /// Interact builds no new ray and the two scroll methods do nothing.
    /// </summary>
    private string platform = "null";
    
    public Texture2D[] inAppsDataImagesArray;
    
    /// <summary>
    /// Ray built from the last finished touch or mouse release. It is kept across frames and only
    /// replaced by a new tap, or reset to default after a raycast hits something.
    /// </summary>
    Ray ray;
    
    /// <summary>
    /// The three tab flags are independent booleans. LoadMenuTab sets exactly one of them, while
    /// Start and ResetOnClose clear all three, which leaves no tab drawn.
    /// </summary>
    bool showObjectives = false;
    bool showStore = false;
    bool showPoint = false;
    
    /// <summary>
    /// Objective titles, indexed in parallel with achievementsManager.Achievements. The entry count
    /// sets the objectives scroll height and the divisor of the bonus percentage, and the list rows
    /// begin at index 2.
    /// </summary>
    public string[] objectivesArray;
    
    public string[] inAppTitlesArray;

    /// <summary>
    /// Separate scroll offsets for the objectives list and the store list, so each keeps its own
    /// position when tabs switch.
    /// </summary>
    Vector2 m_scrollPos = Vector2.zero;
    Vector2 m_scrollPosOfStore = Vector2.zero;

    public Texture[] ballsArray;
    public Texture[] specialInAppsButtonsArray; 

    public Texture2D buttonBcTexture;
    public Texture2D wallpaperImage;

    public Texture[] wallpaperTitles;

    /// <summary>
    /// Flick velocity and release time are shared by Scroll and ScrollStore. Only the list of the
    /// visible tab is advanced each frame.
    /// </summary>
    float m_scrollVelocity;
    float m_timeTouchPhaseEnded;

    /// <summary>
    /// Outer group for the objectives tab. Its size is set once in Start from the screen
    /// dimensions.
    /// </summary>
    private Rect parentRegionRect = new Rect();
    private Rect MainScrollViewRect = new Rect();
    
    /// <summary>
    /// Visible area and content area of the objectives scroll view. The coordinates are relative to
    /// parentRegionRect.
    /// </summary>
    private Rect m_scrRect = new Rect();
    private Rect m_scrViewRect = new Rect();

    /// <summary>
    /// Visible area and content area of the store scroll view. renderStoreTab rebuilds both on
    /// every GUI call.
    /// </summary>
    private Rect storeScrollViewSCRect = new Rect();
    private Rect storeScrollViewSCViewRect = new Rect();

    public GUIStyle fontStyle;
    public GUIStyle littleFontStyle;
    public GUIStyle fontStyleForPrices;
    public GUIStyle fontStyleForTotalPoints;
    public GUIStyle fontStyleForBonus;

    private Texture m_sponsoredVideoTxt;
    private Texture m_watchVideoTxt;
    /// <summary>
    /// Horizontal and vertical scale from a 640 x 1136 layout to the real screen. Every position in
    /// the GUI code is multiplied by one of them.
    /// </summary>
    float screenRatio;
    float screenRatioY;
    
    /// <summary>
    /// Selected game mode index. Start and ResetOnClose overwrite it from the CURRENT_GAME_MODE
    /// flags in PlayerPrefs.
    /// </summary>
    int currentGameModeIndex = 1;
    
    /// <summary>
    /// Point cost of each ball, by ball index. Index 0 is empty, so int.TryParse fails and leaves
    /// the price at 0, which makes ball 0 free. Ball 4, for example, costs 7000.
    /// </summary>
    string[] ballPointsArray =  {string.Empty, "3000", "3000", "3000", "7000", "3000", "3000", "3000", "5000", "9000", "9000"};
    
    /// <summary>
    /// Point cost of each special game mode, by button index. Mode 0 costs "0", which parses to 0.
    /// </summary>
    string[] specialInAppsPricesArray = {"0", "10000", "15000", "30000"};
    
    string largeBasketPricePAID = "Loading";
    /// <summary>
    /// Point cost of the large basket, parsed with int.TryParse when its button is tapped.
    /// </summary>
    string largeBasketPrice = "50000";
    
    /// <summary>
    /// Price labels shown on the points tab. They stay "Loading" until storeListRecived is set, and
    /// after that they are copied from pointsPricesArrayToSave on every draw.
    /// </summary>
    string[] pointsPricesArray = {"Loading", "Loading", "Loading", "Loading", "Loading"};
    
    /// <summary>
    /// Store ids of the five point packs. A position in this array lines up with the same position
    /// in pointsPricesArrayToSave, poitsNameToSave and m_inappValues.
    /// </summary>
    string[] pointsInAppsIdsArray = {"com.basketball.inapp_1","com.basketball.inapp_2_", "com.basketball.inapp_3", "com.basketball.inapp_4", "com.basketball.inapp_5"};

    //// Strings for pointList
    string[] pointsPricesArrayToSave = {"Loading", "Loading", "Loading", "Loading", "Loading"};
    string[] poitsNameToSave = {"Loading", "Loading", "Loading", "Loading", "Loading"};
    

    /// <summary>
    /// Left margin and top offset of the lists. startPosY is scaled by the horizontal ratio.
    /// </summary>
    float startPosY;
    float parentRegionStartPosY;
    float startPosX;
    
    float mousePrevY;
    
    public Texture2D completedAchievement;
    public Texture2D uncompletedAchievemnt;
    public Texture2D facebookImage;
    
    public Texture2D totalPointsShowTexture;
    
    float pointListStartX;
    float pointListStartY;
    
    float pointListBuyButtonW;
    float pointListBuyButtonHeight;
    
    public Texture pointListBuyButtonBc;
    
    public Texture buyPointsButtonBc;
    
    public Texture2D ballIsClosed;
    /// <summary>
    /// In-memory copy of the TOTAL_POINTS pref. Store purchases subtract from it and write it back,
    /// and UpdateTotalPoints reloads it.
    /// </summary>
    private int totalPoints;
    public GUISkin renderObjectivesGuiSkin;
    
    int currentBallIndex = 0;
    int currentTheme = 0;
    int largeBasketChosen = 0;
    
    private bool storeMenuLoaded = false;
    
    public bool StoreMenuLoaded {
        get {
            return storeMenuLoaded;
        }
        set {
            storeMenuLoaded = value;
        }
    }

    
    /// <summary>
    /// Reset in OnEnable and set once the inventory query returns at least one SKU. While it is
    /// false, the points tab keeps showing "Loading" prices.
    /// </summary>
    bool storeListRecived = false;
	#region IN-App
    /// <summary>
    /// Store product ids. The purchase handlers compare against indices 5 and 6 (balls 9 and 10), 7
    /// (no effect), 8 (game mode 3) and 9 (large basket). Any other id is credited as a point pack.
    /// </summary>
    public string[] m_inAppIds;
    /// <summary>
    /// Points granted per pack. OnEnable allocates five entries, and queryInventorySucceededEvent
    /// fills them by position in pointsInAppsIdsArray, parsing each title's leading number.
    /// </summary>
    public int[] m_inappValues; 
    /// <summary>
    /// SKUs from the latest inventory query. It is recreated in OnEnable, cleared before each
    /// query, and sorted by productId.
    /// </summary>
    private List<GoogleSkuInfo> m_prodList;

    private Rect rectForBaseballAndTennisBallSelection;

    private Rect rectForSpecialInAppSelection;

    private Rect rectForLargeBasketSelection;

    /// <summary>
    /// Ball and game-mode indices that purchaseSucceededEvent applies when restoreInappsFinished is
    /// false. queryInventorySucceededEvent sets them to 9, 10 or 3 when it finds owned products.
    /// </summary>
    int baseballAndTennisBallIndexAfterBuying = 0;
    int specialInAppBuySpecialIndexAfterBuying = 0;
    
    public Texture RateUsTexture;
    public Texture LikeUsOnFaceTexture;

    public Texture[] openedWallpapersArray;

    public Texture[] openedThemesArray;

    public Texture[] closedThemesArray;

    public Texture[] themeTitles;

    public Texture basketTexture;

    public Texture smallBasketTexture;
    
    // PlayerPrefs keys
    private const string TOTAL_POINTS = "totalpoints";
    /// <summary>
    /// Keys ending in an underscore take an index suffix. For example, CURRENT_BALL_INDEX + 3
    /// becomes "currentballindex_3", which holds 1 when ball 3 is selected. BOUGHT_BALL,
    /// GAME_MODE_IS_AVAILABLE, WALLPAPER and THEME mark ownership the same way.
    /// </summary>
    private const string CURRENT_BALL_INDEX = "currentballindex_";
    private const string CURRENT_GAME_MODE = "curgamemode_";
    private const string BOUGHT_BALL = "boughtball_";
    private const string GAME_MODE_IS_AVAILABLE = "gamemodeisavailable_";
    private string LARGE_BASKET = "large_basket";
    private const string BOUGHT_BALL_COUNT = "boughtballcount";
    private const string BOUGHT_WALLPAPER_COUNT = "boughtwallpapercount";
    private const string WALLPAPER = "wallpaper_";
    private const string CURRENT_THEME = "current_theme";
    private const string LARGE_BASKET_CHOSEN = "largebasketchosen";
    private const string THEME = "theme_";

    /// <summary>
    /// Counts of balls bought, loaded from PlayerPrefs in Start. Each new ball increments the count
    /// and writes it back, and the count triggers achievements at 3, 5 and 10.
    /// </summary>
    int boughtBallsCount;
    bool restoreInappsFinished = false;
    int boughtWallpapersCount;

    /// <summary>
    /// Scene objects looked up once in Start. storeBoard is pushed back along z when the store is
    /// closed.
    /// </summary>
    GameObject overBoard;
    GameObject storeBoard;
    public AudioClip chachingSound;
    
    public GUIStyle fontStyleForInAppTitles;
    
    AchievementsManager achievementsManager ;

   /// <summary>
   /// Reads and writes the field only. A value set here is not persisted, and the store tab
   /// re-derives it from the CURRENT_BALL_INDEX flags on its next draw.
   /// </summary>
   public int CurrentBallIndex {
        get {
            return currentBallIndex;
        }
        set {
            currentBallIndex = value;
        }
    }
   /// <summary>
   /// Like CurrentBallIndex, this changes only the field. The CURRENT_GAME_MODE flags in
   /// PlayerPrefs remain the persisted choice.
   /// </summary>
   public int CurrentGameMode {
        get {
            return currentGameModeIndex;
        }
        set {
            currentGameModeIndex = value;
        }
    }
   
    #endregion

    /// <summary>
    /// Setting these flags shows or hides a tab, but unlike LoadMenuTab it leaves the button
    /// textures and the background unchanged.
    /// </summary>
    public bool ShowObjectives {
        get {
            return showObjectives;
        }
        set {
            showObjectives = value;
        }
    }
    public bool ShowStore {
        get {
            return showStore;
        }
        set {
            showStore = value;
        }
    }
    public bool ShowPoint {
        get {
            return showPoint;
        }
        set {
            showPoint = value;
        }
    }

    /// <summary>
    /// Loads the two video textures from Resources when they are not assigned. renderPointTab reads
    /// their width and height, so both must resolve to textures.
    /// </summary>
    void Awake()
    {   
            if (m_watchVideoTxt == null)
                m_watchVideoTxt = Resources.Load("Artwork/Menu/Store/WatchVideo") as Texture;

            if (m_sponsoredVideoTxt == null)
                m_sponsoredVideoTxt = Resources.Load("Artwork/Menu/Store/SponsoredVideo") as Texture;
    }

    /// <summary>
    /// Finds scene objects, restores or seeds the saved store state, and computes every layout rect
    /// and font size from the screen size. OnGUI depends on all of this.
    /// </summary>
    void Start()
    {
		// GameObject.Find returns null for a missing object, so dereferencing .gameObject here
		// throws a NullReferenceException and stops Start.
		storeBoard = GameObject.Find("StoreBoard").gameObject;
		overBoard = GameObject.Find("overBoard").gameObject;
        GameObject storeCloseButton = GameObject.FindGameObjectWithTag("StoreClose");
        achievementsManager = GameObject.Find("AchievementsManager").GetComponent<AchievementsManager>();
        DetectPlatform();
        // Overrides only the y scale and the y position of the close button. The x and z values
        // are kept from the scene.
        storeCloseButton.transform.localScale = new Vector3(storeCloseButton.transform.localScale.x, 
                                                            0.07994011f, 
                                                            storeCloseButton.transform.localScale.z);
        
        storeCloseButton.transform.localPosition = new Vector3(storeCloseButton.transform.localPosition.x, 
                                                               0.7611779f, 
                                                               storeCloseButton.transform.localPosition.z);
        
        // Treated as a first run only when none of these keys exist. In that case ball 0, game
        // mode 0 and theme 0 are selected and owned, and the counters and basket flags start at 0.
        if(!PlayerPrefs.HasKey(CURRENT_BALL_INDEX + 0) && 
           !PlayerPrefs.HasKey(CURRENT_GAME_MODE + 0) && 
           !PlayerPrefs.HasKey(BOUGHT_BALL + 0) && 
           !PlayerPrefs.HasKey(GAME_MODE_IS_AVAILABLE + 0) && 
           !PlayerPrefs.HasKey(BOUGHT_BALL_COUNT) &&
           !PlayerPrefs.HasKey(BOUGHT_WALLPAPER_COUNT) &&
           !PlayerPrefs.HasKey(LARGE_BASKET) &&
           !PlayerPrefs.HasKey(CURRENT_THEME + 0))
        {
            PlayerPrefs.SetInt(CURRENT_BALL_INDEX + 0, 1);
            PlayerPrefs.SetInt(CURRENT_GAME_MODE + 0, 1);
            PlayerPrefs.SetInt(BOUGHT_BALL + 0, 1);
            PlayerPrefs.SetInt(GAME_MODE_IS_AVAILABLE + 0, 1);
            PlayerPrefs.SetInt(BOUGHT_BALL_COUNT, 0);
            PlayerPrefs.SetInt(BOUGHT_WALLPAPER_COUNT, 0);
            PlayerPrefs.SetInt(LARGE_BASKET, 0);
            PlayerPrefs.SetInt(CURRENT_THEME + 0, 1);
            PlayerPrefs.SetInt(THEME + 0, 1);
            PlayerPrefs.SetInt(LARGE_BASKET_CHOSEN, 0);
        }
        else
        {
            // Finds the selected ball from the saved flags. The highest index with a nonzero flag
            // wins, and if that index is above 0, slot 0's flag is cleared. For example, flags at
            // 0 and 4 give currentBallIndex 4 and leave only slot 4 set.
            for (int ii = 0; ii < ballsArray.Length; ii++)
            {
                if(PlayerPrefs.GetInt(CURRENT_BALL_INDEX + ii) != 0)
                {
                    currentBallIndex = ii;
                    if(ii != 0)
                    {
                        PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex, 1);
                        PlayerPrefs.SetInt(CURRENT_BALL_INDEX + 0, 0);
                    }
                }
            }
            
            // Same rule for game modes, scanning as many indices as there are special mode
            // buttons.
            for (int jj = 0; jj < specialInAppsButtonsArray.Length; jj++)
            {
                if(PlayerPrefs.GetInt(CURRENT_GAME_MODE + jj) != 0)
                {
                    currentGameModeIndex = jj;
                    if(jj != 0)
                    {
                        PlayerPrefs.SetInt(CURRENT_GAME_MODE + currentGameModeIndex, 1);
                        PlayerPrefs.SetInt(CURRENT_GAME_MODE + 0, 0);
                    }
                }
            } 
            
            // Same rule for themes. The scan length comes from openedWallpapersArray, which must
            // cover every theme index that can hold a flag.
            for (int kk = 0; kk < openedWallpapersArray.Length; kk++)
            {
                if(PlayerPrefs.GetInt(CURRENT_THEME + kk) != 0)
                {
                    currentTheme = kk;
                    if(kk != 0)
                    {
                        PlayerPrefs.SetInt(CURRENT_THEME + currentTheme, 1);
                        PlayerPrefs.SetInt(CURRENT_THEME + 0, 0);
                    }
                }
            }
            
            // Counters and the basket choice are loaded only on later runs. On a first run the
            // fields keep their initial zeros, which match the seeded prefs.
            boughtBallsCount = PlayerPrefs.GetInt(BOUGHT_BALL_COUNT);
            boughtWallpapersCount = PlayerPrefs.GetInt(BOUGHT_WALLPAPER_COUNT);
            largeBasketChosen = PlayerPrefs.GetInt(LARGE_BASKET_CHOSEN);
        }
        
        showObjectives = false;
        showStore = false;
        showPoint = false;

        // For example, a 1280 x 2272 screen gives screenRatio 2 and screenRatioY 2, so a 64-unit
        // row becomes 128 pixels.
        screenRatio = Screen.width / 640.0f;
        
        screenRatioY = Screen.height / 1136.0f;
        
        // startPosY is 144 layout units, converted with the horizontal ratio.
        startPosY = 144.0f * screenRatio;
        startPosX = 10.0f * screenRatio;
        
        parentRegionStartPosY = 100.0f * screenRatioY;
        
        parentRegionRect.x = 0.0f * screenRatio;
        parentRegionRect.y = parentRegionStartPosY;
        parentRegionRect.width = 640.0f * screenRatio;
        // The group spans the full width and leaves 100 units at the top and 105 at the bottom. At
        // screenRatioY 1 on a 1136-high screen, the height is 1136 - 105 - 100 = 931.
        parentRegionRect.height = Screen.height - (105.0f) * screenRatioY - parentRegionStartPosY;
                
        m_scrRect.x = 0.0f;
        m_scrRect.y = 80.0f * screenRatioY;
        m_scrRect.width = 880.0f * screenRatio;
        // The scroll view starts 80 units into the group and fills the rest of it. In the example
        // above it is 851 high.
        m_scrRect.height = parentRegionRect.height - m_scrRect.y;
        
        m_scrViewRect.x = 0.0f;
        m_scrViewRect.y = 0.0f;
        // Content is narrower than the view, so only the vertical direction scrolls. The height is
        // one row per objective plus 150 units. With 30 objectives at ratio 1, that is 30 * 64 +
        // 150 = 2070.
        m_scrViewRect.width = 100.0f * screenRatio;
        m_scrViewRect.height = objectivesArray.Length * listRowDelta * screenRatio + 150.0f * screenRatio;
        
        totalPoints = PlayerPrefs.GetInt(TOTAL_POINTS);  

        // Resizes and repositions the 3D objectives and store tab buttons.
        replaceStoreButtons();
        
        // Fonts follow the smaller of the two ratios, so text fits on both axes. For example, a
        // 1280 x 1136 screen gives min(2, 1) = 1, and fontStyle stays at 35.
        float minRatio = Mathf.Min(screenRatio, screenRatioY);
        
        fontStyle.fontSize = (int)(minRatio * 35.0f);
        fontStyleForInAppTitles.fontSize = (int)(minRatio * 40.0f);
        littleFontStyle.fontSize = (int)(minRatio * 25.0f);
        fontStyleForPrices.fontSize = (int)(minRatio * 38.0f);
        fontStyleForTotalPoints.fontSize = (int)(minRatio * 42.0f);
        fontStyleForBonus.fontSize = (int)(minRatio * 40.0f);

        
    }
    
    /// <summary>
    /// Sets fixed y scale and y position on the objectives and store buttons, and keeps their x and
    /// z.
    /// </summary>
    void replaceStoreButtons()
    {
        GameObject objectivesButton = GameObject.Find("objectives_button");
        GameObject pointButton = GameObject.Find("point_button");
        GameObject storeButton = GameObject.Find("store_button");
        
        objectivesButton.transform.localScale = new Vector3(objectivesButton.transform.localScale.x, 
                                                            0.1018521f, 
                                                            objectivesButton.transform.localScale.z);
        objectivesButton.transform.localPosition = new Vector3(objectivesButton.transform.localPosition.x, 
                                                               -0.8614936f, 
                                                               objectivesButton.transform.localPosition.z);
        storeButton.transform.localScale = new Vector3(storeButton.transform.localScale.x, 
                                                       0.1018521f, 
                                                       storeButton.transform.localScale.z);
        storeButton.transform.localPosition = new Vector3(storeButton.transform.localPosition.x, 
                                                          -0.8614936f, 
                                                          storeButton.transform.localPosition.z);
        
    }

   

    /// <summary>
    /// Removes the nine billing handlers added in OnEnable. This keeps a disabled overlay from
    /// receiving store callbacks. Any event added there needs its matching removal here.
    /// </summary>
    void OnDisable(){
		#region IN-App
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		#endregion
    }

    /// <summary>
    /// Clears selection and ownership flags for every index below ballsArray.Length, for both balls
    /// and game modes. It also marks modes 0, 2 and 3 unavailable.
    /// </summary>
    void resetInApps()
    {       
        for (int ii = 0; ii < ballsArray.Length; ii++)
        {
            PlayerPrefs.SetInt(CURRENT_BALL_INDEX + ii, 0);
            PlayerPrefs.SetInt(CURRENT_GAME_MODE + ii, 0);
            PlayerPrefs.SetInt(BOUGHT_BALL + ii, 0);
        }
        PlayerPrefs.SetInt(GAME_MODE_IS_AVAILABLE + 0, 0);
        PlayerPrefs.SetInt(GAME_MODE_IS_AVAILABLE + 2, 0);
        PlayerPrefs.SetInt(GAME_MODE_IS_AVAILABLE + 3, 0);
    }

    /// <summary>
    /// Hides every tab, resets the objectives and store button textures, and re-derives the current
    /// ball and game mode from PlayerPrefs by the same highest-nonzero-flag rule as Start.
    /// </summary>
    public void ResetOnClose() {

        showObjectives = false;
        showStore = false;
        showPoint = false;
        
        
        GameObject.Find("objectives_button").renderer.material.mainTexture = objectivesOff;
        GameObject.Find("store_button").renderer.material.mainTexture = storeOn;
        
        for (int ii = 0; ii < ballsArray.Length; ii++)
        {
            if(PlayerPrefs.GetInt(CURRENT_BALL_INDEX + ii) != 0)
            {
                currentBallIndex = ii;
                if(ii != 0)
                {
                    PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex, 1);
                    PlayerPrefs.SetInt(CURRENT_BALL_INDEX + 0, 0);
                }
            }
        }
        
        for (int ii = 0; ii < specialInAppsButtonsArray.Length; ii++)
        {
            if(PlayerPrefs.GetInt(CURRENT_GAME_MODE + ii) != 0)
            {
                currentGameModeIndex = ii;
                if(ii != 0)
                {
                    PlayerPrefs.SetInt(CURRENT_GAME_MODE + currentGameModeIndex, 1);
                    PlayerPrefs.SetInt(CURRENT_GAME_MODE + 0, 0);
                }
            }
        } 
    }


    void enableRender()
    {
    }

    /// <summary>
    /// Unity can call OnGUI several times per frame, once per GUI event. The drawing and the
    /// GUI.Button click handling in RenderTabs both run inside these calls.
    /// </summary>
    void OnGUI()
    {
        RenderTabs();
    }

    /// <summary>
    /// Only the list of the visible tab scrolls, and the objectives tab takes priority if both
    /// flags are set. Tap handling runs every frame regardless of the tab.
    /// </summary>
    void Update()
    {

        if (showObjectives)
        {
            Scroll();
        }
        else if(showStore)
        {
            ScrollStore();
        }

        Interact();
    }

    /// <summary>
    /// Turns the latest tap into a ray. On phone, the last touch in the Ended phase this frame
    /// wins. On desktop, a left-button release is used. The ray is then cast up to 1000 units and
    /// the hit object's tag chooses the action.
    /// </summary>
    void Interact() {

        if (platform == "phone")
        {
           for (int i = 0; i < Input.touchCount; ++i)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                    ray = Camera.main.ScreenPointToRay(new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, 0));
                }
            }
        }
        if (platform == "desktop")
        {
            if (Input.GetMouseButtonUp(0))
            {
                ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            }
        }

        RaycastHit hit;
        // The stored ray is re-cast every frame, so a tap that hits nothing keeps being tested
        // until another tap replaces it.
        if (Physics.Raycast(ray, out hit, 1000.0f))
        {
            
            string content = hit.collider.gameObject.tag;

            // The close button re-enables the scoreboard and clears storeModeIsEnabled, which
            // makes RenderTabs stop drawing. It also moves storeBoard to a fixed z.
            if(content == "StoreClose")
            {
				GameCenterFriendsRetriver.EnableScoreBoard();
				Camera.main.GetComponent<main>().storeModeIsEnabled = false;
				storeBoard.transform.localPosition = new Vector3(storeBoard.transform.localPosition.x,
				                                                       storeBoard.transform.localPosition.y,
				                                                       130.12538f);
				
            }
            else
            {
                // Every other tag goes to LoadMenuTab, which ignores tags other than the three tab
                // names.
                LoadMenuTab(content);
            }
            
            hit = new RaycastHit();
            // Resetting the ray keeps the same tap from being processed again on the next frame.
            ray = new Ray();
        }
    }



    /// <summary>
    /// Maps a tab tag to the three show flags, the objectives and store button textures, and the
    /// matching background. Raycast hits and MessageButtonPressed both call it.
    /// </summary>
    public void LoadMenuTab(string content) {
        if (content == "GoToObjectives")
        {
            showObjectives = true;
            showStore = false;
            showPoint = false;

            GameObject.Find("objectives_button").renderer.material.mainTexture = objectivesOn;
            GameObject.Find("store_button").renderer.material.mainTexture = storeOff;
            // Store_Menu_Background
            GameObject.Find("Store_Menu_Background").renderer.material.mainTexture = mainBcObjectives_iPhone5;
        }
        else if (content == "GoToPoint")
        {
            showObjectives = false;
            showStore = false;
            showPoint = true;

            GameObject.Find("objectives_button").renderer.material.mainTexture = objectivesOff;
            GameObject.Find("store_button").renderer.material.mainTexture = storeOff;
            GameObject.Find("Store_Menu_Background").renderer.material.mainTexture = mainBcPoints_iPhone5;
        }
        else if (content == "GoToStore")
        {
            showObjectives = false;
            showStore = true;
            showPoint = false;

            GameObject.Find("objectives_button").renderer.material.mainTexture = objectivesOff;
            GameObject.Find("store_button").renderer.material.mainTexture = storeOn;
            GameObject.Find("Store_Menu_Background").renderer.material.mainTexture = mainBcStore_iPhone5;
        }

    }

    /// <summary>
    /// Forces the store background without changing the tab flags.
    /// </summary>
    public void BgChanger() {
        GameObject.Find("Store_Menu_Background").renderer.material.mainTexture = mainBcStore_iPhone5;
    }

    /// <summary>
    /// Restores the background of the tab that was open when the overlay was disabled. It then
    /// resets the inventory state and subscribes to the billing events, which OnDisable removes.
    /// </summary>
    void OnEnable()
    {
		
        if(showObjectives)
        {
            GameObject.Find("Store_Menu_Background").renderer.material.mainTexture = mainBcObjectives_iPhone5;
        }
        else if(showStore)
        {
            GameObject.Find("Store_Menu_Background").renderer.material.mainTexture = mainBcStore_iPhone5;
        }
        else if(showPoint)
        {
            GameObject.Find("Store_Menu_Background").renderer.material.mainTexture = mainBcPoints_iPhone5;
        }
        
        storeListRecived = false;
		#region IN-App
		
		// One slot per point pack, in the order of pointsInAppsIdsArray. Re-enabling discards
		// values from an earlier query.
		m_inappValues = new int[5];

        m_prodList = new List<GoogleSkuInfo>();
		
		// Prepare subscription for listening server callback events for Google IAB v3 events
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;

		#endregion
    }
	#region IN-APP
	
	/// <summary>
	/// Billing is available, so any old SKU list is cleared and the inventory for all m_inAppIds is
	/// requested. The answer comes back through queryInventorySucceededEvent or
	/// queryInventoryFailedEvent.
	/// </summary>
	private void billingSupportedEvent()
	{
        m_prodList.Clear();
		GoogleIAB.queryInventory(m_inAppIds);
	}
	private void billingNotSupportedEvent( string error ) 
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
	}

	/// <summary>
	/// Records prices, names and point values for the five packs, then re-applies ownership of the
	/// paid unlocks found in purchases. An empty SKU list leaves storeListRecived false, and the
	/// points tab keeps "Loading".
	/// </summary>
	private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
        // purchases contains inapps that were bought before
        if (skus.Count > 0)
        {
            storeListRecived = true;
            
            for (int jj = 0; jj < skus.Count; jj++)
            {
                m_prodList.Add(skus[jj]); 
            }
            
            // Sorts by productId with string CompareTo. The matching below is by id, not by
            // position, so the order only affects which SKU is handled first.
            m_prodList.Sort(delegate(GoogleSkuInfo x, GoogleSkuInfo y)
                            {
                                return x.productId.CompareTo(y.productId);
            });
            
            for (int ii = 0; ii < m_prodList.Count; ii++)
            {
                // Each SKU is compared against the five pack ids. The name is the title text
                // before the first '(' and the value is the integer in the title's first
                // space-separated word. For example, "500 Points (X)" gives the name "500 Points "
                // and the value 500. int.Parse throws if that first word is not a number.
                for (int jj = 0; jj < 5; jj++)
                {
                    if(m_prodList[ii].productId  == pointsInAppsIdsArray[jj])
                    {
                        pointsPricesArrayToSave[jj] = m_prodList[ii].price;
                        poitsNameToSave[jj] = m_prodList[ii].title.Split('(')[0];
                        String[] arr = m_prodList[ii].title.Split(' ');
                        m_inappValues[jj] = int.Parse(arr[0]);
                        break;
                    }
                }
            }
            
        }
        
        // Owned products restore unlocks. A ball already marked bought hits continue, which skips
        // the remaining id checks for that purchase. A newly restored ball counts toward the
        // bought-ball achievements.
        if (purchases.Count > 0)
        {
            for (int ii = 0; ii < purchases.Count; ii++)
            {
                if (purchases[ii].productId == m_inAppIds[5])
                {
                    baseballAndTennisBallIndexAfterBuying = 9;
                    currentBallIndex = baseballAndTennisBallIndexAfterBuying;

                    if(PlayerPrefs.GetInt(BOUGHT_BALL + currentBallIndex) == 1)
                        continue;

                    PlayerPrefs.SetInt(BOUGHT_BALL + currentBallIndex, 1);
                    boughtBallsCount++;
                    // Achievements 24, 25 and 26 fire only when the count lands exactly on 3, 5 or
                    // 10.
                    switch (boughtBallsCount) {
                    case 3:
                        achievementsManager.CompletAchievementAtIndex(24);
                        break;
                    case 5:
                        achievementsManager.CompletAchievementAtIndex(25);
                        break;
                    case 10:
                        achievementsManager.CompletAchievementAtIndex(26);
                        break;
                    }
                    PlayerPrefs.SetInt(BOUGHT_BALL_COUNT, boughtBallsCount);
                }

                if (purchases[ii].productId == m_inAppIds[6])
                {
                    baseballAndTennisBallIndexAfterBuying = 10;
                    currentBallIndex = baseballAndTennisBallIndexAfterBuying;
                    
                    if(PlayerPrefs.GetInt(BOUGHT_BALL + currentBallIndex) == 1)
                        continue;
                    
                    PlayerPrefs.SetInt(BOUGHT_BALL + currentBallIndex, 1);
                    boughtBallsCount++;
                    switch (boughtBallsCount) {
                    case 3:
                        achievementsManager.CompletAchievementAtIndex(24);
                        break;
                    case 5:
                        achievementsManager.CompletAchievementAtIndex(25);
                        break;
                    case 10:
                        achievementsManager.CompletAchievementAtIndex(26);
                        break;
                    }

                    PlayerPrefs.SetInt(BOUGHT_BALL_COUNT, boughtBallsCount);
                }

                // Restores game mode 3 as available and selects it in the field, without changing
                // the CURRENT_GAME_MODE flags.
                if (purchases[ii].productId == m_inAppIds[8])
                {
                    specialInAppBuySpecialIndexAfterBuying = 3;
                    currentGameModeIndex = specialInAppBuySpecialIndexAfterBuying;
                    
                    PlayerPrefs.SetInt(GAME_MODE_IS_AVAILABLE + currentGameModeIndex, 1);   
                }
                
                // Restores ownership of the large basket but not the choice to use it, so
                // LARGE_BASKET_CHOSEN keeps its value.
                if (purchases[ii].productId == m_inAppIds[9])
                {
                    PlayerPrefs.SetInt(LARGE_BASKET, 1);   
                }
            }
        }
        
	}

	private void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
	}

	private void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}

	/// <summary>
	/// Applies a completed store purchase by product id. It either switches to and marks the bought
	/// ball, unlocks game mode 3, chooses the large basket, or credits points for any other id.
	/// Each case shows a message box and plays the sound.
	/// </summary>
	private void purchaseSucceededEvent( GooglePurchase purchase )
	{
        if (purchase.productId == m_inAppIds[5])
        {
            // The previous ball's flag is cleared first, so only the new ball stays selected in
            // PlayerPrefs.
            PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex, 0);
            
            // With restoreInappsFinished true, the ball index is fixed at 9. Otherwise it uses
            // baseballAndTennisBallIndexAfterBuying, which is 0 until an inventory result sets it
            // to 9 or 10.
            if(restoreInappsFinished)
            {
                baseballAndTennisBallIndexAfterBuying = 9;
                currentBallIndex = baseballAndTennisBallIndexAfterBuying;
            }
            else 
            {
                currentBallIndex = baseballAndTennisBallIndexAfterBuying;
            }

            PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex, 1);
            PlayerPrefs.SetInt(BOUGHT_BALL + currentBallIndex, 1);
            
            // The last two strings are button labels. Elsewhere, "Store" is the label that
            // MessageButtonPressed answers by opening the store tab.
            NativePlugin.MessageBox(this.gameObject.name, "Purchase completed successfully", "You have new Ball", "Done", string.Empty);
            
            boughtBallsCount++;
            switch (boughtBallsCount) {
            case 3:
                achievementsManager.CompletAchievementAtIndex(24);
                break;
            case 5:
                achievementsManager.CompletAchievementAtIndex(25);
                break;
            case 10:
                achievementsManager.CompletAchievementAtIndex(26);
                break;
            }
            PlayerPrefs.SetInt(BOUGHT_BALL_COUNT, boughtBallsCount);
            
            GetComponent<AudioSource>().PlayOneShot(chachingSound);
        }
        else if(purchase.productId == m_inAppIds[6])
        {
            PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex, 0);

            if(restoreInappsFinished)
            {
                baseballAndTennisBallIndexAfterBuying = 10;
                currentBallIndex = baseballAndTennisBallIndexAfterBuying;
            }
            else 
            {
                currentBallIndex = baseballAndTennisBallIndexAfterBuying;
            }

            print("Tenis Ball");

            PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex, 1);
            PlayerPrefs.SetInt(BOUGHT_BALL + currentBallIndex, 1);
            
            NativePlugin.MessageBox(this.gameObject.name, "Purchase completed successfully", "You have new Ball", "Done", string.Empty);
            
            boughtBallsCount++;
            switch (boughtBallsCount) {
            case 3:
                achievementsManager.CompletAchievementAtIndex(24);
                break;
            case 5:
                achievementsManager.CompletAchievementAtIndex(25);
                break;
            case 10:
                achievementsManager.CompletAchievementAtIndex(26);
                break;
            }
            PlayerPrefs.SetInt(BOUGHT_BALL_COUNT, boughtBallsCount);
            
            GetComponent<AudioSource>().PlayOneShot(chachingSound);
        }
        else if (purchase.productId == m_inAppIds[7]) 
        {
        }
        else if (purchase.productId == m_inAppIds[8])
        {
            // Deselects the current mode, then selects and unlocks the mode index chosen by the
            // same restoreInappsFinished rule as the balls, with 3 as the fixed value.
            PlayerPrefs.SetInt(CURRENT_GAME_MODE + currentGameModeIndex, 0);
            
            if(restoreInappsFinished)
            {
                specialInAppBuySpecialIndexAfterBuying = 3;
                currentGameModeIndex = specialInAppBuySpecialIndexAfterBuying;
            }
            else 
            {
                currentGameModeIndex = specialInAppBuySpecialIndexAfterBuying;
            }

            print("15 Ball mode");


            PlayerPrefs.SetInt(CURRENT_GAME_MODE + currentGameModeIndex, 1);   
            PlayerPrefs.SetInt(GAME_MODE_IS_AVAILABLE + currentGameModeIndex, 1);   
            
            NativePlugin.MessageBox(this.gameObject.name, "Purchase completed successfully", "You have new Game Mode", "Done", string.Empty);
            
            GetComponent<AudioSource>().PlayOneShot(chachingSound);
        }
        else if(purchase.productId == m_inAppIds[9])
        {
            // The basket purchase both owns and chooses the large basket at once.
            PlayerPrefs.SetInt(LARGE_BASKET_CHOSEN, 1);
            PlayerPrefs.SetInt(LARGE_BASKET, 1);
            
            NativePlugin.MessageBox(this.gameObject.name, "Purchase completed successfully", "Now you can enlarge basket", "Done", string.Empty);
            
            GetComponent<AudioSource>().PlayOneShot(chachingSound);
        }
        else 
        {
            // Points are read from PlayerPrefs rather than the cached field, and the cache is then
            // overwritten with the new total. If the product id is not in m_inAppIds, 0 points are
            // added.
            int gotMoney = PlayerPrefs.GetInt(TOTAL_POINTS, 0);
		
			int returningPointsAmount = 0;
		 	for (int ii = 0; ii < m_inAppIds.Length; ii++) 
			{
                if (purchase.productId == m_inAppIds[ii]) 
				{
					// Looks up the grant by the product's position in m_inAppIds. For example, if
					// the id is m_inAppIds[2] and m_inappValues[2] is 1500, the total rises by
					// 1500.
					returningPointsAmount = m_inappValues[ii];
					break;
                }
            }
            PlayerPrefs.SetInt(TOTAL_POINTS, gotMoney + returningPointsAmount);
            totalPoints = gotMoney + returningPointsAmount;

            NativePlugin.MessageBox(this.gameObject.name, "Purchase completed successfully", "Go to the store to unlock different objects.", "Store", "Done");
            
            GetComponent<AudioSource>().PlayOneShot(chachingSound);
        }
    }

    
    

    private void purchaseFailedEvent( string error )
	{
		Debug.Log( "purchaseFailedEvent: " + error );
	}

	private void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);
	}

	private void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}
	#endregion
	
    /// <summary>
    /// Draws nothing unless storeModeIsEnabled is true on the main camera's main component, which
    /// is fetched on every GUI call. Each tab method then checks its own flag, so only the active
    /// tab appears.
    /// </summary>
    private void RenderTabs() {

        float bannerWidth = 230f * screenRatio;
        float bannerHeight = 60.0f * screenRatioY;
   
        float bannerX = (Screen.width/2.0f) - (bannerWidth/2.0f);
        float bannerY =(Screen.height/2.0f) + (bannerHeight/2.0f);
		
		if(Camera.main.GetComponent<main>().storeModeIsEnabled == false)
		{
			return;
		}
        
        renderObjectivesTab();
        renderStoreTab();
        renderPointTab();
    }
    
    /// <summary>
    /// Draws the top of the objectives list: the bonus percentage, two separators and the rate
    /// button row. The row's tick comes from Achievements[0]. Positions here are inside the
    /// objectives scroll view.
    /// </summary>
    void renderFirstMainObjectives()
    {
        if (showObjectives)
        {
            int bonusValue = PlayerPrefs.GetInt("BonusPercentage", 0);
            // Integer arithmetic. With BonusPercentage 50 and 31 objectives, 62 * 50 / 31 = 100,
            // shown as "100%". An empty objectivesArray throws DivideByZeroException here.
            int sectionValue = 62 * bonusValue / objectivesArray.Length;
            
            float objectivesTitleX = 42.0f * screenRatioY;

            float achievementsCompletionX = achievementsCompletionStartX * screenRatio;
            float achievementsIsCompletedSizeX = 240.0f * screenRatio;
            float achievementsIsCompletedSizeY = 0.0f * screenRatioY;
            float objectivesPadding = objectivesTitleX + 80.0f * screenRatioY;
            
            float separatorThickness = 10.0f * screenRatioY;
            float separatorWidth = 640 * screenRatio;
            
            float bnsY = 20.0f * screenRatioY;
            float bnsX = 100.0f * screenRatio;
            float bnsWidth = 360.0f * screenRatio;
            float bnsHeight = 50.0f * screenRatioY;
            
            // Both values are recomputed from startPosY. The second separator below is drawn at
            // three times objectivesPadding.
            objectivesTitleX = startPosY - 2.0f * screenRatioY;
            objectivesPadding = objectivesTitleX - 164.0f * screenRatioY;
            
            GUI.DrawTexture(new Rect(bnsX, bnsY, bnsWidth, bnsHeight), BonusTexture);
            GUI.Label(new Rect(bnsX + bnsWidth, bnsY, bnsWidth, bnsHeight), sectionValue + "%", fontStyleForBonus);            
            
            GUI.DrawTexture(new Rect(0.0f * screenRatio, (bnsY + listRowDelta * screenRatio), separatorWidth, separatorThickness), separatorTexture);
            GUI.DrawTexture(new Rect(0.0f * screenRatio, 3 * objectivesPadding, separatorWidth, separatorThickness), separatorTexture);

            GUIStyle blackFontStyle = new GUIStyle();
            float rateUsY = 150.0f * screenRatioY;
            GUI.DrawTexture(new Rect(startPosX, rateUsY, 240.0f * screenRatio, 60.0f * screenRatioY), 
                            RateUsTexture);

            // An invisible button, drawn with an empty GUIStyle over the rate texture. Each tap
            // opens the rating prompt and reports achievement 0.
            if(GUI.Button(new Rect(startPosX, rateUsY, 240.0f * screenRatio, 60.0f * screenRatioY), string.Empty, blackFontStyle))
            {
                NativePlugin.ShowRateUS();
                achievementsManager.CompletAchievementAtIndex(0);
            }

            // Handles only index 0. Its completion is read from the PlayerPrefs key that
            // Achievements[0] names, where 0 means not done.
            for (int ii = 0; ii < 1; ii++)
            {
                if(PlayerPrefs.GetInt(achievementsManager.Achievements[ii]) == 0)
                {
                    GUI.DrawTexture(new Rect(achievementsCompletionX, rateUsY, 60.0f * screenRatio, 60.0f * screenRatioY), 
                                    uncompletedAchievemnt);
                }
                else 
                {
                    // The completed icon is drawn 6 units left, 8 up and 6 taller than the
                    // uncompleted one, so it lines up visually.
                    GUI.DrawTexture(new Rect(achievementsCompletionX - 6.0f * screenRatio, rateUsY - 8.0f * screenRatioY, 60.0f * screenRatio, 66.0f * screenRatioY), 
                                    completedAchievement);
                }
                
                rateUsY += listRowDelta * screenRatio;
            }
        }
    }
    
    /// <summary>
    /// Opens the objectives group and scroll view, draws the header rows, and then one row per
    /// objective from index 2. Positions inside are relative to the scroll content, and each Begin
    /// call is paired with an End call below.
    /// </summary>
    void renderObjectivesTab()
    {
        if (showObjectives)
        {
            GUI.BeginGroup(parentRegionRect);
            
            // GUI.BeginScrollView returns the offset after user interaction. Storing it keeps the
            // position that Scroll also adjusts from touches.
            m_scrollPos = GUI.BeginScrollView(m_scrRect, m_scrollPos, m_scrViewRect);
            
            renderFirstMainObjectives();
            
            float objectivesTitleY = 260.0f * screenRatioY;
            float achievementsCompletionX = achievementsCompletionStartX * screenRatio;
            
            for (int ii = 2; ii < objectivesArray.Length; ii++)
            {
                // Rows start 260 layout units down and step by listRowDelta. At ratio 1, index 2
                // is at y 260 and index 3 at y 324.
                GUI.Label(new Rect(startPosX, objectivesTitleY, 640.0f * screenRatio, 60.0f * screenRatioY), objectivesArray[ii], fontStyle);
                
                // Each title's tick comes from the PlayerPrefs key named by the matching
                // Achievements entry, so that list must be at least as long as objectivesArray.
                if(PlayerPrefs.GetInt(achievementsManager.Achievements[ii]) == 0)
                {
                    GUI.DrawTexture(new Rect(achievementsCompletionX, objectivesTitleY, 60.0f * screenRatio, 60.0f * screenRatioY), 
                                    uncompletedAchievemnt);
                }
                else 
                {
                    GUI.DrawTexture(new Rect(achievementsCompletionX - 6.0f * screenRatio, objectivesTitleY - 8.0f * screenRatio, 60.0f * screenRatio, 66.0f * screenRatioY), 
                                    completedAchievement);
                }
                
                objectivesTitleY += (listRowDelta * screenRatio);
            }
            
            GUI.EndScrollView();
            
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Draws the store tab and handles its taps. It shows the point total, a four-per-row ball
    /// grid, special modes, four wallpapers, four themes, and the small/large basket choice. Points
    /// purchases deduct from totalPoints and persist through PlayerPrefs immediately.
    /// </summary>
    void renderStoreTab()
    {
        if (showStore)
        {
            pointListStartX = 20.0f * screenRatio;

            float totalPointsTitleX = 320.0f * screenRatio;
            float totalPointsTitleY = 40.0f * screenRatioY;
            float totalPointsTitleStartY = 204.0f * screenRatioY;
            float totalPointsTextureSizeX = 300.0f * screenRatio;
            float totalPointsTexturePosX = 240.0f * screenRatio;
            float totalPointsTexturePosYStart = 204.0f * screenRatioY;
            float totalPointsTextureSizeY = 54.0f * screenRatioY;
            
            GUI.Label(new Rect((pointListStartX), totalPointsTitleStartY, totalPointsTitleX, totalPointsTitleY), "Total Points", fontStyleForInAppTitles);
            GUI.DrawTexture(new Rect(totalPointsTexturePosX, totalPointsTexturePosYStart, totalPointsTextureSizeX, totalPointsTextureSizeY), totalPointsShowTexture);
            
            GUIStyle buttonStyle = new GUIStyle();
            float buttonX = 534.0f * screenRatio;
            float buttonY = 202.0f * screenRatioY;
            float buttonW = 57.0f * screenRatio;
            float buttonH = 57.0f * screenRatioY;
            float bcScale = 1f;
            
            float showTotalPointsX = 230.0f * screenRatio;
            float showTotalPointsY = 204.0f * screenRatioY;
            // Shows the cached totalPoints, which includes any deduction made earlier in the same
            // GUI pass.
            GUI.Label(new Rect(showTotalPointsX, showTotalPointsY, totalPointsTextureSizeX, totalPointsTextureSizeY), totalPoints.ToString(), fontStyleForTotalPoints);

            float elemPositionX = 60.0f * screenRatio;
            float elemPositionY = 320.0f * screenRatioY;
            float texturePositionX = 150.0f * screenRatio;
            float texturePositionY = 134.0f * screenRatioY;
            float textureButtonBcSizeX = 80.0f * screenRatio;
            float textureButtonBcSizeY = 80.0f * screenRatioY;
            int brakeLineCounter = 0;
            float ballPointsPosX = 70.0f * screenRatio;
            float ballPointsPosY = 400.0f * screenRatioY;
            float ballPointsSizeX = 120.0f * screenRatio;
            float ballPointsSizeY = 60.0f * screenRatioY;
            float buttonBcHighlightedWidth = 90.0f * screenRatio;
            float buttonBcHighlightedHeight = 100.0f * screenRatioY;
            float bcHighlitedExtraX = 10.0f * screenRatio;
            float bcHighlitedExtraY = 14.0f * screenRatioY;
            
            float storeSCScrollViewRectSPosY = 0.0f;
            
            storeScrollViewSCRect.x = 0.0f * screenRatio;
            storeScrollViewSCRect.y = 300.0f * screenRatioY;
            storeScrollViewSCRect.width = 640.0f * screenRatio;
            storeScrollViewSCRect.height = 830.0f * screenRatioY;
            
            storeScrollViewSCViewRect.x = 0.0f * screenRatio;
            storeScrollViewSCViewRect.y = 260.0f * screenRatioY;
            storeScrollViewSCViewRect.width = 640.0f * screenRatio;
            storeScrollViewSCViewRect.height = 1500.0f * screenRatioY;
            
            // These reassignments override the values above. In effect the group is 1040 units
            // high, and the content starts at 270 and is 1460 high.
            float heightOfScroolViewer = 860.0f * screenRatioY;
            heightOfScroolViewer = 1040.0f * screenRatioY;
            storeScrollViewSCViewRect.y = 270.0f * screenRatioY;
            storeScrollViewSCViewRect.height = 1460.0f * screenRatioY;

            float parentScrollViewerRect = 0.0f * screenRatio;
            Rect parentStoreRect = new Rect(parentScrollViewerRect, storeSCScrollViewRectSPosY, 640.0f * screenRatio, heightOfScroolViewer);

            GUI.BeginGroup(parentStoreRect);
            
            m_scrollPosOfStore = GUI.BeginScrollView(storeScrollViewSCRect, m_scrollPosOfStore, storeScrollViewSCViewRect);

            // Ball grid, four per row. At ratio 1, ball 0 is at x 60, ball 1 at 210 and ball 3 at
            // 510. Ball 4 wraps to x 60 and y 454.
            for (int ii = 0; ii < ballsArray.Length; ii++)
            {
                // The ball whose flag is 1 gets the highlight. currentBallIndex is resynced to it,
                // and the old index's flag is cleared first. When several flags are 1, the last
                // one in the loop ends up selected.
                if(PlayerPrefs.GetInt(CURRENT_BALL_INDEX + ii) == 1)
                {
                    GUI.DrawTexture(new Rect(elemPositionX - bcHighlitedExtraX/2, elemPositionY - bcHighlitedExtraY, buttonBcHighlightedWidth, buttonBcHighlightedHeight), buttonBcTexture);
                    PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex, 0);
                    currentBallIndex = ii;
                    PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex, 1);
                }
                GUI.DrawTexture(new Rect(elemPositionX, elemPositionY, ballsArray[ii].width * screenRatio, ballsArray[ii].height * screenRatioY), ballsArray[ii]);
                if(GUI.Button(new Rect(elemPositionX, elemPositionY, textureButtonBcSizeX * bcScale, textureButtonBcSizeY * bcScale), string.Empty, buttonStyle))
                {
                    // An unparseable price leaves ballPrice at 0. A ball is bought only when it is
                    // not owned and the points cover it. An owned ball is only selected, and
                    // otherwise a not-enough-points message is shown.
                    int ballPrice;
                    int.TryParse(ballPointsArray[ii], out ballPrice);
                    if(totalPoints >= ballPrice && PlayerPrefs.GetInt(BOUGHT_BALL + ii) == 0)
                    {
                        totalPoints -= ballPrice;
                        PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex, 0);
                        currentBallIndex = ii;
                        PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex, 1);
                        PlayerPrefs.SetInt(BOUGHT_BALL + currentBallIndex, 1);
                        PlayerPrefs.SetInt(TOTAL_POINTS,totalPoints);
                        GUI.DrawTexture(new Rect(ii * elemPositionX - bcHighlitedExtraX/2, elemPositionY - bcHighlitedExtraY, buttonBcHighlightedWidth, buttonBcHighlightedHeight), buttonBcTexture);

                        boughtBallsCount++;
                        // Buying with points counts toward the same 3, 5 and 10 ball achievements
                        // as store purchases.
                        switch (boughtBallsCount) {
                        case 3:
                            achievementsManager.CompletAchievementAtIndex(24);
                            break;
                        case 5:
                            achievementsManager.CompletAchievementAtIndex(25);
                            break;
                        case 10:
                            achievementsManager.CompletAchievementAtIndex(26);
                            break;
                        }
                        PlayerPrefs.SetInt(BOUGHT_BALL_COUNT, boughtBallsCount);
                        
                        GetComponent<AudioSource>().PlayOneShot(chachingSound);
                    }
                    else if(PlayerPrefs.GetInt(BOUGHT_BALL + ii) == 1)
                    {
                        PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex, 0);
                        currentBallIndex = ii;
                        PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex, 1);
                        PlayerPrefs.SetInt(TOTAL_POINTS,totalPoints);
                        GUI.DrawTexture(new Rect(ii * elemPositionX - bcHighlitedExtraX/2, elemPositionY - bcHighlitedExtraY, buttonBcHighlightedWidth, buttonBcHighlightedHeight), buttonBcTexture);
                    }
                    else
                    {
                        NativePlugin.MessageBox(this.gameObject.name, string.Empty, "You don't have enough points", string.Empty ,"Ok");
                    }
                }
                
                // Unowned balls show their price under the icon and a lock badge at the top right.
                if(PlayerPrefs.GetInt(BOUGHT_BALL + ii) == 0)
                {
                    GUI.Label(new Rect(ballPointsPosX, ballPointsPosY, ballPointsSizeX, ballPointsSizeY), ballPointsArray[ii], littleFontStyle);
                    GUI.DrawTexture(new Rect(elemPositionX + buttonBcHighlightedWidth/2.0f + 1.5f*bcHighlitedExtraX, elemPositionY - bcHighlitedExtraY, 20.0f * screenRatio, 20.0f * screenRatioY), ballIsClosed);
                }
                
                elemPositionX += texturePositionX;
                ballPointsPosX += texturePositionX;
                brakeLineCounter++;
                
                // After every fourth ball, x resets to 60 (70 for the price label) and y moves
                // down 134 units.
                if (brakeLineCounter%4 == 0) 
                {
                    elemPositionY += texturePositionY;
                    elemPositionX = (60.0f * screenRatio);
                    ballPointsPosY += texturePositionY;
                    ballPointsPosX = (70.0f * screenRatio);
                }
            }
            
            // Special game modes row
            
            float specialModeButtonX = 36.0f * screenRatio;
            // One row at a fixed y of 750 units. Buttons step right by 150 units, the same gap as
            // the ball grid.
            float specialModeButtonY = 750.0f * screenRatioY;
            float specialMoadeButtonW = 180.0f * screenRatio;
            float specialModeButtonH = 120.0f * screenRatioY;
            float specialModeButtonGap = texturePositionX;
            
            float littleFontPricePosY = 830.0f * screenRatioY;
            float littleFontPricePosX = 20.0f * screenRatio;
                       
            float stylePositionX = 90.0f * screenRatio;
            float stylePositionY = -1.0f * screenRatio;
            
            float buttonBcHighlightedW = 114.0f * screenRatio;
            float buttonBcHighlightedH = 90.0f * screenRatioY;
            float buttonBcHighlightedX = 0.0f;
            
            float specialModesBarPositionY = 640.0f * screenRatioY;
            float dividerLinePositionX = 0.0f;
            float dividerLinePositionY = specialModesBarPositionY + 80.0f * screenRatioY;
            float dividerThickness = 2.0f * screenRatioY;
            float dividerLineWidth = 640.0f * screenRatio;
            
            GUI.DrawTexture(new Rect(dividerLinePositionX, dividerLinePositionY, dividerLineWidth, dividerThickness), separatorTexture);
            
            for (int ii = 0; ii < specialInAppsButtonsArray.Length; ii++)
            {
                // Same resync as the balls: a mode whose flag is 1 is highlighted and becomes
                // currentGameModeIndex.
                if(PlayerPrefs.GetInt(CURRENT_GAME_MODE + ii) == 1)
                {
                    GUI.DrawTexture(new Rect(specialModeButtonX - buttonBcHighlightedX, specialModeButtonY, buttonBcHighlightedW, buttonBcHighlightedH), buttonBcTexture);
                    PlayerPrefs.SetInt(CURRENT_GAME_MODE + currentGameModeIndex, 0);
                    currentGameModeIndex = ii;
                    PlayerPrefs.SetInt(CURRENT_GAME_MODE + currentGameModeIndex, 1);
                }
                // The icon height is scaled with the horizontal ratio, like its width.
                GUI.DrawTexture(new Rect(specialModeButtonX, specialModeButtonY, specialInAppsButtonsArray[ii].width * screenRatio, specialInAppsButtonsArray[ii].height * screenRatio), specialInAppsButtonsArray[ii]);
                if(GUI.Button(new Rect(specialModeButtonX, specialModeButtonY, specialMoadeButtonW, specialModeButtonH), string.Empty, buttonStyle))
                {
                    // A mode that is not available is bought with points at its price in
                    // specialInAppsPricesArray, then selected. An available mode is just selected.
                    if(PlayerPrefs.GetInt(GAME_MODE_IS_AVAILABLE + ii) == 0)
                    {
                        int specialModePrice;
                        int.TryParse(specialInAppsPricesArray[ii], out specialModePrice);
                        if(totalPoints >= specialModePrice)
                        {
                            totalPoints -= specialModePrice;
                            PlayerPrefs.SetInt(TOTAL_POINTS, totalPoints);
                            PlayerPrefs.SetInt(CURRENT_GAME_MODE + currentGameModeIndex, 0);
                            currentGameModeIndex = ii;
                            PlayerPrefs.SetInt(CURRENT_GAME_MODE + currentGameModeIndex, 1);
                            PlayerPrefs.SetInt(GAME_MODE_IS_AVAILABLE + ii, 1);
                            GUI.DrawTexture(new Rect(ii * specialModeButtonX, specialModeButtonY, buttonBcHighlightedW, buttonBcHighlightedH), buttonBcTexture);

                            GetComponent<AudioSource>().PlayOneShot(chachingSound);
                        }
                        else 
                        {
                            NativePlugin.MessageBox(this.gameObject.name, string.Empty, "You don't have enough points", string.Empty ,"Ok");
                        }
                    }
                    else if(PlayerPrefs.GetInt(GAME_MODE_IS_AVAILABLE + ii) == 1)
                    {
                        GUI.DrawTexture(new Rect(specialModeButtonX, specialModeButtonY, buttonBcHighlightedW, buttonBcHighlightedH), buttonBcTexture);
                        PlayerPrefs.SetInt(CURRENT_GAME_MODE + currentGameModeIndex, 0);
                        currentGameModeIndex = ii;
                        PlayerPrefs.SetInt(CURRENT_GAME_MODE + currentGameModeIndex, 1);
                    }
                }
                
                // Unavailable modes show their price and a lock badge.
                if(PlayerPrefs.GetInt(GAME_MODE_IS_AVAILABLE + ii) == 0)
                {
                    GUI.Label(new Rect(specialModeButtonX + littleFontPricePosX, littleFontPricePosY, specialMoadeButtonW, specialModeButtonH),specialInAppsPricesArray[ii], littleFontStyle);
                    GUI.DrawTexture(new Rect(specialModeButtonX + stylePositionX, specialModeButtonY + stylePositionY, 20.0f * screenRatio, 20.0f * screenRatio), ballIsClosed);
                }
                
                specialModeButtonX += specialModeButtonGap;
            }
            
            // Wallpapers row

            float brakeBarPositionY = 800.0f * screenRatioY;
            float dividerLinePositionX2 = 0.0f;
            float dividerLinePositionY2 =  brakeBarPositionY + 80.0f * screenRatioY;
            
            GUI.DrawTexture(new Rect(dividerLinePositionX2, dividerLinePositionY2, dividerLineWidth, dividerThickness), separatorTexture);
            
            float wallpaperButtonX = 60.0f * screenRatio;
            float wallpaperButtonY = dividerLinePositionY2 + 28.0f * screenRatioY;
            float wallpaperButtonW = 56.0f * screenRatio;
            float wallpaperButtonH = 83.0f * screenRatioY;
            
            float wallpaperButtonStepX = 150.0f * screenRatio;
            
            float narrowFontTitlesPosY = 90.0f * screenRatioY;
            float narrowFontPriceSizeX = 140.0f * screenRatio;
            float narrowFontPriceSizeY = 26.0f * screenRatioY;
            float narrowFontPricePosY = 116.0f * screenRatioY;
            
            float narrowFontTexturePosX = 66.0f * screenRatio;
            
            float touchCover = 0.0f;
            float touchCoverSizeX = 20.0f * screenRatio;
            float touchCoverSizeY = 20.0f * screenRatioY;
            
            for (int ii = 0; ii < 4; ii++)
            {
                // Unbought wallpapers show the price and a lock, and bought ones show "SAVE". This
                // loop reads four entries from openedWallpapersArray and wallpaperTitles.
                if (PlayerPrefs.GetInt(WALLPAPER + ii) == 0)
                {
                    GUI.Label(new Rect(wallpaperButtonX, wallpaperButtonY + narrowFontPricePosY, narrowFontPriceSizeX, narrowFontPriceSizeY), "2000", littleFontStyle);
                    GUI.DrawTexture(new Rect(wallpaperButtonX + narrowFontTexturePosX, wallpaperButtonY + touchCover, touchCoverSizeX, touchCoverSizeY), ballIsClosed);
                }
                else
                {
                    GUI.Label(new Rect(wallpaperButtonX, wallpaperButtonY + narrowFontPricePosY, narrowFontPriceSizeX, narrowFontPriceSizeY), "SAVE", littleFontStyle);
                }
                
                GUI.DrawTexture(new Rect(wallpaperButtonX, wallpaperButtonY, wallpaperButtonW * bcScale, wallpaperButtonH * bcScale), openedWallpapersArray[ii]);
                if(GUI.Button(new Rect(wallpaperButtonX, wallpaperButtonY, wallpaperButtonW, wallpaperButtonH), string.Empty, buttonStyle))
                {
                    // The first tap buys the wallpaper, deducts 2000, marks it bought, and reports
                    // achievement 20 + ii, so ii 2 reports 22. The image is then saved to the
                    // device. Later taps save it again without charging.
                    if(PlayerPrefs.GetInt(WALLPAPER + ii) == 0)
                    {
                        if(totalPoints >= 2000)
                        {
                            totalPoints -= 2000;
                            PlayerPrefs.SetInt(TOTAL_POINTS, totalPoints);
                            PlayerPrefs.SetInt(WALLPAPER + ii, 1);
                            achievementsManager.CompletAchievementAtIndex(20 + ii);
							NativePlugin.MessageBox(this.gameObject.name, "Information", "Wallpaper has been saved in your SD Card/BasketBallMachine.", "Done", string.Empty);
                            string wallpName = "iphone5/";
                            wallpName = wallpName + "wp_" + ii.ToString();

                            // Loads "wallpapers/iphone5/wp_<ii>" from Resources. For ii 2, that is
                            // "wp_2", saved as "Wallpaper_2". EncodeToPNG needs the texture to be
                            // readable, and the asset is unloaded after saving.
                            Texture2D tempWallp = Resources.Load("wallpapers/" + wallpName , typeof(Texture2D)) as Texture2D;
                            byte[] encodedWallp = tempWallp.EncodeToPNG(); 
                            NativePlugin.SaveImageToLibrary("Wallpaper_" + ii.ToString(), encodedWallp);
                            Resources.UnloadAsset(tempWallp);
                            GetComponent<AudioSource>().PlayOneShot(chachingSound);
                        }
                        else
                        {
                            NativePlugin.MessageBox(this.gameObject.name,string.Empty, "You don't have enough points", string.Empty ,"Ok");
                        }
                    }
                    else
                    {
                        string wallpName = "iphone5/";
                        wallpName = wallpName + "wp_" + ii.ToString();

                        Texture2D tempWallp = Resources.Load("wallpapers/" + wallpName , typeof(Texture2D)) as Texture2D;
                        byte[] encodedWallp2 = tempWallp.EncodeToPNG(); 
                        NativePlugin.SaveImageToLibrary("Wallpaper_" + ii.ToString(), encodedWallp2);
                        Resources.UnloadAsset(tempWallp);
                        NativePlugin.MessageBox(this.gameObject.name, "Information", "Wallpaper has been saved in your SD Card/BasketBallMachine.", "Done", string.Empty);
                    }
                }
                
                GUI.DrawTexture(new Rect(wallpaperButtonX - wallpaperButtonW/2, wallpaperButtonY + narrowFontTitlesPosY, narrowFontPriceSizeX, narrowFontPriceSizeY), wallpaperTitles[ii]);
                
                wallpaperButtonX += wallpaperButtonStepX;
            }
            
            // Themes row
            
            float dividerLinePositionY3 = dividerLinePositionY2 + 194.0f * screenRatioY;
            
            GUI.DrawTexture(new Rect(dividerLinePositionX2, dividerLinePositionY3, dividerLineWidth, dividerThickness), separatorTexture);

            float theme_ButtonX = 60.0f * screenRatio;
            float theme_ButtonY = dividerLinePositionY3 + 28.0f * screenRatioY;
            float theme_ButtonW = 52.0f * screenRatio;
            float theme_ButtonH = 77.0f * screenRatioY;
            
            float theme_ButtonStepX = 150.0f * screenRatio;
            
            float theme_NarrowFontTitlesPosY = 90.0f * screenRatioY;
            float theme_NarrowFontPriceSizeX = 100.0f * screenRatio;
            float theme_NarrowFontPriceSizeY = 26.0f * screenRatioY;
            float theme_NarrowFontRowStep = 116.0f * screenRatioY;
            
            float theme_ButtonBCWidth = theme_ButtonW + 36.0f * screenRatio;
            float theme_NarrowFontPrizePosY = theme_ButtonH + 20.0f * screenRatioY;
            
            // Centres the highlight around the icon. The highlight is 20 units taller than the
            // icon and starts 10 units above it. At ratio 1 it is 88 x 97, shifted 18 units left.
            float theme_ButtonBcPosY = theme_ButtonY - (theme_NarrowFontPrizePosY - theme_ButtonH)/2.0f;
            
            float theme_PriceSizeX = 66.0f * screenRatio;
            
            for (int ii = 0; ii < 4; ii++)
            {
                // Only the highlight reads CURRENT_THEME, and THEME + ii records ownership. This
                // loop does not resync currentTheme from the flags.
                if(PlayerPrefs.GetInt(CURRENT_THEME + ii) == 1)
                {
                    GUI.DrawTexture(new Rect(theme_ButtonX - (theme_ButtonBCWidth - theme_ButtonW)/2, theme_ButtonBcPosY, theme_ButtonBCWidth, theme_NarrowFontPrizePosY), buttonBcTexture);
                }
                
                if(PlayerPrefs.GetInt(THEME + ii) == 0)
                {
                    GUI.DrawTexture(new Rect(theme_ButtonX + theme_PriceSizeX, theme_ButtonY + touchCover, touchCoverSizeX, touchCoverSizeY), ballIsClosed);
                    GUI.DrawTexture(new Rect(theme_ButtonX, theme_ButtonY, theme_ButtonW * bcScale, theme_ButtonH * bcScale), openedThemesArray[ii]);
                    if(GUI.Button(new Rect(theme_ButtonX, theme_ButtonY, theme_ButtonW, theme_ButtonH), string.Empty, buttonStyle))
                    {
                        // Theme 0 is free. Tapping it selects it and marks it owned without
                        // checking points. Other themes cost 15000 and report achievement 27 + ii,
                        // so theme 3 reports 30.
                        if(ii == 0)
                        {
                            PlayerPrefs.SetInt(CURRENT_THEME + currentTheme, 0);
                            currentTheme = 0;
                            PlayerPrefs.SetInt(CURRENT_THEME + currentTheme, 1);
                            PlayerPrefs.SetInt(THEME + 0, 1);
                        }
                        else if(totalPoints >= 15000)
                        {
                            totalPoints -= 15000;
                            PlayerPrefs.SetInt(TOTAL_POINTS, totalPoints);
                            PlayerPrefs.SetInt(CURRENT_THEME + currentTheme, 0);
                            currentTheme = ii;
                            PlayerPrefs.SetInt(CURRENT_THEME + currentTheme, 1);
                            PlayerPrefs.SetInt(THEME + ii, 1);
                            achievementsManager.CompletAchievementAtIndex(27 + ii);
                            NativePlugin.MessageBox(this.gameObject.name, "Congrats!!", "You unlocked new theme", "Done", string.Empty);

                            GetComponent<AudioSource>().PlayOneShot(chachingSound);
                        }
                        else 
                        {
                            NativePlugin.MessageBox(this.gameObject.name, string.Empty, "You don't have enough points", string.Empty ,"Ok");
                        }
                    }
                    
                    // Theme 0 shows no price label.
                    if(ii != 0)
                    {
                        GUI.Label(new Rect(theme_ButtonX, theme_ButtonY + theme_NarrowFontRowStep, theme_NarrowFontPriceSizeX, theme_NarrowFontPriceSizeY), "15000", littleFontStyle);
                    }
                }
                else 
                {
                    // An owned theme is selected on tap, with the previous theme's flag cleared
                    // first.
                    GUI.DrawTexture(new Rect(theme_ButtonX, theme_ButtonY, theme_ButtonW * bcScale, theme_ButtonH * bcScale), openedThemesArray[ii]);
                    if(GUI.Button(new Rect(theme_ButtonX, theme_ButtonY, theme_ButtonW, theme_ButtonH), string.Empty, buttonStyle))
                    {
                        PlayerPrefs.SetInt(CURRENT_THEME + currentTheme, 0);
                        currentTheme = ii;
                        PlayerPrefs.SetInt(CURRENT_THEME + currentTheme, 1);
                    }
                }
                
                GUI.DrawTexture(new Rect(theme_ButtonX - theme_ButtonW/4, theme_ButtonY + theme_NarrowFontTitlesPosY, theme_NarrowFontPriceSizeX, theme_NarrowFontPriceSizeY), themeTitles[ii]);
                
                theme_ButtonX += theme_ButtonStepX;
            }
            
            // Large basket row
			
            float dividerLinePositionY4 = dividerLinePositionY3 + 194.0f * screenRatioY;
            
            GUI.DrawTexture(new Rect(dividerLinePositionX2, dividerLinePositionY4, dividerLineWidth, dividerThickness), separatorTexture);    

			float largeBasketPositionX = 30.0f * screenRatio;
            float largeBasketPositionY = dividerLinePositionY4 + 28.0f * screenRatioY;
            
            float largeBasketSizeX = 118.0f * screenRatio;
            float largeBasketSizeY = 114.0f * screenRatioY;
			
			float touchAreaBcPositionY = 6.0f * screenRatioY;
			
			if( PlayerPrefs.GetInt(LARGE_BASKET_CHOSEN) == 0 )
			{
            	GUI.DrawTexture(new Rect(largeBasketPositionX, largeBasketPositionY, largeBasketSizeX, largeBasketSizeY + touchAreaBcPositionY), buttonBcTexture);
			}
            GUI.DrawTexture(new Rect(largeBasketPositionX, largeBasketPositionY , largeBasketSizeX * bcScale, largeBasketSizeY * bcScale), smallBasketTexture);
            
            // Choosing the small basket only clears the choice and keeps ownership of the large
            // one.
            if(GUI.Button(new Rect(largeBasketPositionX, largeBasketPositionY, largeBasketSizeX, largeBasketSizeY), string.Empty, buttonStyle))
            {
				PlayerPrefs.SetInt(LARGE_BASKET_CHOSEN, 0);
			}
            
			float tempBasketPosX = largeBasketPositionX + 140.0f * screenRatio;
            
            float largeBasketPricePosX = tempBasketPosX + 20.0f * screenRatio;
            float largeBasketPricePosY = largeBasketPositionY + 116.0f * screenRatioY;
            float largeBasketPriceSizeX = 100.0f * screenRatio;
            float largeBasketPriceSizeY = 26.0f * screenRatioY;
			
			if( PlayerPrefs.GetInt(LARGE_BASKET_CHOSEN) == 1 )
			{
            	GUI.DrawTexture(new Rect(tempBasketPosX, largeBasketPositionY, largeBasketSizeX, largeBasketSizeY + touchAreaBcPositionY), buttonBcTexture);
			}
            GUI.DrawTexture(new Rect(tempBasketPosX, (largeBasketPositionY + 6.0f * screenRatio), largeBasketSizeX * bcScale, largeBasketSizeY * bcScale), basketTexture);
            
            if(GUI.Button(new Rect(tempBasketPosX, largeBasketPositionY , largeBasketSizeX, largeBasketSizeY), string.Empty, buttonStyle))
            {
                // An owned large basket is chosen at once. Otherwise it is bought for
                // largeBasketPrice points and chosen in the same step.
                if(PlayerPrefs.GetInt(LARGE_BASKET) == 1)
                {
					GUI.DrawTexture(new Rect(tempBasketPosX, largeBasketPositionY - 6.0f * screenRatio, largeBasketSizeX, largeBasketSizeY), buttonBcTexture);
                    PlayerPrefs.SetInt(LARGE_BASKET, 1);
					PlayerPrefs.SetInt(LARGE_BASKET_CHOSEN, 1);
                }
                else
                {
                    int basketPrice;
                    int.TryParse(largeBasketPrice, out basketPrice);
                    if(totalPoints >= basketPrice)
                    {
                        totalPoints -= basketPrice;
                        PlayerPrefs.SetInt(TOTAL_POINTS, totalPoints);
                        PlayerPrefs.SetInt(LARGE_BASKET, 1);
						PlayerPrefs.SetInt(LARGE_BASKET_CHOSEN, 1);
						
						GUI.DrawTexture(new Rect(tempBasketPosX, largeBasketPositionY - 6.0f * screenRatio, largeBasketSizeX, largeBasketSizeY), buttonBcTexture);

                        GetComponent<AudioSource>().PlayOneShot(chachingSound);
                    }
                    else 
                    {
                        NativePlugin.MessageBox(this.gameObject.name, string.Empty, "You don't have enough points", string.Empty ,"Ok");
                    }
                }
            }
            
            // The price and lock badge stay visible until the large basket is owned.
            if(PlayerPrefs.GetInt(LARGE_BASKET) == 0)
            {
                GUI.Label(new Rect(largeBasketPricePosX, largeBasketPricePosY, largeBasketPriceSizeX, largeBasketPriceSizeY), largeBasketPrice, littleFontStyle);
                GUI.DrawTexture(new Rect(tempBasketPosX + stylePositionX, largeBasketPositionY + stylePositionY, 20.0f * screenRatio, 20.0f * screenRatio), ballIsClosed);
            }
            
            // Last divider, closing off the basket row.
            float dividerLinePositionY5 = dividerLinePositionY4 + 194.0f * screenRatioY;
            
            GUI.DrawTexture(new Rect(dividerLinePositionX2, dividerLinePositionY5, dividerLineWidth, dividerThickness), separatorTexture);
            
            float faceBookButtonX = (Screen.width - restoreInappTexture.width )/ 2;
            float faceBookButtonY = dividerLinePositionY5 + 14 * screenRatioY;
            float faceBookButtonW = 128.0f * screenRatio;
            float faceBookButtonH = 128.0f * screenRatioY;
            
            faceBookButtonX = (Screen.width - restoreInappTexture.width * screenRatio * bcScale )/ 2.0f;
            
            // Closes the scroll view and then the group, in the reverse of the order they were
            // opened.
            GUI.EndScrollView();
            
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Reacts to the label of the button pressed in a native message box. "Yes" opens the points
    /// tab and "Store" opens the store tab, and any other label does nothing.
    /// </summary>
    void MessageButtonPressed(String arg)
    {
        if(arg == "Yes")
        {
            LoadMenuTab("GoToPoint");
        }
        
        if (arg == "Store")
        {
            LoadMenuTab("GoToStore");
        }
    }
    
    /// <summary>
    /// Draws the points tab. It shows the total and five pack rows whose buttons start a GoogleIAB
    /// purchase, credited later by purchaseSucceededEvent. Below them are a watch-video button and
    /// a sponsored label. Rows step 82 units, so at ratio 1 they sit at y 306, 388 and so on up to
    /// 634.
    /// </summary>
    void renderPointTab()
    {
        if (showPoint)
        {
            GUIStyle buttonStyle = new GUIStyle();
            
            pointListStartX = 40.0f * screenRatio;
            pointListStartY = 316.0f * screenRatioY;
            
            float totalPointsTitleX = 320.0f * screenRatio;
            float totalPointsTitleY = 40.0f * screenRatioY;
            float totalPointsGap = 82.0f * screenRatioY;
            
            float ppiListCurrPosX = 430.0f * screenRatio;
            
            pointListBuyButtonW = 173.0f * screenRatio;
            pointListBuyButtonHeight = 60.0f * screenRatioY;
            
            float totalPointsTitleStartY = 204.0f * screenRatioY;
            float totalPointsTexturePosX = 300.0f * screenRatio;
            float totalPointsTexturePosYStart = 200.0f * screenRatioY;
            float totalPointsTextureSizeY = 56.0f * screenRatioY;
            
            GUI.Label(new Rect((pointListStartX), totalPointsTitleStartY, totalPointsTitleX, totalPointsTitleY), "Total Points", fontStyleForInAppTitles);
            GUI.DrawTexture(new Rect(totalPointsTexturePosX, totalPointsTexturePosYStart, totalPointsTexturePosX, totalPointsTextureSizeY), totalPointsShowTexture);
            
            float bcScale = 1f;
            
            float showTotalPointsX = 280.0f * screenRatio;
            float showTotalPointsY = 200.0f * screenRatioY;
            GUI.Label(new Rect(showTotalPointsX, showTotalPointsY, totalPointsTexturePosX, totalPointsTextureSizeY), totalPoints.ToString(), fontStyleForTotalPoints);
            
            
            // Aquired Coins menus
                                    //To make Pt fit to button
            float StartingPointPlusExtra = pointListStartY - 10.0f * screenRatioY;
            // Uses the length of pointsPricesArrayToSave. The name, price and id arrays must all
            // have at least as many entries.
            for (int ii = 0; ii < pointsPricesArrayToSave.Length; ii++)
            {
                GUI.Label(new Rect(pointListStartX, StartingPointPlusExtra, totalPointsTitleX, pointListBuyButtonHeight), poitsNameToSave[ii], fontStyleForInAppTitles);
                GUI.DrawTexture(new Rect(ppiListCurrPosX, StartingPointPlusExtra, pointListBuyButtonW * bcScale, pointListBuyButtonHeight * bcScale), pointListBuyButtonBc);
                if(GUI.Button(new Rect(ppiListCurrPosX, StartingPointPlusExtra, pointListBuyButtonW, pointListBuyButtonHeight), string.Empty, buttonStyle))
                {
                    //calls InApp Payment
                    GoogleIAB.purchaseProduct(pointsInAppsIdsArray[ii]);               
                }
                
                
                // Once the inventory has arrived, the received price replaces the "Loading" label
                // on every draw.
                if(storeListRecived)
                {
                    pointsPricesArray[ii] = pointsPricesArrayToSave[ii];
                }
                
                GUI.Label(new Rect(ppiListCurrPosX, StartingPointPlusExtra, pointListBuyButtonW, pointListBuyButtonHeight), pointsPricesArray[ii], fontStyleForPrices);
                
                // pointListStartY tracks the next row. After five rows it is 316 + 5 * 82 = 726 at
                // ratio 1, where the sponsored label is drawn.
                pointListStartY += totalPointsGap;
                StartingPointPlusExtra += totalPointsGap;
            }
            
            // watch video
            Rect wrButton =  new Rect(ppiListCurrPosX, StartingPointPlusExtra, pointListBuyButtonW * bcScale, pointListBuyButtonHeight * bcScale);
            GUI.DrawTexture(wrButton, pointListBuyButtonBc);
            if (GUI.Button(wrButton, string.Empty, buttonStyle)) 
            {
                NativePlugin.ShowVungle();
            }
            // Shrinks the rect to the scaled label texture and centres it in the button. A
            // 173-wide button with a 100-wide texture at ratio 1 moves x by 36.5.
            wrButton.x += (wrButton.width -  m_watchVideoTxt.width * screenRatio * bcScale)/2f;
            wrButton.y += (wrButton.height - m_watchVideoTxt.height * screenRatioY * bcScale)/2f;
            wrButton.width =  m_watchVideoTxt.width * screenRatio * bcScale;
            wrButton.height = m_watchVideoTxt.height * screenRatioY * bcScale;
            GUI.DrawTexture(wrButton , m_watchVideoTxt);

            Rect spWithVideoRect = new Rect(pointListStartX, pointListStartY, m_sponsoredVideoTxt.width * screenRatio, m_sponsoredVideoTxt.height * screenRatioY);
            // Raises the sponsored label by an eighth of its own height.
            spWithVideoRect.y -= spWithVideoRect.height / 8f;
            GUI.DrawTexture(spWithVideoRect, m_sponsoredVideoTxt);
        }
    }
    
    /// <summary>
    /// Reloads the cached total from PlayerPrefs after another component changes it.
    /// </summary>
    public void UpdateTotalPoints()
    {
        totalPoints = PlayerPrefs.GetInt(TOTAL_POINTS);
    }
    
    /// <summary>
    /// Touch scrolling for the objectives list, phone only. While exactly one finger is down, the
    /// list follows the drag. On release, a flick velocity is stored and then decays over
    /// m_inertiaDuration while no single touch is active.
    /// </summary>
    void Scroll()
    {
        if (platform == "phone")
        {
            if (Input.touchCount != 1)
            {
                if (m_scrollVelocity != 0.0f)
                {
                    // slow down over time
                    float t = (Time.time - m_timeTouchPhaseEnded) / m_inertiaDuration;
                    float frameVelocity = Mathf.Lerp(m_scrollVelocity, 0, t);
                    m_scrollPos.y += frameVelocity * Time.deltaTime;

                    // Mathf.Lerp clamps t, so motion stops at t = 1, and the velocity is zeroed to
                    // end the decay.
                    if (t >= 1.0f)
                    {
                        m_scrollVelocity = 0.0f;
                    }
                }
                return;
            }

            // Each frame adds the drag delta. The Moved phase then adds ten times the delta again,
            // so a moving finger shifts the list by eleven times its delta.
            m_scrollPos.y += Input.GetTouch(0).deltaPosition.y;

            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                m_scrollVelocity = 0.0f;
            }
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                m_scrollPos.y += Input.GetTouch(0).deltaPosition.y * 10.0f;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                // A flick is recorded only when the last delta is at least 10 pixels. The velocity
                // is delta divided by deltaTime, truncated to a whole number, and slower releases
                // keep any earlier velocity.
                if (Mathf.Abs(Input.GetTouch(0).deltaPosition.y) >= 10.0f)
                {
                    m_scrollVelocity = (int)(Input.GetTouch(0).deltaPosition.y/Input.GetTouch(0).deltaTime);
                }
                m_timeTouchPhaseEnded = Time.time;
            }
        }
    }
    
    /// <summary>
    /// Same drag and inertia rules as Scroll, applied to the store list. It shares the velocity and
    /// release time with the objectives list.
    /// </summary>
    void ScrollStore()
    {
        if (platform == "phone")
        {
            if (Input.touchCount != 1)
            {
                if (m_scrollVelocity != 0.0f)
                {
                    // slow down over time
                    float t = (Time.time - m_timeTouchPhaseEnded) / m_inertiaDuration;
                    float frameVelocity = Mathf.Lerp(m_scrollVelocity, 0, t);
                    m_scrollPosOfStore.y += frameVelocity * Time.deltaTime;
                    
                    if (t >= 1.0f)
                    {
                        m_scrollVelocity = 0.0f;
                    }
                }
                return;
            }
            
            m_scrollPosOfStore.y += Input.GetTouch(0).deltaPosition.y;
            
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                m_scrollVelocity = 0.0f;
            }
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                m_scrollPosOfStore.y += Input.GetTouch(0).deltaPosition.y * 10.0f;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if (Mathf.Abs(Input.GetTouch(0).deltaPosition.y) >= 10.0f)
                {
                    m_scrollVelocity = (int)(Input.GetTouch(0).deltaPosition.y/Input.GetTouch(0).deltaTime);
                }
                m_timeTouchPhaseEnded = Time.time;
            }
        }
    }
    
    /// <summary>
    /// Windows and macOS editors, players and web players count as "desktop", and iPhone and
    /// Android count as "phone". Other runtimes leave platform unset, and input is then ignored.
    /// </summary>
    void DetectPlatform()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor
            ||  Application.platform == RuntimePlatform.WindowsPlayer
            || Application.platform == RuntimePlatform.WindowsWebPlayer
            || Application.platform == RuntimePlatform.OSXEditor
            || Application.platform == RuntimePlatform.OSXPlayer
            || Application.platform == RuntimePlatform.OSXWebPlayer
            )
        {
            platform = "desktop";
        }
        
        if (Application.platform == RuntimePlatform.IPhonePlayer
            || Application.platform == RuntimePlatform.Android
            )
        {
            platform = "phone";
        }
    }
    
    /// <summary>
    /// Marks restoring as not finished, so later ball and mode purchases use the stored
    /// after-buying indices.
    /// </summary>
    void restoreTransactionsFailed(string str)
    {
        restoreInappsFinished = false;
    }
    void restoreTransactionsFinished()
    {
    }
}
