/*
 * Runs the main menu scene: it keeps one object per manager tag, loads audio, tip and graphics
 * preferences from PlayerPrefs, lays out the panels relative to the camera, and then turns clicks
 * or taps into menu actions. Update calls Interact, GetSlidersRay and ChangeSliders in that order,
 * and they share the ray field: a press aims it to grab a slider thumb, a release aims it at
 * buttons, and a hit resets it. Button tags go either to the LoadCond coroutine, which opens and
 * closes panels and starts the game, or to Settings.
 */
using UnityEngine;
using System.Collections;

public class menu : MonoBehaviour
{
    //Gamecenter leaderboard id
    private const string GAMECENTER_LEADERBOARD_ID = "com.calnovia.BasketballMachine";

    /// <summary>
    /// True while a panel is opening or open. Play, Settings, Info and Store set it true when they
    /// open, and the close branches clear it. Every opening branch in LoadCond, Scores included,
    /// runs only while it is false, so two panels can't open at once.
    /// </summary>
    private bool isMenuActionAvailable = false;
	/// <summary>
	/// Set by DetectPlatform to "desktop" or "phone". On any other platform it stays empty, and no
	/// input branch reads the mouse or touches.
	/// </summary>
	string platform = string.Empty;
	/// <summary>
	/// Holds the last external or tip action: "news", "rate", "more", "TipOn" or "TipOff", or the
	/// string "null" after a phone touch ends. Settings and LoadCond compare against it to skip
	/// repeating the same action.
	/// </summary>
	string currentMenuCondition = "null";
	/// <summary>
	/// Panel roots found by name in Init. Start and the later handlers use them, so Init must run
	/// before any of them.
	/// </summary>
	GameObject mainButtons,settingObj,scoresObj,infoObj,loadObj,storeObject;

	TextMesh scoreText;

    public Texture2D [] tips;
    public Texture2D bigBG;
    public Texture2D highScoresiPad;
	public Texture2D iphone_5_bg;
	/// <summary>
	/// Quality level stored under "graphics". Settings sets it to 0, 2 or 4, and SaveSettings
	/// passes it to QualitySettings.SetQualityLevel.
	/// </summary>
	int gameGraphicsMode;
    public Texture2D minBG;

    public Material iPadCheckBox;
    public Material iPadCheckBoxBc;

    public Texture2D lowModeActive;
    public Texture2D lowModeNoActive;
    public Texture2D mediumModeActive;
    public Texture2D mediumModeNoActive;
    public Texture2D highModeActive;
    public Texture2D highModeNoActive;
	
	/// <summary>
	/// In-memory tips preference; SaveSettings writes it to PlayerPrefs "tips" as 1 for true and 0
	/// for false.
	/// </summary>
	bool tooltip = true;
	
	/// <summary>
	/// GetSlidersRay sets it when a press hits the matching thumb, and Interact clears it on
	/// release. While it is true, ChangeSliders moves that thumb every frame.
	/// </summary>
	bool soundSliderMove;
 	bool musicSliderMove;
	
	public AudioClip menuSound;
	public AudioClip gameSound;
	/// <summary>
	/// Shared pick ray. GetSlidersRay aims it on a press and Interact on a release, and each
	/// replaces it with a default Ray after a hit so the same tap isn't processed twice.
	/// </summary>
	Ray ray;

    public string newsURL; 
    public string moreURL; 
    public string rateURL;
    
    /// <summary>
    /// Best score read from PlayerPrefs "high", or 0 if the key is absent. Init shows it in the
    /// highscore TextMesh.
    /// </summary>
    int high;
	
	/// <summary>
	/// Current music and sound volumes, saved under PlayerPrefs "music" and "sound".
	/// </summary>
	float musicsSliderValue;
	float soundsSliderValue;
	
	public GUISkin controlsguiskin;
	
    bool settingsAnimationHasDone;
	
	public GameObject soundSliderThumb;
	public GameObject musicSliderThumb;

	float mousePrevPos;
    /// <summary>
    /// Looked up in Start on the object named AchievementsManager. Settings uses it to complete
    /// achievement 0 when the rate prompt opens.
    /// </summary>
    private AchievementsManager achievementsManager;

    void Awake()
    {
        // Keeps index 0 of each tag group and destroys the rest, so only one object per tag
        // remains. For example, three AchMgr objects leave just the first one found.
        GameObject[] AchMgr = GameObject.FindGameObjectsWithTag("AchMgr");
        if (AchMgr.Length > 1)
		{
            for (int i = 1; i < AchMgr.Length; i++)
			{
                Destroy(AchMgr[i]);
            }
        }
        GameObject[] EtcMgr = GameObject.FindGameObjectsWithTag("EtcMgr");
        if (EtcMgr.Length > 1)
        {
            for (int i = 1; i < EtcMgr.Length; i++)
            {
                Destroy(EtcMgr[i]);
            }
        }
        GameObject[] SkMgr = GameObject.FindGameObjectsWithTag("SkMgr");

        if (SkMgr.Length > 1)
        {
            for (int i = 1; i < SkMgr.Length; i++)
            {
                Destroy(SkMgr[i]);
            }
        }
        GameObject[] GcMgr = GameObject.FindGameObjectsWithTag("GcMgr");
        if (GcMgr.Length > 1)
        {
            for (int i = 1; i < GcMgr.Length; i++)
            {
                Destroy(GcMgr[i]);
            }
        }

        NativePlugin.InitNativeStuff(gameObject.name);
    }

    void OnEnable()
    {
        // Runs on every enable, so the plugin's interstitial shows whenever this component becomes
        // active, including the first time.
        NativePlugin.ShowCharboostInterstitial();
    }

    void Start()
    {
            // Writes BonusPercentage back with its own value, or 0 when it is missing, so the key
            // exists from here on.
            PlayerPrefs.SetInt("BonusPercentage", PlayerPrefs.GetInt("BonusPercentage", 0));

        // Needs an object named AchievementsManager in the scene. If it is missing, Find returns
        // null and the GetComponent call throws.
        achievementsManager = GameObject.Find("AchievementsManager").GetComponent<AchievementsManager>();

		PlayGameServices.setToastSettings(GPGToastPlacement.BOTTOM_CENTER);
		// Starts authentication only when no player is signed in yet.
		if(!PlayGameServices.isSignedIn())
		{
			PlayGameServices.authenticate();
		}//if
		
        // The order matters. DetectPlatform fills platform for input handling, LoadSettings needs
        // the slider thumbs and tip objects, and Init finds storeObject, which the next lines
        // rescale.
        ray=new Ray();
        DetectPlatform();
        LoadSettings();
        Init();

        Time.timeScale=1;
        // Replaces the y scale that Init just gave storeObject with a fixed value and keeps Init's
        // x and z.
        storeObject.transform.localScale = new Vector3(storeObject.transform.localScale.x, 3.961643f, storeObject.transform.localScale.z);
        // Persists defaults and the graphics level on first run. gameGraphicsMode is the stored
        // choice, 0 until one is made.
        SaveSettings();
        // Releases assets that nothing references once the menu is set up.
        Resources.UnloadUnusedAssets();
        
		if(GoogleAnalytics.instance!=null)
		GoogleAnalytics.instance.LogScreen("Main Menu");
    }
    
    bool isIpad()
    {
        // Always false, so Init and ChangeSliders never take their iPad branches.
        return false;
    }

    bool isIphone5()
    {
        // Always true, so Init always applies the iPhone 5 layout and background.
        return true;
    }

	void dismissed()
	{
		// Cycles currentMenuCondition: news becomes more, more becomes news, and rate becomes
		// news. Any other value stays unchanged.
		if(currentMenuCondition=="news")	
        	currentMenuCondition="more";
	   	else if(currentMenuCondition=="more")
         	currentMenuCondition="news";
      	else if(currentMenuCondition=="rate")
          	currentMenuCondition="news";
	}
	/// <summary>
	/// Desktop covers the OS X and Windows editor, player and web player. Phone covers iPhone and
	/// Android. Any other platform leaves platform empty.
	/// </summary>
	void DetectPlatform()
	{
		//detect desktop
		if((Application.platform == RuntimePlatform.OSXWebPlayer)||(Application.platform == RuntimePlatform.OSXEditor)||(Application.platform == RuntimePlatform.OSXPlayer)||(Application.platform == RuntimePlatform.WindowsPlayer)||(Application.platform == RuntimePlatform.WindowsEditor)||(Application.platform == RuntimePlatform.WindowsWebPlayer))
		{
			platform="desktop";
		}
		//detect phone
		if((Application.platform == RuntimePlatform.IPhonePlayer)||(Application.platform == RuntimePlatform.Android))
		{
			platform="phone";
		}
	}
	void LoadSettings()
	{
		// Defaults are written only when none of the three keys exist, so a player who saved any
		// one of them keeps the saved values.
		if(!PlayerPrefs.HasKey("music") && !PlayerPrefs.HasKey("sound") && !PlayerPrefs.HasKey("tips"))
        {
            PlayerPrefs.SetFloat("music",0.5f);
            PlayerPrefs.SetFloat("sound",0.7f);
			PlayerPrefs.SetInt("tips",1);
        }
		// With no saved thumb positions, both thumbs sit at x 0.3 no matter what the 0.5 and 0.7
		// default volumes are. Otherwise the stored x positions are restored.
		if(!PlayerPrefs.HasKey("musicslidervalue") && !PlayerPrefs.HasKey("soundslidervalue"))
		{
			//set slider at default position
			soundSliderThumb.transform.localPosition=new Vector3(0.3f,soundSliderThumb.transform.localPosition.y,soundSliderThumb.transform.localPosition.z);
			musicSliderThumb.transform.localPosition=new Vector3(0.3f,musicSliderThumb.transform.localPosition.y,musicSliderThumb.transform.localPosition.z);
		}
		else
		{
			soundSliderThumb.transform.localPosition=new Vector3(PlayerPrefs.GetFloat("soundslidervalue"),soundSliderThumb.transform.localPosition.y,soundSliderThumb.transform.localPosition.z);
			musicSliderThumb.transform.localPosition=new Vector3(PlayerPrefs.GetFloat("musicslidervalue"),musicSliderThumb.transform.localPosition.y,musicSliderThumb.transform.localPosition.z);
		}
		

        // GetFloat returns 0 for a missing key, which happens when only some of the three keys
        // above already existed.
        musicsSliderValue=PlayerPrefs.GetFloat("music");
        soundsSliderValue=PlayerPrefs.GetFloat("sound");

			
        // A tips value of 0 hides the TipsOnButton renderer. In both cases the TipOn collider
        // stays enabled, so the toggle can still be tapped.
        if(PlayerPrefs.GetInt("tips")==0)
        {
            GameObject.Find("TipsOnButton").renderer.enabled=false;
            GameObject.Find("TipOn").collider.enabled=true;
            tooltip=false;
        }
        else
        {
            tooltip=true;
            GameObject.Find("TipsOnButton").renderer.enabled=true;
            GameObject.Find("TipOn").collider.enabled = true;
        }
        if(PlayerPrefs.HasKey("high"))
        {
            high=PlayerPrefs.GetInt("high");
        }

		
        // This object's AudioSource plays the UI sounds at the sound volume. PlayMainMenuSound
        // plays the music at the music volume and starts here.
        audio.volume = soundsSliderValue;
        GameObject.Find("PlayMainMenuSound").audio.volume=musicsSliderValue;
		GameObject.Find("PlayMainMenuSound").audio.Play();
    }
	
	void SaveSettings()
	{
		// Called from Start and from SettingClose, so a graphics choice made in Settings is
		// applied only at those points. SetQualityLevel applies the level at once as well as
		// storing it.
		if(!tooltip)
            PlayerPrefs.SetInt("tips",0);
        if(tooltip)
            PlayerPrefs.SetInt("tips",1);


		PlayerPrefs.SetInt("graphics",gameGraphicsMode);
		QualitySettings.SetQualityLevel(gameGraphicsMode);
		
        PlayerPrefs.SetFloat("sound",soundsSliderValue);
        PlayerPrefs.SetFloat("music",musicsSliderValue);
	}

    void Init()
    {
        initGraphics();
		GameObject menuObj=GameObject.Find("Menu").gameObject;
        GameObject buttonHolder=GameObject.Find("MenuBtn").gameObject;
		GameObject moreApp=GameObject.Find("MoreApps").gameObject;
		GameObject settingsB=GameObject.Find("settings_button").gameObject;
		
		mainButtons=GameObject.Find("MainButtons").gameObject;
		infoObj=GameObject.Find("InfoBoard").gameObject;
		scoresObj=GameObject.Find("ScoresBoard").gameObject;
		settingObj=GameObject.Find("SettingsBoard").gameObject;
		loadObj=GameObject.Find("LoadBoard").gameObject;
		storeObject=GameObject.Find("StoreBoard").gameObject;
        GameObject closeInfoB = GameObject.Find("infoClose").gameObject;

        //init background
		menuObj.transform.localScale = camera.ViewportToWorldPoint(new Vector3(1.0f,1.0f,10.0f+camera.nearClipPlane));
        buttonHolder.transform.localScale=new Vector3(menuObj.transform.localScale.x,menuObj.transform.localScale.x,1f);
        buttonHolder.transform.position=new Vector3(menuObj.transform.position.x,menuObj.transform.position.y,menuObj.transform.position.z-3.1f);
		
		infoObj.transform.localScale=new Vector3(menuObj.transform.localScale.x,menuObj.transform.localScale.x,1f);
        infoObj.transform.position=new Vector3(menuObj.transform.position.x,menuObj.transform.position.y,menuObj.transform.position.z-3.11f);

        // Moves More Apps to local y 0.8 and lowers the settings button by 0.2.
        if (isIphone5())
        {
            Vector3 buttonMorePos = moreApp.transform.localPosition;
            Vector3 buttonSettingsPos = settingsB.transform.localPosition;
            buttonMorePos.y = 0.8f;
            buttonSettingsPos.y -= 0.2f;
            moreApp.transform.localPosition = buttonMorePos;
            settingsB.transform.localPosition = buttonSettingsPos;
        }
		
        // Unlike the other panels, scores takes the menu's y scale for its y, and it keeps its own
        // x and y position, changing only z.
        scoresObj.transform.localScale=new Vector3(menuObj.transform.localScale.x,menuObj.transform.localScale.y,1f);
        scoresObj.transform.position=new Vector3(scoresObj.transform.position.x,scoresObj.transform.position.y,menuObj.transform.position.z-3.11f);


		settingObj.transform.localScale=new Vector3(menuObj.transform.localScale.x,menuObj.transform.localScale.x,1f);
        settingObj.transform.position=new Vector3(menuObj.transform.position.x,menuObj.transform.position.y,menuObj.transform.position.z-3.11f);
		
		storeObject.transform.localScale=new Vector3(menuObj.transform.localScale.x,menuObj.transform.localScale.x,1f);
		storeObject.transform.position=new Vector3(menuObj.transform.position.x,menuObj.transform.position.y,menuObj.transform.position.z-3.11f);

		loadObj.transform.localScale=new Vector3(menuObj.transform.localScale.x,menuObj.transform.localScale.x,1f);
        loadObj.transform.position=new Vector3(menuObj.transform.position.x,menuObj.transform.position.y,menuObj.transform.position.z-3.11f);

		//init score table
		scoreText=GameObject.Find("highscore").gameObject.GetComponent<TextMesh>();
		// The iPhone 5 branch also resizes the scores and info panels and places the score text,
		// the close button and the share buttons at fixed local positions.
		if(isIpad())
		{
			GameObject.Find("mainBG").renderer.material.mainTexture=bigBG;
		}
		else if(isIphone5())
		{
            GameObject.Find("mainBG").renderer.material.mainTexture=iphone_5_bg;
			scoresObj.transform.localScale=new Vector3(scoresObj.transform.localScale.x,5.061847f, scoresObj.transform.localScale.z);
            infoObj.transform.localScale = new Vector3(4.114178f,4.114178f,1f);
            GameObject closePanel = GameObject.Find("scoreClose");
            GameObject scorePanel = GameObject.Find("ScorePanel");
            GameObject gcscore = GameObject.Find("highscore");
            GameObject fbshare = GameObject.Find("FBButton");
            GameObject gcshare = GameObject.Find("GCButton");

            gcscore.transform.localPosition = new Vector3(gcscore.transform.localPosition.x, 0.4359153f, -0.9179356f);

            closePanel.transform.localPosition = new Vector3(closePanel.transform.localPosition.x, 0.546f, closePanel.transform.localPosition.z);
            scorePanel.transform.localScale = new Vector3(scorePanel.transform.localScale.x, 1.035f, scorePanel.transform.localScale.z);

            fbshare.transform.localPosition = new Vector3(0.38f, -.55f, fbshare.transform.localPosition.z);
            gcshare.transform.localPosition = new Vector3(-.38f, -0.55f, gcshare.transform.localPosition.z);
        }
		else
		{
			GameObject.Find("mainBG").renderer.material.mainTexture=minBG;
		}

		// The store root stays active. OpenStore and StoreClose show and hide it through the
		// content animations of its cont child.
		settingObj.SetActive(false);
        scoresObj.SetActive(false);
		infoObj.SetActive(false);
        loadObj.SetActive(false);
		scoreText.text=high.ToString();
		
		if(isIphone5())
		{
			mainButtons.transform.position=new Vector3(mainButtons.transform.position.x, -0.1f, mainButtons.transform.position.z);
		}
		
		
        mainButtons.animation.Play("mainMenu_In");
    }

    void initGraphics()
    {
        // A missing key reads as 0.
        gameGraphicsMode=PlayerPrefs.GetInt("graphics");
    }
    
    void Update()
    {
        // Interact runs first, so a release ends dragging before ChangeSliders runs. GetSlidersRay
        // then handles new presses in the same frame.
        Interact();
		GetSlidersRay();
		ChangeSliders();
    }

	void ChangeSliders()
	{
		// Screen x offset subtracted from the pointer before it is mapped onto the slider. The 350
		// value is for iPad, which isIpad never reports.
		float mshift=219f;
		if(isIpad())
			mshift=350f;
		
		if(soundSliderMove)
		{
			float mouseScreenPosx=0f;
			if(platform=="desktop")
			{
				mouseScreenPosx=Input.mousePosition.x-mshift;//219
			}
			else if(platform=="phone")
			{
				// Reads touch 0, which may not be the touch that grabbed the thumb.
				mouseScreenPosx=Input.GetTouch(0).position.x-mshift;
			}
			
			if(mouseScreenPosx>370f)
				mouseScreenPosx=370f;
			
			if(mouseScreenPosx<=70.2)
				mouseScreenPosx=70.2f;
			
			// The offset is clamped to the range 70.2 to 370 and then mapped linearly. 70.2 gives
			// a thumb x of 0.045 and a volume of about -0.0006; 370 gives about 0.4947 and 0.899.
			// Example: a desktop mouse at x 400 gives 181, a thumb x of (181-40.2)*0.0015=0.2112
			// and a volume of 2*(0.2112-0.0453)=0.3318.
			float sliderValue = (mouseScreenPosx - 40.2f) * 0.0015f;
			soundSliderThumb.transform.localPosition=new Vector3(sliderValue,soundSliderThumb.transform.localPosition.y,soundSliderThumb.transform.localPosition.z);
            soundsSliderValue = 2f * (sliderValue - 0.0453f);
			audio.volume = soundsSliderValue;
			// The volume and the thumb x are both saved every frame while dragging, so
			// LoadSettings can restore them even if the panel is never closed.
			PlayerPrefs.SetFloat("sound",soundsSliderValue);
			PlayerPrefs.SetFloat("soundslidervalue",sliderValue);
		}//if
		
		
		if(musicSliderMove)
		{	
			float mouseScreenPosx=0f;
			if(platform=="desktop")
			{
				mouseScreenPosx=Input.mousePosition.x-mshift;//219
			}
			else if(platform=="phone")
			{
				mouseScreenPosx=Input.GetTouch(0).position.x-mshift;
			}
			

			
			if(mouseScreenPosx>370f)
				mouseScreenPosx=370f;
			
			if(mouseScreenPosx<=70.2)
				mouseScreenPosx=70.2f;
			
			float sliderValue = (mouseScreenPosx - 40.2f) * 0.0015f;
			musicSliderThumb.transform.localPosition=new Vector3(sliderValue,musicSliderThumb.transform.localPosition.y,musicSliderThumb.transform.localPosition.z);
            musicsSliderValue = 2f * (sliderValue - 0.0453f);
			// Music volume goes to the PlayMainMenuSound source, not to this object's own source.
			GameObject.Find("PlayMainMenuSound").audio.volume=musicsSliderValue;
			PlayerPrefs.SetFloat("music",musicsSliderValue);
			PlayerPrefs.SetFloat("musicslidervalue",sliderValue);
		}//if
	}
	
		
	
	void GetSlidersRay()
	{
		if(platform=="phone")
		{	
			// Only touches that begin this frame aim the ray. If several begin, the last one in
			// the list wins.
			for(int i=0;i<Input.touchCount;i++)
			{	
				if(Input.GetTouch(i).phase==TouchPhase.Began)
				{
							ray = Camera.main.ScreenPointToRay(new Vector3(Input.GetTouch(i).position.x,Input.GetTouch(i).position.y,0f));
				}//if
			}//for
		}//if
		
		if(platform=="desktop")
		{
			if(Input.GetMouseButtonDown(0))
			{
				ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0f));
			}//if
		}//if
		RaycastHit hit;
		// Any hit resets the ray, even a hit on a non-thumb object, so Interact won't cast the
		// press ray again. Only a thumb hit starts a drag, and grabbing one thumb releases the
		// other.
		if(Physics.Raycast(ray,out hit,1000f))
		{			
            string collisionObjectName=hit.collider.name;
			
			if(collisionObjectName=="thumb_sound" || collisionObjectName=="thumb_music")
				{
                    if(collisionObjectName=="thumb_sound")
                    {
						soundSliderMove=true;
						musicSliderMove=false;
                    }//if
					
                    if(collisionObjectName=="thumb_music")
                    {
						soundSliderMove=false;
						musicSliderMove=true;
                    }//if
				}//if
			hit=new RaycastHit();
			ray=new Ray();
		}//if raycast
	}//GetSlidersRay
	
    void Interact()
    {
		
        if (platform=="phone")
        {
			for(int i=0;i<Input.touchCount;i++)
			{	
				// On phone, a touch end also resets currentMenuCondition to "null". So the repeat
				// checks in Settings and LoadCond block a second tap only on desktop.
				if(Input.GetTouch(i).phase==TouchPhase.Ended)
				{
					currentMenuCondition="null";
					ray = Camera.main.ScreenPointToRay(new Vector3(Input.GetTouch(i).position.x,Input.GetTouch(i).position.y,0f));
					soundSliderMove = false;
					musicSliderMove = false;
				}//if
			}//for
		}//if
		
		if(platform=="desktop")
			{
				if(Input.GetMouseButtonUp(0))
				{
					soundSliderMove = false;
					musicSliderMove = false;
					ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0f));
				}//if
			}//if
        
		RaycastHit hit;
		// A miss keeps the ray, so it is cast again each frame until a later press or release
		// replaces it.
		if(Physics.Raycast(ray,out hit,1000f))
		{			
            string collisionObjectTag=hit.collider.gameObject.tag;
			
			// Tags in this list are settings or store-tab controls and go to Settings. Every other
			// tag, including "Untagged", goes to LoadCond as a condition string, which does
			// nothing if no branch matches.
			if(collisionObjectTag!="Music" && collisionObjectTag!="Sound" && collisionObjectTag!="TipOn" && collisionObjectTag!="TipOff" && collisionObjectTag!="news" && collisionObjectTag!="rate" && collisionObjectTag!="more" && collisionObjectTag!="graphics_low" && collisionObjectTag!="graphics_medium" && collisionObjectTag!="graphics_high" && collisionObjectTag!="thumb_sound" && collisionObjectTag!="thumb_music" && collisionObjectTag!= "GoToObjectives" && collisionObjectTag!= "GoToStore" && collisionObjectTag!= "GoToPoint")
			{	
				StartCoroutine(LoadCond(collisionObjectTag));
			}
			else
			{
				Settings(collisionObjectTag,hit);
			}//if
		
			hit=new RaycastHit();
			ray=new Ray();
		}
		
	
	}//interact
	
    IEnumerator LoadCond(string cond)
    {
		// This is a separate if ahead of the chain below, so "MoreApps" matches none of the later
		// branches.
		if(cond=="MoreApps" && currentMenuCondition!="more")
		{
			NativePlugin.ShowMoreApps();
			currentMenuCondition="more";
		}

        // Play locks the menu, hides the settings and More Apps controls, shows the load board and
        // waits 2 seconds. It then starts loading game_FREE asynchronously.
        if(cond=="Play")
        {
            if(currentMenuCondition!="Play" && !isMenuActionAvailable)
            {
                isMenuActionAvailable=true;
                GameObject.Find("settings_button").renderer.enabled=false;
                GameObject.Find("MoreApps").collider.enabled=false;
                GameObject.Find("settings_button").collider.enabled=false;
                settingsAnimationHasDone=false;
                mainButtons.animation.Play("mainMenu_Out");
                loadObj.SetActive(true);
                audio.PlayOneShot(menuSound);
                Resources.UnloadUnusedAssets();
                yield return new WaitForSeconds(2f);
                Application.LoadLevelAsync("game_FREE");
            }
        }
		else if(cond=="Settings" && !isMenuActionAvailable)
        {
            isMenuActionAvailable=true;
            print("settings button press");
			GameObject.Find("settings_button").renderer.enabled=false;
			GameObject.Find("MoreApps").collider.enabled=false;
			GameObject.Find("settings_button").collider.enabled=false;
            
            mainButtons.animation.Play("mainMenu_Out");
            audio.PlayOneShot(menuSound);
            yield return new WaitForSeconds(0.1f);
            settingObj.SetActive(true);
			initGraphics();
            yield return new WaitForSeconds(0.4f);
            settingsAnimationHasDone=true;
			if(GoogleAnalytics.instance!=null)
			GoogleAnalytics.instance.LogScreen("Settings Menu");
        }
        else if(cond=="Scores" && !isMenuActionAvailable)
        {
            audio.PlayOneShot(menuSound);
            PlayGameServices.showLeaderboard(PlayGameServices.s_leaderBoardID, GPGLeaderboardTimeScope.AllTime);
			if(GoogleAnalytics.instance!=null)
			GoogleAnalytics.instance.LogScreen("Scores Menu");
        }
        else if(cond=="Info" && !isMenuActionAvailable)
        {
            isMenuActionAvailable = true;
			GameObject.Find("Info").renderer.enabled=false;
		    GameObject.Find("settings_button").renderer.enabled=false;
        
			GameObject.Find("Info").collider.enabled=false;
			GameObject.Find("settings_button").collider.enabled=false;
            
            mainButtons.animation.Play("mainMenu_Out");
            audio.PlayOneShot(menuSound);
            yield return new WaitForSeconds(0.1f);
            infoObj.SetActive(true);
			if(GoogleAnalytics.instance!=null)
			GoogleAnalytics.instance.LogScreen("Info Menu");
        }
        else if(cond=="SettingClose")
        {
            isMenuActionAvailable=false;
			GameObject.Find("settings_button").renderer.enabled=true;
			GameObject.Find("MoreApps").collider.enabled=true;
			GameObject.Find("settings_button").collider.enabled=true;
            
            settingsAnimationHasDone=false;
            SaveSettings();
            mainButtons.animation.Play("mainMenu_In");
            settingObj.transform.Find("cont").animation.Play("content_Out");
            audio.PlayOneShot(menuSound);
            yield return new WaitForSeconds(0.2f);
            settingObj.SetActive(false);
			NativePlugin.ShowCharboostInterstitial();
			if(GoogleAnalytics.instance!=null)
			GoogleAnalytics.instance.LogScreen("Main Menu");
        }
        else if(cond=="scoreClose")
        {
            isMenuActionAvailable = false;
			GameObject.Find("settings_button").renderer.enabled=true;
			GameObject.Find("MoreApps").collider.enabled=true;
			GameObject.Find("settings_button").collider.enabled=true;
        
            mainButtons.animation.Play("mainMenu_In");
            scoresObj.transform.Find("cont").animation.Play("content_Out");
            yield return new WaitForSeconds(0.2f);
			scoresObj.GetComponentInChildren<HighScoreFriendsRetriver>().enabled = false;
            scoresObj.SetActive(false);
            audio.PlayOneShot(menuSound);
            settingsAnimationHasDone=false;
			NativePlugin.ShowCharboostInterstitial();
			if(GoogleAnalytics.instance!=null)
			GoogleAnalytics.instance.LogScreen("Main Menu");
        }
        else if(cond=="infoClose")
        {
            isMenuActionAvailable = false;
			GameObject.Find("settings_button").renderer.enabled=true;
			GameObject.Find("MoreApps").collider.enabled=true;
			GameObject.Find("settings_button").collider.enabled=true;
			GameObject.Find("Info").renderer.enabled=true;
			GameObject.Find("Info").collider.enabled=true;
            
            mainButtons.animation.Play("mainMenu_In");
            infoObj.transform.Find("cont").animation.Play("content_Out");
            audio.PlayOneShot(menuSound);
            yield return new WaitForSeconds(0.2f);
            infoObj.SetActive(false);
			settingsAnimationHasDone=false;
			NativePlugin.ShowCharboostInterstitial();
			if(GoogleAnalytics.instance!=null)
			GoogleAnalytics.instance.LogScreen("Main Menu");
        }
        else if(cond=="Store" && !isMenuActionAvailable)
        {
            StartCoroutine(OpenStore());
			
			if(GoogleAnalytics.instance!=null)
			GoogleAnalytics.instance.LogScreen("Store Menu");
        }
        else if(cond == "StoreClose")
        {
            // Acts only while one of the store's three tabs is showing. It clears all three flags,
            // waits 0.1 seconds before the content out animation, then 0.5 seconds more before
            // ResetOnClose.
            if(storeObject.GetComponentInChildren<StoreRenderer>().ShowStore || storeObject.GetComponentInChildren<StoreRenderer>().ShowPoint || storeObject.GetComponentInChildren<StoreRenderer>().ShowObjectives)
            {
                isMenuActionAvailable = false;
                GameObject.Find("settings_button").renderer.enabled=true;
                GameObject.Find("MoreApps").collider.enabled=true;
                GameObject.Find("settings_button").collider.enabled=true;
                if(storeObject.GetComponentInChildren<StoreRenderer>().ShowObjectives)
                {
                    storeObject.GetComponentInChildren<StoreRenderer>().ShowObjectives = false;
                }
                if(storeObject.GetComponentInChildren<StoreRenderer>().ShowPoint)
                {
                    storeObject.GetComponentInChildren<StoreRenderer>().ShowPoint = false;
                }
                if(storeObject.GetComponentInChildren<StoreRenderer>().ShowStore)
                {
                    storeObject.GetComponentInChildren<StoreRenderer>().ShowStore = false;
                }
                mainButtons.animation.Play("mainMenu_In");
                storeObject.GetComponentInChildren<StoreRenderer>().StoreMenuLoaded = false;
                audio.PlayOneShot(menuSound);
                yield return new WaitForSeconds(0.1f);
                storeObject.transform.Find("cont").animation.Play("content_Out");
                yield return new WaitForSeconds(0.5f);
                storeObject.GetComponentInChildren<StoreRenderer>().ResetOnClose();
                NativePlugin.ShowCharboostInterstitial();
				if(GoogleAnalytics.instance!=null)
				GoogleAnalytics.instance.LogScreen("Main Menu");
            }
        }
    }//LoadCond
	
	void ChangeQualityInThread(int quality)
	{
	}
	
	/// <summary>
	/// Sets the quality level between two 0.5-second waits. The change lands half a second after
	/// start, and the coroutine ends a second after start.
	/// </summary>
	IEnumerator ChangeQualityLevelWithQualityQueue(int quality)
	{
		yield return new WaitForSeconds(0.5f);
		QualitySettings.SetQualityLevel(quality);
		yield return new WaitForSeconds(0.5f);
	}
	
    /// <summary>
    /// Handles taps whose tag is in Interact's settings list. The graphics buttons swap the three
    /// button textures and set gameGraphicsMode to 0, 2 or 4, which takes effect only when
    /// SettingClose calls SaveSettings.
    /// </summary>
    void Settings(string cond,RaycastHit hit)
    {
		if(cond=="graphics_low")
		{
			audio.PlayOneShot(menuSound);
            GameObject.Find("graphics_low").renderer.material.mainTexture=lowModeActive;
            GameObject.Find("graphics_medium").renderer.material.mainTexture=mediumModeNoActive;
            GameObject.Find("graphics_high").renderer.material.mainTexture=highModeNoActive;
			gameGraphicsMode=0;
		}//if
		if(cond=="graphics_medium")
		{
			audio.PlayOneShot(menuSound);
            GameObject.Find("graphics_low").renderer.material.mainTexture=lowModeNoActive;
            GameObject.Find("graphics_medium").renderer.material.mainTexture=mediumModeActive;
            GameObject.Find("graphics_high").renderer.material.mainTexture=highModeNoActive;
			
			gameGraphicsMode=2;
			
		}//if
		if(cond=="graphics_high")
		{
			audio.PlayOneShot(menuSound);
            GameObject.Find("graphics_low").renderer.material.mainTexture=lowModeNoActive;
            GameObject.Find("graphics_medium").renderer.material.mainTexture=mediumModeNoActive;
            GameObject.Find("graphics_high").renderer.material.mainTexture=highModeActive;
			
			gameGraphicsMode=4;
		}//if
            
		
            // Checks the collider name, not cond, so any hit on the TipOn collider flips tooltip.
            // Tips then updates the button and the collider.
            if(hit.collider.name=="TipOn")
            {
                if(!tooltip)
                {
                    tooltip=true;
                    StartCoroutine(Tips("on"));
                }
                else if(tooltip)
                {
                    tooltip=false;
                    StartCoroutine(Tips("off")); 
                }
            }//if
            
        // News, rate and MoreApps each fire once per condition and then return. Another tap with
        // the same condition does nothing until currentMenuCondition changes.
        if(cond== "news" && currentMenuCondition != "news")
        {
			currentMenuCondition = "news";	
			return;
		}

        if(cond == "rate" && currentMenuCondition != "rate")
        {
            NativePlugin.ShowRateUS();
            currentMenuCondition = "rate";
            // Opening the rate prompt also completes achievement 0.
            achievementsManager.CompletAchievementAtIndex(0);
            return;
        }

		if(cond == "MoreApps" && currentMenuCondition != "more")
		{
			NativePlugin.ShowMoreApps();
            currentMenuCondition = "more";
			return;
		}
    }//Settings
   
   
   void changeTipzColliders()
   {
		Transform aux1=GameObject.Find("TipOff").collider.transform;
		Transform aux2=GameObject.Find("TipOn").collider.transform;
		
		Transform aux=aux1;
		aux1=aux2;
		aux2=aux;
		
	}
    
    /// <summary>
    /// Shows or hides TipsOnButton and disables the TipOn collider for 0.1 seconds, so the setting
    /// can't flip again in that window. The click sounds when the collider comes back. PlayerPrefs
    /// is updated later, by SaveSettings.
    /// </summary>
    IEnumerator Tips(string tipz)
    {
        if(tipz=="on")
        {
            tooltip=true;
            GameObject.Find("TipsOnButton").renderer.enabled=true;
			GameObject.Find("TipOn").collider.enabled=false;
            currentMenuCondition="TipOn";
            yield return new WaitForSeconds(0.1f);
			GameObject.Find("TipOn").collider.enabled=true;
            audio.PlayOneShot(menuSound);
        }//if
        if(tipz=="off")
        {
			 
            tooltip=false;
            GameObject.Find("TipsOnButton").renderer.enabled=false;
			GameObject.Find("TipOn").collider.enabled=false;
            currentMenuCondition="TipOff";
            yield return new WaitForSeconds(0.1f);
			GameObject.Find("TipOn").collider.enabled=true;	
            audio.PlayOneShot(menuSound);
        }//if
    }//Tips
	
	void VungleVideoFinished(string arg)
	{
		// Adds the plugin's award amount to totalpoints, counting from 0 if the key is unset, then
		// refreshes the store's points display.
		PlayerPrefs.SetInt("totalpoints",PlayerPrefs.GetInt("totalpoints",0) + NativePlugin.s_vungleAward);
		storeObject.GetComponentInChildren<StoreRenderer>().UpdateTotalPoints();
	}
	void GameCenter()
	{
	}
    
    /// <summary>
    /// Locks the menu like the other panels and plays the store's content_In 0.1 seconds after the
    /// buttons go out. After 1 more second it marks the store as loaded, and if no tab is showing
    /// it opens the store tab by default.
    /// </summary>
    IEnumerator OpenStore()
    {
        isMenuActionAvailable=true;
        GameObject.Find("settings_button").renderer.enabled=false;
        GameObject.Find("MoreApps").collider.enabled=false;
        GameObject.Find("settings_button").collider.enabled=false;
            
        mainButtons.animation.Play("mainMenu_Out");
        audio.PlayOneShot(menuSound);
        yield return new WaitForSeconds(0.1f);
        storeObject.transform.Find("cont").animation.Play("content_In");
        storeObject.GetComponentInChildren<StoreRenderer>().BgChanger();
        yield return new WaitForSeconds(1f);
        storeObject.GetComponentInChildren<StoreRenderer>().StoreMenuLoaded = true;
        if(!storeObject.GetComponentInChildren<StoreRenderer>().ShowObjectives && !storeObject.GetComponentInChildren<StoreRenderer>().ShowStore && !storeObject.GetComponentInChildren<StoreRenderer>().ShowPoint)
        {
            storeObject.GetComponentInChildren<StoreRenderer>().ShowStore = true;
            storeObject.GetComponentInChildren<StoreRenderer>().LoadMenuTab("GoToStore");
        }
    }
}
