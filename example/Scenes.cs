// The host's part of the two scenes: the objects, names, tags, components and inspector values that the
// scripts look up or read. Art is blank, sounds are blank clips. The camera shows one world unit per
// pixel around its own x, y, so a button's local position is its offset in pixels; buttons sit in the
// top band of the screen, above the stores' GUI buttons, unless a script moves them.
using System;
using System.Linq;
using UnityEngine;

namespace Example
{
    public static class Scenes
    {
        public static void Register()
        {
            Application.RegisterLevel("menu_FREE", BuildMenu);
            Application.RegisterLevel("game_FREE", BuildGame);
        }

        static GameObject Obj(string name, Transform parent, float x, float y, float z = 0, string tag = null)
        {
            GameObject g = new GameObject(name);
            if (tag != null) g.tag = tag;
            g.transform.parent = parent;
            g.transform.localPosition = new Vector3(x, y, z);
            return g;
        }

        /// <summary>A clickable object: its box is scale times its parents' scale, in pixels.</summary>
        static GameObject Button(string name, Transform parent, float x, float y, float scaleX, float scaleY, string tag = null)
        {
            GameObject g = Obj(name, parent, x, y, 0, tag);
            g.transform.localScale = new Vector3(scaleX, scaleY, 1);
            g.AddComponent<BoxCollider>();
            g.AddComponent<MeshRenderer>();
            return g;
        }

        static Texture2D Art() { return new Texture2D(64, 64); }
        static T[] Many<T>(int count, Func<int, T> make) { return Enumerable.Range(0, count).Select(make).ToArray(); }

        static GameObject Board(string name, Transform parent, float x, float y, float z)
        {
            GameObject board = Obj(name, parent, x, y, z);
            Obj("cont", board.transform, 0, 0).AddComponent<Animation>();
            return board;
        }

        static void Managers()
        {
            Obj("AchievementsManager", null, 0, 0, 0, "AchMgr").AddComponent<AchievementsManager>();
            Obj("GoogleAnalytics", null, 0, 0, 0, "EtcMgr").AddComponent<GoogleAnalytics>();
        }

        static void BuildMenu()
        {
            GameObject cam = Obj("Main Camera", null, 0, 0, -10, "MainCamera");
            cam.AddComponent<Camera>();
            cam.AddComponent<AudioSource>();
            menu m = cam.AddComponent<menu>();
            cam.AddComponent<SettingsSliderRenderer>();
            Managers();
            Obj("GameCenterManager", null, 0, 0, 0, "GcMgr");
            Obj("StoreKitManager", null, 0, 0, 0, "SkMgr");
            Obj("PlayMainMenuSound", null, 0, 0).AddComponent<AudioSource>();

            Obj("mainBG", Obj("Menu", null, 0, 0, 0).transform, 0, 0).AddComponent<MeshRenderer>();
            Obj("MenuBtn", null, 0, 0);

            // Main menu buttons; MainButtons is moved to y -0.1 by the menu.
            Transform buttons = Obj("MainButtons", null, 0, -0.1f).transform;
            buttons.gameObject.AddComponent<Animation>();
            Button("Play", buttons, -250, 500, 16, 16, "Play");
            Button("Settings", buttons, -150, 500, 16, 16, "Settings");
            Button("settings_button", buttons, -150, 460, 16, 16, "Settings");
            Button("Info", buttons, -50, 500, 16, 16, "Info");
            Button("Store", buttons, 50, 500, 16, 16, "Store");
            Button("Scores", buttons, 150, 500, 16, 16, "Scores");
            Button("rate", buttons, 250, 500, 16, 16, "rate");
            Button("news", buttons, 250, 430, 16, 16, "news");
            // The menu sets MoreApps' local y to 0.8, so it sits in a holder of its own.
            Button("MoreApps", Obj("MoreAppsHolder", buttons, 0, 430).transform, -100, 0, 16, 16, "MoreApps");
            Obj("highscore", Obj("ScorePanel", buttons, 0, 380).transform, 0, 0).AddComponent<TextMesh>();

            // The boards are scaled by the menu to the screen's half width (320), the info board to 4.1.
            Transform info = Board("InfoBoard", null, 0, 0, 0).transform;
            Button("infoClose", info, 250, 400, 4, 4, "infoClose");

            Transform scores = Board("ScoresBoard", null, 0, 400, 0).transform;
            Button("scoreClose", scores, 250, 0, 0.05f, 3, "scoreClose");
            Button("FBButton", scores, 0, 0, 0.05f, 3);
            Button("GCButton", scores, 0, 0, 0.05f, 3);
            GameObject highScores = Obj("HighScores", scores, 0, 0);
            highScores.AddComponent<MeshRenderer>();
            highScores.AddComponent<HighScoreFriendsRetriver>().Iphone5BackGroundText = Art();

            Transform settings = Board("SettingsBoard", null, 0, 0, 0).transform;
            m.soundSliderThumb = Button("thumb_sound", settings, 0.3f, 520, 0.05f, 0.05f, "thumb_sound");
            m.musicSliderThumb = Button("thumb_music", settings, 0.3f, 470, 0.05f, 0.05f, "thumb_music");
            Button("TipOn", settings, -250, 420, 0.05f, 0.05f, "TipOn");
            Obj("TipsOnButton", settings, -200, 420).AddComponent<MeshRenderer>();
            Button("TipOff", settings, -250, 370, 0.05f, 0.05f, "TipOff");
            Button("graphics_low", settings, -100, 420, 0.05f, 0.05f, "graphics_low");
            Button("graphics_medium", settings, 50, 420, 0.05f, 0.05f, "graphics_medium");
            Button("graphics_high", settings, 150, 420, 0.05f, 0.05f, "graphics_high");
            Button("SettingClose", settings, 250, 520, 0.05f, 0.05f, "SettingClose");

            Obj("LoadBoard", null, 0, 0);

            // The store board is scaled to 320 x 3.96; its close and tab buttons are moved to
            // y 0.76 and -0.86, at the left edge, clear of the store's GUI buttons.
            GameObject store = Board("StoreBoard", null, 0, 0, 0);
            store.AddComponent<AudioSource>();
            StoreTabs(store.transform, -310, -308, -292, -300, 540, 0.03f);
            Store(store.AddComponent<StoreRenderer>());

            m.iphone_5_bg = Art();
            m.lowModeActive = Art(); m.lowModeNoActive = Art();
            m.mediumModeActive = Art(); m.mediumModeNoActive = Art();
            m.highModeActive = Art(); m.highModeNoActive = Art();
            m.menuSound = new AudioClip();
        }

        static void StoreTabs(Transform store, float closeX, float objectivesX, float storeX, float pointX, float pointY, float scaleX)
        {
            Button("StoreClose", store, closeX, 0, scaleX, 1, "StoreClose");
            Button("objectives_button", store, objectivesX, 0, scaleX, 1, "GoToObjectives");
            Button("store_button", store, storeX, 0, scaleX, 1, "GoToStore");
            Button("point_button", store, pointX, pointY, scaleX, 4, "GoToPoint");
            Obj("Store_Menu_Background", store, 0, 0).AddComponent<MeshRenderer>();
        }

        /// <summary>The inspector values both stores read; the same fields stand in both classes.</summary>
        static void Store(dynamic s)
        {
            s.storeOff = Art(); s.storeOn = Art(); s.pointsOn = Art(); s.pointsOff = Art();
            s.objectivesOn = Art(); s.objectivesOff = Art();
            s.mainBcObjectives_iPhone5 = Art(); s.mainBcStore_iPhone5 = Art(); s.mainBcPoints_iPhone5 = Art();
            s.separatorTexture = Art(); s.BonusTexture = Art(); s.restoreInappTexture = Art();
            s.buttonBcTexture = Art(); s.wallpaperImage = Art(); s.ballIsClosed = Art();
            s.completedAchievement = Art(); s.uncompletedAchievemnt = Art(); s.facebookImage = Art();
            s.totalPointsShowTexture = Art(); s.pointListBuyButtonBc = Art(); s.buyPointsButtonBc = Art();
            s.RateUsTexture = Art(); s.LikeUsOnFaceTexture = Art(); s.basketTexture = Art(); s.smallBasketTexture = Art();
            s.ballsArray = Many<Texture>(11, i => Art());
            s.specialInAppsButtonsArray = Many<Texture>(4, i => Art());
            s.wallpaperTitles = Many<Texture>(4, i => Art());
            s.openedWallpapersArray = Many<Texture>(4, i => Art());
            s.openedThemesArray = Many<Texture>(4, i => Art());
            s.closedThemesArray = Many<Texture>(4, i => Art());
            s.themeTitles = Many<Texture>(4, i => Art());
            s.fontStyle = new GUIStyle(); s.fontStyleForInAppTitles = new GUIStyle(); s.littleFontStyle = new GUIStyle();
            s.fontStyleForPrices = new GUIStyle(); s.fontStyleForTotalPoints = new GUIStyle(); s.fontStyleForBonus = new GUIStyle();
            s.chachingSound = new AudioClip();
            s.objectivesArray = Objectives;
            // The five points products first (as pointsInAppsIdsArray names them), then ball 9,
            // ball 10, an unused one, game mode 3 and the large basket.
            s.m_inAppIds = new[] { "com.basketball.inapp_1", "com.basketball.inapp_2_", "com.basketball.inapp_3", "com.basketball.inapp_4", "com.basketball.inapp_5",
                "com.basketball.ball_9", "com.basketball.ball_10", "com.basketball.unused", "com.basketball.gamemode_3", "com.basketball.large_basket" };
        }

        /// <summary>Game data: one line per achievement, in AchievementsManager's order.</summary>
        static readonly string[] Objectives =
        {
            "Rate the game", "Share on Facebook",
            "Earn 100 points", "Earn 500 points", "Earn 1000 points", "Earn 5000 points",
            "Earn 10000 points", "Earn 20000 points", "Earn 50000 points", "Earn 100000 points",
            "5 in a row", "10 in a row", "20 in a row", "30 in a row", "50 in a row", "100 in a row",
            "40 points in level 1", "100 points in level 2", "150 points in level 3", "160 points in level 4",
            "Buy wallpaper 1", "Buy wallpaper 2", "Buy wallpaper 3", "Buy wallpaper 4",
            "Buy 3 balls", "Buy 5 balls", "Buy 10 balls",
            "Score a bank shot", "Buy theme 2", "Buy theme 3", "Buy theme 4"
        };

        static void BuildGame()
        {
            // The game-over store waits behind the table (z 130) until the shop button brings it forward.
            // It comes first, so that its Start finds the game-over board before the game hides it.
            GameObject store = Obj("StoreBoard", null, 0, 300, 130);
            store.transform.localScale = new Vector3(5.777206f, 20, 1);
            store.AddComponent<AudioSource>();
            StoreTabs(store.transform, 0, -100, 100, 200, 0, 3);
            Store(store.AddComponent<StoreRendererInGameOver>());

            GameObject cam = Obj("Main Camera", null, 0, 0, -10, "MainCamera");
            cam.AddComponent<Camera>();
            cam.AddComponent<AudioSource>();
            main game = cam.AddComponent<main>();
            Managers();
            Transform scene = Obj("Scene", null, 0, 0).transform;
            Obj("PlayGameSound", null, 0, 0).AddComponent<AudioSource>();
            GameObject machineSound = Obj("MachineSound", scene, 0, 0);
            game.audioz = machineSound.AddComponent<AudioSource>();

            foreach (string lcd in new[] { "score", "highscore", "totalPoints", "levelText", "timeText", "timePlus" })
            {
                GameObject text = Obj(lcd, scene, 0, 0);
                text.AddComponent<TextMesh>();
                text.AddComponent<MeshRenderer>();
            }
            GameObject.Find("levelText").AddComponent<Animation>();
            GameObject.Find("levelText").AddComponent<HighScoreRunner>();
            GameObject.Find("timePlus").AddComponent<Animation>();
            GameObject.Find("timePlus").AddComponent<TimePlusRunner>();

            // The machine: skinned parts, the walls and colliders, the basket, the handler and the sensors,
            // at the bottom left of the screen, away from the balls.
            Sound(Button("machine", scene, -300, -500, 8, 8, "MainTable")).AddComponent<MachineBehindColliderScript>();
            Obj("ground", scene, 0, -540, 0, "mainGround").AddComponent<MeshRenderer>();
            Obj("backOfHandler", scene, 0, -540, 0, "backOfHandler").AddComponent<MeshRenderer>();
            Button("left", scene, -300, -350, 8, 8, "leftCollider");
            Button("right", scene, -260, -350, 8, 8, "rightCollider");
            Button("front", scene, -220, -350, 8, 8, "backCollider1");
            Button("back", scene, -180, -350, 8, 8, "backCollider2");
            game.basket = Button("basket", scene, -300, -250, 8, 8);
            Sound(game.basket).AddComponent<BasketColliderScript>();
            Obj("Net", scene, 0, -250).AddComponent<InteractiveCloth>();
            Obj("Net2", scene, 0, -250).AddComponent<InteractiveCloth>();
            game.fireworksEmitter = Obj("Fireworks", scene, 0, -250).AddComponent<ParticleEmitter>();
            game.handler = Sensor("Handler", scene, -300, -450, false);
            game.handler.tag = "Handler";
            Sensor("drop", scene, -260, -450, true);
            Sensor("nullCollider", scene, -220, -450, true);
            Sensor("nullz", scene, -180, -450, true);
            Sensor("TaroMain", scene, -140, -450, false);
            Sensor("ballpickdenied_collider", scene, -100, -450, true);

            // The pause button is moved to the top right corner; the pause board flies in from the top.
            Button("pauseGame", Obj("pauseBtnz", null, 0, 0).transform, 0, 0, 0.05f, 0.05f);
            GameObject pause = Obj("pauseBoard", null, 0, 700);
            Fly(pause, 0, 700);
            Button("resume", pause.transform, -100, -200, 0.05f, 0.05f);
            Button("restart", pause.transform, 0, -200, 0.05f, 0.05f);
            Button("infoClose", pause.transform, 100, -200, 0.05f, 0.05f);

            // The game-over board flies in to y -150; the game shrinks its width to about 0.85.
            GameObject over = Obj("overBoard", null, 0, 700);
            over.transform.localScale = new Vector3(1, 20, 1);
            Fly(over, -150, 700);
            Button("shop", over.transform, 0, -17.68f, 20, 0.5f);
            Button("addpoints", over.transform, 20, -17.68f, 10, 0.5f);
            Button("FBButton", over.transform, -20, -17.68f, 10, 0.5f);
            Button("exit", over.transform, -4.34f, -27.06f, 1, 1);
            Button("restartGO", over.transform, 3.87f, -27.06f, 1, 1);
            GameObject friends = Obj("GBoard", over.transform, 0, 0);
            friends.AddComponent<MeshRenderer>();
            GameCenterFriendsRetriver retriever = friends.AddComponent<GameCenterFriendsRetriver>();
            retriever.GameOverBackGroundText_Iphone5 = Art();
            retriever.enabled = false;
            game.friendsRendererObject = friends;
            game.gameOveriPhone5Material = Art();
            Obj("loadBoard", null, 0, 0);

            GameObject bonus = Obj("BonusBar", null, 0, 0);
            bonus.AddComponent<AudioSource>();
            BonusBarGUI bar = bonus.AddComponent<BonusBarGUI>();
            bar.m_bonusTexture = new Texture2D(400, 100);
            bar.m_textStyle = new GUIStyle();
            bar.m_objsSound = new AudioClip();
            bonus.SetActive(false);
            game.BonusBar = bonus;

            // Prefabs: the countdown number and the eleven balls (ball 8 has a capsule collider).
            GameObject counter = new GameObject("Counter");
            counter.AddComponent<MeshRenderer>();
            game.sprite = Engine.Prefab(counter);
            game.ballsArray = Many(11, BallPrefab);
            // Game data, plain values: every ball the same size, and baskets needed for levels 1 to 4.
            game.ballSizesArray = Many(11, i => 10f);
            game.levelCompleteCounts = new[] { 3, 3, 3, 3 };
            game.sprites = Many(6, i => Art());
            game.sounds = Many(28, i => new AudioClip());
            game.basketBallMachineSkins = Many(4, i => new Material { name = "machine skin " + i });
            game.basketBallHandlerSkins = Many(4, i => new Material { name = "handler skin " + i });
        }

        static GameObject Sound(GameObject g) { g.AddComponent<AudioSource>(); return g; }

        static GameObject Sensor(string name, Transform parent, float x, float y, bool trigger)
        {
            GameObject sensor = Sound(Button(name, parent, x, y, 8, 8));
            sensor.collider.isTrigger = trigger;
            sensor.AddComponent<BallScoreColliderScript>();
            return sensor;
        }

        static void Fly(GameObject board, float inY, float outY)
        {
            PauseMenuIn fly = board.AddComponent<PauseMenuIn>();
            fly.animationInEndPosition = inY;
            fly.animationOutEndPosition = outY;
            fly.menuMoveSpeed = 50;
        }

        static GameObject BallPrefab(int index)
        {
            GameObject ball = new GameObject("ball");
            ball.AddComponent<Ball>();
            ball.AddComponent<Rigidbody>();
            if (index == 8) ball.AddComponent<CapsuleCollider>(); else ball.AddComponent<SphereCollider>();
            ball.AddComponent<AudioSource>();
            ball.AddComponent<MeshRenderer>();
            ball.AddComponent<BallScoreColliderScript>();
            ball.AddComponent<BallToBallColliderScript>();
            Obj("Shadow", ball.transform, 0, 0).AddComponent<MeshRenderer>();
            return Engine.Prefab(ball);
        }
    }
}
