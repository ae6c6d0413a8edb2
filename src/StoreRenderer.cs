/*
 * Runs an in-game store screen with three tabs: objectives, store items (balls, game modes,
 * wallpapers, themes, baskets) and point packs. Each tab is drawn every frame with Unity's
 * immediate-mode GUI from OnGUI, and Interact switches tabs by raycasting taps or clicks onto
 * tagged scene objects. Ownership and selection are kept in PlayerPrefs as prefix-plus-index keys.
 * Fields such as currentBallIndex, currentGameModeIndex and totalPoints cache those keys and are
 * updated alongside them on every purchase or pick. Product prices, names, point values and
 * restored purchases arrive through GoogleIABManager events subscribed in OnEnable and removed in
 * OnDisable. All layout depends on the screen ratios computed in Start.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The purchase paths call GetComponent&lt;AudioSource&gt;().PlayOneShot, so this component expects
/// an AudioSource on the same GameObject.
/// </summary>
public class StoreRenderer : MonoBehaviour
{
	#region Members

	//Tabs
	public Texture2D storeOff;
	/// <summary>
	/// These on/off pairs are swapped onto the tab button materials by LoadMenuTab and ResetOnClose
	/// to show which tab is active.
	/// </summary>
	public Texture2D storeOn;
	public Texture2D pointsOn;
	public Texture2D pointsOff;
	public Texture2D objectivesOn;
	public Texture2D objectivesOff;
	public Texture2D mainBcObjectives;
	public Texture2D mainBcStore;
	public Texture2D mainBcPoints;
	
	public Texture2D mainBcObjectives_High;
	public Texture2D mainBcStore_High;
	public Texture2D mainBcPoints_High;
	
	/// <summary>
	/// LoadMenuTab, OnEnable and BgChanger put these _iPhone5 backgrounds on the
	/// Store_Menu_Background object, one per tab.
	/// </summary>
	public Texture2D mainBcObjectives_iPhone5;
	public Texture2D mainBcStore_iPhone5;
	public Texture2D mainBcPoints_iPhone5;

	public Texture separatorTexture;
	public Texture2D BonusTexture;
	public Texture2D restoreInappTexture;
	public Texture2D[] inAppsDataImagesArray;
	
	/// <summary>
	/// Number of seconds over which a fling's velocity decays linearly to zero in Scroll and
	/// ScrollStore.
	/// </summary>
	private const float m_inertiaDuration = 0.5f;
    /// <summary>
    /// DetectPlatform sets this to "desktop" or "phone". On any other platform it stays "null", and
    /// then neither touch nor mouse input is read.
    /// </summary>
    private string platform = "null";
    /// <summary>
    /// The last tap or click ray. Interact casts it every frame and resets it to a default Ray
    /// after it hits something.
    /// </summary>
    private Ray ray = new Ray();
    /// <summary>
    /// These three flags choose which tab the render and scroll methods act on. LoadMenuTab sets
    /// exactly one of them, and Start and ResetOnClose clear all three.
    /// </summary>
    private bool showObjectives = false;
    private bool showStore = false;
	private bool showPoint = false;
		
	//Objectives
	public string[] objectivesArray;
	public string[] inAppTitlesArray;
	/// <summary>
	/// Scroll offset of the objectives list. It is written by both Scroll (touch drag) and
	/// GUI.BeginScrollView, which returns the updated position.
	/// </summary>
	private Vector2 m_scrollPos = Vector2.zero;
	private Vector2 m_scrollPosOfStore = Vector2.zero;
	/// <summary>
	/// This velocity and the touch-end time are shared by Scroll and ScrollStore. Update calls only
	/// one of them per frame, depending on the open tab.
	/// </summary>
	private float m_scrollVelocity = 0.0f;
	private float m_timeTouchPhaseEnded = 0.0f;
	/// <summary>
	/// Row spacing of the objectives list in reference pixels. It is always multiplied by
	/// screenRatio before use.
	/// </summary>
	private const float listRowDelta = 64.0f;
	/// <summary>
	/// Reference x of the completed/uncompleted marker column in the objectives list, scaled by
	/// screenRatio.
	/// </summary>
	private const float achievementsCompletionStartX = 560.0f;
	private const int inappsarraylength = 10;
		
	/// <summary>
	/// Outer group rect for the objectives tab. Start sizes it to span from 100 reference pixels
	/// below the top to 105 above the bottom.
	/// </summary>
	private Rect parentRegionRect;
	private Rect MainScrollViewRect;
    /// <summary>
    /// Visible area and content area of the objectives scroll view. Start sets them once; the
    /// content height grows with objectivesArray.Length.
    /// </summary>
    private Rect m_scrRect;
    private Rect m_scrViewRect;
	
	/// <summary>
	/// Visible and content rects of the store scroll view. renderStoreTab rebuilds them every frame
	/// before calling BeginScrollView.
	/// </summary>
	private Rect storeScrollViewSCRect;
	private Rect storeScrollViewSCViewRect;
		
	//Store
	public Texture[] ballsArray;
	
	/// <summary>
	/// Start overwrites each style's fontSize by scaling a base size to the screen, so sizes set in
	/// the inspector are replaced.
	/// </summary>
	public GUIStyle fontStyle;
	public GUIStyle fontStyleForInAppTitles;
	public GUIStyle littleFontStyle;
	public GUIStyle fontStyleForPrices;
	public GUIStyle fontStyleForTotalPoints;
	public GUIStyle fontStyleForBonus;

	
	/// <summary>
	/// Awake loads these from Resources when they are not already set. renderPointTab reads their
	/// width and height, so they must exist by then.
	/// </summary>
	private Texture m_sponsoredVideoTxt;
	private Texture m_watchVideoTxt;
	
	/// <summary>
	/// Point cost of each ball, parallel to ballsArray. Index 0 is empty, so int.TryParse fails and
	/// the cost becomes 0. ballsArray must not be longer than these 11 entries, or the lookup
	/// throws.
	/// </summary>
	private string[] ballPointsArray = new string[] {string.Empty , "3000" , "3000" , "3000" , "7000" , "3000" , "3000" , "3000" , "5000" , "9000" , "9000"};
	
	public Texture[] specialInAppsButtonsArray;
	
	/// <summary>
	/// Point cost of each game mode, parallel to specialInAppsButtonsArray. The array has four
	/// entries, so more buttons than that would index past its end.
	/// </summary>
	private string[] specialInAppsPricesArray = new string[]{"0", "10000", "15000", "30000"};
	
	public Texture2D wallpaperImage;
	public Texture[] wallpaperTitles;
	public Texture2D buttonBcTexture;

	//Sizes and Positions
	private float screenRatio = 0;
	/// <summary>
	/// Start sets screenRatio to width/640 and this to height/1136. Layout values are written for a
	/// 640×1136 canvas and then multiplied by these ratios; on a 1080×1920 screen they are 1.6875
	/// and about 1.690.
	/// </summary>
	private float screenRatioY = 0;
	/// <summary>
	/// Start sets startPosY to 144·screenRatio and startPosX to 10·screenRatioY.
	/// renderFirstMainObjectives and renderObjectivesTab use them as base offsets.
	/// </summary>
	private float startPosY = 0;
	private float parentRegionStartPosY = 0;
	private float startPosX = 0;
	private float mousePrevY = 0;

	//Objectives
	public Texture2D completedAchievement;
	public Texture2D uncompletedAchievemnt;
	public Texture2D facebookImage;
	
	//Points
	public Texture2D totalPointsShowTexture;
	
	/// <summary>
	/// The tab renderers reassign these every frame. renderPointTab also advances pointListStartY
	/// by one row per point pack and then uses it to place the sponsored label.
	/// </summary>
	private float pointListStartX = 0;
	private float pointListStartY = 0;
	private float pointListBuyButtonW = 0;
	private float pointListBuyButtonHeight = 0;
	
	public Texture pointListBuyButtonBc;
	public Texture buyPointsButtonBc;
	
	//Menu Screen Data Members
	private int currentGameModeIndex = 1;
	//current indexes
	private int totalPoints = 0;
	/// <summary>
	/// Cached index of the selected ball. It mirrors whichever CURRENT_BALL_INDEX key holds 1, and
	/// every path that changes it also rewrites those keys.
	/// </summary>
	private int currentBallIndex = 0;
	private int currentTheme = 0;
	//Keys
	private const string TOTAL_POINTS = "totalpoints";
	/// <summary>
	/// Prefixes get an index appended, e.g. CURRENT_BALL_INDEX + 3 gives "currentballindex_3". A
	/// value of 1 under the CURRENT_ keys marks the selected ball, mode or theme.
	/// </summary>
	private const string CURRENT_BALL_INDEX = "currentballindex_";
	private const string CURRENT_GAME_MODE = "curgamemode_";
	/// <summary>
	/// BOUGHT_BALL, GAME_MODE_IS_AVAILABLE, WALLPAPER and THEME keys hold 1 once that indexed item
	/// is owned, and 0 or absent otherwise.
	/// </summary>
	private const string BOUGHT_BALL = "boughtball_";
	private const string GAME_MODE_IS_AVAILABLE = "gamemodeisavailable_";
	/// <summary>
	/// Running totals of bought balls and wallpapers. The ball count drives the 3/5/10 purchase
	/// achievements.
	/// </summary>
	private const string BOUGHT_BALL_COUNT = "boughtballcount";
	private const string BOUGHT_WALLPAPER_COUNT = "boughtwallpapercount";
	private const string WALLPAPER = "wallpaper_";
	private const string CURRENT_THEME = "current_theme";
	/// <summary>
	/// LARGE_BASKET records ownership of the large basket. LARGE_BASKET_CHOSEN records whether it
	/// is the one in use, with 0 meaning the small basket.
	/// </summary>
	private const string LARGE_BASKET = "large_basket";
	private const string LARGE_BASKET_CHOSEN = "largebasketchosen";
	private const string THEME = "theme_";
	
	//TX2D
	public Texture2D ballIsClosed;
	
	//Gui Skin
	public GUISkin renderObjectivesGuiSkin;

	//In-Apps
	public string[] m_inAppIds;
	/// <summary>
	/// Point amount granted by each of the five point packs, by position in pointsInAppsIdsArray.
	/// queryInventorySucceededEvent fills it from product titles.
	/// </summary>
	private int[] m_inappValues;
	/// <summary>
	/// Product details from the last inventory query, sorted by productId. billingSupportedEvent
	/// clears it and OnEnable recreates it.
	/// </summary>
	private List<GoogleSkuInfo> m_prodList;
		
	/// <summary>
	/// While this is false, RenderTabs shows a "Loading Data..." label. Other code sets it through
	/// the StoreMenuLoaded property.
	/// </summary>
	private bool storeMenuLoaded = false;
	private Rect rectForBaseballAndTennisBallSelection;
	private Rect rectForSpecialInAppSelection;
	private Rect rectForSelectedThemeBc;
	private Rect rectForLargeBasketSelection;
	
	/// <summary>
	/// The ball index (9 or 10) and game mode index (3) last set by the inventory handler.
	/// purchaseSucceededEvent reuses them when restoreInappsFinished is false.
	/// </summary>
	private int baseballAndTennisBallIndexAfterBuying;
	private int specialInAppBuySpecialIndexAfterBuying;
	
	//Store props
	public Texture RateUsTexture;
	public Texture LikeUsOnFaceTexture;
	
	public Texture[] openedWallpapersArray;
	public Texture[] openedThemesArray;
	public Texture[] closedThemesArray;
	public Texture[] themeTitles;
	
	public Texture basketTexture;
	public Texture smallBasketTexture;
	
	
	//Achievements
	private int boughtBallsCount = 0;
	
	
	/// <summary>
	/// In purchaseSucceededEvent, true makes the ball and mode branches pick their fixed indices,
	/// and false makes them reuse the stored AfterBuying indices.
	/// </summary>
	private bool restoreInappsFinished = false;
	private int boughtWallpapersCount = 0;
	
	private string largeBasketPricePAID = "Loading";
	/// <summary>
	/// Large basket price in points, parsed with int.TryParse when the basket is bought and also
	/// drawn as its price label.
	/// </summary>
	private string largeBasketPrice = "50000";

	public AudioClip chachingSound;
	
	private AchievementsManager achievementsManager;
    /// <summary>
    /// Price labels shown on the points tab. renderPointTab copies pointsPricesArrayToSave into
    /// them once storeListRecived is true; until then they read "Loading".
    /// </summary>
    private string[] pointsPricesArray = new string[]{ "Loading" , "Loading" , "Loading" , "Loading" , "Loading" };
    /// <summary>
    /// Product ids of the five point packs. Inventory results are matched against these by exact
    /// string, and the buy buttons purchase them by index.
    /// </summary>
    private string[] pointsInAppsIdsArray = new string[]{ "com.basketball.inapp_1", "com.basketball.inapp_2_", "com.basketball.inapp_3", "com.basketball.inapp_4", "com.basketball.inapp_5" };
    /// <summary>
    /// Price and display name per point pack, written by queryInventorySucceededEvent. The name
    /// array is drawn directly as the row titles.
    /// </summary>
    private string[] pointsPricesArrayToSave = new string[]{ "Loading" , "Loading" , "Loading" , "Loading" , "Loading" };
    private string[] poitsNameToSave = new string[]{ "Loading" , "Loading" , "Loading" , "Loading" , "Loading" };

    #endregion

    #region Properties

    /// <summary>
    /// Exposed so other code can clear the loading label in RenderTabs.
    /// </summary>
    public bool StoreMenuLoaded
	{
		get { return storeMenuLoaded; }
		set { storeMenuLoaded = value; }
	}
	
	public bool ShowObjectives
	{
		get { return showObjectives; }
		set { showObjectives = value; }
	}
	
	public bool ShowStore
	{
		get { return showStore; }
		set { showStore = value; }
	}
	
	public bool ShowPoint
	{
		get { return showPoint; }
		set { showPoint = value; }
	}
	
	public int CurrentBallIndex
	{
		get { return currentBallIndex; }
		set { currentBallIndex = value; }
	}
	
	public int CurrentGameMode
	{
		get { return currentGameModeIndex; }
		set { currentGameModeIndex = value; }
	}
	
	#endregion    
	
	/// <summary>
	/// Loads the watch-video and sponsored-video textures from Resources before any Start runs,
	/// unless they were already set.
	/// </summary>
	void Awake()
	{
		if(m_watchVideoTxt == null)
		{
			m_watchVideoTxt = Resources.Load("Artwork/Menu/Store/WatchVideo") as Texture;
		}
		
		if(m_sponsoredVideoTxt == null)
		{
			m_sponsoredVideoTxt = Resources.Load("Artwork/Menu/Store/SponsoredVideo") as Texture;
		}
		
	}
	
	#region Start
	
	/// <summary>
	/// Finds the close button and AchievementsManager, detects the platform, seeds PlayerPrefs on
	/// first run or restores the cached selections, then computes screen ratios, layout rects and
	/// font sizes.
	/// </summary>
	void Start ()
	{
		GameObject btn = GameObject.FindGameObjectWithTag("StoreClose");
		// Throws if no object named AchievementsManager exists, because GetComponent is called on
		// the result of Find without a null check.
		achievementsManager = GameObject.Find("AchievementsManager").GetComponent<AchievementsManager>();
		DetectPlatform();
        // Places the close button with fixed local y scale and position, leaving its x and z as
        // they are.
        btn.transform.localScale = new Vector3(btn.transform.localScale.x, 0.06952059f, btn.transform.localScale.z);
        btn.transform.localPosition = new Vector3(btn.transform.localPosition.x, 0.7611779f, btn.transform.localPosition.z);
        // Seeding happens only when none of these keys exist. If even one exists, the saved state
        // is loaded instead of overwritten.
        if ((!PlayerPrefs.HasKey(CURRENT_BALL_INDEX + 0.ToString())) && (!PlayerPrefs.HasKey(CURRENT_GAME_MODE + 0.ToString())) && (!PlayerPrefs.HasKey(BOUGHT_BALL + 0.ToString()))
            && (!PlayerPrefs.HasKey(GAME_MODE_IS_AVAILABLE + 0.ToString())) && (!PlayerPrefs.HasKey(BOUGHT_BALL_COUNT)) && (!PlayerPrefs.HasKey(BOUGHT_WALLPAPER_COUNT))
            && (!PlayerPrefs.HasKey(LARGE_BASKET)) && (!PlayerPrefs.HasKey(CURRENT_THEME + 0.ToString())))
        {
            // First run: ball 0, game mode 0 and theme 0 are marked as selected and owned, all
            // counters start at 0 and the small basket is in use.
            PlayerPrefs.SetInt(CURRENT_BALL_INDEX + 0.ToString(), 1);
            PlayerPrefs.SetInt(CURRENT_GAME_MODE + 0.ToString(), 1);
            PlayerPrefs.SetInt(BOUGHT_BALL + 0.ToString(), 1);
            PlayerPrefs.SetInt(GAME_MODE_IS_AVAILABLE + 0.ToString(), 1);
            PlayerPrefs.SetInt(BOUGHT_BALL_COUNT, 0);
            PlayerPrefs.SetInt(BOUGHT_WALLPAPER_COUNT, 0);
            PlayerPrefs.SetInt(LARGE_BASKET, 0);
            PlayerPrefs.SetInt(CURRENT_THEME + 0.ToString(), 1);
            PlayerPrefs.SetInt(THEME + 0.ToString(), 1);
            PlayerPrefs.SetInt(LARGE_BASKET_CHOSEN, 0);
        }
        else
        {

            // For each key set to a non-zero value, this loop moves currentBallIndex to that
            // index. It ends on the highest such index and clears index 0's flag whenever a higher
            // one is found.
            for (int i = 0; i < ballsArray.Length; i++)
            {
                if (PlayerPrefs.GetInt(CURRENT_BALL_INDEX + i.ToString()) != 0)
                {
                    currentBallIndex = i;

                    if (i != 0)
                    {
                        PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex.ToString(), 1);
                        PlayerPrefs.SetInt(CURRENT_BALL_INDEX + 0.ToString(), 0);
                    }
                }
            }
            // Same scan for the game mode over specialInAppsButtonsArray.Length indices. The mode
            // and theme loops below follow the same highest-non-zero rule.
            for (int i = 0; i < specialInAppsButtonsArray.Length; i++)
            {
                if (PlayerPrefs.GetInt(CURRENT_GAME_MODE + i.ToString()) != 0)
                {
                    currentGameModeIndex = i;
                    if (i != 0)
                    {
                        PlayerPrefs.SetInt(CURRENT_GAME_MODE + currentGameModeIndex.ToString(), 1);
                        PlayerPrefs.SetInt(CURRENT_GAME_MODE + 0.ToString(), 0);
                    }
                }
            }
            // The theme scan is bounded by openedWallpapersArray.Length, so that array's length
            // decides how many CURRENT_THEME keys are checked.
            for (int i = 0; i < openedWallpapersArray.Length; i++)
            {
                if (PlayerPrefs.GetInt(CURRENT_THEME + i.ToString()) != 0)
                {
                    currentTheme = i;
                    if (i != 0)
                    {
                        PlayerPrefs.SetInt(CURRENT_THEME + currentTheme.ToString(), 1);
                        PlayerPrefs.SetInt(CURRENT_THEME + 0.ToString(), 0);
                    }
                }
            }

            // These values are restored only on the non-first-run path. On first run the fields
            // keep their initial 0.
            boughtBallsCount = PlayerPrefs.GetInt(BOUGHT_BALL_COUNT);
            boughtWallpapersCount = PlayerPrefs.GetInt(BOUGHT_WALLPAPER_COUNT);
            largeBasketChosen = PlayerPrefs.GetInt(LARGE_BASKET_CHOSEN);
        }
		showObjectives = false;
		showStore = false;
		showPoint = false;
		
		//Sizes and Positions
		screenRatio = Screen.width / 640.0f;
		screenRatioY = Screen.height / 1136.0f;
		
		// startPosY is scaled by the width ratio, while startPosX and parentRegionStartPosY are
		// scaled by the height ratio.
		startPosY = 144 * screenRatio ; 
		startPosX = 10.0f * screenRatioY;
		parentRegionStartPosY = (100 * screenRatioY);
		
		parentRegionRect.x = 0 * screenRatio;
        parentRegionRect.y = parentRegionStartPosY;
        parentRegionRect.width = 640 * screenRatio;
        // The group height is the screen height minus a 105-reference-pixel footer and the
        // 100-reference-pixel header offset. On a 1136-high screen this is 1136 − 105 − 100 = 931.
        parentRegionRect.height = Screen.height - 105 * screenRatioY - parentRegionStartPosY;
		
		m_scrRect.x = 0;
		m_scrRect.y = (80.0f * screenRatioY);
		// The width uses screenRatioY, so on tall screens the view can be wider than the screen.
		m_scrRect.width = 880 * screenRatioY;
		m_scrRect.height = parentRegionRect.height - m_scrRect.y;
	
		m_scrViewRect.x = 0;
		m_scrViewRect.y = 0;
		m_scrViewRect.width = 100 * screenRatio;
		// The content height fits one row per objective plus 150 reference pixels. For example, 30
		// objectives at both ratios 1 give 30·64 + 150 = 2070.
		m_scrViewRect.height = objectivesArray.Length * listRowDelta * (screenRatio) + (150 * screenRatioY);

		// Loads the balance saved under TOTAL_POINTS, which is 0 if the key is absent.
		totalPoints = PlayerPrefs.GetInt(TOTAL_POINTS);
		replaceStoreButtons();

		// Fonts use the smaller ratio so text fits both dimensions. At 0.5, fontStyle becomes
		// (int)17.5 = 17.
		float fontScale = Mathf.Min(screenRatio, screenRatioY);
		fontStyle.fontSize = (int)(fontScale * 35);
		fontStyleForInAppTitles.fontSize = (int)(fontScale * 40);
		littleFontStyle.fontSize = (int)(fontScale * 25);
		fontStyleForPrices.fontSize = (int)(fontScale * 38);
		fontStyleForTotalPoints.fontSize = (int)(fontScale * 42);
		fontStyleForBonus.fontSize = (int)(fontScale * 40);
	}
	
	#endregion
	
	/// <summary>
	/// Finds the objectives and store buttons by name and sets them to a fixed local y scale and y
	/// position. Find returning null for either object would throw.
	/// </summary>
	private void replaceStoreButtons()
	{
		GameObject objectivesBtn = GameObject.Find("objectives_button");
		GameObject pointBtn = GameObject.Find("point_button");
		GameObject storeBtn = GameObject.Find("store_button");
	
		objectivesBtn.transform.localScale = new Vector3(objectivesBtn.transform.localScale.x, 0.1018521f, objectivesBtn.transform.localScale.z);
		objectivesBtn.transform.localPosition = new Vector3(objectivesBtn.transform.localPosition.x, -0.8614936f, objectivesBtn.transform.localPosition.z);
		
		storeBtn.transform.localScale = new Vector3(storeBtn.transform.localScale.x, 0.1018521f, storeBtn.transform.localScale.z);
		storeBtn.transform.localPosition = new Vector3(storeBtn.transform.localPosition.x, -0.8614936f, storeBtn.transform.localPosition.z);
	}
	
	/// <summary>
	/// Removes every handler OnEnable added. Without this, each re-enable would add another copy,
	/// and each event would run its handler more than once.
	/// </summary>
	void OnDisable()
	{	
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent   -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent   -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent      -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent  -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent     -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent    -= consumePurchaseFailedEvent;
	}
	
	/// <summary>
	/// Zeroes the selection and ownership keys for the first ballsArray.Length indices of balls and
	/// modes, plus availability of modes 0, 2 and 3.
	/// </summary>
	private void resetInApps()
	{
		for(int i=0; i<ballsArray.Length; i++)
		{
			PlayerPrefs.SetInt(CURRENT_BALL_INDEX + i.ToString(), 0);
			PlayerPrefs.SetInt(CURRENT_GAME_MODE + i.ToString(), 0);
			PlayerPrefs.SetInt(BOUGHT_BALL + i.ToString(), 0);
		}

		PlayerPrefs.SetInt(GAME_MODE_IS_AVAILABLE + 0.ToString(), 0);
		PlayerPrefs.SetInt(GAME_MODE_IS_AVAILABLE + 2.ToString(), 0);
		PlayerPrefs.SetInt(GAME_MODE_IS_AVAILABLE + 3.ToString(), 0);
	}
	
	/// <summary>
	/// Hides all tabs, sets the tab button textures back to objectives off and store on, then
	/// re-reads the ball and game mode selections from PlayerPrefs using the same rules as Start.
	/// </summary>
	public void ResetOnClose()
	{
		showObjectives = false;
		showStore = false;
		showPoint = false;
		
		GameObject.Find("objectives_button").renderer.material.mainTexture = objectivesOff;
		GameObject.Find("store_button").renderer.material.mainTexture = storeOn;
		
		for(int i=0; i<ballsArray.Length; i++)
		{
			if(PlayerPrefs.GetInt(CURRENT_BALL_INDEX + i.ToString()) != 0)
			{
				currentBallIndex = i;

				if(i != 0)
				{
					PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex.ToString(), 1);
					PlayerPrefs.SetInt(CURRENT_BALL_INDEX + 0.ToString(), 0);
				}
			}
		}
		
		for(int i=0; i<specialInAppsButtonsArray.Length; i++)
		{
			if(PlayerPrefs.GetInt(CURRENT_GAME_MODE + i.ToString()) != 0)
			{
				currentGameModeIndex = i;
				if(i != 0)
				{
					PlayerPrefs.SetInt(CURRENT_GAME_MODE + currentGameModeIndex.ToString(), 1);
					PlayerPrefs.SetInt(CURRENT_GAME_MODE + 0.ToString(), 0);
				}
			}
		}
	}
	
	#region GUI
	
	private void enableRender()
	{
	}
	
	/// <summary>
	/// Unity may call OnGUI several times per frame, once per GUI event. All the drawing and
	/// GUI.Button purchase logic below runs inside those calls.
	/// </summary>
	void OnGUI()
	{
        RenderTabs();
	}
	
	#endregion

    #region Update

    /// <summary>
    /// Touch scrolling runs only for the tab that is open; tap handling runs every frame.
    /// </summary>
    void Update()
    {
        if (showObjectives == true)
        {
            Scroll();
        }
        else if (showStore == true)
        {
            ScrollStore();
        }

        Interact();
	}
	
	/// <summary>
	/// Builds a ray from the last ended touch or the mouse release and raycasts up to 1000 units.
	/// The hit collider's tag is passed to LoadMenuTab as the tab command.
	/// </summary>
	private void Interact()
	{	
		RaycastHit hit = new RaycastHit();

        if (platform == "phone")
        {
            // If several touches end in one frame, the ray comes from the last one in the loop.
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
					ray = Camera.main.ScreenPointToRay(new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, 0));
                }
            }
        }
		if (platform == "desktop")
		{
			if(Input.GetMouseButtonUp(0))
			{
				ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			}
		}
		// A ray that hits nothing stays in the field, so it is cast again on each frame until new
		// input replaces it.
		if(Physics.Raycast(ray, out hit, 1000.0f))
		{	
			string content = hit.collider.gameObject.tag;
			LoadMenuTab(content);			
			// Resetting the ray after a hit stops the same tap from being handled again on the
			// next frame.
			hit = new RaycastHit();
			ray = new Ray();
		}
	}
	
	/// <summary>
	/// Accepts the tags "GoToObjectives", "GoToPoint" and "GoToStore"; any other string changes
	/// nothing. Each one sets exactly one show flag, updates the two tab button textures and swaps
	/// the menu background.
	/// </summary>
	public void LoadMenuTab(string content)
	{
		if (content == "GoToObjectives")
		{
			showObjectives = true;
			showStore = false;
			showPoint = false;
					
			GameObject.Find("objectives_button").renderer.material.mainTexture = objectivesOn;
			GameObject.Find("store_button").renderer.material.mainTexture = storeOff;
			//Change Image
			GameObject.Find("Store_Menu_Background").renderer.material.mainTexture = mainBcObjectives_iPhone5;
			
		}
		else if(content == "GoToPoint")
		{
			showObjectives = false;
			showStore = false;
			showPoint = true;
			
			GameObject.Find("objectives_button").renderer.material.mainTexture = objectivesOff;
			GameObject.Find("store_button").renderer.material.mainTexture = storeOff;
			//Change Image
			GameObject.Find("Store_Menu_Background").renderer.material.mainTexture = mainBcPoints_iPhone5;
		}
		else if(content == "GoToStore")
		{
			showObjectives = false;
			showStore = true;
			showPoint = false;
			
			GameObject.Find("objectives_button").renderer.material.mainTexture = objectivesOff;
			GameObject.Find("store_button").renderer.material.mainTexture = storeOn;
			//Change Image
			GameObject.Find("Store_Menu_Background").renderer.material.mainTexture = mainBcStore_iPhone5;
		}
	}
	
	/// <summary>
	/// Sets the menu background to the store image without touching the tab flags.
	/// </summary>
	public void BgChanger()
	{
		GameObject.Find("Store_Menu_Background").renderer.material.mainTexture = mainBcStore_iPhone5;
	}
	
	
	#endregion
	
	#region Buy in apps	

	/// <summary>
	/// Restores the background for whichever tab flag is still set, resets the product state, then
	/// subscribes the billing handlers that OnDisable removes.
	/// </summary>
	void OnEnable()
	{
		if(showObjectives == true)
		{
			GameObject.Find("Store_Menu_Background").renderer.material.mainTexture = mainBcObjectives_iPhone5;
		}
		else if(showStore == true)
		{
			GameObject.Find("Store_Menu_Background").renderer.material.mainTexture = mainBcStore_iPhone5;
		}
		else if(showPoint == true)
		{
			GameObject.Find("Store_Menu_Background").renderer.material.mainTexture = mainBcPoints_iPhone5;
		}
	
		// Until a new inventory arrives, the points tab keeps showing its saved labels instead of
		// copying fresh prices.
		storeListRecived = false;
		m_inappValues = new int[5];	
		m_prodList = new List<GoogleSkuInfo>();
	
		// These subscriptions are added on every enable and must stay paired with the removals in
		// OnDisable.
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	/// <summary>
	/// Runs when billing reports it is supported. It empties the old product list and asks for
	/// inventory for every id in m_inAppIds; the reply arrives in queryInventorySucceededEvent or
	/// queryInventoryFailedEvent.
	/// </summary>
	private void billingSupportedEvent()
	{
        m_prodList.Clear();
		GoogleIAB.queryInventory(m_inAppIds);

	}
	private void billingNotSupportedEvent(string error)
	{
		Debug.Log("billingNotSupportedEvent: " + error);
	}
	/// <summary>
	/// Stores point pack prices, names and values from the returned skus, then re-applies
	/// already-owned products (balls 9 and 10, game mode 3, the large basket) to PlayerPrefs.
	/// </summary>
	private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		// An empty sku list leaves storeListRecived false, so the points tab keeps its current
		// labels.
		if(skus.Count > 0)
		{
            storeListRecived = true;

            for (int i = 0; i < skus.Count; i++)
            {
                m_prodList.Add(skus[i]);
            }
            // Sorting by productId gives a stable order, but the matching below relies only on id
            // equality, not on list position.
            m_prodList.Sort(delegate(GoogleSkuInfo x, GoogleSkuInfo y)
            {
                return x.productId.CompareTo(y.productId);
            });

            for (int i = 0; i < m_prodList.Count; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    if (m_prodList[i].productId == pointsInAppsIdsArray[j])
                    {
                        pointsPricesArrayToSave[j] = m_prodList[i].price;
                        // The name is the text before the first '(' and the points value is the
                        // first space-separated word. A title like "500 Points (Game)" gives name
                        // "500 Points " and value 500; a first word that is not an integer makes
                        // int.Parse throw.
                        poitsNameToSave[j] = m_prodList[i].title.Split('(')[0];
                        string[] splittedName = m_prodList[i].title.Split(' ');
                        m_inappValues[j] = int.Parse(splittedName[0]);
                        break;
                    }
                }
            }
		}
		
		
		// Restored purchases rely on m_inAppIds having at least ten entries, because indices 5, 6,
		// 8 and 9 are read unconditionally.
		if(purchases.Count > 0)
		{
			for(int i=0; i<purchases.Count; i++)
			{
				// Index 5 maps to ball 9. A ball already marked bought is skipped with continue,
				// so restoring twice does not raise boughtBallsCount twice.
				if(purchases[i].productId == m_inAppIds[5])
				{
					baseballAndTennisBallIndexAfterBuying = 9;
                    currentBallIndex = baseballAndTennisBallIndexAfterBuying;
					if(PlayerPrefs.GetInt(BOUGHT_BALL + currentBallIndex) == 1)
					{
						continue;
					}
					PlayerPrefs.SetInt(BOUGHT_BALL + currentBallIndex, 1);
					
					boughtBallsCount++;
					// The count is raised before the switch, so each achievement fires on the
					// exact purchase that reaches 3, 5 or 10 balls: index 24, 25 or 26.
					switch(boughtBallsCount)
					{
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
				// Index 6 maps to ball 10 and uses the same skip-if-owned and achievement steps as
				// ball 9. When both are skipped via continue, the later checks in this iteration
				// are skipped too.
				if(purchases[i].productId == m_inAppIds[6])
				{
						baseballAndTennisBallIndexAfterBuying = 10;
                        currentBallIndex = baseballAndTennisBallIndexAfterBuying;
						if(PlayerPrefs.GetInt(BOUGHT_BALL + currentBallIndex) == 1)
						{
							continue;
						}
						PlayerPrefs.SetInt(BOUGHT_BALL + currentBallIndex, 1);
						
						boughtBallsCount++;
						switch(boughtBallsCount)
						{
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
				// Index 8 maps to game mode 3. Only its availability is set here; the current-mode
				// key is left unchanged.
				if(purchases[i].productId == m_inAppIds[8])
				{
					specialInAppBuySpecialIndexAfterBuying = 3;
					currentGameModeIndex = specialInAppBuySpecialIndexAfterBuying;
					PlayerPrefs.SetInt(GAME_MODE_IS_AVAILABLE + currentGameModeIndex, 1);
				}
				// Index 9 records ownership of the large basket without selecting it.
				if(purchases[i].productId == m_inAppIds[9])
				{
					PlayerPrefs.SetInt(LARGE_BASKET, 1);
				}
			}
		}
	}
	private void queryInventoryFailedEvent(string error)
	{
		Debug.Log("queryInventoryFailedEvent: " + error);
		
	}
	private void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
	{
		Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}
	/// <summary>
	/// Applies a completed purchase. Products 5 and 6 are balls, 8 is a game mode and 9 is the
	/// large basket; 7 does nothing. Any other id is treated as a point pack.
	/// </summary>
	private void purchaseSucceededEvent(GooglePurchase purchase)
	{
		
		// The ball branches clear the old selection key first, so after the new index is set only
		// one CURRENT_BALL_INDEX key holds 1.
		if(purchase.productId == m_inAppIds[5])
		{
			//Reset with 0 for 10 ball
			PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex.ToString(), 0);
			//Change with 9 in order to set 11 ball
			
			if(restoreInappsFinished == true)
			{
				// When restoreInappsFinished is true the fixed index 9 is used; otherwise the
				// value left in baseballAndTennisBallIndexAfterBuying by the inventory handler is
				// used.
				baseballAndTennisBallIndexAfterBuying = 9;
                currentBallIndex = baseballAndTennisBallIndexAfterBuying;
			}
			else
			{
                currentBallIndex = baseballAndTennisBallIndexAfterBuying;
			}
			
			// The new ball becomes both selected and owned before the dialog, the achievement
			// count and the sound.
			PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex.ToString(), 1);
			PlayerPrefs.SetInt(BOUGHT_BALL + currentBallIndex.ToString(), 1);

			string gameObjectName = this.gameObject.name;
			NativePlugin.MessageBox(gameObjectName, "Purchase completed successfully", "You have new Ball", "Done", "");
			
			// This raises the count without checking whether the ball was already owned, unlike
			// the inventory handler.
			boughtBallsCount++;
			switch(boughtBallsCount)
			{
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
			//Reset with 0 for 10 ball
			PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex.ToString(), 0);
			//Change with 9 in order to set 11 ball
			
			if(restoreInappsFinished == true)
			{
				// Index 10 is the counterpart of 9 in the branch above; the rest mirrors the first
				// ball branch.
				baseballAndTennisBallIndexAfterBuying = 10;
                currentBallIndex = baseballAndTennisBallIndexAfterBuying;
			}
			else
			{
                currentBallIndex = baseballAndTennisBallIndexAfterBuying;
			}
			//This print() for title Tenis Ball
			print("Tenis Ball");
			PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex.ToString(), 1);
			PlayerPrefs.SetInt(BOUGHT_BALL + currentBallIndex.ToString(), 1);

			string gameObjectName = this.gameObject.name;
			NativePlugin.MessageBox(gameObjectName, "Purchase completed successfully", "You have new Ball", "Done", "");
			
			boughtBallsCount++;
			switch(boughtBallsCount)
			{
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
		else if(purchase.productId == m_inAppIds[7])
		{
		}
		else if(purchase.productId == m_inAppIds[8])
		{
			// Clears the current mode's key before switching, so only one CURRENT_GAME_MODE key
			// holds 1. The new mode is then both selected and marked available.
			PlayerPrefs.SetInt(CURRENT_GAME_MODE + currentGameModeIndex.ToString(), 0);
			

			if(restoreInappsFinished == true)
			{
				specialInAppBuySpecialIndexAfterBuying = 3;
				currentGameModeIndex = specialInAppBuySpecialIndexAfterBuying;
			}
			else
			{
                currentGameModeIndex = specialInAppBuySpecialIndexAfterBuying;
			}
			//print for Title : 15Ball mod is added
			print("15 Ball mode");
			PlayerPrefs.SetInt(CURRENT_GAME_MODE + currentGameModeIndex.ToString(), 1);
			PlayerPrefs.SetInt(GAME_MODE_IS_AVAILABLE + currentGameModeIndex.ToString(), 1);

			string gameObjectName = this.gameObject.name;
			NativePlugin.MessageBox(gameObjectName, "Purchase completed successfully", "You have new Game Mode", "Done", "");
			
			GetComponent<AudioSource>().PlayOneShot(chachingSound);
		}
		else if(purchase.productId == m_inAppIds[9])
		{
			// Buying the large basket also selects it, unlike the restore path, which records
			// ownership only.
			PlayerPrefs.SetInt(LARGE_BASKET_CHOSEN, 1);
			PlayerPrefs.SetInt(LARGE_BASKET, 1);
			
			string gameObjectName = this.gameObject.name;
			NativePlugin.MessageBox(gameObjectName, "Purchase completed successfully", "Now you can enlarge basket", "Done", "");
			
			GetComponent<AudioSource>().PlayOneShot(chachingSound);
		}
		else
		{
            //update point store
			int point = PlayerPrefs.GetInt(TOTAL_POINTS, 0);
			// Looks up the point amount by position in m_inAppIds, so its first five entries must
			// follow the order of pointsInAppsIdsArray. An id that is not found adds 0, and a
			// match past index 4 would read beyond m_inappValues.
			int returningPointsAmount = 0;
			for(int i=0; i<m_inAppIds.Length; i++)
			{
				if(purchase.productId == m_inAppIds[i])
				{
					returningPointsAmount = m_inappValues[i];
					break;
				}
			}
			
			// Both PlayerPrefs and the cached totalPoints are updated, so the next OnGUI call
			// shows the new balance.
			int newPointValue = point + returningPointsAmount;
			PlayerPrefs.SetInt(TOTAL_POINTS, newPointValue);
			totalPoints = newPointValue;
			
			string gameObjectName = this.gameObject.name;
			NativePlugin.MessageBox(gameObjectName, "Purchase completed successfully", "Go to the store to unlock different objects.", "Store", "Done");
			
			GetComponent<AudioSource>().PlayOneShot(chachingSound);
		}
		
	}
	private void purchaseFailedEvent(string error)
	{
	
		Debug.Log("purchaseFailedEvent: " + error);
	}
	private void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		Debug.Log("consumePurchaseSucceededEvent: " + purchase);
	}
	private void consumePurchaseFailedEvent(string error)
	{
	
		Debug.Log("consumePurchaseFailedEvent: " + error);
	}
	
	#endregion
	
	#region Rendering
	
	/// <summary>
	/// Draws the loading label, then calls all three tab renderers; each returns immediately unless
	/// its show flag is set.
	/// </summary>
	private void RenderTabs()
	{
		float rectWidth = 230 * screenRatio;
		float rectHeight = 60 * screenRatioY;
		
		float rectPosX = Screen.width / 2.0f - rectWidth / 2;
		float rectPosY = Screen.height / 2.0f + rectHeight / 2;
		
		// The label's y shifts by 50·screenRatio per world unit of this object's y position.
		Rect rect = new Rect(rectPosX, rectPosY - transform.position.y * 50 * screenRatio, rectWidth, rectHeight);
		GUI.Label(rect, storeMenuLoaded ? string.Empty : "Loading Data...", fontStyle);
		
		renderObjectivesTab();
		renderStoreTab();
		renderPointTab();
	}
	
	/// <summary>
	/// Draws the top of the objectives scroll content: the bonus percentage, separators, the Rate
	/// Us button and achievement 0's completion marker.
	/// </summary>
	private void renderFirstMainObjectives()
	{
		if(showObjectives == true)
		{
			int percentage = PlayerPrefs.GetInt("BonusPercentage", 0);
			// Integer division, with the bonus read from PlayerPrefs. For percentage 10 and 31
			// objectives: 62·10/31 = 20, shown as "20%". An empty objectivesArray would divide by
			// zero.
			int bonusPoint = (62 * percentage) / objectivesArray.Length;				
			
			float startPosY = 42 * screenRatioY;
			float complitionMarkerStartX = achievementsCompletionStartX * screenRatio;
			float bonusXPlace = 240 * screenRatio;
			float complitionMarkerYOffsetForTwoRows = 0 * screenRatio;
			
			float separatorPos = startPosY + 80 * screenRatioY;
			float separatorTexH= 10 * screenRatioY;
			float separatorW = 640 * screenRatio;
			float separatorY = 20 * screenRatioY;
			
			float bonusPosX = 100 * screenRatio;
			float bonusPosY = 20 * screenRatioY;
			float bonusW = 360 * screenRatio;
			float bonusH = 50 * screenRatioY;
			
			// Overrides both locals declared above: startPosY becomes the field value minus 2
			// reference pixels, and separatorPos is derived from it.
			startPosY = this.startPosY - 2 * screenRatioY;
			separatorPos = startPosY - 164 * screenRatioY;
			GUI.DrawTexture(new Rect(bonusPosX, bonusPosY, bonusW, bonusH), BonusTexture);
			GUI.Label(new Rect(bonusPosX + bonusW, bonusPosY, bonusW, bonusH), bonusPoint +"%", fontStyleForBonus);
			

			//separator1
			GUI.DrawTexture(new Rect(0, separatorY + listRowDelta * screenRatio, separatorW, separatorTexH), separatorTexture);
			GUI.DrawTexture(new Rect(0, 3 * separatorPos, separatorW, separatorTexH), separatorTexture);
			
			GUIStyle button = new GUIStyle();
			
			float yPos = (150 * screenRatioY);
			GUI.DrawTexture(new Rect(startPosX, yPos, (350 - 110) * screenRatio, 60 * screenRatioY), RateUsTexture);
			// The texture is drawn first, then an invisible button with an empty style is placed
			// over it. The same pattern is used for every image button in this file.
			if(GUI.Button(new Rect(startPosX, yPos, (350 - 110) * screenRatio, 60 * screenRatioY), "", button))
			{
				NativePlugin.ShowRateUS();
				achievementsManager.CompletAchievementAtIndex(0);
			}
			
			// Runs once, for achievement 0 only. A stored value of 0 under that achievement's key
			// draws the uncompleted marker; anything else draws the slightly larger completed one.
			for(int i=0; i<1; i++)
			{
				if(PlayerPrefs.GetInt(achievementsManager.Achievements[i]) == 0)
				{
					GUI.DrawTexture(new Rect(complitionMarkerStartX, yPos, 60 * screenRatio, 60 * screenRatioY), uncompletedAchievemnt);
				}
				else
				{
					GUI.DrawTexture(new Rect(complitionMarkerStartX - 6 * screenRatio, yPos - 8 * screenRatioY, 60 * screenRatio, 66 * screenRatioY), completedAchievement);
				}
				yPos += listRowDelta * screenRatio;
			}
		}
	}
	
	/// <summary>
	/// Opens a group and scroll view, draws the top section, then lists objectives from index 2
	/// onward with a completion marker per row. EndScrollView and EndGroup must match the Begin
	/// calls.
	/// </summary>
	private void renderObjectivesTab()
	{
		if(showObjectives == true)
		{
			GUI.BeginGroup(parentRegionRect);
			
			// BeginScrollView returns the scroll offset, including drags handled by GUI, so
			// assigning it back keeps touch and GUI scrolling in the same field.
			m_scrollPos = GUI.BeginScrollView(m_scrRect, m_scrollPos, m_scrViewRect);
			renderFirstMainObjectives();
			
			
			float yPos = 260 * screenRatioY;
			float complitionMarkerStartX = achievementsCompletionStartX * screenRatio;
			// Index i selects both the label and the achievement key, so
			// achievementsManager.Achievements must be at least as long as objectivesArray.
			for (int i = 2; i < objectivesArray.Length; i++)
			{
				GUI.Label(new Rect(startPosX, yPos, 640 * screenRatio, 60 * screenRatioY), objectivesArray[i], fontStyle);
				
				if(PlayerPrefs.GetInt(achievementsManager.Achievements[i]) == 0)
				{
					GUI.DrawTexture(new Rect(complitionMarkerStartX, yPos, 60 * screenRatio, 60 * screenRatioY), uncompletedAchievemnt);
				}
				else
				{
					GUI.DrawTexture(new Rect(complitionMarkerStartX - 6 * screenRatio, yPos - 8 * screenRatioY, 60 * screenRatio, 66 * screenRatioY), completedAchievement);
				}
				yPos += listRowDelta * screenRatio;				
			}
			
			GUI.EndScrollView();
			GUI.EndGroup();
		}
	}
	
	/// <summary>
	/// Draws the total points and then the scrolling store: a 4-column ball grid, the game mode
	/// row, wallpapers, themes and baskets. Taps on these buy, select or save items and update
	/// PlayerPrefs directly.
	/// </summary>
	private void renderStoreTab()
	{
		if(showStore == true)
		{
			pointListStartX = 20 * screenRatio;


			float totalPointsXPos = 320 * screenRatio;
			float totalPointsYPos = 40 * screenRatioY;
			
			float totalPointTextureYPos = 204*screenRatioY;
			float totalPointTextureXPos = 240 * screenRatio;
			
			float ttPW = 300 * screenRatio;
			float ttPH = 54 * screenRatioY;
			
			
			GUI.Label(new Rect(pointListStartX, totalPointTextureYPos, totalPointsXPos, totalPointsYPos), "Total Points", fontStyleForInAppTitles);	
			GUI.DrawTexture(new Rect(totalPointTextureXPos, totalPointTextureYPos, ttPW, ttPH), totalPointsShowTexture);
			
			
			GUIStyle logoGuiStyle = new GUIStyle();
			float logoXPos = 534 * screenRatio;
			float logoYPos = 202 * screenRatioY;
			float logoXOffset = 57 * screenRatio;
			float logoYOffset = 57 * screenRatioY;
			
			float totalPointsShowXPos = 230 * screenRatio;
			float totalPointsShowYPos = 204 * screenRatioY;
			

			// The balance shown is the cached totalPoints, which updates as soon as any purchase
			// in this method subtracts from it.
			GUI.Label(new Rect(totalPointsShowXPos, totalPointsShowYPos, ttPW, ttPH), totalPoints.ToString(), fontStyleForTotalPoints);
			
			float ballsXPos = 60* screenRatio;
			float ballsYPos = 320 * screenRatioY;
			
			float _XOffset = 150 * screenRatio;
			float _YOffset = 134 * screenRatioY;
			
			float ballButtonWidth = 80 * screenRatio;
			float ballButtonHeight = 80 * screenRatioY;

            // k counts drawn balls so the grid can start a new row after every fourth one.
            int k = 0;
			
			float priceXPos = 70 * screenRatio;
			float priceYPos = 400 * screenRatioY;
			float priceWidth = 120 * screenRatio;
			float priceHeight = 60 * screenRatioY;
			
			float bcWidth = 90 * screenRatio;
			float bcHeight = 100 * screenRatioY;
			float bcHorOffSet = 10 * screenRatio;
			float bcVerOffSet = 14 * screenRatioY;
			
			float separatorPos = 0 * screenRatio;
			float separatorW = 640 * screenRatio;
			float separatorH = 860 * screenRatioY;
			
			Rect rectf;

            
            
            // The visible area starts 300 reference pixels down and is 830 high; the content rect
            // is taller, so the list can scroll.
            storeScrollViewSCRect.x = 0 * screenRatio;
            storeScrollViewSCRect.y = 300 * screenRatioY;
            storeScrollViewSCRect.width = 640 * screenRatio;
            storeScrollViewSCRect.height = 830 * screenRatioY;

            storeScrollViewSCViewRect.x = 0 * screenRatio;
            storeScrollViewSCViewRect.y = 260 * screenRatioY;
            storeScrollViewSCViewRect.width = 640 * screenRatio;
            storeScrollViewSCViewRect.height = 1500 * screenRatioY;

            separatorH = 1040 * screenRatioY;
            
            // These replace the content values set just above, so the content rect starts at y 270
            // and is 1460 reference pixels high.
            storeScrollViewSCViewRect.y = 270 * screenRatioY;
            storeScrollViewSCViewRect.height = 1460 * screenRatioY;

            // The outer group is as wide as the canvas and 1040 reference pixels high, which clips
            // the scroll view to that height.
            rectf = new Rect(0, separatorPos, separatorW, separatorH);
			GUI.BeginGroup(rectf);
			
			m_scrollPosOfStore = GUI.BeginScrollView(storeScrollViewSCRect, m_scrollPosOfStore, storeScrollViewSCViewRect);
			
			//Balls
			for(int i=0; i<ballsArray.Length; i++)
			{
				
				// This also enforces a single selection. If keys 2 and 5 are both 1 and
				// currentBallIndex is 5, then at i = 2 key 5 is cleared and index 2 is selected,
				// so at i = 5 the check fails.
				if(PlayerPrefs.GetInt(CURRENT_BALL_INDEX + i.ToString()) == 1)
				{
					GUI.DrawTexture(new Rect(ballsXPos - bcHorOffSet / 2,ballsYPos - bcVerOffSet, bcWidth, bcHeight), buttonBcTexture);
					PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex.ToString(), 0);
					currentBallIndex = i;
					PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex.ToString(), 1);
				}

                // Balls are drawn at their texture size scaled to the screen, but the tap area is
                // a fixed 80×80 reference pixels.
                GUI.DrawTexture(new Rect(ballsXPos, ballsYPos, ballsArray[i].width * screenRatio, ballsArray[i].height * screenRatioY), ballsArray[i]);
				if(GUI.Button(new Rect(ballsXPos, ballsYPos, ballButtonWidth, ballButtonHeight), "", logoGuiStyle))
				{
					int ballValue;
					
					// Ball 0's empty price fails to parse, so ballValue is 0 and that ball is
					// always affordable.
					int.TryParse(ballPointsArray[i], out ballValue);
					// Buying requires enough points and that the ball is not yet owned. An owned
					// ball is only selected, and anything else shows the not-enough-points
					// message.
					if(totalPoints >= ballValue && PlayerPrefs.GetInt(BOUGHT_BALL + i.ToString()) == 0)
					{
						totalPoints = totalPoints - ballValue;
						PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex.ToString(), 0);
						currentBallIndex = i;
						PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex.ToString(), 1);
						PlayerPrefs.SetInt(BOUGHT_BALL + currentBallIndex.ToString(), 1);
						PlayerPrefs.SetInt(TOTAL_POINTS, totalPoints);
						
						GUI.DrawTexture(new Rect(i * ballsXPos - bcHorOffSet / 2, ballsYPos - bcVerOffSet, bcWidth, bcHeight), buttonBcTexture);
					
						boughtBallsCount++;
						switch(boughtBallsCount)
						{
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
					else if (PlayerPrefs.GetInt(BOUGHT_BALL + i.ToString()) == 1)
					{
						// Selecting an owned ball spends nothing; it moves the selection key and
						// writes back the unchanged balance.
						PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex.ToString(), 0);
						currentBallIndex = i;
						PlayerPrefs.SetInt(CURRENT_BALL_INDEX + currentBallIndex.ToString(), 1);
						PlayerPrefs.SetInt(TOTAL_POINTS, totalPoints);
					
						GUI.DrawTexture(new Rect(i * ballsXPos - bcHorOffSet / 2, ballsYPos - bcVerOffSet, bcWidth, bcHeight), buttonBcTexture);
					}
					else
					{
						// The message box reports a shortage even for an unowned ball, since the
						// owned case was handled above.
						NativePlugin.MessageBox(this.gameObject.name, string.Empty, "You don't have enough points", string.Empty, "Ok");
					}
				}
				// The price and lock icon are drawn only for balls not yet owned.
				if(PlayerPrefs.GetInt(BOUGHT_BALL + i.ToString()) == 0)
				{
					GUI.Label(new Rect(priceXPos, priceYPos, priceWidth, priceHeight), ballPointsArray[i], littleFontStyle);
					
					GUI.DrawTexture(new Rect(ballsXPos + (bcWidth / 2) + 1.5f * bcHorOffSet, ballsYPos - bcVerOffSet, 20 * screenRatio, 20 * screenRatioY), ballIsClosed);
				}
                ballsXPos += _XOffset;
                priceXPos += _XOffset;
                k++;

				// After every fourth ball the row drops 134 reference pixels and x returns to 60.
				// Column x values are 60, 210, 360 and 510.
				if(k%4 == 0)
				{
					ballsYPos += _YOffset;
					ballsXPos = 60 * screenRatio;
					priceYPos += _YOffset;
					priceXPos = 70 * screenRatio;
				}
			}
			// The game mode row sits at y 750 with buttons 150 reference pixels apart; tap areas
			// are 180×120.
			float specialInAppsXPos = 36 * screenRatio;
			float specialInAppsYPos = 750 * screenRatioY;
			
			float specialBcXOffset = 180 * screenRatio;
			float specialBcYOffset = 120 * screenRatioY;
			
			float specialInAppsXOffset = 150 * screenRatio;
			float specialInAppsPriceYPos = 830 * screenRatioY;
			
			float btnBcWidth = 114 * screenRatio;
			float btnBcHeight = 90 * screenRatioY;
			float btnBcHorOffSet = -1 * screenRatio;

			float lockWidth = 20 * screenRatio;
			float lockXOffset = 90 * screenRatio;
			
			float specialSeparatorPos = 640 * screenRatioY;
			float specialSeparatorY = specialSeparatorPos + 80 * screenRatioY;
			float specialSeparatorTexH = 2 * screenRatioY;
			
			GUI.DrawTexture(new Rect(separatorPos, specialSeparatorY, separatorW, specialSeparatorTexH), separatorTexture);
			
			float press = 0;
			for(int i=0; i<specialInAppsButtonsArray.Length; i++)
			{
				// Keeps a single selected game mode by the same rule as the ball loop.
				if(PlayerPrefs.GetInt(CURRENT_GAME_MODE + i.ToString()) == 1)
				{
					GUI.DrawTexture(new Rect(specialInAppsXPos - press, specialInAppsYPos , btnBcWidth, btnBcHeight), buttonBcTexture);
					PlayerPrefs.SetInt(CURRENT_GAME_MODE + currentGameModeIndex.ToString(), 0);
					currentGameModeIndex = i;
					PlayerPrefs.SetInt(CURRENT_GAME_MODE + currentGameModeIndex.ToString(), 1);
				}
				
				GUI.DrawTexture(new Rect(specialInAppsXPos, specialInAppsYPos, specialInAppsButtonsArray[i].width * screenRatio, specialInAppsButtonsArray[i].height * screenRatio), specialInAppsButtonsArray[i]);
				if(GUI.Button(new Rect(specialInAppsXPos, specialInAppsYPos, specialBcXOffset, specialBcYOffset), "", logoGuiStyle))
				{
					// An unavailable mode is bought with points, which also makes it available and
					// selected. An available mode is only selected.
					if(PlayerPrefs.GetInt(GAME_MODE_IS_AVAILABLE + i.ToString()) == 0)
					{
						int ballValue;
						// Mode 0's price "0" parses to 0, so it can always be bought.
						int.TryParse(specialInAppsPricesArray[i], out ballValue);
						if(totalPoints >= ballValue)
						{
							
							
							totalPoints = totalPoints - ballValue;
							PlayerPrefs.SetInt(TOTAL_POINTS, totalPoints);
							
							PlayerPrefs.SetInt(CURRENT_GAME_MODE + currentGameModeIndex.ToString(), 0);
							currentGameModeIndex = i;
							PlayerPrefs.SetInt(CURRENT_GAME_MODE + currentGameModeIndex.ToString(), 1);
							PlayerPrefs.SetInt(GAME_MODE_IS_AVAILABLE + i.ToString(), 1);
							
							GUI.DrawTexture(new Rect(i * specialInAppsXPos - press, specialInAppsYPos,btnBcWidth, btnBcHeight), buttonBcTexture);
							GetComponent<AudioSource>().PlayOneShot(chachingSound);				
						}
						else
						{
							NativePlugin.MessageBox(this.gameObject.name, string.Empty, "You don't have enough points", string.Empty, "Ok");
						}
					}
					else if(PlayerPrefs.GetInt(GAME_MODE_IS_AVAILABLE + i.ToString()) == 1)
					{
						GUI.DrawTexture(new Rect(specialInAppsXPos - press , specialInAppsYPos, btnBcWidth, btnBcHeight), buttonBcTexture);
						PlayerPrefs.SetInt(CURRENT_GAME_MODE + currentGameModeIndex.ToString(), 0);
						currentGameModeIndex = i;
						PlayerPrefs.SetInt(CURRENT_GAME_MODE + currentGameModeIndex.ToString(), 1);
					}
				}
				// The price and lock icon show only while the mode is unavailable.
				if(PlayerPrefs.GetInt(GAME_MODE_IS_AVAILABLE + i.ToString()) == 0)
				{					
					GUI.Label(new Rect(specialInAppsXPos + lockWidth, specialInAppsPriceYPos, specialBcXOffset, specialBcYOffset), specialInAppsPricesArray[i], littleFontStyle);
					GUI.DrawTexture(new Rect(specialInAppsXPos + lockXOffset, specialInAppsYPos + btnBcHorOffSet, 20 * screenRatio, 20 * screenRatio), ballIsClosed);
				}
				
				specialInAppsXPos += specialInAppsXOffset;
			}

			//separator4
			float separatorPos7 = 800 * screenRatioY;
			float separatorY7 = separatorPos7 + 80 * screenRatioY;
			float separatorTexH7 = 2 * screenRatioY;
			float separatorW7 = 640 * screenRatio;
			
			GUI.DrawTexture(new Rect(separatorPos, separatorY7, separatorW7, separatorTexH7), separatorTexture);
			
			//WallPapers
			float wallXPos = 60 * screenRatio;
			float wallYPos = separatorY7 + 28 * screenRatioY;
			float blX = 56 * screenRatio;
			float blY = 83 * screenRatioY;			
			
			float _DistanceX = 150 * screenRatio;
			float _DistanceY = 90 * screenRatioY;
			
			
			float actionBtnBcWidth = 140 * screenRatio;
			float actionBtnBcHeight = 26 * screenRatioY;
			float actionBtnBcVerOffset = 116 * screenRatioY;
			
			float bcWallWidth = 66 * screenRatio;
			float bcWallHeight = 0 * screenRatioY;
			
			float wallIsClosedW = 20 * screenRatio;
			float wallIsClosedH = 20 * screenRatioY;
			
			
			// The wallpaper loop always runs four times, so openedWallpapersArray and
			// wallpaperTitles need at least four entries.
			for(int i=0; i<4; i++)
			{
				// An unowned wallpaper shows the fixed 2000 price and a lock. An owned one shows
				// "SAVE", because tapping it saves the image again for free.
				if(PlayerPrefs.GetInt(WALLPAPER + i.ToString()) == 0)
				{
					GUI.Label(new Rect (wallXPos, wallYPos + actionBtnBcVerOffset, actionBtnBcWidth, actionBtnBcHeight), "2000", littleFontStyle);
					GUI.DrawTexture(new Rect(wallXPos + bcWallWidth, wallYPos + bcWallHeight, wallIsClosedW, wallIsClosedH), ballIsClosed);
				}
				else
				{
					GUI.Label(new Rect (wallXPos, wallYPos + actionBtnBcVerOffset, actionBtnBcWidth, actionBtnBcHeight), "SAVE", littleFontStyle);
				}
				
				GUI.DrawTexture(new Rect(wallXPos, wallYPos, blX, blY), openedWallpapersArray[i]);
				if(GUI.Button(new Rect(wallXPos, wallYPos, blX, blY), "", logoGuiStyle))
				{
					// The first purchase takes 2000 points, marks the wallpaper owned and
					// completes achievement 20 + i (20 to 23).
					if(PlayerPrefs.GetInt(WALLPAPER + i.ToString()) == 0)
					{
						if(totalPoints >= 2000)
						{
							totalPoints = totalPoints - 2000;
							
							PlayerPrefs.SetInt(TOTAL_POINTS, totalPoints);
							PlayerPrefs.SetInt(WALLPAPER + i.ToString(), 1);
							
							achievementsManager.CompletAchievementAtIndex(20 + i);
							
							NativePlugin.MessageBox(this.gameObject.name, "Information", "Wallpaper has been saved in your SD Card/BasketBallMachine.",
									"Done", "");
									
							// For i = 2 the loaded resource path is "wallpapers/iphone5/wp_2", and
							// the image is saved under the name "Wallpaper_2".
							string wallPaperName = "iphone5/";
							
							wallPaperName += "wp_" + i;
							
							// If the resource is missing, Load returns null and EncodeToPNG
							// throws. Unity also requires the texture to be readable to encode it.
							// The asset is unloaded after its PNG bytes are handed to
							// NativePlugin.
							Texture2D selWallPaper = Resources.Load("wallpapers/" + wallPaperName ,typeof(Texture2D)) as Texture2D;
							byte[] _bytes = selWallPaper.EncodeToPNG();
							NativePlugin.SaveImageToLibrary("Wallpaper_" + i, _bytes);
							Resources.UnloadAsset(selWallPaper);
							GetComponent<AudioSource>().PlayOneShot(chachingSound);
						}
						else
						{
							NativePlugin.MessageBox(this.gameObject.name, string.Empty, "You don't have enough points", string.Empty, "Ok");
						}
					}
					else
					{
							// Saving an owned wallpaper follows the same load-encode-save-unload
							// steps without charging points.
							string wallPaperName = "iphone5/";

							wallPaperName += "wp_" + i;
							Texture2D selWallPaper = Resources.Load("wallpapers/" + wallPaperName , typeof(Texture2D)) as Texture2D;
							byte[] _bytes = selWallPaper.EncodeToPNG();
							NativePlugin.SaveImageToLibrary("Wallpaper_" + i, _bytes);
							Resources.UnloadAsset(selWallPaper);
							
							NativePlugin.MessageBox(this.gameObject.name, "Information", "Wallpaper has been saved in your SD Card/BasketBallMachine.",
									"Done", "");
					}
					
				}
				
				GUI.DrawTexture(new Rect (wallXPos - blX/2, wallYPos + _DistanceY, actionBtnBcWidth, actionBtnBcHeight), wallpaperTitles[i]);
				wallXPos += _DistanceX;
			}
			//separator3
			float separatorPos6 = separatorY7 + 194 * screenRatioY;
			
			GUI.DrawTexture(new Rect(separatorPos, separatorPos6, separatorW7, separatorTexH7), separatorTexture);
			
			//Themes
			float themeOpenedXPos = 60 * screenRatio;
			// Themes use the same four-column spacing as wallpapers, 150 reference pixels apart,
			// starting at x 60.
			float themeOpenedYPos = separatorPos6 + 28 * screenRatioY;
			float themeOpenedW = 52 * screenRatio;
			float themeOpenedH = 77 * screenRatioY;
			
			float _XOffset2 = 150 * screenRatio;
			float _TitleXOffSet = 90 * screenRatioY;
			
			float themeOpenedBtnBcX = 100 * screenRatio;
			float themeOpenedBtnBcY = 26 * screenRatioY;
			
			float themeOpenedBtnBcV = 116 * screenRatioY;
			
			float themesBuyBcW = themeOpenedW + 36 * screenRatio;
			float themesBuyBcH = themeOpenedH + 20 * screenRatioY;
			
			// The selection background is 20 reference pixels taller than the theme image, so it
			// starts 10 above it: y − (97 − 77)/2.
			float SelThBY = themeOpenedYPos - (themesBuyBcH - themeOpenedH)/2;
			
			float SelThBW = 66 * screenRatio;
			float SelThBH = 0 * screenRatioY;
			
			float thBHorOff = 20 * screenRatio;
			float thBVerOff = 20 * screenRatioY;
			
			for(int i=0; i<4; i++)
			{
				// CURRENT_THEME marks the selected theme and THEME marks ownership; these are
				// separate keys with separate meanings.
				if(PlayerPrefs.GetInt(CURRENT_THEME + i.ToString()) == 1)
				{
					GUI.DrawTexture(new Rect(themeOpenedXPos - (themesBuyBcW - themeOpenedW)/2, SelThBY, themesBuyBcW, themesBuyBcH), buttonBcTexture);
				}
				// An unowned theme shows a lock, and its button buys the theme unless it is theme
				// 0.
				if(PlayerPrefs.GetInt(THEME + i.ToString()) == 0)
				{
					GUI.DrawTexture(new Rect(themeOpenedXPos + SelThBW, themeOpenedYPos + SelThBH, thBHorOff, thBVerOff), ballIsClosed);
					GUI.DrawTexture(new Rect(themeOpenedXPos, themeOpenedYPos, themeOpenedW, themeOpenedH), openedThemesArray[i]);
				
					if(GUI.Button(new Rect(themeOpenedXPos, themeOpenedYPos, themeOpenedW, themeOpenedH), "", logoGuiStyle))
					{  
						// Themes 1 to 3 cost 15000 points. Buying one selects it, marks it owned
						// and completes achievement 27 + i (28 to 30).
						if(i!=0)
						{
							
						  if(totalPoints >= 15000)
							{		    
								totalPoints -= 15000;
								PlayerPrefs.SetInt(TOTAL_POINTS, totalPoints);
						  		PlayerPrefs.SetInt(CURRENT_THEME + currentTheme.ToString(),0);
						  		currentTheme = i;
						  		PlayerPrefs.SetInt(CURRENT_THEME + currentTheme.ToString(), 1);
						  		PlayerPrefs.SetInt(THEME + i.ToString(), 1);
						  		
						  		achievementsManager.CompletAchievementAtIndex(27 + i);
						  							
							     NativePlugin.MessageBox(this.gameObject.name, "Congrats!!", "You unlocked new theme"
								,"Done", "");
								
								GetComponent<AudioSource>().PlayOneShot(chachingSound);
						  	}
						  	else
						  	{
						  		NativePlugin.MessageBox(this.gameObject.name, string.Empty, "You don't have enough points", string.Empty, "Ok");

						  	}
						}else 
						{
						  // Theme 0 is free: tapping it selects it and marks it owned.
						  PlayerPrefs.SetInt(CURRENT_THEME + currentTheme.ToString(),0);
						  currentTheme = 0;
						  PlayerPrefs.SetInt(CURRENT_THEME + currentTheme.ToString(), 1);
						  PlayerPrefs.SetInt(THEME + 0, 1);
						 
						}
					}
					if(i!=0)
					{
						GUI.Label(new Rect(themeOpenedXPos, themeOpenedYPos + themeOpenedBtnBcV, themeOpenedBtnBcX, themeOpenedBtnBcY ), "15000", littleFontStyle);
					}
				}else 
				{
					GUI.DrawTexture(new Rect(themeOpenedXPos, themeOpenedYPos, themeOpenedW, themeOpenedH), openedThemesArray[i]);

					// Tapping an owned theme only moves the selection key to it.
					if(GUI.Button(new Rect(themeOpenedXPos, themeOpenedYPos, themeOpenedW, themeOpenedH), "", logoGuiStyle))
					{
					 	PlayerPrefs.SetInt(CURRENT_THEME + currentTheme.ToString(),0);
						currentTheme = i;
						PlayerPrefs.SetInt(CURRENT_THEME + currentTheme.ToString(), 1);
					}
					
				} 
				GUI.DrawTexture(new Rect(themeOpenedXPos - (themeOpenedW/4), themeOpenedYPos + _TitleXOffSet, themeOpenedBtnBcX, themeOpenedBtnBcY), themeTitles[i]);
				

				
				themeOpenedXPos += _XOffset2;
			}
			float separatorPos10 = separatorPos6 + 194 * screenRatioY;
			
			GUI.DrawTexture(new Rect(separatorPos, separatorPos10, separatorW7, separatorTexH7), separatorTexture);
			
			//Baskets
			float basketLX = 30 * screenRatio;
			// The small and large baskets sit side by side, 140 reference pixels apart. The
			// highlight follows LARGE_BASKET_CHOSEN.
			float basketYPos = separatorPos10 + 28 * screenRatioY;
			

					
			float spBW = 116 * screenRatioY;
			float spBH = 118 * screenRatio;

			float sBH = 114 * screenRatioY;
			float sBVerOff = 20 * screenRatio;
			
			float stBX = 118 * screenRatio;
			float stBH = 114 * screenRatioY;
			float stBHorOff = 140 * screenRatio;
			
			float btOffS = 140 * screenRatio;
			
			//Small
			if(PlayerPrefs.GetInt(LARGE_BASKET_CHOSEN) == 0)
			{
				// 0 means the small basket is in use, so its background is drawn.
				GUI.DrawTexture(new Rect(basketLX, basketYPos, stBX, stBH + (6 * screenRatioY)), buttonBcTexture);
			}
			
			GUI.DrawTexture(new Rect(basketLX, basketYPos, spBH, sBH), smallBasketTexture);
			// Tapping the small basket only switches back to it; it has no price.
			if(GUI.Button(new Rect(basketLX, basketYPos, spBH, sBH), "", logoGuiStyle))
			{
				PlayerPrefs.SetInt(LARGE_BASKET_CHOSEN, 0);
			}
			
			//Large
			basketLX += btOffS;
			// The large basket's highlight appears once it is chosen.
			if(PlayerPrefs.GetInt(LARGE_BASKET_CHOSEN) == 1)
			{
				GUI.DrawTexture(new Rect(basketLX, basketYPos, spBH, sBH + (6 * screenRatioY)), buttonBcTexture);
			}
			
			GUI.DrawTexture(new Rect(basketLX, basketYPos + 6 * screenRatio, spBH, sBH), basketTexture);
			// An owned large basket is simply chosen. Otherwise a tap tries to buy it for
			// largeBasketPrice points and chooses it on success.
			if(GUI.Button(new Rect(basketLX, basketYPos, spBH, sBH), "", logoGuiStyle))
			{
				if(PlayerPrefs.GetInt(LARGE_BASKET) == 1)
				{
					GUI.DrawTexture(new Rect(basketLX, basketYPos - 6 * screenRatio, spBH, sBH), buttonBcTexture);
					PlayerPrefs.SetInt(LARGE_BASKET, 1);
					PlayerPrefs.SetInt(LARGE_BASKET_CHOSEN, 1);
				}
				else
				{
					int ballValue;

					// largeBasketPrice holds "50000", so ballValue becomes 50000.
					int.TryParse(largeBasketPrice, out ballValue);
					if(totalPoints >= ballValue)
					{
						totalPoints = totalPoints - ballValue;
						PlayerPrefs.SetInt(TOTAL_POINTS, totalPoints);
						PlayerPrefs.SetInt(LARGE_BASKET, 1);
						PlayerPrefs.SetInt(LARGE_BASKET_CHOSEN, 1);
						GUI.DrawTexture(new Rect(basketLX, basketYPos - 6 * screenRatio, spBH, sBH), buttonBcTexture);
						GetComponent<AudioSource>().PlayOneShot(chachingSound);
					}
					else
					{
						NativePlugin.MessageBox(this.gameObject.name, string.Empty, "You don't have enough points", string.Empty, "Ok");
					}
				}
			}
			// The price and lock show only until LARGE_BASKET is 1, whether it was bought with
			// points or in-app.
			if(PlayerPrefs.GetInt(LARGE_BASKET) == 0)
			{
				GUI.Label(new Rect(basketLX + sBVerOff, basketYPos + spBW, themeOpenedBtnBcX, themeOpenedBtnBcY), this.largeBasketPrice, littleFontStyle);
				GUI.DrawTexture(new Rect(basketLX + lockXOffset, basketYPos + btnBcHorOffSet, 20 * screenRatio, 20 * screenRatio), ballIsClosed);
			}
			
			// The final separator is at reference y 1462, near the bottom of the 270 to 1730
			// content range.
			float last_line = separatorPos10 + 194 * screenRatioY;
			GUI.DrawTexture(new Rect(separatorPos, last_line, separatorW7, separatorTexH7), separatorTexture);
			
			//Reset
			float ResXOff = (Screen.width - restoreInappTexture.width) / 2;
			float ResYOff = last_line + 14 * screenRatioY;
			
			float ResW = 128 * screenRatio;
			float ResH = 128 * screenRatioY;
			ResXOff = (Screen.width - restoreInappTexture.width * screenRatio) / 2;
			
			GUI.EndScrollView();
			GUI.EndGroup();
		}		
	}
	
	/// <summary>
	/// Maps a message-box button label to a tab: "Yes" opens the points tab and "Store" opens the
	/// store tab. "Store" matches the button offered after a point pack purchase.
	/// </summary>
	private void MessageButtonPressed(string arg)
	{
		if(arg == "Yes")
		{
			LoadMenuTab("GoToPoint");
		}
		if(arg == "Store")
		{
			LoadMenuTab("GoToStore");
		}
	}
	
	/// <summary>
	/// Draws the balance and one row per point pack with a buy button, followed by the watch-video
	/// button and the sponsored label.
	/// </summary>
	private void renderPointTab()
	{
		if(showPoint == true)
		{
			GUIStyle buttonStyle = new GUIStyle();
			pointListStartX = 40 * screenRatio;
			// The first row is drawn 10 reference pixels above this start, and rows are 82 apart:
			// 306, 388, 470, 552, 634, with the video button at 716.
			pointListStartY = 316 * screenRatioY;
			
			float titleWidth = 320 * screenRatio;
			float titleHeight = 40 * screenRatioY;
			float rowOffset = 82 * screenRatioY;
			float buyButtonXPos = 430 * screenRatio;
			
			pointListBuyButtonW = 173 * screenRatio;
			pointListBuyButtonHeight = 60 * screenRatioY;
			
			float totalPointsLabelYPos = 204 * screenRatioY;
			float totalPointsWidth = 300 * screenRatio;
			float totalPointsTexXPos = 300 * screenRatio;
			float totalPointsTexYPos = 200 * screenRatioY;
			float totalPointsHeight = 56 * screenRatioY;
			
			GUI.Label(new Rect(pointListStartX, totalPointsLabelYPos, titleWidth, titleHeight), "Total Points", fontStyleForInAppTitles);
			GUI.DrawTexture(new Rect(totalPointsTexXPos, totalPointsTexYPos, totalPointsWidth, totalPointsHeight), totalPointsShowTexture);
			
			float totalPointsShowXPos = 280 * screenRatio;
			float totalPointsShowYPos = 200 * screenRatioY;
			float scale = 1;
			
			GUI.Label(new Rect(totalPointsShowXPos, totalPointsShowYPos, totalPointsWidth, totalPointsHeight), totalPoints.ToString(), fontStyleForTotalPoints);
			
			// rowYPos places the rows, while pointListStartY advances in step and ends 10 below
			// rowYPos (726), where the sponsored label is placed.
			float rowYPos = pointListStartY - 10 * screenRatioY;
			for(int i=0; i<pointsPricesArrayToSave.Length; i++)
			{
				GUI.Label(new Rect(pointListStartX, rowYPos, titleWidth, pointListBuyButtonHeight), poitsNameToSave[i], fontStyleForInAppTitles);
				
				GUI.DrawTexture(new Rect(buyButtonXPos, rowYPos, pointListBuyButtonW * scale, pointListBuyButtonHeight * scale), pointListBuyButtonBc);
				// The buy button purchases by pointsInAppsIdsArray[i]; the result arrives in
				// purchaseSucceededEvent or purchaseFailedEvent.
				if(GUI.Button(new Rect(buyButtonXPos, rowYPos, pointListBuyButtonW, pointListBuyButtonHeight), "", buttonStyle))
				{
					GoogleIAB.purchaseProduct(pointsInAppsIdsArray[i]);
				}
				
				// Prices are copied only after an inventory has arrived since the last OnEnable,
				// so "Loading" stays until then.
				if(storeListRecived)
				{
					pointsPricesArray[i] = pointsPricesArrayToSave[i];
				}
				GUI.Label(new Rect(buyButtonXPos, rowYPos, pointListBuyButtonW, pointListBuyButtonHeight), pointsPricesArray[i], fontStyleForPrices);
				
				pointListStartY += rowOffset;
				rowYPos += rowOffset;
			}
			
			// Uses the row position reached after the loop, so the video button sits directly
			// below the last point pack.
			Rect watchVideoRect = new Rect(buyButtonXPos, rowYPos, pointListBuyButtonW * scale, pointListBuyButtonHeight * scale);
			GUI.DrawTexture(watchVideoRect, pointListBuyButtonBc);
			if(GUI.Button(watchVideoRect, "", buttonStyle))
			{
				NativePlugin.ShowVungle();
			}
			
			// Centers the watch-video image on the button. A 100-wide texture on a 173-wide button
			// at ratio 1 moves right by (173 − 100)/2 = 36.5.
			watchVideoRect.x += (watchVideoRect.width - m_watchVideoTxt.width * screenRatio * scale) / 2;
			watchVideoRect.y += (watchVideoRect.height - m_watchVideoTxt.height * screenRatioY * scale) / 2;
			watchVideoRect.width = m_watchVideoTxt.width * screenRatio * scale;
			watchVideoRect.height = m_watchVideoTxt.height * screenRatioY * scale;
			GUI.DrawTexture(watchVideoRect, m_watchVideoTxt);
			
			// The sponsored label is raised by an eighth of its own height from the final
			// pointListStartY.
			Rect sponsoredRect = new Rect(pointListStartX, pointListStartY, m_sponsoredVideoTxt.width * screenRatio, m_sponsoredVideoTxt.height * screenRatioY);
			sponsoredRect.y -= sponsoredRect.height / 8;
			GUI.DrawTexture(sponsoredRect, m_sponsoredVideoTxt);
		}
	}
	
	/// <summary>
	/// Re-reads the balance from PlayerPrefs so changes made outside this class appear on the next
	/// draw.
	/// </summary>
	public void UpdateTotalPoints()
	{
		totalPoints = PlayerPrefs.GetInt(TOTAL_POINTS);
	}
	#endregion
	
	/// <summary>
	/// Drives the objectives scroll from a single touch on phones and continues with a decaying
	/// fling after the finger lifts. Two or more touches stop both dragging and inertia for that
	/// frame.
	/// </summary>
	private void Scroll()
	{
		if(platform == "phone")
		{
			
			if (Input.touchCount == 1)
			{
				// The raw touch delta is added on every phase. A Moved phase then adds ten times
				// more, so a 5-pixel move scrolls 55.
				m_scrollPos.y += Input.GetTouch(0).deltaPosition.y;
				
				if (Input.GetTouch(0).phase == TouchPhase.Began) 
				{
					m_scrollVelocity = 0f;
				}
				if (Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					m_scrollPos.y += Input.GetTouch(0).deltaPosition.y * 10.0f;
				}
				if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					// A fling starts only if the last movement was at least 10 pixels. The
					// velocity is that distance divided by the touch's deltaTime, truncated to an
					// integer: 30 pixels over 0.02 s gives 1500 per second.
					if(Mathf.Abs(Input.GetTouch(0).deltaPosition.y) >= 10)
					{
						m_scrollVelocity = (int)(Input.GetTouch(0).deltaPosition.y / Input.GetTouch(0).deltaTime);
					}
					
					m_timeTouchPhaseEnded = Time.time;
				}	
			}
			else if (m_scrollVelocity != 0.0f)
			{
				// t goes from 0 to 1 over 0.5 s after release, and Lerp scales the velocity down
				// linearly. At t = 0.25 a 1500 fling moves 1125 per second, multiplied by the
				// frame's deltaTime.
				float t = (Time.time - m_timeTouchPhaseEnded) / m_inertiaDuration;
				float frameVelocity = Mathf.Lerp(m_scrollVelocity, 0.0f, t);
				m_scrollPos.y += frameVelocity * Time.deltaTime;
			
				if( t >= 1.0f )
				{
					m_scrollVelocity = 0.0f;
				}
			}
		}
	}
	
	/// <summary>
	/// Same drag and inertia logic as Scroll, applied to the store's scroll offset. It shares the
	/// velocity and release time fields with Scroll.
	/// </summary>
	private void ScrollStore()
	{
		if(platform == "phone")
		{
			
			if (Input.touchCount == 1)
			{
				m_scrollPosOfStore.y += Input.GetTouch(0).deltaPosition.y;
				
				if (Input.GetTouch(0).phase == TouchPhase.Began) 
				{
					m_scrollVelocity = 0f;
				}
				if (Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					m_scrollPosOfStore.y += Input.GetTouch(0).deltaPosition.y * 10.0f;
				}
				if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					if(Mathf.Abs(Input.GetTouch(0).deltaPosition.y) >= 10)
					{
						m_scrollVelocity = (int)(Input.GetTouch(0).deltaPosition.y / Input.GetTouch(0).deltaTime);
					}
					
					m_timeTouchPhaseEnded = Time.time;
				}	
			}
			else if (m_scrollVelocity != 0.0f)
			{
				float t = (Time.time - m_timeTouchPhaseEnded) / m_inertiaDuration;
				float frameVelocity = Mathf.Lerp(m_scrollVelocity, 0.0f, t);
				m_scrollPosOfStore.y += frameVelocity * Time.deltaTime;
			
				if( t >= 1.0f )
				{
					m_scrollVelocity = 0.0f;
				}
			}
		}
	}
	
	/// <summary>
	/// Windows and macOS editors, players and web players count as desktop, and Android and iPhone
	/// as phone. Any other platform leaves the field unchanged.
	/// </summary>
	private void DetectPlatform()
	{
		if(Application.platform == RuntimePlatform.WindowsEditor ||
			Application.platform == RuntimePlatform.WindowsPlayer ||
			Application.platform == RuntimePlatform.WindowsWebPlayer ||
			Application.platform == RuntimePlatform.OSXEditor ||
			Application.platform == RuntimePlatform.OSXPlayer ||
			Application.platform == RuntimePlatform.OSXWebPlayer)
		{
			platform = "desktop";		
		}
		if(Application.platform == RuntimePlatform.Android ||
		   Application.platform == RuntimePlatform.IPhonePlayer)
		{
			platform = "phone";
		}
	}

	/// <summary>
	/// Clears the restore flag, so later ball and mode purchases reuse the indices stored by the
	/// inventory handler.
	/// </summary>
	private void restoreTransactionsFailed( string str )
	{
		restoreInappsFinished = false;
	}
	
	private void restoreTransactionsFinished()
	{
	}

	/// <summary>
	/// Loaded from LARGE_BASKET_CHOSEN in Start on non-first runs; the store tab reads that key
	/// from PlayerPrefs directly.
	/// </summary>
	private int largeBasketChosen = 0;
	/// <summary>
	/// Set true by a non-empty inventory result and reset in OnEnable. It controls whether
	/// renderPointTab copies in the fetched prices.
	/// </summary>
	private bool storeListRecived ;
}
