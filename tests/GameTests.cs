/*
 * Plays the level scene through host commands and checks scoring, streaks, level changes, game
 * over and the game-over store by their visible results: TextMesh texts, stored prefs read back as
 * strings ("not set" for keys never written) and fields of the main script. Most tests reach a
 * running level through StartGame, then drive it with taps, waits, swipes, trigger enters and
 * exits, and hits at a given speed. Drops stands in for baskets by repeating a trigger enter on
 * the drop object. The achievement number in a test name is one less than the number in the pref
 * key it checks, e.g. 16 against ACHIEVEMENT_ID_17.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class GameTests : GameTest
{
    /// <summary>Takes the first ball out of the holder and shoots it, as a player would.</summary>
    void Shoot(string ball = "ball#1") { Run("exit nullCollider " + ball, "swipe " + ball + " 320 900"); }

    /// <summary>
    /// Each call reports ball#1 entering the drop trigger once, which the scoring assertions count
    /// as one basket. No throw is needed, so the same ball can score any number of times.
    /// </summary>
    void Drops(int count) { for (int i = 0; i < count; i++) Run("enter drop ball#1"); }

    [Fact]
    public void StartUsesTheChosenThemeBallModeAndBasket()
    {
        // The prefs are written before Host.Start so that the menu and level read them: ball index
        // 8, game mode 3, theme 2 with theme 0 cleared, and the large basket chosen.
        PlayerPrefs.SetInt("currentballindex_8", 1);
        PlayerPrefs.SetInt("curgamemode_3", 1);
        PlayerPrefs.SetInt("current_theme0", 0);
        PlayerPrefs.SetInt("current_theme2", 1);
        PlayerPrefs.SetInt("largebasketchosen", 1);
        Host.Start();
        Run("tap Play", "wait 2.6");
        // Theme 2 selects the third entry in both the machine and the handler skin arrays.
        Assert.Same(Game.basketBallMachineSkins[2], GameObject.FindGameObjectWithTag("MainTable").renderer.material);
        Assert.Same(Game.basketBallHandlerSkins[2], GameObject.FindGameObjectWithTag("Handler").renderer.material);
        // With these choices the level holds 15 balls, each with a capsule collider and x scale
        // 12, spread over exactly three heights (-12, -2, 8), and 15 Shadow objects.
        Assert.Equal(15, Count("ball"));
        GameObject[] balls = Engine.Live().Where(g => g.name == "ball").ToArray();
        Assert.All(balls, b => Assert.IsType<CapsuleCollider>(b.collider));
        Assert.Equal(12f, balls[0].transform.localScale.x);
        Assert.Equal(new[] { -12f, -2f, 8f }, balls.Select(b => b.transform.position.y).Distinct().ToArray());
        Assert.Equal(15, Count("Shadow"));
        Assert.Equal(-306f, Find("left").transform.localPosition.x);
        // Compared to three decimals, so a float that rounds to 1.100 passes.
        Assert.Equal(1.1f, Find("basket").transform.localScale.x, 3);
    }

    [Fact]
    public void CountdownRaisesTheHandlerShowsTheLevelStartsTheTimerAndTipsOnce()
    {
        Host.Start();
        Run("tap Play", "wait 2.7");
        // At 2.7 s after Play the level text already reads LEVEL 1 while the countdown is still
        // running.
        Assert.Equal("  LEVEL 1", Text("levelText"));
        for (int second = 0; second < 3; second++)
        {
            Run("wait 1");
            // Each second the Counter shows the next of Game.sprites in index order 0, 1, 2, and
            // one second later the Counter is gone.
            Assert.Same(Game.sprites[second], Find("Counter").renderer.material.mainTexture);
        }
        Run("wait 1");
        Assert.Equal(0, Count("Counter"));
        Assert.True(Game.handler.transform.localEulerAngles.x > -10);
        Assert.StartsWith("0:", Text("timeText"));
        // The ordinal comparison accepts "0:29" and anything above it, such as "0:30". Together
        // with the "0:" prefix, this shows the timer has just started from about thirty seconds.
        Assert.True(string.CompareOrdinal(Text("timeText"), "0:29") >= 0);
        // The tips pref is 1 while the tip is shown and 0 five seconds later, so the tip is shown
        // once only.
        Assert.Equal("1", Pref("tips"));
        Run("wait 5");
        Assert.Equal("0", Pref("tips"));
    }

    [Fact]
    public void APickedBallIsThrownFromTheReleaseHeight()
    {
        StartGame();
        // One shot takes one ball from the dock count. It gives a z speed of 32 and a y speed of
        // 90, compared with no decimals.
        int dock = Game.ballsInDock;
        Shoot();
        Assert.Equal(dock - 1, Game.ballsInDock);
        GameObject ball = Host.Find("ball#1");
        Assert.Equal(32f, ball.rigidbody.velocity.z);
        Assert.Equal(90f, ball.rigidbody.velocity.y, 0);
        Assert.True(ball.GetComponent<Ball>().Thrown);
        Assert.Equal(0f, ball.audio.volume);
    }

    [Fact]
    public void AShotFollowsTheFingerThatLiftsWhileAnotherRests()
    {
        StartGame();
        Run("exit nullCollider ball#1");
        GameObject ball = Host.Find("ball#1");
        // Finger 0 starts on the ball's screen point and moves in five equal steps to (320, 900),
        // the same end point as Shoot's swipe, while finger 1 rests at (600, 100). Step 5 lands
        // exactly on (320, 900).
        Vector2 from = Host.ScreenPoint(ball), resting = new Vector2(600, 100);
        TwoFingers(TouchPhase.Began, from, resting);
        for (int step = 1; step <= 5; step++) TwoFingers(TouchPhase.Moved, new Vector2(from.x + (320 - from.x) * step / 5, from.y + (900 - from.y) * step / 5), resting);
        TwoFingers(TouchPhase.Ended, new Vector2(320, 900), resting);
        // The same upward speed of 90 as a one-finger swipe shows that the resting finger does not
        // change the throw.
        Assert.Equal(90f, ball.rigidbody.velocity.y, 0);
    }

    static void TwoFingers(TouchPhase phase, Vector2 at, Vector2 resting)
    {
        // Finger 1 is Stationary in every frame, so only finger 0 changes phase. Each call sets
        // the touches for exactly one frame.
        Input.SetTouches(new Touch { fingerId = 0, phase = phase, position = at }, new Touch { fingerId = 1, phase = TouchPhase.Stationary, position = resting });
        Engine.Frame();
    }

    [Fact]
    public void ABallStillInTheHolderCannotBeThrown()
    {
        StartGame();
        // Without the exit from nullCollider first, the swipe leaves the ball's velocity at zero.
        Run("swipe ball#1 320 900");
        Assert.Equal(Vector3.zero, Host.Find("ball#1").rigidbody.velocity);
    }

    [Fact]
    public void ABasketScoresAndRaisesHighScoreAndTotalPoints()
    {
        // Starting from 99 total points, one basket brings them to 100 and sets high to 1.
        // ACHIEVEMENT_ID_03 is set only by the second basket.
        PlayerPrefs.SetInt("totalpoints", 99);
        StartGame();
        Shoot();
        Run("enter drop ball#1");
        Assert.Equal("1", Text("score"));
        Assert.Equal("1", Text("highscore"));
        Assert.Equal("1", Pref("high"));
        Assert.Equal("100", Pref("totalpoints"));
        Assert.Equal("not set", Pref("ACHIEVEMENT_ID_03"));
        Run("enter drop ball#1");
        Assert.Equal("1", Pref("ACHIEVEMENT_ID_03"));
    }

    [Fact]
    public void FortyPointsInLevelOneUnlockAchievement16()
    {
        StartGame();
        // Thirty-nine baskets leave ACHIEVEMENT_ID_17 unset, and the fortieth sets it.
        Drops(39);
        Assert.Equal("not set", Pref("ACHIEVEMENT_ID_17"));
        Drops(1);
        Assert.Equal("1", Pref("ACHIEVEMENT_ID_17"));
    }

    [Fact]
    public void ABallShotDuringTheCountdownScoresNothing()
    {
        Host.Start();
        // Three seconds after Play the countdown is still running (StartGame waits 8 s to get past
        // it), so a basket then leaves the score at 0.
        Run("tap Play", "wait 3");
        Shoot();
        Run("enter drop ball#1");
        Assert.Equal("0", Text("score"));
    }

    [Fact]
    public void ABankShotUnlocksAchievement27()
    {
        // A plain basket leaves ACHIEVEMENT_ID_28 unset. Ball#2 hitting the left object at speed
        // 20 before its drop sets it.
        StartGame();
        Shoot();
        Run("enter drop ball#1");
        Assert.Equal("not set", Pref("ACHIEVEMENT_ID_28"));
        Shoot("ball#2");
        Run("hit left ball#2 20", "enter drop ball#2");
        Assert.Equal("1", Pref("ACHIEVEMENT_ID_28"));
    }

    [Fact]
    public void CombosAddTimeAndUnlockAchievements()
    {
        StartGame();
        // After four baskets the fifth gives " 5 IN A ROW", "+2" and ACHIEVEMENT_ID_11. A tenth
        // basket gives ID_12 and a thirtieth gives ID_14.
        Drops(4);
        string before = Text("timeText");
        Drops(1);
        Assert.Equal(" 5 IN A ROW", Text("levelText"));
        Assert.Equal("+2", Text("timePlus"));
        Assert.Equal("1", Pref("ACHIEVEMENT_ID_11"));
        Run("wait 0.1");
        // A larger string 0.1 s after the fifth basket means time was added, since otherwise the
        // timer would only have fallen from its earlier text.
        Assert.True(string.CompareOrdinal(Text("timeText"), before) > 0);
        Drops(5);
        Assert.Equal("10 IN A ROW", Text("levelText"));
        Assert.Equal("1", Pref("ACHIEVEMENT_ID_12"));
        Drops(20);
        Assert.Equal("30 IN A ROW", Text("levelText"));
        Assert.Equal("1", Pref("ACHIEVEMENT_ID_14"));
    }

    [Fact]
    public void AMissResetsTheStreak()
    {
        StartGame();
        Drops(3);
        Shoot("ball#2");
        // After three baskets, ball#2 entering nullz counts as a miss and sets combo back to 0.
        Run("enter nullz ball#2");
        Assert.Equal(0, Game.combo);
    }

    [Fact]
    public void StreaksStopCountingAtZeroTime()
    {
        StartGame();
        // Frames run until the timer reads 0:00, with a cap of 2400 frames (40 s at 60 per
        // second). A basket after that still scores 1 but leaves combo at 0.
        for (int frames = 0; frames < 60 * 40 && Text("timeText") != "0:00"; frames++) Engine.Frame();
        Drops(1);
        Assert.Equal(0, Game.combo);
        Assert.Equal("1", Text("score"));
    }

    [Fact]
    public void EnoughBasketsStartTheNextLevelWorthMore()
    {
        StartGame();
        float nullZ = Find("nullCollider").transform.localPosition.z;
        // Three baskets in level 1 are enough to reach level 2 after 31.5 s. The LEVEL 2 text
        // appears 5 s later, and nullCollider moves 15 further along z.
        Drops(3);
        Run("wait 31.5");
        Assert.Equal(2, Game.level);
        Run("wait 5");
        Assert.Equal("  LEVEL 2", Text("levelText"));
        Assert.Equal(nullZ + 15, Find("nullCollider").transform.localPosition.z);
        Drops(1);
        // A level 2 basket is worth 2: the 3 points from level 1 plus 2 gives 5.
        Assert.Equal("5", Text("score"));
        Drops(2);
        Run("wait 36.5");
        Assert.Equal(3, Game.level);
        // With three baskets in level 2, level 3 turns basketMove on, and the basket's x changes
        // within half a second.
        Assert.True(Game.basketMove);
        float x = Find("basket").transform.position.x;
        Run("wait 0.5");
        Assert.NotEqual(x, Find("basket").transform.position.x);
    }

    [Fact]
    public void TooFewBasketsEndTheGame()
    {
        StartGame();
        // Two baskets are too few in level 1, so the game ends there and the level stays 1.
        Drops(2);
        UntilGameOver();
        Assert.Equal(1, Game.level);
    }

    [Fact]
    public void GameOverShowsTheBoardSendsTheScoreAndShowsAnAd()
    {
        StartGame();
        Drops(2);
        // The RevMob ad is printed while the board flies in. With no BonusPercentage stored, the
        // bonus bar stays hidden, score and total both read 2, the best leaderboard score is 2,
        // and every ball's renderer is off.
        Assert.Contains("[RevMob] fullscreen ad", UntilGameOver());
        Assert.Equal("2", Text("score"));
        Assert.Equal("2", Text("totalPoints"));
        Assert.True(Find("totalPoints").renderer.enabled);
        Assert.False(Find("BonusBar").activeInHierarchy);
        Assert.True(Find("GBoard").GetComponent<GameCenterFriendsRetriver>().enabled);
        Assert.Equal(2, PlayGameServices.bestScores[PlayGameServices.s_leaderBoardID]);
        Assert.All(Engine.Live().Where(g => g.name == "ball"), b => Assert.False(b.renderer.enabled));
    }

    [Fact]
    public void TheBonusBarCountsTheBonusIntoScoreAndPoints()
    {
        PlayerPrefs.SetInt("BonusPercentage", 10);
        StartGame();
        Drops(10);
        UntilGameOver();
        // With BonusPercentage 10 and 10 baskets, the bonus is 10 * 10 / 100 = 1. After the bar
        // has run for 6 s, score, totalpoints and high all read 11.
        int bonus = 10 * PlayerPrefs.GetInt("BonusPercentage") / 100;
        Assert.True(Find("BonusBar").activeInHierarchy);
        Run("wait 6");
        Assert.False(Find("BonusBar").activeInHierarchy);
        Assert.Equal((10 + bonus).ToString(), Text("score"));
        Assert.Equal((10 + bonus).ToString(), Pref("totalpoints"));
        Assert.Equal((10 + bonus).ToString(), Pref("high"));
    }

    [Fact]
    public void PauseHoldsTheTimerAndResumeCountsDown()
    {
        StartGame();
        Run("tap pauseGame", "wait 0.5");
        Assert.True(Find("pauseBoard").activeInHierarchy);
        string held = Text("timeText");
        Run("wait 2");
        // The timer text does not change during two seconds of pause.
        Assert.Equal(held, Text("timeText"));
        Run("tap resume");
        // Resume runs time at double speed while a Counter counts down, and within 2.5 s the
        // Counter and the pause board are gone.
        Assert.Equal(2f, Time.timeScale);
        Run("wait 0.5");
        Assert.Equal(1, Count("Counter"));
        Run("wait 2");
        Assert.Equal(0, Count("Counter"));
        Assert.False(Find("pauseBoard").activeInHierarchy);
    }

    [Fact]
    public void RestartReloadsTheGameWithScoreZero()
    {
        StartGame();
        Drops(1);
        Run("tap pauseGame", "wait 0.5", "tap restart");
        // main.score is static and is read straight after the restart tap, while levelText is
        // still empty. The level text appears about 3 s later.
        Assert.Equal(0, main.score);
        Assert.Equal("", Text("levelText"));
        Run("wait 3");
        Assert.Equal("0", Text("score"));
        Assert.Equal("  LEVEL 1", Text("levelText"));
    }

    [Fact]
    public void ExitAfterGameOverGoesToTheMenuWithTheNewHighScore()
    {
        StartGame();
        Drops(2);
        UntilGameOver();
        Run("tap exit", "wait 0.1");
        // Level 0 is the menu scene, and its high score shows this game's 2.
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal("2", Text("highscore"));
    }

    [Fact]
    public void TheFacebookButtonUnlocksAchievementOne()
    {
        StartGame();
        UntilGameOver();
        Run("tap FBButton");
        Assert.Equal("1", Pref("ACHIEVEMENT_ID_02"));
    }

    [Fact]
    public void TheGameOverStoreBuysOpensThePointsTabAndCloses()
    {
        // Five thousand points are enough for ball 1 at the same GUI point Ball(1) uses in the
        // store tab. Buying it leaves 2000 points.
        PlayerPrefs.SetInt("totalpoints", 5000);
        StartGame();
        UntilGameOver();
        StoreRendererInGameOver store = Find("StoreBoard").GetComponent<StoreRendererInGameOver>();
        Run("tap shop");
        Assert.True(store.ShowStore);
        Run(Gui(250, 660));
        Assert.Equal("2000", Pref("totalpoints"));
        Assert.Equal("1", Pref("boughtball_1"));
        Run("tap StoreClose");
        Assert.False(Game.storeModeIsEnabled);
        Run("tap addpoints");
        Assert.True(store.ShowPoint);
        // Billing answers the points tab's first product as not paid.
        Assert.Contains("not paid", Run(Gui(500, 336)));
        Run("tap StoreClose", "tap restartGO", "wait 0.1");
        Assert.False(Find("overBoard").activeInHierarchy);
        Assert.Equal("0", Text("score"));
    }

    [Fact]
    public void CollisionSoundsFollowSpeedCappedBySound()
    {
        StartGame();
        Run("hit basket ball#1 30", "hit machine ball#1 40", "hit ball#1 ball#2 50");
        // The volume is the hit speed divided by 100: 30 gives 0.3, 40 gives 0.4 and 50 gives 0.5,
        // all below the default sound of 0.7. In the ball-on-ball hit, ball#1 is the object whose
        // volume changes.
        Assert.Equal(0.3f, Find("basket").audio.volume, 3);
        Assert.Equal(0.4f, Find("machine").audio.volume, 3);
        Assert.Equal(0.5f, Host.Find("ball#1").audio.volume, 3);
    }

    [Fact]
    public void CollisionSoundsAreCappedByTheSoundSetting()
    {
        PlayerPrefs.SetFloat("sound", 0.2f);
        StartGame();
        Run("hit basket ball#1 30");
        // A sound setting of 0.2 caps the speed-30 hit at 0.2 instead of 0.3.
        Assert.Equal(0.2f, Find("basket").audio.volume, 3);
    }
}
