/*
 * Plays the Menu and LevelSelection scenes and checks screen changes, purchases, saved settings,
 * sign-in and outgoing links. Most tests start from Menu, a helper on Play, while the daily-reward
 * and sound tests work on the scene already loaded. Screen changes are checked through the Out and
 * In triggers of their objects, with Switch bracketing when the incoming screen's trigger arrives.
 * The purchase and video tests count coins up from DAILY_COINS, the balance they expect after
 * Menu.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Jobs 1 to 12: the menu, its screens, the store and level selection.</summary>
public class MenuJobs : Play
{
    [Fact]
    public void MenuComesInWithItsBackgroundKept()
    {
        var m = Menu();
        // The title panel has come in and the play button has slid to x 0, and exactly one
        // interstitial is logged.
        Assert.Equal("In", Trigger(m.TitleObj));
        Assert.Equal(0, m.playBtn_Menu.transform.localPosition.x, 1);
        Assert.Equal(1, Logged("[Heyzap] interstitial shown"));
        // Reloading Menu must keep a single MenuClipBg, so the background that carries over is not
        // duplicated.
        SceneManager.LoadScene("Menu");
        Wait(1);
        Assert.Single(Object.FindObjectsOfType<MenuClipBg>());
        Assert.Equal("In", Trigger(MenuMadness.instance.TitleObj));
    }

    [Fact]
    public void DailyRewardOnceADay()
    {
        Wait(1);
        // While the daily reward is open the title has no trigger; the title comes in only after
        // the claim.
        Assert.Null(Trigger(MenuMadness.instance.TitleObj));
        Run("call DailyReward OnClaim");
        Assert.Equal(DailyReward.DAILY_COINS, Coins);
        Assert.Null(GameObject.Find("DailyReward"));
        Assert.Equal("In", Trigger(MenuMadness.instance.TitleObj));
        // A reload on the same day shows no reward and leaves the coins at one day's amount.
        SceneManager.LoadScene("Menu");
        Wait(1);
        Assert.Null(GameObject.Find("DailyReward"));
        Assert.Equal(DailyReward.DAILY_COINS, Coins);
        Assert.Equal("In", Trigger(MenuMadness.instance.TitleObj));

        // Setting the saved day to yesterday, in the yyyyMMdd form used for that key, makes the
        // reward return on the next load.
        PlayerPrefs.SetString("DailyRewardDay", System.DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
        SceneManager.LoadScene("Menu");
        Wait(1);
        Assert.NotNull(GameObject.Find("DailyReward"));
        Assert.Null(Trigger(MenuMadness.instance.TitleObj));
    }

    /// <summary>
    /// Checks one screen change: the old screen goes Out at once, and the new one is not yet In at
    /// 0.7 s but is In by 0.9 s.
    /// </summary>
    static void Switch(string call, GameObject from, GameObject to)
    {
        Run("call MenuMadness " + call);
        Assert.Equal("Out", Trigger(from));
        Wait(0.7);
        Assert.NotEqual("In", Trigger(to));
        Wait(0.2);
        Assert.Equal("In", Trigger(to));
    }

    [Fact]
    public void MenuScreensSwitchOutThenIn()
    {
        var m = Menu();
        Switch("OnPlay", m.TitleObj, m.panelObj);
        // The 2.5 s waits let the buttons slide in to 0 on their axis before the next switch.
        Wait(2.5);
        Assert.Equal(0, m.backBtn_bowSelection.transform.localPosition.x, 1);
        Assert.Equal(0, m.moreGameBtn_Bow.transform.localPosition.x, 1);
        Switch("OnSettings", m.panelObj, m.panel_setting);
        Wait(2.5);
        Assert.Equal(0, m.backBtn_Settings.transform.localPosition.x, 1);
        Switch("OnBackSetting", m.panel_setting, m.panelObj);
        Switch("OnStoreEnter", m.panelObj, m.panel_Store);
        Wait(2.5);
        Assert.Equal(0, m.earnCoin_Store.transform.localPosition.y, 1);
        Switch("OnBackStore", m.panel_Store, m.panelObj);
        Switch("OnBackBowSel", m.panelObj, m.TitleObj);
    }

    [Fact]
    public void BuyABowWithEnoughCoinsOrSeeTheBalance()
    {
        var m = Menu();
        // 1500 coins buy bow 3 exactly and leave 0, so bow 5 below cannot be bought and the
        // not-enough panel shows a balance of 0.
        Coins = 1500;
        Run("call MenuMadness OnBowBuy 3");
        Assert.Equal(0, Coins);
        Assert.True(GameData.IsBowUnLock(3));
        var button = Object.FindObjectsOfType<BowButton>().Single(b => b.bowNo == 3);
        Assert.True(button.select_Btn.activeSelf);
        Assert.False(button.buy_Btn.activeSelf);
        Assert.Equal("In", m.anim_Unlock_Panel.lastTrigger);
        Run("call MenuMadness OnClose_Unlock_Panel_bow");
        Assert.Equal("Out", m.anim_Unlock_Panel.lastTrigger);

        Run("call MenuMadness OnBowBuy 5");
        Assert.False(GameData.IsBowUnLock(5));
        Assert.Equal("0", m.youHaveOnly_txt.text);
        Assert.Equal("In", m.anim_NotEnough_Panel.lastTrigger);
        // Going to the store from that panel sends the panel Out and brings the store In within
        // 0.9 s.
        Run("call MenuMadness OnStore_At_NotEnough", "wait 0.9");
        Assert.Equal("Out", m.anim_NotEnough_Panel.lastTrigger);
        Assert.Equal("In", Trigger(m.panel_Store));
    }

    [Fact]
    public void ChooseABowAndSeeItInTheLevel()
    {
        var m = Menu();
        // Selecting bow 4 saves it, shows the loading panel and starts the fade; the scene changes
        // between 0.9 and 1.1 s.
        Run("call MenuMadness OnPlay", "wait 3", "call MenuMadness OnSelectBow 4");
        Assert.Equal(4, GameData.GetPlayerBow());
        Assert.True(m.loadingPanel.activeSelf);
        Assert.Equal("In", Trigger(m.fadeObj));
        Wait(0.9);
        Assert.Equal("Menu", Engine.sceneName);
        Wait(0.2);
        Assert.Equal("LevelSelection", Engine.sceneName);
        // In the level only bow4's mesh is shown, so the choice carries across scenes.
        Run("call LevelSelection OnLevelSelect 1", "wait 5.5");
        Assert.True(GameObject.Find("bow4").GetComponent<MeshRenderer>().enabled);
        Assert.False(GameObject.Find("bow0").GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void SoundIsOnAtFirstLaunchThenToggledAndSaved()
    {
        // At first launch the sound is on with the on sprite, and the toggle mutes it and swaps
        // the sprite.
        var sound = Object.FindObjectOfType<SoundOnOff>();
        var image = sound.GetComponent<UnityEngine.UI.Image>();
        Assert.Equal(1, AudioListener.volume);
        Assert.Same(sound.onTexture, image.sprite);
        Run("call SoundOnOff SwitchSound");
        Assert.Equal(0, AudioListener.volume);
        Assert.Same(sound.OffTexture, image.sprite);
        // After a reload the saved Off keeps the volume at 0 and the off sprite, and toggling
        // again restores the volume to 1.
        SceneManager.LoadScene("Menu");
        Wait(0.1);
        sound = Object.FindObjectOfType<SoundOnOff>();
        Assert.Equal("Off", PlayerPrefs.GetString("Sound"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Same(sound.OffTexture, sound.GetComponent<UnityEngine.UI.Image>().sprite);
        Run("call SoundOnOff SwitchSound");
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void SignInGoesOnToBowSelectionAndSettingsToggles()
    {
        var m = Menu();
        Run("call MenuMadness OnSignIn");
        // Sign-in completes a step later, so it is still false right after the call and true after
        // a second, by which time the panel has come in.
        Assert.False(GameServices.IsSignedIn);
        Wait(1);
        Assert.True(GameServices.IsSignedIn);
        Assert.Equal("In", Trigger(m.panelObj));
        Assert.Same(m.signOut_Image, m.signInRend_Setting.sprite);
        // ApplySpecificSignOption toggles: signing out takes effect at once, while signing back in
        // needs a short wait.
        Run("call MenuMadness ApplySpecificSignOption");
        Assert.False(GameServices.IsSignedIn);
        Assert.Same(m.signIn_Image, m.signInRend_Setting.sprite);
        Run("call MenuMadness ApplySpecificSignOption", "wait 0.1");
        Assert.True(GameServices.IsSignedIn);
        Assert.Same(m.signOut_Image, m.signInRend_Setting.sprite);
    }

    [Fact]
    public void StorePurchaseIsUnpaidUnlessTheStorePays()
    {
        var m = Menu();
        Run("call MenuMadness OnPurcaseItem 3", "wait 0.2");
        // The first purchase is not paid for, so the coins stay at the daily amount and no success
        // panel is triggered; with Pays set, item 3 adds 30000.
        Assert.Equal(DailyReward.DAILY_COINS, Coins);
        Assert.Null(m.anim_success_item3_panel.lastTrigger);
        AndroidInAppPurchaseManager.Client.Pays = true;
        Run("call MenuMadness OnPurcaseItem 3", "wait 0.2");
        Assert.Equal(DailyReward.DAILY_COINS + 30000, Coins);
        Assert.Equal("In", m.anim_success_item3_panel.lastTrigger);
    }

    [Fact]
    public void VideoForCoinsPaysAndClosesItsPanel()
    {
        var m = Menu();
        // Only running totals are checked: 500 after the first video and 1500 after the store one,
        // so the unlock and store videos add 1000 between them; the level-selection video then
        // adds a further 500.
        Run("call MenuMadness WatchToGet_Coins_At_NotEnough", "wait 0.2");
        Assert.Equal(1, Logged("[Heyzap] rewarded video shown"));
        Assert.Equal(DailyReward.DAILY_COINS + 500, Coins);
        Assert.Equal("Out", m.anim_NotEnough_Panel.lastTrigger);
        Assert.Equal("In", m.anim_succ_GetCoins_Panel.lastTrigger);
        Run("call MenuMadness WatchToGet_Coins_At_Unlock", "wait 0.2");
        Assert.Equal(1, Logged("[UnityAds] video played"));
        Assert.Equal("Out", m.anim_Unlock_Panel.lastTrigger);
        Run("call MenuMadness WatchToGet_Coins_At_Store", "wait 0.2");
        Assert.Equal(DailyReward.DAILY_COINS + 1500, Coins);
        SceneManager.LoadScene("LevelSelection");
        Run("wait 0.1", "call LevelSelection OnWatchVideo", "wait 0.2");
        Assert.Equal(DailyReward.DAILY_COINS + 2000, Coins);
    }

    [Fact]
    public void ExitPromptComesAndGoesAndYesQuits()
    {
        var m = Menu();
        Run("key Escape");
        Assert.Equal("In", m.anim_Exit_Page.lastTrigger);
        Run("call MenuMadness OnNo_Exit");
        Assert.Equal("Out", m.anim_Exit_Page.lastTrigger);
        // A second Escape closes the prompt again, so it ends on Out.
        Run("key Escape", "key Escape");
        Assert.Equal("Out", m.anim_Exit_Page.lastTrigger);
        Run("call MenuMadness OnExit_Yes");
        // After OnExit_Yes the test expects Program.Run to return false for a wait.
        Assert.False(Program.Run("wait 1"));
    }

    [Fact]
    public void LinksAndGamesServicesAreReached()
    {
        Menu();
        Run("call MenuMadness RateTheGame", "call MenuMadness OnMoreGame", "call MenuMadness Share");
        // Each link and each service view must be reached exactly once across both scenes.
        Assert.Equal(1, Logged("[OpenURL] market://details?id=com.example.archery.appleshootermadness"));
        Assert.Equal(1, Logged("[OpenURL] market://search"));
        Assert.Equal(1, Logged("[Share]"));
        Level(1);
        Run("call GameManager OnFeedback", "call GameManager OnLeaderboard", "call GameManager OnAchievements");
        Assert.Equal(1, Logged("[OpenURL] market://details?id=com.example.archerygame"));
        Assert.Equal(1, Logged("leaderboard shown"));
        Assert.Equal(1, Logged("achievements shown"));
    }

    [Fact]
    public void LevelSelectionPlaysUnlockedLevelsAndGoesBack()
    {
        SceneManager.LoadScene("LevelSelection");
        // Selecting level 2 stays on LevelSelection, while level 1 goes through Loading to InGame
        // within 5 s.
        Run("wait 0.1", "call LevelSelection OnLevelSelect 2", "wait 0.1");
        Assert.Equal("LevelSelection", Engine.sceneName);
        Run("call LevelSelection OnLevelSelect 1", "wait 0.1");
        Assert.Equal("Loading", Engine.sceneName);
        Wait(5);
        Assert.Equal("InGame", Engine.sceneName);
        SceneManager.LoadScene("LevelSelection");
        // Going back from level selection leads to Menu and saves Sel as the place the player came
        // from.
        Run("wait 0.1", "call LevelSelection OnBack", "wait 0.1");
        Assert.Equal("Menu", Engine.sceneName);
        Assert.Equal("Sel", GameData.GetComeFrom());
    }
}
