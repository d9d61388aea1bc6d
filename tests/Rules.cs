/*
 * Checks the game's rules by playing scenes through the base class helpers. Each fact loads a
 * level, the menu or the level selection, advances time with waits and scripted commands, then
 * asserts on UI text, panel triggers, prefs, coins and the engine log. Level waits 2 s after
 * loading, so timer values here sit 2 s below a level's length. Reloading a level replaces
 * GameManager.instance, so gm is reassigned after every Level call rather than reused.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class Rules : Play
{
    [Fact]
    public void CountdownLengthFollowsTheLevel()
    {
        // Pairs of level and countdown length in seconds, read two at a time.
        var cases = new[] { 4, 60, 5, 120, 16, 160, 26, 180, 31, 240 };
        for (var i = 0; i < cases.Length; i += 2)
        {
            // Level has already run 2 s, so level 5's 120 s shows 118 left, formatted as "1:58";
            // level 4 shows "0:58".
            var left = cases[i + 1] - 2;
            Assert.Equal(left / 60 + ":" + (left % 60).ToString("00"), Level(cases[i]).timerText.text);
        }
    }

    [Fact]
    public void StarsFollowTheTimeLeft()
    {
        // Each pair is seconds waited on level 1, then stars expected once the completed page has
        // had 4 s to animate.
        foreach (var c in new[] { new[] { 0, 3 }, new[] { 18, 2 }, new[] { 28, 1 }, new[] { 38, 0 } })
        {
            var gm = Level(1);
            Wait(c[0]);
            gm.OnLevelComplete();
            Wait(4);
            Assert.Equal(c[1], gm.stars_Com.Count(s => s.activeSelf));
        }
    }

    [Fact]
    public void TimeBonusGivesCoinsAndScoreAndKeepsTheBest()
    {
        // Level 5 completed 29.3 s in pays 25 coins and scores 6250, which is 250 per coin.
        var gm = Level(5);
        Wait(27.3);
        gm.OnLevelComplete();
        Wait(4);
        Assert.Equal(25, Coins);
        Assert.Equal(": 25", gm.coinsEarn_txt.text);
        Assert.Equal(6250, GameData.GetLevelBestScore(5));
        // The replay pays 10 more coins, so it scores 2500. That is below the best, which stays
        // 6250, while the total adds both runs to 8750.
        gm = Level(5);
        Wait(9.3);
        gm.OnLevelComplete();
        Wait(4);
        Assert.Equal(35, Coins);
        Assert.Equal(6250, GameData.GetLevelBestScore(5));
        Assert.Equal(8750, GameData.GetTotalScore());
        Run("call GameManager OnHome_Com", "wait 5");
        Assert.Equal("Menu", Engine.sceneName);
    }

    [Fact]
    public void AchievementsUnlockAtLevelsOneFiveAndEight()
    {
        // Completing levels 2 and 5 unlocks exactly one achievement, with id 1. Logged counts
        // every log line containing the text, so the first assert counts all unlocks.
        foreach (var level in new[] { 2, 5 })
        {
            Level(level).OnLevelComplete();
            Wait(5);
        }
        Assert.Equal(1, Logged("achievement unlocked"));
        Assert.Equal(1, Logged("achievement unlocked: 1"));
        Level(8).OnLevelComplete();
        Wait(5);
        Assert.Equal(1, Logged("achievement unlocked: 2"));
    }

    [Fact]
    public void GiftComesAtHalfTheApples()
    {
        // The 5 s wait lets the first hit settle before the next shot; the gift shows only after
        // the second apple.
        var gm = Level(3);
        Shoot();
        Run("hit Apple1", "wait 5");
        Assert.False(gm.giftObj.activeSelf);
        Shoot();
        Run("hit Apple2");
        Assert.True(gm.giftObj.activeSelf);
    }

    [Fact]
    public void AnAppleOnAClearedLevelScoresTwenty()
    {
        // Unlocking level 2 makes level 1 count as cleared, so one apple there stores 20 under
        // "Score".
        GameData.UnlockLevel(2);
        Level(1);
        Shoot();
        Run("hit Apple1");
        Assert.Equal(20, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void ArrowsAreApplesPlusTwoAndSpentArrowsAfterAllApplesNeedNoRescue()
    {
        // Level 2 has three apples, so it gets 5 arrows; level 1 has two apples and gets 4.
        Assert.Equal("5", Level(2).noofArrowText.text);
        var gm = Level(1);
        Shoot();
        Run("hit Apple1", "wait 5");
        Shoot();
        Run("hit Apple2", "wait 5");
        // Both apples are already down, so the last two misses empty the quiver and the save panel
        // is never triggered.
        Shoot();
        Shoot();
        Wait(0.1);
        Assert.Equal(0, GameManager.noOfArrowToHit);
        Assert.Null(gm.anim_save_Panel.lastTrigger);
    }

    [Fact]
    public void RescueCostsTwoHundredFiftyCoinsForArrowsOrTime()
    {
        // One coin short: nothing is charged, no arrows come back, and the failed page comes in
        // within 6 s.
        var gm = OutOfArrows();
        Coins = 249;
        Run("call GameManager OnCoinToSave");
        Assert.Equal(249, Coins);
        Assert.Equal(0, GameManager.noOfArrowToHit);
        Wait(6);
        Assert.Equal("In", gm.anim_levelFailed_Panel.lastTrigger);

        // With exactly 250 coins, all are spent, 5 arrows are granted and the failed page never
        // comes in.
        gm = OutOfArrows();
        Coins = 250;
        Run("call GameManager OnCoinToSave");
        Assert.Equal(0, Coins);
        Assert.Equal(5, GameManager.noOfArrowToHit);
        Wait(6);
        Assert.Null(gm.anim_levelFailed_Panel.lastTrigger);

        // After 61 s on level 1, the timer is shown. A time rescue restores the clock to "0:58"
        // and slides both side objects back to x = 0, checked to one decimal place.
        gm = Level(1);
        Wait(59);
        Assert.True(gm.timerCom.activeSelf);
        Coins = 250;
        Run("call GameManager OnCoinToSave", "wait 1.1");
        Assert.Equal(0, Coins);
        Assert.Equal("0:58", gm.timerText.text);
        Assert.Equal(0, gm.rightObj_Ingame.transform.localPosition.x, 1);
        Assert.Equal(0, gm.leftObj_Ingame.transform.localPosition.x, 1);
    }

    [Fact]
    public void LastArrowOnTheLastAppleKeepsTheRescueAsThePage()
    {
        // The fourth and last arrow takes the last apple, yet the save page comes in. After 9 s
        // the failed page follows instead of the completed one.
        var gm = Level(1);
        Shoot();
        Run("hit Apple1", "wait 5");
        Shoot();
        Shoot();
        Shoot();
        Run("hit Apple2");
        Assert.Equal("In", gm.anim_save_Panel.lastTrigger);
        Wait(9);
        Assert.Null(gm.anim_levelCom_panel.lastTrigger);
        Assert.Equal("In", gm.anim_levelFailed_Panel.lastTrigger);
    }

    [Fact]
    public void ThemesCompletePastTwentyLevels()
    {
        // Level 20 is entered through the level selection; the 5.2 s wait covers the trip into the
        // game.
        SceneManager.LoadScene("LevelSelection");
        GameData.UnlockLevel(20);
        Run("wait 0.1", "call LevelSelection OnLevelSelect 20", "wait 5.2");
        var gm = GameManager.instance;
        gm.OnLevelComplete();
        Run("wait 4", "call GameManager OnNext_Com", "call GameManager OnClaimBonus");
        Assert.Equal(21, GameData.GetLevel());
        Assert.Equal("In", gm.anim_themeCompleted.lastTrigger);
        // Moving on to the next theme sets the first-time flag, and picking level 21 then goes
        // through Loading with theme 2 current.
        Run("call GameManager OnNext_Theme_Com", "wait 5");
        Assert.Equal("true", PlayerPrefs.GetString("FirstTimeThemeCom"));
        Run("call LevelSelection OnLevelSelect 21", "wait 0.1");
        Assert.Equal("Loading", Engine.sceneName);
        Assert.Equal(2, GameData.GetCurrentTheme());
    }

    [Fact]
    public void MenuComesInAfterTheFadeOrTheCompletedPage()
    {
        // Coming from "Sel", the fade goes out at 0.7 s and the title comes in by 1.7 s. Coming
        // from "Com", there is no fade, but the title still comes in.
        Menu();
        GameData.SetComeFrom("Sel");
        SceneManager.LoadScene("Menu");
        Wait(0.7);
        Assert.Equal("Out", Trigger(MenuMadness.instance.fadeObj));
        Assert.Null(Trigger(MenuMadness.instance.TitleObj));
        Wait(1);
        Assert.Equal("In", Trigger(MenuMadness.instance.TitleObj));
        GameData.SetComeFrom("Com");
        SceneManager.LoadScene("Menu");
        Wait(0.7);
        Assert.Null(Trigger(MenuMadness.instance.fadeObj));
        Assert.Null(Trigger(MenuMadness.instance.TitleObj));
        Wait(1);
        Assert.Equal("In", Trigger(MenuMadness.instance.TitleObj));
    }

    [Fact]
    public void BigAdOnTheFirstAndEveryThirdMenu()
    {
        // Every menu load logs exactly one interstitial within 1.3 s. big records whether it had
        // already appeared by 0.7 s, which is expected on the first and fourth loads.
        Menu();
        var big = new bool[5];
        big[0] = Logged("interstitial shown") == 1;
        for (var i = 1; i < 5; i++)
        {
            var before = Logged("interstitial shown");
            SceneManager.LoadScene("Menu");
            Wait(0.7);
            big[i] = Logged("interstitial shown") > before;
            Wait(0.6);
            Assert.Equal(before + 1, Logged("interstitial shown"));
        }
        Assert.Equal(new[] { true, false, false, true, false }, big);
    }

    [Fact]
    public void VideoRewardPaysOnlyForWhatWasAsked()
    {
        // With no reward asked, GiveRewards adds nothing, so coins stay at the daily claim.
        Menu();
        Run("call JAllCalls GiveRewards", "wait 0.2");
        Assert.Equal(DailyReward.DAILY_COINS, Coins);
        var gm = Level(1);
        // Arrows remain, so a video rescue leaves level 1 at its 4 arrows.
        Run("call GameManager OnWatchToSave", "wait 0.2");
        Assert.Equal(4, GameManager.noOfArrowToHit);
        Wait(59);
        Run("call GameManager OnWatchToSave", "wait 1.1");
        Assert.Equal("0:58", gm.timerText.text);
        Assert.Equal(DailyReward.DAILY_COINS, Coins);
        // The coin video pays 500, and the 5 s wait takes the rescued clock from 0:58 to 0:53.
        Run("wait 5", "call GameManager WatchVideoToEarnCoins", "wait 0.2");
        Assert.Equal(DailyReward.DAILY_COINS + 500, Coins);
        Assert.Equal("0:53", gm.timerText.text);
    }

    [Fact]
    public void PaidPurchasesAreConsumedAndGrantTheirItem()
    {
        // Pays makes the client complete each purchase. Item 1 sets NoAds; item 2 selects every
        // bow and is consumed, so it is no longer in the inventory.
        var m = Menu();
        AndroidInAppPurchaseManager.Client.Pays = true;
        Run("call MenuMadness OnPurcaseItem 1", "call MenuMadness OnPurcaseItem 2", "wait 0.2");
        Assert.Equal("In", m.anim_success_item1_panel.lastTrigger);
        Assert.Equal("true", PlayerPrefs.GetString("NoAds"));
        Assert.Equal("In", m.anim_success_item2_panel.lastTrigger);
        Assert.All(Object.FindObjectsOfType<BowButton>(), b => Assert.True(b.select_Btn.activeSelf));
        Assert.False(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(JInApp._ITEM2));
    }

    [Fact]
    public void NoBannersOrInterstitialsAfterAdsWereBoughtOff()
    {
        // Once item 1 is bought, buying a bow, a store video and a menu reload log no banners or
        // interstitials, though the video still pays 500.
        Menu();
        AndroidInAppPurchaseManager.Client.Pays = true;
        Run("call MenuMadness OnPurcaseItem 1", "wait 0.2");
        var banners = Logged("banner shown");
        var interstitials = Logged("interstitial shown");
        Run("call MenuMadness OnBowBuy 0", "call MenuMadness WatchToGet_Coins_At_Store", "wait 0.2");
        SceneManager.LoadScene("Menu");
        Wait(2);
        Assert.Equal(banners, Logged("banner shown"));
        Assert.Equal(interstitials, Logged("interstitial shown"));
        Assert.Equal(DailyReward.DAILY_COINS + 500, Coins);
    }

    [Fact]
    public void SoundSettingIsAppliedAfterPause()
    {
        // One switch from the fresh start turns sound off, and closing the pause popup applies
        // that, leaving the volume at 0.
        Run("call SoundOnOff SwitchSound");
        Level(1);
        Run("key Escape", "call GameManager HidePausePopUp");
        Assert.Equal(0, AudioListener.volume);
    }
}
