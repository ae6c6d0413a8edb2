/*
 * Runs one round of an arcade basketball game: it reads saved preferences to choose the ball
 * model, ball count, table skin and settings, then spawns a rack of balls and chains the
 * countdown, handler-raise and level-timer coroutines. Each frame, Update sends touch or mouse
 * input to Ball. Ball uses raycasts to pick up a ball and drag it toward a point in front of the
 * camera, throws it on release with a velocity based on the release position, and forwards taps on
 * other colliders to PauseMenu as button names. Scores and UpdateCombo are public entry points
 * that add points, combo bonuses and achievements. When a level's timer expires, the number of
 * baskets made decides between NextLevel and ShowGameOver. Progress is kept in shared fields such
 * as balls, level, levelnumber and gameSpeed, which doubles as Time.timeScale, and in PlayerPrefs
 * keys such as "high" and "totalpoints".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Init reads the inherited camera property, so the GameObject this component sits on needs a
/// Camera component.
/// </summary>
public class main : MonoBehaviour
{


    #region Ball vars

    [HideInInspector]
    private const string GAME_CENTER_LEADERBOARD = "com.basketballMachine.leadrBoard";
    public string platform = string.Empty;
    private const float baseballSize = 2.5f;
    private const float wnbaBallSize = 5.5f;
    private const float soccerBallSize = 10f;
    private const float normalBallSize = 35f;
    private const float maidenBallSize = 4f;
    private const float tennisBallSize = 2f;
    private const float marsBallSize = 5f;
    private const float earthBallSize = 5.5f;
    private const float fibaBallSize = 5.5f;
    /// <summary>
    /// Collider growth factor used by resizeBallCollider: a sphere radius of 0.5 becomes 0.85 when
    /// enlarged and returns to the cached 0.5 when restored.
    /// </summary>
    private float ballResizerDelta = 1.7f;
    /// <summary>
    /// Extra X scale given only to the ball in slot 8, which also makes resizeBallCollider treat
    /// that ball's collider as a capsule.
    /// </summary>
    private const float maidenBallExtraScale = 2f;
    /// <summary>
    /// Pixel limit for phone dragging: BallMove stops following the touch once it has risen 130 or
    /// more pixels above where it began.
    /// </summary>
    private const float shootConstY = 130f;
    [HideInInspector]
    public int ballsInDock = 0;
    
    private bool gameIsStarted = false;
    private bool gameIsStartedAtFirstTime;
    /// <summary>
    /// Stays zero unless InitStartBall picks slot 8. BallSpawn adds it to the X scale of every
    /// ball, and resizeBallCollider uses it to choose between the capsule and sphere paths.
    /// </summary>
    private float extraBallScaleSize = 0f;
    /// <summary>
    /// Parallel to ballsArray. Slot i of the saved "currentballindex_" keys selects both the prefab
    /// and its uniform scale.
    /// </summary>
    public float[] ballSizesArray;
    private bool baseballLoaded;
    private bool tennisLoaded;

    #endregion

    #region Game vars

    /// <summary>
    /// Used as Time.timeScale during play and as a multiplier on many WaitForSeconds delays. Those
    /// delays run in scaled time, so WaitForSeconds(1 * gameSpeed) at a timeScale of 2 lasts about
    /// one real second.
    /// </summary>
    public float gameSpeed = 2;
    /// <summary>
    /// Sets the drag target for a held ball: z is distance - ballPickDepth (110 - 5 = 105) and x is
    /// ray.direction.x * distance / 2, or ray.direction.x * 55.
    /// </summary>
    public int distance = 110;
    /// <summary>
    /// The drag target's height is ground - 7, which gives -15 with the default value.
    /// </summary>
    public int ground = -8;
    /// <summary>
    /// Lerp factor per frame when a held ball follows the pointer. At 60 fps with gameSpeed 2 this
    /// is 1/60 * 2 * 10, about 0.33 of the remaining gap per frame.
    /// </summary>
    public int followTime = 10;
    /// <summary>
    /// The first ball of each row sits at x = -25, and each later ball moves right by ballsXpos
    /// (13), so a full row of five covers -25, -12, 1, 14 and 27.
    /// </summary>
    public int ballStartPos = -25;
    public int ballsXpos = 13;
    public int ballsYpos = 15;
    public float ballSize = 35;
    /// <summary>
    /// One-based level number. It indexes levelCompleteCounts[level - 1], and Handler turns on
    /// basket motion at levels 3 and 4.
    /// </summary>
    public int level = 1;
    public int hitScore = 1;
    public int combo = 0;
    /// <summary>
    /// Chooses whether Handler raises or lowers the handler arm. NextLevel sets it to true before
    /// each new countdown.
    /// </summary>
    private bool handlerCond = true;
    /// <summary>
    /// Size of every per-ball array. Game-mode preferences in InitStartBall override it to 5, 7, 10
    /// or 15 before BallSpawn allocates the arrays.
    /// </summary>
    public int ballCount = 19;
    public bool basketMove = false;
    public bool basketMove2 = false;
    public GameObject basket;
    /// <summary>
    /// Baskets needed to clear each level, indexed by level - 1. It needs at least four entries
    /// because NextLevel allows up to level 4.
    /// </summary>
    public int[] levelCompleteCounts;
    /// <summary>
    /// Baskets made in the current level. Scores adds 1 per call whatever the points are worth.
    /// Timer compares it with levelCompleteCounts, and NextLevel resets it.
    /// </summary>
    private int scoreCountPerLevel = 0;
    public int basketSpeed = 10;
    public float basketSpeed2 = 2f;
    /// <summary>
    /// Ball prefabs, one per ball type. InitStartBall reads the first 11 slots, so at least 11
    /// entries are expected.
    /// </summary>
    public GameObject[] ballsArray;
    private GameObject currentBallToInstantiate;
    public GameObject handler;
    public GameObject sprite;
    /// <summary>
    /// Slots 0-3 are the countdown images used by Counter and by the resume countdown. Slots 4 and
    /// 5 are drawn by OnGUI for the first-level tip.
    /// </summary>
    public Texture2D[] sprites;
    public AudioSource audioz;
    /// <summary>
    /// Clip table read by fixed index: slot 0 is the machine loop started in Settings, and
    /// PlaySound uses slots up to 27.
    /// </summary>
    public AudioClip[] sounds;
    public int[] passScore;
    public float[] timer;
    /// <summary>
    /// Ball held by each pointer, indexed by touch index or mouse button. Because it has ballCount
    /// entries, a pointer index at or above ballCount has no slot.
    /// </summary>
    private GameObject[] balls;
    /// <summary>
    /// Shadow objects detached from their balls in BallSpawn. FixShadows repositions them every
    /// frame once showShadows is set.
    /// </summary>
    private GameObject[] shadows;
    private Vector2[] directions;
    /// <summary>
    /// Whole seconds remaining, truncated from Timer's float. For example, 75.8 seconds is shown as
    /// 1:15.
    /// </summary>
    private int timeCount = 1;
    /// <summary>
    /// OnGUI draws the tip images only while this equals "tip". ShowTip sets it for 4 * gameSpeed
    /// scaled seconds.
    /// </summary>
    private string condition = string.Empty;
    /// <summary>
    /// Points scored in the current level. completeAchievementWithScore compares it with the
    /// per-level threshold, and NextLevel clears it.
    /// </summary>
    private int localScoreCounter;
    private int totalGameScore;
    /// <summary>
    /// Static, so it outlives the scene reload done by restart. Start and the restart branch both
    /// set it back to zero.
    /// </summary>
    public static int score = 0;
    private int highscore;
    private int sw = Screen.width;
    private int sh = Screen.height;
    private float music = 0.5f;
    private float sound = 0.3f;
    public bool renderShadows = true;
    private float speed;
    private Ray ray;
    /// <summary>
    /// Bonus seconds queued by UpdateCombo. Timer adds them on its next step and clears the field.
    /// </summary>
    private int timePlus;
    private TextMesh scoreLCD;
    private TextMesh highScoreLCD;
    private TextMesh messageLCD;
    private TextMesh timePlusLCD;
    private TextMesh timerLCD;
    private TextMesh totalPointsTextMesh;
    private float tipTimer;
    private bool showTips = false;
    private bool showShadows = false;
    /// <summary>
    /// BallMove moves a held ball only while this is true. Releasing a ball without throwing it
    /// clears it.
    /// </summary>
    private bool someBallIsPicked = false;
    private GameObject currentBallForDropAfterTime;
    private bool pickTimeHasPassed = false;
    /// <summary>
    /// Moves through 2..5 during the resume countdown, and resumeGameAfterPause reads
    /// sprites[pauseNumbersCounter - 2]. PauseMenu resets it to 2 on resume.
    /// </summary>
    private int pauseNumbersCounter = 0;
    private float pauseFrameDelta = 0f;
    private bool playFromPause = false;
    /// <summary>
    /// Copied in Start. resumeGameAfterPause adds it once per frame, so the resume countdown
    /// advances in frames rather than in elapsed time.
    /// </summary>
    private float fixedTimeDeltaTime;
    private GameObject lastNumber;
    /// <summary>
    /// True while Counter's countdown runs. Ball copies it to the thrown ball's ShootedInTimer
    /// flag.
    /// </summary>
    private bool levelTimeIsUp = false;
    private bool gotHighScore = false;
    private Vector2 mouseLastPosition = new Vector2(0, 0);
    private Vector2 mouseFirstPosition = new Vector2(0, 0);
    /// <summary>
    /// Level multiplier, equal to level - 1 during play. Each basket is worth hitScore *
    /// (levelnumber + 1) points, so level 3 gives 3 points per basket when hitScore is 1.
    /// </summary>
    private int levelnumber = 0;
    /// <summary>
    /// Set by ShowGameOver. From then on PickBall returns immediately, so no ball can be picked up.
    /// </summary>
    private bool gameIsFinished = false;
    /// <summary>
    /// PickBall adds one per pick and BallShoot subtracts one per throw. A count of 2 or more sets
    /// gotManyBalls.
    /// </summary>
    private int pickedBallsCount = 0;
    private bool gotManyBalls = false;
    public int PickedBallsCount {
        get { return pickedBallsCount; }
        set { pickedBallsCount = value; }
    }

    public bool GotManyBalls {
        get { return gotManyBalls; }
        set { gotManyBalls = value; }
    }

    #endregion

    public GameObject friendsRendererObject;
    private Dictionary<int, Touch> ballsInfoMap;
    /// <summary>
    /// Last screen position per pointer. BallShoot takes the release position minus this entry as
    /// the throw direction.
    /// </summary>
    private Vector2[] lastPositionsArray;
    private Vector2[] firstPositionsArray;
    public bool storeModeIsEnabled = false;
    private GameObject pauseObj, pauseBoard, overBoard, loadBoard;
    public GameObject BonusBar;

    private GameObject storeBoard;

    private AchievementsManager achievementsManager;
    /// <summary>
    /// Lifetime-point thresholds checked against the saved "totalpoints" value. They unlock
    /// achievement indexes 2 through 9, in the same order.
    /// </summary>
    private int[] scorePointAchievementsArray = new int[] {100, 500, 1000, 5000, 10000, 20000, 50000, 100000};
    /// <summary>
    /// Per-level point targets: completeAchievementWithScore uses entry level - 1 and unlocks
    /// achievement index level + 15, so indexes 16-19 cover levels 1-4.
    /// </summary>
    private int[] localPointsAchievementsArray = new int[] {40, 100, 150, 160};
    private bool localScoreGained = false;
    private float ballPickDepth = 5;
    /// <summary>
    /// Every spawned ball, in spawn order. ShowGameOver hides their renderers.
    /// </summary>
    private GameObject[] inGameBallsArray;

    /// <summary>
    /// Materials indexed by the theme SetTableSkin finds. Both arrays need at least four entries.
    /// </summary>
    public Material[] basketBallMachineSkins;
    public Material[] basketBallHandlerSkins;

    public ParticleEmitter fireworksEmitter;

    public Texture2D gameOveriPhone5Material;

    /// <summary>
    /// Holds the camera position used for the game-over board. Init stores it before moving the
    /// camera into the gameplay view, and ShowGameOver puts it back.
    /// </summary>
    private Vector3 oldCameraPosition;

    #region UNITY

    /// <summary>
    /// Keeps only the first object found with the "EtcMgr" tag and destroys the others, so a scene
    /// that is reloaded or loaded again never ends up with duplicates.
    /// </summary>
    private void Awake()
    {//Only one object of type EtcMgr can be in the scene.
        GameObject[] etcMgrs = GameObject.FindGameObjectsWithTag("EtcMgr");
        if (etcMgrs.Length > 1)
        {
            for (int i = 1; i < etcMgrs.Length; i++)
            {
                Destroy(etcMgrs[i]);
            }

        }
    }
    
    // Use this for initialization
    void Start()
    {
        // Static score survives Application.LoadLevel, so a new round starts from zero here.
        if (main.score != 0)
            main.score = 0;

        fixedTimeDeltaTime = Time.fixedDeltaTime;

        // Init has to run before BallSpawn starts, because InitStartBall inside Init chooses
        // ballCount and the prefab that BallSpawn uses.
        Init();

        DetectPlatform();

        FindLCD();

        scoreLCD.text = score.ToString();
        highScoreLCD.text = highscore.ToString();

        // StartCoroutine runs BallSpawn at once up to its first yield, which allocates every
        // per-ball array before any Update can call Ball.
        StartCoroutine(BallSpawn());

        // Has to follow FindLCD, because a saved high score is written straight into highScoreLCD.
        Settings();

        GameObject.Find("PlayGameSound").audio.volume = music;
        GameObject.Find("PlayGameSound").audio.Play();

        // BallSpawn reads renderShadows only after its first 0.05 second wait, so the value set
        // here is already in place when the first shadow is handled.
        ShowShadows();

        if (platform == "desktop") {
            mouseLastPosition = Input.mousePosition;
        }
        scoreCountPerLevel = 0;
    }

    /// <summary>
    /// Checks the 11 saved slots "currentballindex_0" to "currentballindex_10". Every nonzero slot
    /// overwrites the choice, so the highest flagged slot wins. Slots 8-10 also widen the side
    /// walls by 6 units each and push the back walls further in z.
    /// </summary>
    private void InitStartBall()
    {
        for (int i = 0, len = 11; i < len; i++)
            if (PlayerPrefs.GetInt("currentballindex_" + i) != 0)
            {
                currentBallToInstantiate = ballsArray[i];
                ballSize = ballSizesArray[i];
                if (i == 8)
                    extraBallScaleSize = maidenBallExtraScale;

                if (i == 8 || i == 9 || i == 10)
                {
                    float z_offsetFull = 19, z_offsetHalf = 19 / 2f;

                    GameObject leftCollider = GameObject.FindGameObjectWithTag("leftCollider");
                    GameObject rightCollider = GameObject.FindGameObjectWithTag("rightCollider");
                    GameObject frontCollider = GameObject.FindGameObjectWithTag("backCollider1");
                    GameObject backCollider = GameObject.FindGameObjectWithTag("backCollider2");

                    rightCollider.transform.localPosition = new Vector3(rightCollider.transform.localPosition.x + 6,
                                                                        rightCollider.transform.localPosition.y,
                                                                        rightCollider.transform.localPosition.z);
                    leftCollider.transform.localPosition = new Vector3(leftCollider.transform.localPosition.x - 6,
                                                                        leftCollider.transform.localPosition.y,
                                                                        leftCollider.transform.localPosition.z);

                    // These offsets add to the 18 units Init has already applied. For slots 8-10,
                    // backCollider2 ends up 37 units back and backCollider1 ends up 27.5 units
                    // back.
                    backCollider.transform.position = new Vector3(backCollider.transform.position.x,
                                                                        backCollider.transform.position.y,
                                                                        backCollider.transform.position.z + z_offsetFull);

                    frontCollider.transform.position = new Vector3(frontCollider.transform.position.x,
                                                                        frontCollider.transform.position.y,
                                                                        frontCollider.transform.position.z + z_offsetHalf);

                }
            }

        // The first game-mode key set to 1 decides the ball count: 5, 7, 10 or 15. With no key
        // set, the inspector value stays.
        if (PlayerPrefs.GetInt("curgamemode_0") == 1)
            ballCount = 5;
        else if (PlayerPrefs.GetInt("curgamemode_1") == 1)
            ballCount = 7;
        else if (PlayerPrefs.GetInt("curgamemode_2") == 1)
            ballCount = 10;
        else if (PlayerPrefs.GetInt("curgamemode_3") == 1)
            ballCount = 15;
    }

    /// <summary>
    /// Uses the first "current_theme" key among 0-3 that equals 1, or index 0 when none does. The
    /// ground and the back of the handler reuse the handler skin rather than a separate array.
    /// </summary>
    private void SetTableSkin()
    {
        GameObject mainTable = GameObject.FindGameObjectWithTag("MainTable");
        GameObject mainHandler = GameObject.FindGameObjectWithTag("Handler");
        GameObject mainGround = GameObject.FindGameObjectWithTag("mainGround");
        GameObject mainBackOfhandler = GameObject.FindGameObjectWithTag("backOfHandler");
        int tableIndex = 0;
        string prefComboStr = "current_theme";

        for (int ctr = 0; ctr < 4; ctr++)
            if (PlayerPrefs.GetInt(prefComboStr + ctr) == 1)
            {
                tableIndex = ctr;
                break;
            }

        mainTable.renderer.material = basketBallMachineSkins[tableIndex];
        mainHandler.renderer.material = basketBallHandlerSkins[tableIndex];
        mainGround.renderer.material = basketBallHandlerSkins[tableIndex];
        mainBackOfhandler.renderer.material = basketBallHandlerSkins[tableIndex];

    }


    void Init()
    {
        SetTableSkin();

        pauseBoard = GameObject.Find("pauseBoard").gameObject;
        overBoard = GameObject.Find("overBoard").gameObject;
        loadBoard = GameObject.Find("loadBoard").gameObject;
        storeBoard = GameObject.Find("StoreBoard").gameObject;

        achievementsManager = GameObject.Find("AchievementsManager").GetComponent<AchievementsManager>();

        GameObject pausebutton = GameObject.Find("pauseBtnz").gameObject;
        GameObject resumebutton = GameObject.Find("pauseGame").gameObject;

        // World point at the top-right corner of the viewport, at depth 21 plus the near plane.
        // Its x sets the scale of the pause button and pause board so they follow screen width.
        Vector3 viewportToWorldPoint = camera.ViewportToWorldPoint(new Vector3(1f, 1f, 21f + camera.nearClipPlane));

        pausebutton.transform.localScale = new Vector3(viewportToWorldPoint.x, viewportToWorldPoint.x, 1f);
        pauseBoard.transform.localScale = new Vector3(viewportToWorldPoint.x, viewportToWorldPoint.x, 1f);

        pauseBoard.transform.localPosition = new Vector3(pauseBoard.transform.localPosition.x, pauseBoard.transform.localPosition.y, -1.31472f);

        // Places the resume button at the top-right corner, offset inward by its own world scale,
        // and then lifts it by 0.8.
        resumebutton.transform.position = new Vector3(viewportToWorldPoint.x - resumebutton.transform.lossyScale.x / 0.97f,
            viewportToWorldPoint.y - resumebutton.transform.lossyScale.y / 0.95f + 0.8f,
            resumebutton.transform.position.z);

        GameObject.Find("GBoard").renderer.material.mainTexture = gameOveriPhone5Material;

        pauseBoard.SetActive(false);
        overBoard.SetActive(false);
        loadBoard.SetActive(false);

        // Gameplay runs with scaled time at gameSpeed from here on. Pause and game-over logic
        // later restore this same value.
        Time.timeScale = gameSpeed;
        // Seeds "totalscore" with 0 on first launch so later reads return a stored value.
        if (!PlayerPrefs.HasKey("totalscore"))
        {
            totalGameScore = 0;
            PlayerPrefs.SetInt("totalscore", totalGameScore);
        }
        else
            totalGameScore = PlayerPrefs.GetInt("totalscore");

        // Stores the camera position used later for the game-over board, keeping the current y and
        // z with a fixed x. It then moves the camera into the gameplay view with a wider 68 degree
        // field of view.
        oldCameraPosition = new Vector3(-0.2212515f, Camera.main.transform.position.y, Camera.main.transform.position.z);
        Camera.main.transform.position = new Vector3(-0.06f, 3.329777f, 65.20628f);
        Camera.main.fieldOfView = 68;

        float z_offset = 18;

        GameObject backCollider = GameObject.FindGameObjectWithTag("backCollider1");
        GameObject backCollider2 = GameObject.FindGameObjectWithTag("backCollider2");

        backCollider.transform.position = new Vector3(backCollider.transform.position.x, backCollider.transform.position.y, backCollider.transform.position.z + z_offset);
        backCollider2.transform.position = new Vector3(backCollider2.transform.position.x, backCollider2.transform.position.y, backCollider2.transform.position.z + z_offset);

        // Called after the 18 unit back-wall shift so that the larger balls' extra offsets are
        // added to it.
        InitStartBall();

        if (PlayerPrefs.GetInt("largebasketchosen") == 1) ResizeBasket();

        if (GoogleAnalytics.instance)
            GoogleAnalytics.instance.LogScreen("Gameplay");

    }

    /// <summary>
    /// Sets renderShadows and shows the Net object while hiding Net2. These are the settings that
    /// BallSpawn and FixShadows rely on.
    /// </summary>
    void ShowShadows()
    {

        if (platform == "desktop")
        {
            renderShadows = true;
                
            //Handle net renderer
            GameObject.Find("Net2").gameObject.SetActive(false);
            GameObject.Find("Net").gameObject.SetActive(true);

        }

        else
        {
            renderShadows = true;
            
            //Handle net renderer
            GameObject.Find("Net2").gameObject.SetActive(false);
            GameObject.Find("Net").gameObject.SetActive(true);

        }

    }

    /// <summary>
    /// Runs each frame while resuming from pause. Every 0.5 of accumulated fixedDeltaTime it
    /// replaces the shown number; with a 0.02 step that is 25 frames per number. When the counter
    /// reaches 6, the sprite just created is destroyed, the countdown ends and timeScale returns to
    /// gameSpeed.
    /// </summary>
    void resumeGameAfterPause()
    {
        if (playFromPause)
        {
            pauseFrameDelta += fixedTimeDeltaTime;
            if (pauseFrameDelta >= 0.5f)
            {
                if (lastNumber != null) Destroy(lastNumber);

                pauseFrameDelta = 0f;
                GameObject counter = Instantiate(sprite, new Vector3(0f, 8f, 131f) , Quaternion.Euler(0.0f, 180.0f, 0.0f)) as GameObject;
                counter.transform.parent = GameObject.Find ( "Scene" ).transform;
                counter.name = "Counter";
                counter.renderer.material.mainTexture = sprites[pauseNumbersCounter - 2];
                counter.transform.localScale = new Vector3(10f, 10f, 10f);
                pauseNumbersCounter++;
                if (pauseNumbersCounter >= 6)
                {
                    Destroy(counter);
                    playFromPause = false;
                    pauseNumbersCounter = 2;
                    Time.timeScale = gameSpeed;
                }
                lastNumber = counter;
            }
        }
    }

    ////////////////////////////////////////////////

    // Update is called once per frame
    void Update()
    {
        #region Input

        // Handle balls
        for (int i = 0; i < Input.touchCount; i++)
        {
            // Each active touch is handled under its own index, so several balls can be held at
            // once, one per finger.
            Ball(i);
        }

        // Handle mouse
        if (platform == "desktop") {
            // Desktop input always goes through index 0, which Ball reads as the left mouse
            // button.
            Ball(0);
        }

        Gravity();
        resumeGameAfterPause();

        #endregion

        #region Basket

        // Both basket movers run every frame. Basket2 clears basketMove while it is active, so at
        // level 4 only the slower motion applies.
        Basket();
        Basket2();

        // showShadows is set only once BallSpawn has filled the shadows array, so FixShadows never
        // reads empty slots while spawning is still running.
        if (showShadows) FixShadows();

        #endregion





    }

    /// <summary>
    /// Enlarges the basket by 10 percent, sets its height, and sets the net cloth density to 2 when
    /// the Net object is active.
    /// </summary>
    void ResizeBasket()
    {
        basket.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        basket.transform.localPosition = new Vector3(basket.transform.localPosition.x,0.222511f,basket.transform.localPosition.z);
        if (GameObject.Find("Net").gameObject.activeSelf)
        {
            GameObject.Find("Net").GetComponent<InteractiveCloth>().density = 2;
        }
    }


    /// <summary>
    /// Broadcasts OnPauseGame to every GameObject in the scene, so any script with that method
    /// reacts. DontRequireReceiver skips objects without one instead of logging errors.
    /// </summary>
    void pauseGame()
    {
        Object[] objectsToInterract = FindObjectsOfType(typeof(GameObject));

        foreach (GameObject obj in objectsToInterract)
        {
            obj.SendMessage("OnPauseGame",SendMessageOptions.DontRequireReceiver);
        }

        pauseBoard.SetActive(true);

        if (GoogleAnalytics.instance)
            GoogleAnalytics.instance.LogScreen("Pause Menu");

        
    }

    /// <summary>
    /// Same broadcast as pauseGame, but with OnResumeGame, and it hides the pause board.
    /// </summary>
    void resumeGame()
    {
        Object[] objectsToInterract = FindObjectsOfType(typeof(GameObject));

        foreach (GameObject obj in objectsToInterract)
        {
            obj.SendMessage("OnResumeGame",SendMessageOptions.DontRequireReceiver);
        }
        pauseBoard.SetActive(false);

        if (GoogleAnalytics.instance)
            GoogleAnalytics.instance.LogScreen("Gameplay");
    }

    ////////////////////////////////////////////////

    #region GUI

    private void OnGUI()
    {
        //Helper tip for new players
        if (condition == "tip")
        {
            // Because deltaTime is divided by 3, the lerp takes three scaled seconds. Mathf.Lerp
            // clamps at 1.5, and the exact comparison then restarts the cycle. On a 960 pixel tall
            // screen the hand image moves from y = 800 to y = 640 and back.
            tipTimer += Time.deltaTime / 3;
            float y_tip = Mathf.Lerp(1.2f, 1.5f, tipTimer);
            if (y_tip == 1.5f)
                tipTimer = 0;
            GUI.Label(new Rect(sw / 2, sh / y_tip, sw / 3, sh / 3), sprites[5]);
            GUI.Label(new Rect(sw / 6, sh / 1.2f, sw / 1.5f, sh / 1.5f), sprites[4]);
        }
    }

    private void Settings()
    {
        // Restores the saved high score and shows it. Without the key, highscore stays 0.
        if (PlayerPrefs.HasKey("high"))
        {
            highscore = PlayerPrefs.GetInt("high");
            highScoreLCD.text = highscore.ToString();
        }

        if (PlayerPrefs.HasKey("tips"))
        {

            if (PlayerPrefs.GetInt("tips") == 1)
                showTips = true;

            if (PlayerPrefs.GetInt("tips") == 0)
                showTips = false;

        }

        // New players see the tip by default. ShowTipz later saves "tips" = 0, so it appears only
        // once.
        if (!PlayerPrefs.HasKey("tips"))
            showTips = true;



        // Set sounds volume
        music = PlayerPrefs.GetFloat("music");
        sound = PlayerPrefs.GetFloat("sound");
        audioz.volume = music;

        // Sound for basketball machine
        audioz.clip = sounds[0];
        audioz.Play();
        audioz.loop = true;
    }

    #endregion

    #region Platform

    /// <summary>
    /// Sets platform to "desktop" or "phone". On any other runtime platform the string stays empty,
    /// and both input branches in Ball and PickBall do nothing.
    /// </summary>
    void DetectPlatform()
    {
        if (Application.platform == RuntimePlatform.WindowsWebPlayer ||
            Application.platform == RuntimePlatform.WindowsPlayer ||
            Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor ||
            Application.platform == RuntimePlatform.OSXWebPlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            platform = "desktop";
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.Android)
        {
            platform = "phone";
        }
    }

    #endregion

    #region Level flow

    /// <summary>
    /// Looks up the text displays by object name. Settings, Timer, UpdateCombo and Scores all use
    /// these references, so this must run before them. The total-points text stays hidden until
    /// game over.
    /// </summary>
    void FindLCD()
    {
        scoreLCD = GameObject.Find("score").GetComponent<TextMesh>();
        highScoreLCD = GameObject.Find("highscore").GetComponent<TextMesh>();

        timerLCD = GameObject.Find("timeText").GetComponent<TextMesh>();
        messageLCD = GameObject.Find("levelText").GetComponent<TextMesh>();
        timePlusLCD = GameObject.Find("timePlus").GetComponent<TextMesh>();

        totalPointsTextMesh = GameObject.Find("totalPoints").GetComponent<TextMesh>();
        totalPointsTextMesh.renderer.enabled = false;
    }

    /// <summary>
    /// Spawns ballCount balls one at a time, 0.05 scaled seconds apart, in rows of five, and any
    /// remainder goes in a final row. With 7 balls, five sit at y = -12 and two at y = 8, because
    /// the remainder row adds one more 10 unit step after the last full row.
    /// </summary>
    IEnumerator BallSpawn()
    {

        balls = new GameObject[ballCount];
        shadows = new GameObject[ballCount];
        directions = new Vector2[ballCount];
        inGameBallsArray = new GameObject[ballCount];
        lastPositionsArray = new Vector2[ballCount];
        firstPositionsArray = new Vector2[ballCount];

        GameObject ballContainer = new GameObject();
        ballContainer.transform.parent = GameObject.Find("Scene").transform;
        ballContainer.name = "Balls";
        int xPos = ballStartPos;
        float yPos = -12;
        const float zPos = 175;
        float ballYPosForSecondRow = 2 * ballsYpos;
        float ballYPosForThirdRow = 3 * ballsYpos;
        int ballsRowCount = ballCount / 5;
        int ballsLeftCount = ballCount % 5;
        int shadowsCounter = 0;
        int ballsPerRow = 5;
        float ballsRowDeltaY = 10;
        for (int i = 0; i < ballsRowCount; i++)
        {
            for (int j = 0; j < ballsPerRow; j++) {
                yield return new WaitForSeconds(0.05f);
                // The integer overload of Random.Range returns whole degrees from 0 to 359 on each
                // axis, so each ball gets a different resting rotation.
                GameObject ballz = Instantiate(currentBallToInstantiate, new Vector3(xPos,  yPos,  zPos),  Quaternion.Euler(Random.Range(0,360),Random.Range(0,360),Random.Range(0,360))) as GameObject;
                // Only the X axis gets extraBallScaleSize, which widens the slot 8 ball.
                ballz.transform.localScale = new Vector3(ballSize+ extraBallScaleSize, ballSize, ballSize);
                ballz.transform.parent = ballContainer.transform;
                ballz.name = "ball";
                ballz.tag = "ball";

                xPos += ballsXpos;

                shadows[shadowsCounter] = ballz.transform.FindChild("Shadow").gameObject;
                // The shadow is detached from the ball so it does not spin with it. FixShadows
                // then moves it to follow the ball and keeps its fixed 45 degree tilt.
                shadows[shadowsCounter].transform.parent = null;
                    
                if (renderShadows)
                {
                    shadows[shadowsCounter].transform.localEulerAngles = new Vector3(45, 0, 0);
                    shadows[shadowsCounter].transform.position = ballz.transform.position;
                }
                else
                    shadows[shadowsCounter].SetActive(false);
                
                // The same index fills both shadows and inGameBallsArray, so entry i of each
                // belongs to the same ball.
                inGameBallsArray[shadowsCounter] = ballz;

                shadowsCounter++;
            }
            xPos = ballStartPos;
            yPos += ballsRowDeltaY;
        }
        xPos = ballStartPos;
        yPos += ballsRowDeltaY;
        for (int i = 0; i < ballsLeftCount; i++)
        {
            yield return new WaitForSeconds(0.05f);
            GameObject ballz = Instantiate(currentBallToInstantiate, new Vector3(xPos,  yPos,  zPos),  Quaternion.Euler(Random.Range(0,360),Random.Range(0,360),Random.Range(0,360))) as GameObject;
            ballz.transform.localScale = new Vector3(ballSize + extraBallScaleSize, ballSize, ballSize);
            ballz.transform.parent = ballContainer.transform;
            ballz.name = "ball";
            ballz.tag = "ball";
            
            xPos += ballsXpos;
            
            shadows[shadowsCounter] = ballz.transform.FindChild("Shadow").gameObject;
            shadows[shadowsCounter].transform.parent = null;
            
            if (renderShadows)
            {
                shadows[shadowsCounter].transform.localEulerAngles = new Vector3(45,0,0);
                shadows[shadowsCounter].transform.position = ballz.transform.position;
            }
            else
                shadows[shadowsCounter].SetActive(false);
            
            inGameBallsArray[shadowsCounter] = ballz;
            shadowsCounter++;
        }

        if (renderShadows)
            showShadows = true;

        // Counter starts only after every ball exists, so the countdown and timer never run with a
        // partial rack.
        StartCoroutine(Counter());
    }

    /// <summary>
    /// Starts a level. It marks the countdown as running, shows four countdown images one scaled
    /// second apart (times gameSpeed), then starts Handler. On level 1, when tips are on, it starts
    /// the tip two seconds later. The first image appears only after the first wait.
    /// </summary>
    IEnumerator Counter()
    {
        levelTimeIsUp = true;
        StartCoroutine(ShowLevel());
        HighScoreRunner highScoreRunner = GameObject.Find("levelText").GetComponent<HighScoreRunner>();
        highScoreRunner.runAnimation (true);
        GameObject counter = Instantiate(sprite, new Vector3(0f, 8f, 131f), Quaternion.Euler(0.0f, 180.0f, 0.0f)) as GameObject;
        counter.transform.parent = GameObject.Find("Scene").transform;

        counter.name = "Counter";
        for (int i = 1; i <= 4; i++)
        {
            yield return new WaitForSeconds(1 * gameSpeed);
            counter.renderer.material.mainTexture = sprites[i - 1];
            counter.transform.localScale = new Vector3(10f, 10f, 10f);
        }

        Destroy(counter);
        
        // Handler raises the arm and then starts Timer, so the level clock begins only after the
        // countdown ends.
        StartCoroutine(Handler());

        // Lets the per-level point achievement fire once in the new level.
        localScoreGained = false;
        yield return new WaitForSeconds(2f);
        if (level == 1 && showTips == true)
        {
            StartCoroutine(ShowTipz());
        }

        gameIsStarted = true;
        levelTimeIsUp = false;
    }

    void resumeGameAfterPauseCounter()
    {
        Time.timeScale = gameSpeed;
    }

    /// <summary>
    /// Raises or lowers the handler by rotating it one degree per step between -28.09 and -8.94 on
    /// x, which takes 20 steps. While raising, it also sets the basket-motion flags for levels 3
    /// and 4 and then starts ShowLevel and Timer.
    /// </summary>
    IEnumerator Handler()
    {
        if (handlerCond)
        {
            float y = -28.09093f;
            while (y <= -8.93706f)
            {
                yield return new WaitForSeconds(Time.deltaTime / 2);
                handler.transform.localEulerAngles = new Vector3(y, 270, 0);
                if (level == 3)
                {
                    basketMove = true;
                    basketMove2 = false;
                }
                if (level == 4)
                {
                    basketMove2 = true;
                    basketMove = false;
                }

                y++;

            }
            StartCoroutine(ShowLevel());
            StartCoroutine(Timer());

            // From level 2 on, the collider named nullCollider moves 15 units along z for the
            // duration of the level. Timer moves it back by the same amount when time runs out.
            if (level != 1)
            {
                var gameObject = GameObject.Find("nullCollider");
                BoxCollider collider = (BoxCollider)gameObject.collider;
                collider.transform.localPosition = new Vector3(collider.transform.localPosition.x,
                    collider.transform.localPosition.y, collider.transform.localPosition.z + 15);
            }

        }
        if (!handlerCond)
        {
            float y = -8.93706f;
            while (y >= -28.09093f)
            {
                yield return new WaitForSeconds(Time.deltaTime / 2);
                handler.transform.localEulerAngles = new Vector3(y, 270, 0);
                y--;
            }

        }

    }

    /// <summary>
    /// Counts down 30 seconds plus any combo bonus. Each step adds timePlus, shows m:ss from the
    /// truncated seconds, and subtracts one Time.deltaTime. The loop stops once time falls below
    /// zero, which still displays as 0:00 because the int cast truncates toward zero.
    /// </summary>
    IEnumerator Timer()
    {
        float time = 30f;

        while (time >= 0)
        {
            yield return new WaitForSeconds(Time.deltaTime * gameSpeed);

            time = time + timePlus;
            timePlus = 0;
            timeCount = (int)time;

            int min = timeCount / 60;
            int sec = timeCount % 60;
            timerLCD.text = min + ":" + string.Format("{0:00}", sec);

            time = time - Time.deltaTime;
        }
        if (level != 1)
        {
            var gameObject = GameObject.Find("nullCollider");
            BoxCollider collider = (BoxCollider)gameObject.collider;
            collider.transform.localPosition = new Vector3(collider.transform.localPosition.x,
                collider.transform.localPosition.y, collider.transform.localPosition.z - 15);
        }

        // Lowers the arm through the same 20 steps Handler used to raise it.
        float y = -8.93706f;

        while (y >= -28.09093f)
        {
            yield return new WaitForSeconds(Time.deltaTime / 2);
            handler.transform.localEulerAngles = new Vector3(y, 270, 0);
            y--;


        }

        // A level is cleared when its basket count reaches levelCompleteCounts[level - 1].
        // Otherwise the high score is saved and the round ends.
        if (scoreCountPerLevel >= levelCompleteCounts[level - 1])
        {
            NextLevel();
        }
        else
        {
            PlayerPrefs.SetInt("high", highscore);
            StartCoroutine(ShowGameOver());
            basketMove = false;
            basketMove2 = false;
            levelnumber = 0;
        }

    }

    /// <summary>
    /// PingPong moves x back and forth between 0 and 20, and subtracting 10 centres the path on x =
    /// 0. At Time.time 2.5 with speed 10, PingPong(25, 20) gives 15, so x = 5. The fireworks
    /// emitter follows the basket.
    /// </summary>
    void Basket()
    {
        if (basketMove)
        {
            float x = Mathf.PingPong(Time.time * basketSpeed, 20);
            x = x - 10;
            basket.transform.position = new Vector3(x, basket.transform.position.y, basket.transform.position.z);
            fireworksEmitter.transform.position = new Vector3(x, basket.transform.position.y, basket.transform.position.z);
        }

    }

    /// <summary>
    /// Same back-and-forth path as Basket, driven by the float speed basketSpeed2 (2 by default, so
    /// slower). It also clears basketMove every frame it runs.
    /// </summary>
    void Basket2()
    {
        if (basketMove2)
        {
            basketMove = false;
            float x = Mathf.PingPong(Time.time * basketSpeed2, 20);
            x = x - 10;
            basket.transform.position = new Vector3(x, basket.transform.position.y, basket.transform.position.z);
            fireworksEmitter.transform.position = new Vector3(x, basket.transform.position.y, basket.transform.position.z);
        }



    }

    /// <summary>
    /// Showing first level tips on the start of the game
    /// </summary>
    IEnumerator ShowTipz()
    {
        // After three seconds it saves "tips" = 0, so the tip is shown in this round but not in
        // later rounds.
        yield return new WaitForSeconds(3f);
        showTips = false;
        PlayerPrefs.SetInt("tips", 0);
        StartCoroutine(ShowTip());
    }

    IEnumerator ShowTip()
    {
        condition = "tip";
        yield return new WaitForSeconds(4f * gameSpeed);
        condition = "";
    }

    //-----
    IEnumerator ShowLevel()
    {
		// Puts the level label back on the shared message display, which combo messages may
		// overwrite.
		messageLCD.text = "  LEVEL " + level;
        yield return new WaitForSeconds(0f * gameSpeed);

    }

    #endregion

    #region Sounds

    /// <summary>
    /// Plays one named effect through the main camera's AudioSource at the saved sound volume. If a
    /// ball is given, its own AudioSource is muted and its looping turned off first. A name that
    /// matches no branch plays nothing.
    /// </summary>
    public void PlaySound(string obj, GameObject ball, float magnitude)
    {

        AudioSource au = Camera.main.audio;
        au.volume = sound;
        if (ball != null)
        {
            ball.audio.volume = 0f;
            ball.audio.loop = false;
        }

        #region Play sounds

        if (obj == "ball")
        {
            au.PlayOneShot(sounds[4]);
        }

        if (obj == "highscore")
        {
            au.PlayOneShot(sounds[25]);
        }

        if (obj == "shoot")
        {
            au.PlayOneShot(sounds[12]);
        }

        if (obj == "behind")
        {
            au.PlayOneShot(sounds[20]);
        }

        if (obj == "basket")
        {
            au.PlayOneShot(sounds[14]);
        }
		
        if (obj == "drop")
        {
            au.PlayOneShot(sounds[5]);
        }

        if (obj == "ground")
        {
            au.PlayOneShot(sounds[21]);
        }
		
        if (obj == "menu")
        {
            au.PlayOneShot(sounds[23]);
        }

        if (obj == "horn")
        {
            au.PlayOneShot(sounds[26]);
        }


        if (obj == "explode")
        {
            au.PlayOneShot(sounds[27]);
        }

        #endregion
    }

    #endregion

    #region Scoring
    /// <summary>
    /// Shows a bonus such as "+2" next to the timer, runs its animation, and clears the text after
    /// 0.7 * gameSpeed scaled seconds.
    /// </summary>
    private IEnumerator runTimePlusAnimationWithText(string text)
    {
        timePlusLCD.text = text;
        TimePlusRunner timePlusRunner =  GameObject.Find("timePlus").GetComponent<TimePlusRunner>();
        timePlusRunner.runAnimation (true);
        yield return new WaitForSeconds(.7f * gameSpeed);
        timePlusLCD.text = "";
    }

    /// <summary>
    /// Counts successful shots in a row. Once the timer reads 0:00, it returns without counting.
    /// Streaks of 5, 10 and 20 add 2, 3 and 5 seconds through timePlus; 30, 50 and 100 only show a
    /// message, unlock achievements 13-15 and set off fireworks.
    /// </summary>
    public void UpdateCombo()
    {
        if (timerLCD.text == "0:00") return;
        combo++;

        if (combo == 5)
        {
            messageLCD.text = " 5 IN A ROW";
            timePlus += 2;
            StartCoroutine (runTimePlusAnimationWithText("+2"));
            achievementsManager.CompletAchievementAtIndex(10);
            fireworksEmitter.Emit(); 
            PlaySound("explode",null,50);
        }

        if (combo == 10)
        {
            messageLCD.text = "10 IN A ROW";
            timePlus += 3;
            StartCoroutine (runTimePlusAnimationWithText("+3"));
            achievementsManager.CompletAchievementAtIndex(11);
            fireworksEmitter.Emit(); 
            PlaySound("explode",null,50);
        }

        if (combo == 20)
        {
            messageLCD.text = "20 IN A ROW";
            timePlus += 5;
            StartCoroutine (runTimePlusAnimationWithText("+5"));
            achievementsManager.CompletAchievementAtIndex(12);
            fireworksEmitter.Emit();
            PlaySound("explode",null,50);
        }

        if (combo == 30)
        {
            messageLCD.text = "30 IN A ROW";
            achievementsManager.CompletAchievementAtIndex(13);  
            // This milestone looks up the object named Fireworks instead of using the
            // fireworksEmitter field.
            ParticleEmitter fireworks = GameObject.Find("Fireworks").particleEmitter;
            fireworks.Emit();
            PlaySound("explode", null, 50);
        }

        if (combo == 50)
        {
            messageLCD.text = "50 IN A ROW";
            achievementsManager.CompletAchievementAtIndex(14);
            fireworksEmitter.Emit();
            PlaySound("explode", null, 50);
        }
        if (combo == 100)
        {
            messageLCD.text = "100 IN A ROW";
            achievementsManager.CompletAchievementAtIndex(15);
            fireworksEmitter.Emit();
            PlaySound("explode", null, 50);
        }
        
    }

    /// <summary>
    /// Saves the run score as "totalscore", then unlocks each lifetime-point achievement whose
    /// threshold the saved "totalpoints" has reached. With 520 points, indexes 2 and 3 unlock for
    /// the 100 and 500 thresholds. Scores calls this before adding the new basket to "totalpoints".
    /// </summary>
    private void completeAchievementWithScore(int localScore)
    {
        totalGameScore = localScore;
        int achievementIndex = 2; //skipping 2 Achievements because these index relates to first 2 achievements which are game share once

        for (int i = 0; i < scorePointAchievementsArray.Length; i++)
        {
            if (PlayerPrefs.GetInt("totalpoints", 0) >= scorePointAchievementsArray[i])
                achievementsManager.CompletAchievementAtIndex(achievementIndex);
            achievementIndex++;
        }

        PlayerPrefs.SetInt("totalscore", totalGameScore);

        //Local achievements accordingly to played level score

        if (localScoreGained == false)
        {
            for (int i = 0; i < localPointsAchievementsArray.Length; i++)
            {
                if (localScoreCounter >= localPointsAchievementsArray[level - 1])
                {
                    achievementsManager.CompletAchievementAtIndex(level + 15);
                    localScoreGained = true;
                    break;
                }

            }
        }


    }

    /// <summary>
    /// Records a basket. For example, hitScore 1 at level 3 adds 3 points to the run score, the
    /// level score and the saved lifetime total, while scoreCountPerLevel rises by one. A new high
    /// score is saved immediately.
    /// </summary>
    public void Scores()
    {
        score = score + (hitScore * (levelnumber + 1));
        localScoreCounter += (hitScore * (levelnumber + 1));
        scoreCountPerLevel = scoreCountPerLevel + 1;

        completeAchievementWithScore(main.score);

        if (highscore < score)
        {
            highscore = score;
            PlayerPrefs.SetInt("high", highscore);
            gotHighScore = true;
        }
        else
        {
            //Score sound
            PlaySound("score", null, 50);
        }

        scoreLCD.text = score.ToString();
        highScoreLCD.text = highscore.ToString();

        int totalPoints = PlayerPrefs.GetInt("totalpoints");
        totalPoints += (hitScore * (levelnumber + 1));
        PlayerPrefs.SetInt("totalpoints", totalPoints);

        // Invoke runs in scaled time, so the level label comes back four game seconds later, after
        // any combo message has been shown.
        Invoke("ShowLevelAfterCombo", 4f);
    }

    private void ShowLevelAfterCombo()
    {
        messageLCD.text = "  LEVEL " + level;
    }

    /// <summary>
    /// Ends the round. It stops play, sounds the horn, waits 3 * gameSpeed scaled seconds, then
    /// shows the game-over board with either the bonus bar or friend scores. It submits the score
    /// to the leaderboard when signed in, restores the camera, lays out the score displays and
    /// buttons, and hides the spawned balls.
    /// </summary>
    IEnumerator ShowGameOver()
    {

        GameObject.Find("pauseBtnz").SetActive(false);
        gameIsFinished = true;
        basketMove = false;
        basketMove2 = false;

        PlaySound("horn", null, 50);

        yield return new WaitForSeconds(3f * gameSpeed);
        if (score == highscore)
        {
            PlaySound("highscore", null, 50);
        }
        overBoard.SetActive(true);

        // The bonus is whole points, for example 45 * 10 / 100 = 4. A zero bonus, or a bar that is
        // already showing or has already started its coroutine, brings up the friend scores
        // instead.
        int bPerc = PlayerPrefs.GetInt("BonusPercentage", 0);
        int advanced = score * bPerc / 100;
        if (!BonusBar.activeSelf && !BonusBar.GetComponent<BonusBarGUI>().coroutineStarted && advanced != 0)
            BonusBar.SetActive(true);
        else
            GameObject.Find("GBoard").GetComponent<GameCenterFriendsRetriver>().enabled = true;

        if (GoogleAnalytics.instance)
            GoogleAnalytics.instance.LogScreen("Game Over Menu");

        GameObject shopButton = GameObject.Find("shop").gameObject;
        GameObject exitButton = GameObject.Find("exit");
        GameObject restartButton = GameObject.Find("restartGO");

        Camera.main.transform.position = oldCameraPosition;
        Camera.main.fieldOfView = 60;

        PauseMenuIn pauseScr = overBoard.GetComponent<PauseMenuIn>();
        pauseScr.animationStart = 1;

        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.submitScore(PlayGameServices.s_leaderBoardID, score);
        }

        basketMove = false;
        basketMove2 = false;

        highScoreLCD.transform.localPosition = new Vector3(9.207447f,12.08165f,-82.69876f);
        highScoreLCD.transform.localScale = new Vector3(0.11694f,0.09808f,0.102614f);
        scoreLCD.transform.localPosition = new Vector3(1.122087f,12.25692f,-82f);
        scoreLCD.transform.localScale = new Vector3(0.11694f,0.09808f,0.102614f);

        totalPointsTextMesh.renderer.enabled = true;
        totalPointsTextMesh.transform.localPosition = new Vector3(1.022087f,9.226224f,-82f);
        totalPointsTextMesh.transform.localScale = new Vector3(0.11694f,0.09808f,0.102614f);
        int totalPoints = PlayerPrefs.GetInt("totalpoints");
        totalPointsTextMesh.text = totalPoints.ToString();

        // Widens the boards in proportion to the screen aspect ratio relative to 160:284. A
        // 768x1024 screen gives 0.75 / 0.5634, about 1.33, so overBoard's x scale becomes about
        // 1.13.
        float scrRatio = (float)Screen.width / Screen.height;
        float defRatio = ((float)160/284);
        float dstRatio = scrRatio / defRatio;

        overBoard.transform.localScale = new Vector3 (0.8491036f * dstRatio, overBoard.transform.localScale.y, overBoard.transform.localScale.z);
        storeBoard.transform.localScale = new Vector3 (5.777206f * dstRatio, storeBoard.transform.localScale.y, storeBoard.transform.localScale.z);

        highScoreLCD.transform.localPosition = new Vector3(7.958538f,13.45f,-82.13037f);
        highScoreLCD.transform.localScale = new Vector3(0.1f,0.09f,0.102614f);
        scoreLCD.transform.localPosition = new Vector3(0.8913888f,13.5f,-82f);
        scoreLCD.transform.localScale = new Vector3(0.1f,0.09f,0.102614f);

        totalPointsTextMesh.renderer.enabled = true;
        totalPointsTextMesh.transform.localPosition = new Vector3(0.8913888f,10.85f,-82f);
        totalPointsTextMesh.transform.localScale = new Vector3(0.1f,0.09f,0.102614f);

        shopButton.transform.localPosition = new Vector3(shopButton.transform.localPosition.x,-17.68429f,shopButton.transform.localPosition.z);
        shopButton.transform.localScale = new Vector3(shopButton.transform.localScale.x,0.5115515f,
            shopButton.transform.localScale.z);

        Vector3 locscale = new Vector3 (0.8799793f, 0.6524621f, 2.593671f);

        GameObject exitbutton = GameObject.Find ("exit");
        exitbutton.transform.localScale = locscale;
        exitbutton.transform.localPosition = new Vector3(-4.341493f,-27.06f,exitbutton.transform.localPosition.z);

        GameObject restartbutton = GameObject.Find ("restartGO");
        restartbutton.transform.localScale = locscale;
        restartbutton.transform.localPosition = new Vector3(3.870554f,-27.06f,restartbutton.transform.localPosition.z);


        for (var i = 0;i < ballCount; i++)
            if (inGameBallsArray[i] != null)
                inGameBallsArray[i].renderer.enabled = false;

		NativePlugin.ShowRevmob ();
    }

    /// <summary>
    /// Called when a level is cleared. It resets the combo and the level's basket count. From
    /// levels 1-3 it advances level and levelnumber and re-runs Counter; at level 4 it saves the
    /// high score and ends the round.
    /// </summary>
    public void NextLevel()
    {
        combo = 0;
        scoreCountPerLevel = 0;
        
        if (level != 4)
        {
            level = level + 1;
            levelnumber = levelnumber + 1;
            localScoreCounter = 0;

            if (level <= 4)
            {
                handlerCond = true;
                // Counter runs the whole countdown, handler and timer sequence again for the new
                // level.
                StartCoroutine(Counter());
            }
            else
            {
                if (level == 5)
                {
                    if (gotHighScore)
                    {
                        StartCoroutine(ShowGameOver());
                    }
                    else
                    {
                        StartCoroutine(ShowGameOver());
                        basketMove = false;
                        basketMove2 = false;
						
                    }
                }
                else
                {
                    if (gotHighScore)
                    {
                        PlayerPrefs.SetInt("high", highscore);
                        StartCoroutine(ShowGameOver());
                    }
                    else
                    {
                        StartCoroutine(ShowGameOver());
                        basketMove = false;
                        basketMove2 = false;
						
                    }
                }

            }

        }
        else
        {
            PlayerPrefs.SetInt("high", highscore);
            StartCoroutine(ShowGameOver());
            basketMove = false;
            basketMove2 = false;
            levelnumber = 0;
        }
    }

    #endregion

    /// <summary>
    /// Handles button presses by the name of the collider the ray hit. While the store is open,
    /// pause, restart and exit do nothing, and the shop and add-points buttons are also blocked
    /// while the bonus bar is showing.
    /// </summary>
    public void PauseMenu(string hit)
    {

        if (hit == "pauseGame" && storeModeIsEnabled == false)
        {

            PlaySound("menu", null, 100);
            pauseBoard.SetActive(true);

            PauseMenuIn pauseScr = pauseBoard.GetComponent<PauseMenuIn>();
            pauseScr.animationStart = 1;

            // Scaled time slows to 0.005 instead of stopping, so coroutines, Invoke and physics
            // run at 1/400 of the gameSpeed 2 rate until resume.
            Time.timeScale = 0.005f;
        }

        if (hit == "resume" || hit == "infoClose")
        {
            // timeScale is restored immediately, and resumeGameAfterPause then shows the resume
            // countdown over the following frames.
            Time.timeScale = gameSpeed;

            PlaySound("menu", null, 100);

            pauseNumbersCounter = 2;
            pauseFrameDelta = 0f;
            playFromPause = true;

            PauseMenuIn pauseScr = pauseBoard.GetComponent<PauseMenuIn>();
            pauseScr.animationStart = 2;
        }

        // Restart reloads the current scene after zeroing the static score, so Start runs again
        // from scratch.
        if (hit == "restart" || hit == "restartGO")
        {
            if (storeModeIsEnabled == true) return;
            score = 0;
            GameObject.Find("highscore").renderer.enabled = false;
            GameObject.Find("score").renderer.enabled = false;
            GameObject.Find("totalPoints").renderer.enabled = false;
            friendsRendererObject.SetActive(false);

            PauseMenuIn pauseScr = pauseBoard.GetComponent<PauseMenuIn>();
            pauseScr.animationStart = 1;

            gameIsStarted = false;
            PlaySound("menu", null, 100);
            pauseBoard.SetActive(false);
            GameObject GBoard = GameObject.Find("GBoard");
            if (GBoard && GBoard.GetComponent<GameCenterFriendsRetriver>().enabled)
            {
                GameCenterFriendsRetriver.HideScoreRender();
            }
            overBoard.SetActive(false);
            loadBoard.SetActive(true);
            Time.timeScale = gameSpeed;
            gotHighScore = false;
            Application.LoadLevel(Application.loadedLevel);

            if (GoogleAnalytics.instance)
                GoogleAnalytics.instance.LogScreen("Gameplay");
        }

        if (hit == "exit")
        {
            if (storeModeIsEnabled == true) return;
            GameObject.Find("highscore").renderer.enabled = false;
            GameObject.Find("score").renderer.enabled = false;
            GameObject.Find("totalPoints").renderer.enabled = false;

            PauseMenuIn pauseScr = pauseBoard.GetComponent<PauseMenuIn>();
            pauseScr.animationStart = 1;
            friendsRendererObject.SetActive(false);
            PlaySound("menu", null, 100);
            pauseBoard.SetActive(false);
            GameObject GBoard = GameObject.Find("GBoard");
            if (GBoard && GBoard.GetComponent<GameCenterFriendsRetriver>().enabled)
            {
                GameCenterFriendsRetriver.HideScoreRender();
            }
			overBoard.SetActive(false);
            loadBoard.SetActive(true);

            Time.timeScale = gameSpeed;
            gotHighScore = false;

            Application.LoadLevel("menu_FREE");
        }
        
        if (hit == "shop" && storeModeIsEnabled == false && !BonusBar.activeSelf)
        {
            storeModeIsEnabled = true;
            // Moves the store board forward in z to show it. storeModeIsEnabled then blocks other
            // menu actions while the store is open.
            storeBoard.transform.localPosition = new Vector3(
                storeBoard.transform.localPosition.x,
                storeBoard.transform.localPosition.y,
                -3.125374f);

            PlaySound("menu", null, 100);
            storeBoard.GetComponentInChildren<StoreRendererInGameOver>().UpdateTotalPoints();
            storeBoard.GetComponentInChildren<StoreRendererInGameOver>().LoadMenuTab("GoToStore");

            if (GoogleAnalytics.instance)
                GoogleAnalytics.instance.LogScreen("Shop Menu");
        }

        if (hit == "addpoints" && storeModeIsEnabled == false && !BonusBar.activeSelf)
        {

            storeBoard.GetComponentInChildren<StoreRendererInGameOver>().UpdateTotalPoints();

            storeModeIsEnabled = true;
            storeBoard.transform.localPosition = new Vector3(
                storeBoard.transform.localPosition.x,
                storeBoard.transform.localPosition.y,
                -3.125374f);
            PlaySound("menu", null, 100);
            storeBoard.GetComponentInChildren<StoreRendererInGameOver>().LoadMenuTab("GoToPoint");
        }

        if (hit == "FBButton")
        {
            achievementsManager.CompletAchievementAtIndex(1);
        }

    }


    /// <summary>
    /// Shadow i is placed on the i-th object returned by the "ball" tag lookup, so each shadow is
    /// paired with a ball by that lookup's order.
    /// </summary>
    private void FixShadows()
    {
        if (renderShadows)
        {
            for (int i = 0; i < shadows.Length; i++)
            {
                shadows[i].transform.localEulerAngles = new Vector3(45, 0, 0);
                shadows[i].transform.position = GameObject.FindGameObjectsWithTag("ball")[i].transform.position;
            }
        }
    }

    /// <summary>
    /// Handles one pointer. On phone, i is the touch index; on desktop, it is the mouse button.
    /// Press picks a ball up, moving drags it, and release either drops or throws it and then
    /// passes the tap to the menu handler. Each release clears the pointer's slot and restores
    /// gravity on every ball.
    /// </summary>
    private void Ball(int i)
    {
        //////////////PHONE////////////////
        if (platform == "phone")
        {
            // Ball picking
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                
                PickBall(i);

                firstPositionsArray[i] = Input.GetTouch(i).position;

                lastPositionsArray[i] = Input.GetTouch(i).position;
            }

            // Set shoot direction and speed
            if (Input.GetTouch(i).phase == TouchPhase.Moved)
            {
                speed = (Input.GetTouch(i).deltaPosition.magnitude/Screen.height)/2;
                BallMove(i);
            }

            // Shoot
            if (Input.GetTouch(i).phase == TouchPhase.Ended)
            {
                
                ////////////////////////////////////MOVE DOWN MISS////////////////
                const int heightToShoot = 1;
                // A release that has not risen more than one pixel above mouseLastPosition drops
                // the held ball in place. It turns gravity back on and makes the collider solid
                // instead of throwing.
                if ((Input.GetTouch(i).position.y - mouseLastPosition.y <= heightToShoot) && (balls[i] != null) && pickTimeHasPassed == false)
                {
                    currentBallForDropAfterTime = balls[i].gameObject;
                    currentBallForDropAfterTime.gameObject.rigidbody.WakeUp();
                    currentBallForDropAfterTime.gameObject.rigidbody.useGravity = true;
                    currentBallForDropAfterTime.gameObject.rigidbody.collider.isTrigger = false;
                    currentBallForDropAfterTime = null;
                    someBallIsPicked = false;
                }
                ///////////////////////////////////////
                if ((balls[i] != null))
                {
                    // The thrown ball records whether the countdown was still running, so its own
                    // handling can tell shots taken before the level clock started.
                    if (levelTimeIsUp)
                    {
                        balls[i].gameObject.GetComponent<Ball>().ShootedInTimer = true;
                    }
                    else
                    {
                        balls[i].gameObject.GetComponent<Ball>().ShootedInTimer = false;
                    }
                    balls[i].gameObject.GetComponent<Ball>().Thrown = true;
                    BallShoot(balls[i].gameObject, Input.GetTouch(i).position, speed, i);
                }

                // The slot is cleared before BallNull, so the next touch with this index starts
                // with no ball held.
                balls[i] = null;
                BallNull();
            }

            //Menu hit handlers
            if (Input.GetTouch (i).phase == TouchPhase.Ended) {
                ray = Camera.main.ScreenPointToRay (new Vector3 (Input.GetTouch (i).position.x, Input.GetTouch (i).position.y, 0));


                RaycastHit hit;
                // Taps that land on balls are not menu presses. Any other collider's name goes to
                // PauseMenu.
                if (Physics.Raycast (ray, out hit, 1000) && hit.collider.name != "ball" && hit.collider.name != "thrown") {

                    PauseMenu (hit.collider.name);

                }
            }

        }
        //////////////DESKTOP//////////////
        
        
        if (platform == "desktop")
        {
            // Ball pick
            if (Input.GetMouseButtonDown(i))
            {
                
                PickBall(i);

                mouseLastPosition = Input.mousePosition;
                mouseFirstPosition = Input.mousePosition;
            }

            // Ball shoot
            if (Input.GetMouseButton(i))
            {
                speed = (Input.mousePosition.sqrMagnitude / Screen.height);
                BallMove(i);

            }

            // Shoot
            if (Input.GetMouseButtonUp(i))
            {
                // On desktop the drop requires pickTimeHasPassed, and the release position also
                // becomes the throw input for BallShoot.
                if (((int)(Input.mousePosition.y - mouseLastPosition.y) <= 1) && (balls[i] != null) && pickTimeHasPassed)
                {
                    currentBallForDropAfterTime = balls[i].gameObject;
                    currentBallForDropAfterTime.gameObject.rigidbody.WakeUp();
                    currentBallForDropAfterTime.gameObject.rigidbody.useGravity = true;
                    currentBallForDropAfterTime.gameObject.rigidbody.collider.isTrigger = false;
                    currentBallForDropAfterTime = null;
                    someBallIsPicked = false;
                }
                if ((balls[i] != null))
                {
                    if (levelTimeIsUp)
                    {
                        balls[i].gameObject.GetComponent<Ball>().ShootedInTimer = true;
                    }
                    else
                    {
                        balls[i].gameObject.GetComponent<Ball>().ShootedInTimer = false;
                    }
                    balls[i].gameObject.GetComponent<Ball>().Thrown = true;
                    BallShoot(balls[i].gameObject, Input.mousePosition, speed, i);
                }

                // Clearing the stored positions means the next throw from this button measures
                // direction from fresh press data.
                firstPositionsArray[i] = Vector2.zero;
                lastPositionsArray[i] = Vector2.zero;
                BallNull();
                balls[i] = null;
            }

            //Menu hit handlers
            if (Input.GetMouseButtonUp(i))
            {
                ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 1000) && hit.collider.name != "ball")
                {
                    PauseMenu(hit.collider.name);

                }
            }

        }
    }

    private void VungleVideoFinished(string arg)
    {
        // Adds the video reward to the saved lifetime points and refreshes the store's point
        // display.
        PlayerPrefs.SetInt("totalpoints", PlayerPrefs.GetInt("totalpoints", 0) + NativePlugin.s_vungleAward);
        storeBoard.GetComponentInChildren<StoreRendererInGameOver>().UpdateTotalPoints();
    }

    /// <summary>
    /// Casts a ray up to 1000 units from the pointer and takes the first collider named "ball" or
    /// "thrown". The hit is stored in balls[i] before the CanPickUp check, so a refused ball stays
    /// in the slot, and BallShoot's own check skips the throw on release.
    /// </summary>
    void PickBall(int i)
    {
        if (gameIsFinished)
        {
            return;
        }
        // Bar hit handler
        if (platform == "phone")
            ray = Camera.main.ScreenPointToRay(new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, 0));

        if (platform == "desktop")
        {
            ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }


        // Ball hit handler
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1000))
        {
            if (hit.collider.name == "ball" || hit.collider.name == "thrown")
            {
                balls[i] = hit.collider.gameObject;
                if (balls[i].GetComponent<Ball>().CanPickUp == false) {
                    return;
                }
                balls[i].gameObject.GetComponent<Ball>().Id = i;
                balls[i].gameObject.GetComponent<Ball>().HitToBank = false;
                someBallIsPicked = true;
                pickTimeHasPassed = false;
                if (balls[i] != null)
                {

                    // While held, the ball sleeps without gravity and acts as a trigger, so it
                    // passes through other balls. It also takes its first lerp step toward the
                    // drag target.
                    balls[i].rigidbody.collider.isTrigger = true;
                    balls[i].rigidbody.Sleep();
                    balls[i].rigidbody.useGravity = false;
                    balls[i].rigidbody.collider.isTrigger = true;
                    balls[i].transform.position = Vector3.Lerp(balls[i].transform.position,
                        new Vector3(ray.direction.x * distance / 2, ground - 7, distance - ballPickDepth),
                        Time.deltaTime * gameSpeed * followTime);
                    balls[i].GetComponent<Ball>().Picked = true;

                    pickedBallsCount += 1;
                    if (pickedBallsCount >= 2)
                    {
                        gotManyBalls = true;
                    } else
                        gotManyBalls = false;
                }

            }

        }
    }

    /// <summary>
    /// Enlarges the collider when flag is true and restores it when false. The capsule path for the
    /// widened ball multiplies or divides by 1.7. The sphere path caches the radius on the ball
    /// first, so restoring returns the exact earlier value.
    /// </summary>
    void resizeBallCollider(GameObject ball, bool flag) {
        if (extraBallScaleSize != 0)
        {
            CapsuleCollider h = (CapsuleCollider)ball.rigidbody.collider;
            h.radius = flag ? h.radius * ballResizerDelta : h.radius / ballResizerDelta;

        } else
        {
            SphereCollider c = (SphereCollider)ball.rigidbody.collider;
            
            // cache the current collider radius
            if (flag) {
                // resize collider
                ball.GetComponent<Ball>().PrevColliderRadius = c.radius;
                c.radius *= ballResizerDelta;
            } else {
                c.radius = ball.GetComponent<Ball>().PrevColliderRadius;

            }
        }
    }

    /// <summary>
    /// Moves the held ball toward the drag target only while the ray still hits a ball collider. On
    /// phone it also stops once the touch has risen shootConstY pixels above its start; on desktop
    /// that limit never applies because topRestrition stays 0.
    /// </summary>
    void BallMove(int i)
    {
        if ((balls[i] != null) && someBallIsPicked)
        {
            balls[i].rigidbody.Sleep();
            balls[i].rigidbody.useGravity = false;

            /////////////BAR UP % PHONE CONTROLS ONLY// YOU HAVE TO BE CAREFULL ABOUT Y COORDINATE CHANGES SO NOBODY LOSE OTHER THEN PHONE CONTROLS
            float topRestrition = 0f;

            if (platform == "phone")
            {
                ray = Camera.main.ScreenPointToRay(new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, 0));
                topRestrition = Input.GetTouch(i).position.y - firstPositionsArray[i].y;
            }

            if (platform == "desktop")
                ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 1000))
            {

                if (hit.collider.name == "ball" || hit.collider.name == "thrown")
                {

                    if (topRestrition < shootConstY)
                    {

                        // Ball move
                        balls[i].transform.position = Vector3.Lerp(balls[i].transform.position,
                            new Vector3(ray.direction.x * distance / 2, ground - 7, distance - ballPickDepth),
                            Time.deltaTime * gameSpeed * followTime);
                        // Only x is updated here, so BallShoot's horizontal direction is measured
                        // from the latest drag x, while the vertical direction is measured from
                        // the y stored at press time.
                        lastPositionsArray[i].x = Input.mousePosition.x;


                    }
                }
            }
        }
    }

    /// <summary>
    /// When a ball is waiting to be released, it lets the ball fall, makes its collider solid, and
    /// marks the pick time as over.
    /// </summary>
    void BallPickIdle() {
        if (someBallIsPicked && (currentBallForDropAfterTime != null))
        {
            someBallIsPicked = false;
            currentBallForDropAfterTime.gameObject.rigidbody.WakeUp();
            currentBallForDropAfterTime.gameObject.rigidbody.useGravity = true;
            currentBallForDropAfterTime.rigidbody.collider.isTrigger = false;
            currentBallForDropAfterTime = null;

            pickTimeHasPassed = true;
        }
    }

    /// <summary>
    /// Restores gravity and solid colliders on every ball tagged "ball", not only the one just
    /// released. The tag lookup runs again for each access.
    /// </summary>
    void BallNull()
    {
        for (int i = 0; i < GameObject.FindGameObjectsWithTag("ball").Length; i++)
        {
            GameObject.FindGameObjectsWithTag("ball")[i].rigidbody.WakeUp();
            GameObject.FindGameObjectsWithTag("ball")[i].rigidbody.useGravity = true;
            GameObject.FindGameObjectsWithTag("ball")[i].rigidbody.collider.isTrigger = false;

            
        }
    }

    /// <summary>
    /// Speed comes from the release height: y / screen height * 145, capped at 90. On a 1280 pixel
    /// screen, y = 640 gives 72.5. With one touch, a drag of (90, 300) becomes (30, 300),
    /// normalises to about (0.0995, 0.995), and gives a velocity of about (7.2, 72.1, 32).
    /// </summary>
    void BallShoot(GameObject ball, Vector2 dir, float acc, int i)
    {

        if (ball.GetComponent<Ball>().CanPickUp == false) {
            return;
        }
        speed = ((dir.y / Screen.height) * 145);
        if (speed > 90) {
            speed = 90;
        }
        Vector3 derection = (dir - lastPositionsArray[i]);

        if (Input.touchCount == 1)
        {
            if (Mathf.Abs(derection.x) > 0.1)
            {
                derection = new Vector3(derection.x / 3, derection.y, derection.z);
            }
        }

        derection = Vector3.Normalize(derection);

        float xdir = speed * derection.x;
        float ydir = speed * derection.y;
        float zdir = 32;
        Vector3 velo = new Vector3(xdir, ydir, zdir);
        ball.rigidbody.velocity = velo;
        
        ball.rigidbody.WakeUp();
        ball.rigidbody.useGravity = true;
        // The thrown ball starts as a trigger so it can leave the rack through other balls.
        // EnableCollision makes it solid again after 0.2 scaled seconds.
        ball.collider.isTrigger = true;
        PlaySound("shoot", ball, 1);
        StartCoroutine(EnableCollision(ball.collider));

        ball.GetComponent<Ball>().Picked = false;
        pickedBallsCount -= 1;

    }

    /// <summary>
    /// Waits 0.2 scaled seconds and then turns the ball's collider back into a solid one, so it can
    /// hit the rim, backboard and other balls.
    /// </summary>
    IEnumerator EnableCollision(Collider ball)
    {
        yield return new WaitForSeconds(0.2f);
        ball.collider.isTrigger = false;
    }



    void Gravity()
    {
    }
    



    #endregion
}
