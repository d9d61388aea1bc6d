/*
 * Plays the Loading and InGame scenes through scripted steps and checks what the game shows, saves
 * and logs at fixed moments. Each test starts from a helper on Play such as Level, Shoot or
 * OutOfArrows. It then feeds Run command strings for input, hits, key presses and method calls,
 * and lets time pass with Wait. Many checks come in pairs a fraction of a second apart, bracketing
 * the moment a delay in the game should end, so changing a delay in the game means moving these
 * waits. Logged is compared as a count of matching log lines, and Trigger and lastTrigger are
 * compared with In, Out or null for none.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Jobs 13 to 26: loading, the level and its pages, ads, reminders and the on-screen button.</summary>
public class LevelJobs : Play
{
    [Fact]
    public void LoadingSizesItsTextureThenLoadsTheGame()
    {
        // The inset checked below is in pixels for this 1920 by 1200 screen, so the size has to be
        // set before the scene loads.
        Screen.width = 1920;
        Screen.height = 1200;
        SceneManager.LoadScene("Loading");
        Wait(0.1);
        var inset = Object.FindObjectOfType<Loading>().loadingTexture.pixelInset;
        // The last argument is decimal places, so 829.5 and 148.5 are matched after rounding to
        // one place.
        Assert.Equal(829.5f, inset.width, 1);
        Assert.Equal(148.5f, inset.height, 1);
        // The waits reach 4.9 s with the scene still Loading and 5.1 s with it InGame, so the
        // switch must fall between those two times.
        Wait(4.8);
        Assert.Equal("Loading", Engine.sceneName);
        Wait(0.2);
        Assert.Equal("InGame", Engine.sceneName);
    }

    [Fact]
    public void LevelStartsWithItsArrowsTimerHelpAndOutfit()
    {
        // The saved level is read when InGame loads, which is why it is set first; level 1 decides
        // which entry of levels is active.
        PlayerPrefs.SetInt("Level", 1);
        SceneManager.LoadScene("InGame");
        Wait(1.4);
        var gm = GameManager.instance;
        Assert.True(gm.levels[1].activeSelf);
        Assert.False(gm.levels[2].activeSelf);
        // At 1.4 s the arrow count is still blank and by 1.6 s it reads 4, which brackets the
        // moment the level finishes starting.
        Assert.Equal(string.Empty, gm.noofArrowText.text);
        Wait(0.2);
        Assert.Equal("4", gm.noofArrowText.text);
        Assert.Equal("0:58", gm.timerText.text);
        var outfits = GameObject.Find("Character").GetComponentsInChildren<SkinnedMeshRenderer>();
        // Exactly one outfit of the character may be enabled.
        Assert.Single(outfits, r => r.enabled);
        var help = Object.FindObjectOfType<HelpManager>();
        Assert.True(help.first.activeSelf);
        // Help pages advance on time: counted from the scene load, the second is up by 6.2 s and
        // the third by 12.2 s.
        Wait(4.6);
        Assert.True(help.second.activeSelf);
        Wait(6);
        Assert.True(help.third.activeSelf);
        Run("call GameManager OnCloseHelp");
        Assert.False(gm.helpObj.activeSelf);
    }

    [Fact]
    public void FullDrawShootsEarlyReleaseDoesNotAndAimTurnsTheSpine()
    {
        var gm = Level(1);
        // A half-second hold so soon after the start does not shoot, so no arrow exists and the
        // count stays 4.
        Run("mouse down", "wait 0.5", "mouse up", "wait 0.1");
        Assert.Null(Object.FindObjectOfType<ArrowHandler>());
        Assert.Equal("4", gm.noofArrowText.text);
        Wait(1);
        // After a further second even an immediate press and release fires, which drops the count
        // to 3 and hides the arrow in hand until it reappears within 1.2 s.
        Run("mouse down", "mouse up", "wait 0.1");
        var archer = Object.FindObjectOfType<ArcheryPlayer>();
        Assert.Single(Object.FindObjectsOfType<ArrowHandler>());
        Assert.Equal("3", gm.noofArrowText.text);
        Assert.False(archer.arrowDummyinHand.activeSelf);
        Wait(1.2);
        Assert.True(archer.arrowDummyinHand.activeSelf);

        Run("aim 30 0");
        Assert.NotEqual(0, archer.spineObj.transform.localRotation.eulerAngles.y, 1);
        // Five steps of -300 end at 300, the 0-to-360 form of -60 degrees on the spine's pitch.
        for (var i = 0; i < 5; i++) Run("aim 0 -300");
        Assert.Equal(300, archer.spineObj.transform.localRotation.eulerAngles.x, 1);
    }

    [Fact]
    public void HitAnAppleSplitsItAndTheRestMove()
    {
        var gm = Level(1);
        Shoot();
        // Right after the hit the score is 100 and time runs at 0.3, a slow motion that the 5 s
        // wait below must outlast.
        Run("hit Apple1");
        var apple = gm.levels[1].GetComponent<LevelManager>().appletoDrop;
        Assert.Equal(100, PlayerPrefs.GetInt("Score"));
        Assert.Equal(0.3f, Time.timeScale);
        Assert.NotNull(apple[0].transform.Find("slice1").GetComponent<Rigidbody>());
        Assert.NotNull(GameObject.Find("AppleEffect(Clone)"));
        Assert.True(gm.giftObj.activeSelf);
        Wait(5);
        Assert.Equal(1, Time.timeScale);
        // Assert.False uses the Unity Object truth test, which is false once the apple is
        // destroyed; the next apple has then moved to Point1.
        Assert.False(apple[0]);
        Assert.Equal(gm.levels[1].transform.Find("Point1").position, apple[1].transform.position);
    }

    [Fact]
    public void LevelCompletePageSavesAndGoesOnThroughTheBonus()
    {
        var gm = Level(1);
        Shoot();
        // Each hit is followed by a wait so the slow motion ends; 12 s after the second apple the
        // level-complete panel has come in.
        Run("hit Apple1", "wait 5");
        Shoot();
        Run("hit Apple2", "wait 12");
        Assert.Equal("In", gm.anim_levelCom_panel.lastTrigger);
        Assert.True(GameData.IsLevelUnlock(2));
        Assert.True(Coins > 0);
        Assert.Equal(": " + Coins, gm.coinsEarn_txt.text);
        Assert.Equal(": " + GameData.GetTotalScore(), gm.totalScore_txt.text);
        // The total score is also saved as level 1's best, and the stars shown must equal the
        // stars saved, with at least one.
        Assert.Equal(GameData.GetTotalScore(), GameData.GetLevelBestScore(1));
        Assert.Equal(gm.stars_Com.Count(s => s.activeSelf), GameData.GetCurrentLevelStar(1));
        Assert.True(GameData.GetCurrentLevelStar(1) > 0);
        // Each count must be exactly one, so a completed level unlocks achievement 0 and reports
        // its score once, not twice.
        Assert.Equal(1, Logged("achievement unlocked: 0"));
        Assert.Equal(1, Logged("score reported: " + GameData.GetTotalScore()));
        Assert.True(gm.playBtn_Com.activeSelf);
        // Next opens the bonus panel; claiming it saves level 2 and the Com origin, then leaves
        // for LevelSelection within 5 s.
        Run("call GameManager OnNext_Com");
        Assert.Equal("In", Trigger(gm.levelBonusPanel));
        Run("call GameManager OnClaimBonus", "wait 5");
        Assert.Equal(2, GameData.GetLevel());
        Assert.Equal("Com", GameData.GetComeFrom());
        Assert.Equal("LevelSelection", Engine.sceneName);
    }

    [Fact]
    public void HitTheCharacterMakesARagdollAndFailsTheLevel()
    {
        var gm = Level(1);
        // The ragdoll name and the hips position are read before the shot, because the hit removes
        // Character.
        var doll = GameObject.Find("Character").GetComponent<FatyGuyStaticHolder>().ragdollname;
        var hips = GameObject.Find("Character").transform.Find("mixamorig:Hips").position;
        Shoot();
        Run("hit Head", "wait 0.1");
        var ragdoll = GameObject.Find(doll + "(Clone)");
        Assert.Null(GameObject.Find("Character"));
        Assert.Equal(hips, ragdoll.transform.Find("mixamorig:Hips").position);
        // The arrow and the blood both end up as children of the ragdoll's Head bone, with the
        // ragdoll placed where the character's hips were.
        Assert.Same(ragdoll.transform.Find("mixamorig:Hips/Head"), GameObject.Find("ArrowDummy(Clone)").transform.parent);
        Assert.Same(ragdoll.transform.Find("mixamorig:Hips/Head"), GameObject.Find("BloodDamage(Clone)").transform.parent);
        // The camera is unparented and time slows below 0.2, and every apple and the bystander get
        // a Rigidbody.
        Assert.Null(Camera.main.transform.parent);
        Assert.True(Time.timeScale < 0.2f);
        var apples = gm.levels[1].GetComponent<LevelManager>().appletoDrop;
        Assert.All(apples, a => Assert.NotNull(a.GetComponent<Rigidbody>()));
        Assert.NotNull(GameObject.Find("Bystander").GetComponent<Rigidbody>());
        // After 15 s the blood splat is scaled to 240 on x at the depth of the hips, and the
        // failed panel has come in.
        Wait(15);
        var splat = GameObject.Find("BloodSplat(Clone)").transform;
        Assert.Equal(240, splat.localScale.x, 1);
        Assert.Equal(hips.z, splat.position.z, 1);
        Assert.Equal("In", gm.anim_levelFailed_Panel.lastTrigger);
    }

    [Fact]
    public void LastArrowOpensTheRescueAndAVideoSavesIt()
    {
        // OutOfArrows leads to the rescue panel with 0 shown for coins, and its progress bar has
        // started filling by 2 s.
        var gm = OutOfArrows();
        Assert.Equal("In", gm.anim_save_Panel.lastTrigger);
        Assert.True(gm.arrowCom.activeSelf);
        Assert.Equal("0", gm.coin_txt_SaveMe.text);
        Wait(2);
        Assert.True(gm.progressBar_SaveMe.fillAmount > 0);
        // Watching the video closes the panel and sets the static arrow count to 5; after that the
        // failed panel gets no trigger within 5 s.
        Run("call GameManager OnWatchToSave", "wait 0.2");
        Assert.Equal("Out", gm.anim_save_Panel.lastTrigger);
        Assert.Equal(5, GameManager.noOfArrowToHit);
        Wait(5);
        Assert.Null(gm.anim_levelFailed_Panel.lastTrigger);
    }

    [Fact]
    public void LevelFailedPageRetriesOrGoesHome()
    {
        var gm = Level(1);
        gm.OnLevelFailed();
        Wait(1.5);
        Assert.Equal("In", gm.anim_levelFailed_Panel.lastTrigger);
        Assert.True(gm.retry_Btn_fail.activeSelf);
        // Exactly one of the watch and rate buttons is shown, whichever it is.
        Assert.NotEqual(gm.watch_Btn_Failed.activeSelf, gm.rate_Btn_Failed.activeSelf);
        // Retry reloads InGame with a new GameManager, and the failure is raised again on that new
        // instance before going home.
        Run("call GameManager OnNext_Fail", "wait 5");
        Assert.Equal("InGame", Engine.sceneName);
        Assert.NotSame(gm, GameManager.instance);
        GameManager.instance.OnLevelFailed();
        Run("wait 1.5", "call GameManager OnHome_Fail", "wait 5");
        Assert.Equal("Menu", Engine.sceneName);
    }

    [Fact]
    public void PauseFreezesAndResumesOrLeaves()
    {
        var gm = Level(1);
        // Escape pauses with both time scale and volume at 0, and the timer text must not change
        // over a 3 s wait.
        Run("key Escape");
        Assert.True(gm.Pause_Panel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        var shown = gm.timerText.text;
        Wait(3);
        Assert.Equal(shown, gm.timerText.text);
        Run("call GameManager HidePausePopUp");
        Assert.False(gm.Pause_Panel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        // Retry from the pause page reloads the scene, so a new GameManager must be found.
        Run("call GameManager ShowPausePopUp", "call GameManager OnRetry_Pause", "wait 5");
        Assert.NotSame(gm, GameManager.instance);
        Run("key Escape", "call GameManager OnHomePause", "wait 5");
        Assert.Equal("Menu", Engine.sceneName);
    }

    [Fact]
    public void TimerCountsDownTurnsRedAndEndsAtZero()
    {
        var gm = Level(1);
        Assert.Equal("0:58", gm.timerText.text);
        // After 52.5 s the timer reads 0:05 and is not yet red; it turns red within the next
        // second.
        Wait(52.5);
        Assert.Equal("0:05", gm.timerText.text);
        Assert.NotEqual(Color.red, gm.timerText.color);
        Wait(1);
        Assert.Equal(Color.red, gm.timerText.color);
        Wait(5);
        // At zero the text takes the form 00:00 instead of the m:ss form shown while counting.
        Assert.Equal("00:00", gm.timerText.text);
    }

    [Fact]
    public void GiftGivesCoinsLater()
    {
        var gm = Level(1);
        Shoot();
        // After the gift is clicked no coins arrive by 1.4 s and 200 have arrived by 1.6 s, which
        // brackets the gift's delay.
        Run("hit Apple1", "wait 5", "call GameManager OnGiftItemClick", "wait 1.4");
        Assert.Equal(0, Coins);
        Wait(0.2);
        Assert.Equal(200, Coins);
        Assert.True(gm.giftValuePopUp.activeSelf);
        Assert.False(gm.giftObj.activeSelf);
        Run("call GameManager CloseGiftPopUp");
        Assert.False(gm.giftValuePopUp.activeSelf);
    }

    [Fact]
    public void AdsAreShownOnPagesAndOnCall()
    {
        var gm = Level(1);
        gm.OnLevelFailed();
        Wait(2);
        // Opening the failed page shows one banner and one interstitial; after going home two
        // banner-hidden lines are expected.
        Assert.Equal(1, Logged("[Heyzap] banner shown"));
        Assert.Equal(1, Logged("[Heyzap] interstitial shown"));
        Run("call GameManager OnHome_Fail");
        Assert.Equal(2, Logged("[Heyzap] banner hidden"));
        // Each direct ad call must log exactly once.
        Run("call JHeyZap ShowVideoAd", "call JUnityAds ShowAds", "call JHeyZap ShowSuit", "wait 0.1");
        Assert.Equal(1, Logged("[Heyzap] rewarded video shown"));
        Assert.Equal(1, Logged("[UnityAds] video played"));
        Assert.Equal(1, Logged("mediation test suite shown"));
    }

    [Fact]
    public void RemindersReplaceOldOnesAndReachTheDevice()
    {
        // A reminder scheduled before the game starts must be gone after startup, leaving only the
        // game's own entries.
        UM_NotificationController.Instance.ScheduleLocalNotification("old", "old", 60);
        Wait(1);
        Assert.Equal(1, Logged("[OneSignal] push service started"));
        var reminders = UM_NotificationController.Instance.Scheduled;
        // 18000 s is 5 hours and 136800 s is 38 hours, listed in the order they were scheduled.
        Assert.Equal(new[] { 18000, 136800, 136800 }, reminders.Select(r => r.Seconds));
        Run("call JNotification ToastMessage hello", "call JNotification ShowNotificationPopUp", "call JNotification CancleLastNotification");
        Assert.Equal(1, Logged("toast: hello"));
        Assert.Equal(1, Logged("popup: Hello"));
        // Cancelling the last reminder removes one 38-hour entry, which leaves the 5-hour one
        // first.
        Assert.Equal(new[] { 18000, 136800 }, reminders.Select(r => r.Seconds));
        Run("call JNotification CancleAllNotification");
        Assert.Empty(reminders);
    }

    [Fact]
    public void OnScreenButtonHoldsAndReleases()
    {
        // The button's inset is 300 pixels wide for this screen size, which must be set before the
        // level loads.
        Screen.width = 1920;
        Screen.height = 1200;
        Level(1);
        var button = Object.FindObjectOfType<ButtonMe>();
        var texture = button.GetComponent<GUITexture>();
        Assert.Equal(300, texture.pixelInset.width, 1);
        Run("mouse down 50 50", "wait 0.5");
        // While the button is held, the texture's red drops from 0.5 to 0.15 and leftButtonVal
        // climbs above 0.1 in half a second; releasing restores 0.5 and the value falls back.
        Assert.Equal(0.15f, texture.color.r, 2);
        var held = button.leftButtonVal;
        Assert.True(held > 0.1f);
        Run("mouse up 50 50", "wait 0.1");
        Assert.Equal(0.5f, texture.color.r, 2);
        Assert.True(button.leftButtonVal < held);
        // With the mouse pressed away from the button, a finger at 50 50 still presses it.
        Run("mouse down 600 400", "finger down 50 50", "wait 0.1");
        Assert.Equal(0.15f, texture.color.r, 2);
    }
}
