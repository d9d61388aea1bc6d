/*
 * Runs one level of an archery round in Unity: it activates the level object for the saved "Level"
 * number, counts down a time limit set by level, and tracks arrows left and targets hit through
 * public static counters. When time or arrows run out it opens a "save me" panel, paid with coins
 * or a video, whose three-second bar ends on the failed page. When all targets are hit it scores
 * the run, unlocks the next level and shows the completed page. The isPageThere and stopTimer
 * flags keep these pages from opening twice and freeze the countdown while one is up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it refers to the most recently started GameManager and is null before any
    /// has started.
    /// </summary>
    public static GameManager instance;

    [HideInInspector]
    public bool stopTimer = true;
    /// <summary>
    /// Seconds allowed for the level; SetTimer sets it from the level number and GiveExtra30Sec
    /// resets it to 60.
    /// </summary>
    private float levelTime = 60;
    /// <summary>
    /// "Time" or "Arrow" from OnSaveMe, or "Coins" from WatchVideoToEarnCoins; OnCoinToSave and
    /// CallBackVideo read it to pick the reward.
    /// </summary>
    private string rewardType = string.Empty;
    /// <summary>
    /// "Com" or "Fail", so the Escape handler knows which result page to tween out.
    /// </summary>
    private string currentPage = string.Empty;
    /// <summary>
    /// Set while an overlay page (save panel, completed, failed) is up; OnLevelComplete,
    /// OnLevelFailed and CheckForLevelFailedByTime return early while it is set, so each page opens
    /// once.
    /// </summary>
    private bool isPageThere = false;

    public GameObject[] levels;
    /// <summary>
    /// Static, so these values outlive a scene reload; LoadContent resets applehitted and
    /// diefatyGuy but leaves appletohit and noOfArrowToHit as they are.
    /// </summary>
    public static GameObject diefatyGuy;
    public static int applehitted;
    public static int appletohit;
    public static int noOfArrowToHit = 0;
    public static int scoreInt = 100;
    /// <summary>
    /// Coins picked up this level, 20 per OnCoinsHit, added to the time bonus in AnimatedText.
    /// </summary>
    private int levelCoins = 0;
    public Text noofArrowText;
    private Vector3 pausePos;
    public GameObject levelCurrent;
    private bool isGivenGift = false;

    public GameObject Pause_Panel;
    public GameObject pause_Btn;

    /// <summary>
    /// Time.time when the current countdown began; both remaining and elapsed time are measured
    /// from it.
    /// </summary>
    private float _startTime = 0;
    /// <summary>
    /// Shared scratch value: TimerHandler stores remaining seconds here, and GetTimeTaken
    /// overwrites it with elapsed seconds.
    /// </summary>
    private float currentTime;

    public Text timerText;
    private Coroutine beapCouritne;
    /// <summary>
    /// Latch so the five-second warning starts once per countdown; GiveExtra30Sec clears it.
    /// </summary>
    private bool isStartedBeap = false;
    public GameObject helpObj;

    public Animator anim_save_Panel;
    public GameObject timerCom;
    public GameObject arrowCom;
    public GameObject coins_SaveMe;
    /// <summary>
    /// Kept so a reward can stop the save-panel countdown before it reaches OnLevelFailed.
    /// </summary>
    private Coroutine progressBarRoutine;
    public Text coin_txt_SaveMe;
    public Image progressBar_SaveMe;

    public GameObject[] inGameContent;
    public GameObject rightObj_Ingame;
    public GameObject leftObj_Ingame;

    //Level Completed
    public GameObject levelCompleted_Panel;
    public GameObject levelBonusPanel;
    public Animator anim_levelCom_panel;
    public GameObject watchVideo;
    public GameObject rateIt;
    public GameObject bottomStuff_Com;
    public GameObject[] stars_Com;
    /// <summary>
    /// True only when this completion unlocked the next level for the first time; OnNext_Com then
    /// shows the bonus panel instead of moving on.
    /// </summary>
    private bool canShowLevelBonus = false;

    public Text timeTaken_txt;
    public Text timeTaken_border_txt;

    public Text coinsEarn_txt;
    public Text coinsEarn_border_txt;

    public Text score_txt;
    public Text score_border_txt;

    public Text totalScore_txt;
    public Text totalScore_border_txt;

    public GameObject playBtn_Com;

    public Animator anim_themeCompleted;
    public GameObject levelFailed_Panel;

    //Failed
    public Animator anim_levelFailed_Panel;
    public GameObject bottomStuff_Failed;

    public GameObject retry_Btn_fail;
    public GameObject rate_Btn_Failed;
    public GameObject watch_Btn_Failed;

    //Loading
    public Text percentTxt_LO;
    public Text percentTxtBor_LO;
    public GameObject loadingPanel;
    public Image progressBar_LO;

    //gift
    public GameObject giftObj;
    public GameObject giftValuePopUp;

    //ads
    public static int adsShowCounts = 0;

	// Use this for initialization
    void Start()
    {
        instance = this;

        HideGplus();
        HideBanner();
        // StartTimer runs before LoadContent, so SetTimer reads "Level" before a zero or negative
        // value is raised to 1; such values get 60 seconds, the same as level 1.
        StartTimer();
        LoadContent();

        RequestFullAd();
        HideGplus();

        if (GameData.GetLevel() == 1)
        {
            helpObj.SetActive(true);
        }
    }

    private void HideGplus()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.HideGPlus();
        }
    }

    private void RequestFullAd()
    {
    }

    private void OnCoinsHit()
    {
        levelCoins += 20;
    }

    private void LoadContent()
    {
        // Resets the stored score and raises a missing or non-positive "Level" to 1 before it is
        // used as an array index.
        PlayerPrefs.SetInt("Score", 0);
        if (PlayerPrefs.GetInt("Level") <= 0)
        {
            PlayerPrefs.SetInt("Level", 1);
        }

        // scoreInt is 20 when the next level's pref holds exactly "false", otherwise 100; on level
        // 3 the key read is "isLevelLock4".
        int nextLevel = PlayerPrefs.GetInt("Level") + 1;
        if (PlayerPrefs.GetString("isLevelLock" + nextLevel) == "false")
        {
            scoreInt = 20;
        }
        else
        {
            scoreInt = 100;
        }

        diefatyGuy = null;
        applehitted = 0;
        // The saved level number is used directly as the index, so levels needs more entries than
        // the highest level, and levels[0] is never activated here.
        levels[PlayerPrefs.GetInt("Level")].SetActive(true);
        SetAppleToHit();
        levelCurrent = levels[PlayerPrefs.GetInt("Level")];

        // The arrow label and the out-of-arrows check run 1.5 seconds after loading.
        Invoke("SetTextInGame", 1.5f);
    }

    private void SetTextInGame()
    {
        // Shows the remaining arrows, then checks whether they have run out; CheckForLevelComplete
        // calls this after updating the gift.
        noofArrowText.text = noOfArrowToHit + string.Empty;
        CheckLevelFail();
    }

    private void SetAppleToHit()
    {
    }

    private void SayCharacterisDie()
    {
        // Unity's default SendMessage options log an error if no component on the level object has
        // this method.
        levelCurrent.SendMessage("CharacterisDie");
    }

    private void CheckForAppleSuffle()
    {
        levelCurrent.SendMessage("CheckForAppleSuffle");
    }

    private void CheckForLevelComplete()
    {
        // Integer half of the target count: with 7 targets the gift appears on the 3rd hit; with 0
        // or 1 target the half is 0 and no gift appears. isGivenGift limits it to once per level.
        int halfOfTargets = appletohit / 2;
        if (halfOfTargets > 0 && !isGivenGift && applehitted == halfOfTargets)
        {
            giftObj.SetActive(true);
            isGivenGift = true;
        }

        SetTextInGame();
       
        if (applehitted >= appletohit)
        {
            // OnLevelComplete runs 2 seconds later; its isPageThere check ignores it if a failure
            // page opened in the meantime.
            Invoke("OnLevelComplete", 2.0f);
        }
    }

    private void CheckLevelFail()
    {
        if (noOfArrowToHit <= 0)
        {
            // Running out of arrows is not a failure when every target is hit, so the arrow that
            // clears the level does not open the save panel.
            if (applehitted >= appletohit)
                return;

            if (!stopTimer && !isPageThere)
            {
                OnSaveMe("Arrow");
            }
        }
    }

    private void ActiveArcheryPlayerCam()
    {
    }

    #region Level Completed/Failed PopUp

    private void LevelFailedByTime()
    {
        // OnLevelFailed is invoked by name 5 seconds later.
        Invoke("OnLevelFailed", 5.0f);
    }

    private void LevelFailed()
    {
        Application.LoadLevel("LevelFailed");
    }

    private void LevelCompletedByTime()
    {
        // Loads the LevelComplete scene only while diefatyGuy is null.
        if (diefatyGuy == null)
        {
            Application.LoadLevel("LevelComplete");
        }
    }

    #endregion Level Completed/Failed PopUp

    private void GetTime()
    {

    }

    void Update()
    {
        TimerHandler();
        CheckBackPress();
    }

    private void CheckBackPress()
    {
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            // Escape toggles pause while no result page is up; with a page up, it tweens that page
            // out and returns to the menu.
            if (!isPageThere && !Pause_Panel.activeInHierarchy)
            {
                ShowPausePopUp();
            }
            else if (!isPageThere && Pause_Panel.activeInHierarchy)
            {
                HidePausePopUp();
            }
            else if (isPageThere)
            {
                DeTweenParticularPage();
                StartCoroutine(LoadMenu());
            }
        }

    }

    private void DeTweenParticularPage()
    {
        switch (currentPage)
        {
            case "Com":
                {
                    DeTweenCompleted();
                    break;
                }
            case "Fail":
                {
                    DeTweenLevelFailed();
                    break;
                }
        }
    }

    #region PAUSE Menu

    public void ShowPausePopUp()
    {
        StartCoroutine(ShowAd("levelpas", 0, 0));
        Pause_Panel.SetActive(true);
        pause_Btn.SetActive(false);
        // A time scale of 0 also freezes Time.time, so the countdown in TimerHandler stops while
        // paused; audio stays muted until HidePausePopUp restores it.
        Time.timeScale = 0;
        AudioListener.volume = 0;
    }

    private void CheckSound()
    {
        // Volume is 1 only when "Sound" is exactly "On"; any other value, or none, mutes.
        if (PlayerPrefs.GetString("Sound") != "On")
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }
    }

    public void HidePausePopUp()
    {
        Pause_Panel.SetActive(false);
        pause_Btn.SetActive(true);
        Time.timeScale = 1;
        CheckSound();
    }

    public void OnHomePause()
    {
        // The time scale is restored before the loader starts, because its WaitForSeconds steps
        // use scaled time and would never finish at 0.
        Time.timeScale = 1;
        HidePausePopUp();
        StartCoroutine(LoadMenu());
    }

    public void OnRetry_Pause()
    {
        Time.timeScale = 1;
        HidePausePopUp();
        StartCoroutine(LoadLevelAgain());
    }

    #endregion PAUSE Menu

    private void SetTimer()
    {
        // Below 5 gives 60 s, 5–15 gives 120, 16–25 gives 160, 26–30 gives 180, and 31 or more
        // gives 240. The ranges do not overlap, so exactly one branch applies.
        if (PlayerPrefs.GetInt("Level") < 5)
        {
            levelTime = 60;
        }
        if (PlayerPrefs.GetInt("Level") >= 5 &&
            PlayerPrefs.GetInt("Level") <= 15)
        {
            levelTime = 120;       
        }
        if (PlayerPrefs.GetInt("Level") >= 16 && 
            PlayerPrefs.GetInt("Level") <= 25 )
        {
            levelTime = 160;
        }

        if (PlayerPrefs.GetInt("Level") >= 26 &&
            PlayerPrefs.GetInt("Level") <= 30 )
        {
            levelTime = 180;
        }

        if (PlayerPrefs.GetInt("Level") >= 31)
        {
            levelTime = 240;
        }
    }
    public void StartTimer()
    {
        SetTimer();
        stopTimer = false;
        _startTime = Time.time;
    }
    private string GetTimeTaken()
    {
        // Counts up from _startTime: 75.4 s elapsed gives minutes 1, seconds 15, shown as "1:15".
        currentTime = Time.time - _startTime;
        var minutes = Mathf.FloorToInt(currentTime / 60);
        var seconds = Mathf.FloorToInt(currentTime - minutes * 60);

        var niceTime = string.Format("{0:0}:{1:00}", minutes, seconds);
        return niceTime;
    }

    private void TimerHandler()
    {
        if (stopTimer == true)
            return;
        // Remaining seconds: with levelTime 60 and 47.3 s elapsed this is 12.7, shown as "0:12".
        // Zero or negative values are shown as "00:00" below instead.
        currentTime = levelTime - (Time.time - _startTime);
        var minutes = Mathf.FloorToInt(currentTime / 60);
        var seconds = Mathf.FloorToInt(currentTime - minutes * 60);

        var niceTime = string.Format("{0:0}:{1:00}", minutes, seconds);

        // The warning starts from 5 seconds left, unless a page is already showing.
        if (currentTime <= 5 && !isPageThere)
        {
            BeamFiveSecond();
        }

        if (currentTime <= 0)
        {
            timerText.text = "00:00";
            // Failure by time is raised only once more than 2 seconds have passed since the
            // countdown started.
            if (Time.time - _startTime > 2.0f)
            {
                CheckForLevelFailedByTime();
            }
        }
        else
        {
            timerText.text = niceTime;
        }
    }

    private void BeamFiveSecond()
    {
        // Only the first call per countdown starts the coroutine.
        if (isStartedBeap)
            return;

        isStartedBeap = true;
        beapCouritne = StartCoroutine(BeapNow());
    }

    IEnumerator BeapNow()
    {
        // Turns the timer text red and then just waits five one-second steps; the red stays until
        // GiveExtra30Sec sets it back to white.
        timerText.color = Color.red;
        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(1f);
        }
    }

    private void CheckForLevelFailedByTime()
    {
       if (isPageThere) return;
       // isPageThere is set before the save panel opens because TimerHandler calls this every
       // frame at zero; without it the panel would reopen each frame.
       isPageThere = true;
 
        OnSaveMe("Time");
    }

    #region Extra Functionality

    public void OnCloseHelp()
    {
        helpObj.SetActive(false);
    }

    private void OnSaveMe(string typeOfSave)
    {
        // Hides the gift, shows current coins, slides the HUD out and starts the bar before
        // freezing the timer and marking the page as up.
        giftObj.SetActive(false);
        coin_txt_SaveMe.text = string.Empty + GameData.GetCoins(); 
        TweenOutInGameContent();

        progressBar_SaveMe.fillAmount = 0;
        progressBarRoutine = StartCoroutine (SaveWithin3Sec());

        stopTimer = true;
        isPageThere = true;
        anim_save_Panel.SetTrigger("In");

        iTween.MoveTo(coins_SaveMe.gameObject, iTween.Hash("x", 0, "islocal", true, "time", 1, "delay", 0.25, "easetype", "spring"));
        rewardType = typeOfSave;
        // Any type other than "Time" or "Arrow" leaves both icons as they were.
        switch (typeOfSave)
        {
            case "Time":
                {
                    timerCom.SetActive(true );
                    arrowCom.SetActive(false );
                    break;
                }
            case "Arrow":
                {
                    arrowCom.SetActive(true );
                    timerCom.SetActive(false );
                    break;
                }
        }

    }

    IEnumerator SaveWithin3Sec()
    {
        // Timeline: 1 s wait, 101 fill steps of 0.03 s (about 3 s), 0.5 s, slide out, 0.5 s more,
        // about 5 s in all unless a reward stops it.
        yield return new WaitForSeconds (1f);
        for (int i = 0; i <= 100; i++)
        {
            progressBar_SaveMe.fillAmount = i/100f;
            yield return new WaitForSeconds(0.03f); 
        }
        yield return new WaitForSeconds(0.5f);
        anim_save_Panel.SetTrigger("Out");
        iTween.MoveTo(coins_SaveMe.gameObject, iTween.Hash("x", 1330, "islocal", true, "time", 1, "delay", 0.25, "easetype", "spring"));

        yield return new WaitForSeconds(0.5f);
        // Cleared here because OnLevelFailed returns at once while isPageThere is set.
        isPageThere = false;
        OnLevelFailed();
    
    }

    public void OnWatchToSave()
    {
        if (JAllCalls.instance)
        {
            // Only requests the video. CallBackVideo applies the reward using the rewardType saved
            // by OnSaveMe.
            JAllCalls.instance.GiveRewards();
        }
    }

    public void OnCoinToSave()
    {
        // Costs 250 coins; with fewer, nothing happens and the save bar keeps running. Any
        // rewardType other than "Time" gives arrows.
        if (GameData.GetCoins() >= 250)
        {
            GameData.SetCoins(GameData.GetCoins() - 250);
            if (rewardType == "Time")
            {
                GiveTimeAndDisableSavePanel();
            }
            else
            {
                GiveExtra5Arrows();
            }
        }
    }

    private void HideInGameContent()
    {
        for (int i = 0; i < inGameContent.Length; i++)
        {
            inGameContent[i].SetActive(false);
        }
    }

    private void ShowInGameContent()
    {
        for (int i = 0; i < inGameContent.Length; i++)
        {
            inGameContent[i].SetActive(true);
        }
    }

    private void TweenOutInGameContent()
    {
        // Slides the right and left HUD groups 286 units outward in local x; TweenInInGameContent
        // brings both back to 0.
        iTween.MoveTo(rightObj_Ingame.gameObject, iTween.Hash("x", 286, "islocal", true, "time", 1, "delay", 0,  "easetype", "spring"));
        iTween.MoveTo(leftObj_Ingame.gameObject, iTween.Hash("x", -286, "islocal", true, "time", 1, "delay", 0, "easetype", "spring"));
    }

    private void TweenInInGameContent()
    {
        iTween.MoveTo(rightObj_Ingame.gameObject, iTween.Hash("x", 0, "islocal", true, "time", 1, "delay", 0, "easetype", "spring"));
        iTween.MoveTo(leftObj_Ingame.gameObject, iTween.Hash("x", 0, "islocal", true, "time", 1, "delay", 0, "easetype", "spring"));
    }

    #endregion Extra Functionality

    #region Completed Panel Stuff

    public void OnLevelComplete()
    {
        // Returns at once while any page is up, so a delayed completion after a failure page, or a
        // second call, does nothing.
        if (isPageThere) return;
        giftObj.SetActive(false);

        stopTimer = true;
        // Loads a sound prefab from Resources and places it at the main camera when one exists.
        GameObject clip = (GameObject)Instantiate(Resources.Load("LevelCompletedClip" ));
        if(Camera.main){
            clip.transform.position = Camera.main.transform.position;
        }
        currentPage = "Com";
        isPageThere = true;
        TweenOutInGameContent();
        SetScore();
        // Unlocking runs before the page shows, so canShowLevelBonus is known by the time Next is
        // pressed.
        UnlockLevel();

        if (!GameData.IsRated())
        {
            ShowAnyOneOfIt();
        }
        else
        {
            watchVideo.SetActive(true);
        }
        TweenCompleted();
    }

    private void UnlockLevel()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.SendAnalyticsUserAt("Level" + GameData.GetLevel());
        }
        
        int nextLevel = GameData.GetLevel() + 1;
        // Only the first completion that unlocks the next level sets the flag; replaying an
        // earlier level leaves it false.
        if (!GameData.IsLevelUnlock(nextLevel))
        {
            canShowLevelBonus = true;
        }
        GameData.UnlockLevel(nextLevel);
    }

    private void SetScore()
    {
    }

    private void TweenCompleted()
    {
        anim_levelCom_panel.SetTrigger("In");
        // The stats animation starts 1.2 s after the panel's "In" trigger.
        Invoke ("OnComPleteTweenPanel", 1.2f);
    }

    private void DeTweenCompleted()
    {
        anim_levelCom_panel.SetTrigger("Out");
        iTween.MoveTo(bottomStuff_Com.gameObject, iTween.Hash("y", -286, "islocal", true, "time", 1, "delay", 0, "easetype", "spring") );

    }

    private void OnComPleteTweenPanel()
    {
        StartCoroutine(AnimatedText());
    }


    IEnumerator AnimatedText()
    {
        yield return new WaitForSeconds(0f);

        string txt = ": " + GetTimeTaken();
        timeTaken_border_txt.text = txt;
        timeTaken_txt.text = txt;
        // Elapsed time as a percentage of the limit: with levelTime 60 and 45 s elapsed this is
        // 75. Coins earned are 75 plus levelCoins, and the score is 75 × 250 = 18750 after the int
        // cast.
        float timebonus = (Time.time - _startTime) / levelTime * 100.0f;
        int totalCoinsEarn = (int)timebonus + levelCoins;
        GameData.SetCoins(GameData.GetCoins() + totalCoinsEarn);
        int score = (int)timebonus * 250;
        // Seconds left on the countdown. Stars are: more than 50 left gives 3, more than 30 gives
        // 2, more than 20 gives 1, otherwise 0.
        float timeLeft = levelTime - (Time.time - _startTime);
        int star = 0;
        if (timeLeft > 50)
        {
            star = 3;
        }
        else if (timeLeft > 30)
        {
            star = 2;
        }
        else if (timeLeft > 20)
        {
            star = 1;
        }
        // The best score is replaced on a tie or a higher score; the total always grows by this
        // run's score.
        if (score >= GameData.GetLevelBestScore(GameData.GetLevel()))
        {
            GameData.SetLevelBestScore(GameData.GetLevel(), score);
        }
        GameData.SetTotalScore(GameData.GetTotalScore() + score);

        yield return new WaitForSeconds(0.25f);

        txt = ": " + totalCoinsEarn;
        coinsEarn_border_txt.text = txt;
        coinsEarn_txt.text = txt;

        yield return new WaitForSeconds(0.25f);

        // Shows the stored best score, which may be higher than this run's.
        txt = ": " + GameData.GetLevelBestScore(GameData.GetLevel());
        score_border_txt.text = txt;
        score_txt.text = txt;

        yield return new WaitForSeconds(0.25f);

        txt = ": " + GameData.GetTotalScore();
        totalScore_border_txt.text = txt;
        totalScore_txt.text = txt;

        yield return new WaitForSeconds(0.25f);

        yield return new WaitForSeconds(0.25f);

        // Stored stars are raised, never lowered. stars_Com needs at least three entries, since up
        // to three are shown, one every 0.25 s.
        if (star >= GameData.GetCurrentLevelStar(GameData.GetLevel()))
        {
            GameData.SetCurrentLevelStar(GameData.GetLevel() , star);
        }
        
        for (int i = 0; i < star; i++)
        {
            stars_Com[i].SetActive(true);
            yield return new WaitForSeconds(0.25f);
        }
        // When the slide ends, iTween calls ShowAds_AfterTween_Com on this object by name.
        iTween.MoveTo(bottomStuff_Com.gameObject, iTween.Hash("y", 0, "islocal", true, "time", 1, "delay", 0, "easetype", "spring", "onComplete", "ShowAds_AfterTween_Com","oncompletetarget", this.gameObject));
    }

    private void ShowAds_AfterTween_Com()
    {
        // Shows the ad and small banner, unlocks achievements 0.25 s later, submits the total
        // score, then shows the Play button.
        StartCoroutine(ShowAd("levelcom", 0.45f, 0.45f));
        ShowSmallAdNorvonor();
        Invoke("UnlockAch", 0.25f);
        SubmitScore();
        playBtn_Com.SetActive(true);
    }

    private void ShowAds_AfterTween_Fail()
    {
        StartCoroutine(ShowAd("levelfail", 0.45f, 0.45f));
        ShowSmallAdNorvonor();
        retry_Btn_fail.SetActive(true);
    }

    private void ShowAnyOneOfIt()
    {
        // Random.Range with int bounds excludes the upper bound, so this gives 0 or 1 with equal
        // chance.
        int randomNumber = Random.Range(0, 2);

        if( randomNumber == 0 ){
            watchVideo.SetActive(true );
        }else{
            rateIt.SetActive(true );
        }
    }

    public void OnHome_Com()
    {
        OnClick();
        HideExitPage();
        DeTweenCompleted();
        StartCoroutine(LoadMenu());
    }

    public void OnNext_Com()
    {
        OnClick();
        HideExitPage();
        DeTweenCompleted();

        // When the level was just unlocked, the bonus panel opens and OnClaimBonus later continues
        // to LoadNextPage; otherwise the game moves on directly.
        if (canShowLevelBonus)
        {
            if (JAllCalls.instance)
            {
                JAllCalls.instance.ShowExitPage2();
            }
            levelBonusPanel.GetComponent<Animator>().SetTrigger("In");
        }
        else
        {
            LoadNextPage();
        }
    }

    private void LoadNextPage()
    {
        GameData.SetLevel(GameData.GetLevel() + 1);
        // The level is advanced first: with theme 1, finishing level 20 gives 21 > 20, so the
        // theme-completed page shows instead of level selection.
        if (GameData.GetLevel() > (20 * GameData.GetCurrentTheme()))
        {
            TweenThemeCompleted();
        }
        else
        {
            GameData.SetComeFrom("Com");
            StartCoroutine(LoadLevelSelection());
        }
    }

    public void OnClaimBonus()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.HideAll();
        }

        // The claim sound plays unless "Sound" is exactly "Off".
        if (PlayerPrefs.GetString("Sound") != "Off")
        {
            Instantiate(Resources.Load("Claim"));
        }
        levelBonusPanel.GetComponent<Animator>().SetTrigger("Out");
        LoadNextPage();
    }

    #endregion Level Completed Panel Stuff

    #region Theme Completed Panel Stuff
    public void OnNext_Theme_Com()
    {
        OnClick();
        // Records that the theme page was seen, then goes to level selection.
        GameData.SetFirstTimeThemeCom("true");
        DeTweenThemeCompleted();
        StartCoroutine(LoadLevelSelection());
    }

    private void TweenThemeCompleted()
    {
        anim_themeCompleted.SetTrigger("In");
    }

    private void DeTweenThemeCompleted()
    {
        anim_themeCompleted.SetTrigger("Out");
    }

    #endregion Theme Completed Panel Stuff

    #region Level Failed PopUp

    private void TweenLevelFailed()
    {
        anim_levelFailed_Panel.SetTrigger("In");
        // Uses the same callback pattern as the completed page: ShowAds_AfterTween_Fail runs when
        // the slide ends.
        iTween.MoveTo(bottomStuff_Failed.gameObject, iTween.Hash("y", 0, "islocal", true, "time", 1, "delay", 0, "easetype", "spring", "onComplete", "ShowAds_AfterTween_Fail", "oncompletetarget", this.gameObject));
    }

    private void DeTweenLevelFailed()
    {
        anim_levelFailed_Panel.SetTrigger("Out");
        iTween.MoveTo(bottomStuff_Failed.gameObject, iTween.Hash("y", -286, "islocal", true, "time", 1, "delay", 0, "easetype", "spring"));
    }

    public void OnLevelFailed()
    {
        // Also reached from SaveWithin3Sec and from LevelFailedByTime's delayed call; the guard
        // allows only one failure page.
        if (isPageThere) return;
        giftObj.SetActive(false);

        stopTimer = true;
        isPageThere = true;
        // "Fail" lets the Escape handler tween this page out.
        currentPage = "Fail";

        TweenOutInGameContent();
        if (!GameData.IsRated())
        {
            ShowAnyOneOfIt_Failed();
        }
        else
        {
            watch_Btn_Failed.SetActive(true);
        }
        TweenLevelFailed();
    }

    private void ShowAnyOneOfIt_Failed()
    {
        int randomNumber = Random.Range(0, 2);

        if (randomNumber == 0)
        {
            watch_Btn_Failed.SetActive(true);
        }
        else
        {
            rate_Btn_Failed.SetActive(true);
        }
    }

    public void OnHome_Fail()
    {
        OnClick();
        HideExitPage();
        DeTweenLevelFailed();
        StartCoroutine(LoadMenu());
    }

    public void OnNext_Fail()
    {
        OnClick();
        HideExitPage();
        DeTweenLevelFailed();
        StartCoroutine(LoadLevelAgain());
    }
    #endregion Level Failed PopUp

    #region Loading Screen
    IEnumerator ShowLoading()
    {
        loadingPanel.SetActive(true);
        // 101 steps of 0.015 s, about 1.5 s, drive the bar and both percent labels from 0% to
        // 100%.
        for (int i = 0; i <= 100; i++)
        {
            yield return new WaitForSeconds(0.015f);
            progressBar_LO.fillAmount = (i / 100.0f);
            percentTxtBor_LO.text = string.Empty + i + "%";
            percentTxt_LO.text = string.Empty + i + "%";
        }
        yield return new WaitForSeconds(0.25f);
    }

    IEnumerator LoadMenu()
    {  ShowBanner();
        ShowGPlus();
        // WaitForSeconds uses scaled time, so these loaders stall if Time.timeScale is 0.
        yield return new WaitForSeconds (1.0f);
        yield return ShowLoading();
         HideExitPage();
        SceneManager.LoadScene("Menu");
    }

    IEnumerator LoadLevelAgain()
    {  ShowBanner();
        ShowGPlus();
        yield return new WaitForSeconds (1.0f);
        yield return ShowLoading();
         HideExitPage();
        SceneManager.LoadScene("InGame");
    }

    /// <summary>
    /// Unlike the other two loaders, this one does not show the banner or the G+ button.
    /// </summary>
    IEnumerator LoadLevelSelection()
    {
        HideExitPage();
        yield return new WaitForSeconds (1.0f);
        yield return ShowLoading();
        SceneManager.LoadScene("LevelSelection" );
    }
    #endregion Loading Screen

    #region Other Click Function

    public void OnMoreGame()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowMoreGames();
        }
    }

    public void OnLeaderboard()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowLeaderboard();
        }
    }

    public void OnAchievements()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowAchivements();
        }
    }

    public void OnQuest()
    { 
    }

    public void OnFeedback()
    {
        Application.OpenURL("market://details?id=com.example.archerygame");
    }

    public void WatchVideoToEarnCoins()
    {
        rewardType = "Coins";
        if (JAllCalls.instance)
        {
            JAllCalls.instance.GiveRewards();
        }
    }

    public void OnGiftItemClick()
    {
        // The 200 coins arrive 1.5 s after the click on their own timer, regardless of what the
        // GiveRewards call does.
        Invoke("GiveGiftValue", 1.5f);
        if (JAllCalls.instance)
        {    
            JAllCalls.instance.GiveRewards();
        }
    }

    private void GiveGiftValue()
    {
        giftObj.SetActive(false);
         GameData.SetCoins(GameData.GetCoins() + 200);
        giftValuePopUp.SetActive(true);
    }

    public void CloseGiftPopUp()
    {
        giftValuePopUp.SetActive(false);
    }

    public void CallBackVideo()
    {
        // Called back after a rewarded video. "Coins" pays 500; unknown types do nothing.
        switch (rewardType)
        {
            case "Time":
                {
                    GiveTimeAndDisableSavePanel();
                    break;
                }
            case "Arrow":
                {
                    GiveArrowAndDisableSavePanel();
                    break;
                }
            case "Coins":
                {
                    GameData.SetCoins(GameData.GetCoins() + 500);
                    break;
                }

        }

    }

    private void GiveArrowAndDisableSavePanel()
    {
        GiveExtra5Arrows();
    }

    public void GiveExtra5Arrows()
    {
        TweenInInGameContent();

        iTween.MoveTo(coins_SaveMe.gameObject, iTween.Hash("x", 1330, "islocal", true, "time", 1, "delay", 0.25, "easetype", "spring"));
        anim_save_Panel.SetTrigger("Out");
        // _startTime is left unchanged, so seconds spent on the save panel count against the
        // remaining time. Stopping progressBarRoutine keeps the bar from ending in OnLevelFailed.
        noOfArrowToHit += 5;
        stopTimer = false;
        isPageThere = false;

        if (progressBarRoutine != null)
        {
            StopCoroutine(progressBarRoutine);
        }
    }

    private void GiveTimeAndDisableSavePanel()
    {
        TweenInInGameContent();
        GiveExtra30Sec();
    }

    public void GiveExtra30Sec()
    {
        iTween.MoveTo(coins_SaveMe.gameObject, iTween.Hash("x", 1330, "islocal", true, "time", 1, "delay", 0.25, "easetype", "spring"));
        anim_save_Panel.SetTrigger("Out");



        // Restarts a fresh 60-second countdown from now rather than adding 30, so the timer shows
        // 1:00 again. Clearing isStartedBeap and the red colour lets the warning run again, and
        // GetTimeTaken and the time bonus later measure from this restart.
        levelTime = 60;
        stopTimer = false;
        _startTime = Time.time;
        isPageThere = false;
        isStartedBeap = false;
        timerText.color = Color.white;

        if (progressBarRoutine != null)
        {
            StopCoroutine(progressBarRoutine);
        }
    }

    public void Share()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.Share();
        }
    }

    IEnumerator ShowAd(string at, float xval, float yval)
    {
        yield return new WaitForSeconds(0);
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowAdAt(at, xval, yval);
        }
    }

    private void ShowBanner()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowBanner();
        }
    }

    private void HideBanner()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.HideBanner();
        }
    }

    private void ShowGPlus()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowGPlus();
        }
    }

    private void HideGPlus()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.HideGPlus();
        }
    }

    private void ShowBigAdNorvonor()
    {
        if(JAllCalls.instance )
        {
            JAllCalls.instance.ShowBigAd(); 
        }
    }

    private void ShowAdvanceAds()
    {
        // Calls 1, 4, 7 and so on show the big ad, and the others show the "menu" ad. After three
        // calls the count is 3, so the 4th call shows the big ad and leaves the count at 1.
        if (adsShowCounts == 0 || adsShowCounts == 3 )
        {
            ShowBigAdNorvonor();
            adsShowCounts = 0;
        }
        else
        {
            StartCoroutine(ShowAd("menu", 0.45f, 0.45f));
        }

        adsShowCounts++;
    }

    private void ShowSmallAdNorvonor()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowCSmallBanner();
        }
    }

    private void ShowExitPage()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowExitPage();
        }
    }

    private void HideExitPage()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.HideAll();
        }
    }

    private void UnlockAch()
    {
        // Only levels 1, 5 and 8 unlock achievements, with indices 0, 1 and 2.
        switch (GameData.GetLevel())
        {

            case (1):
                {
                    if (JAllCalls.instance)
                    {
                        JAllCalls.instance.UnlockAchivments(0);
                    }
                    break;
                }
            case (5):
                {
                    if (JAllCalls.instance)
                    {
                        JAllCalls.instance.UnlockAchivments(1);
                    }
                    break;
                }
            case (8):
                {
                    if (JAllCalls.instance)
                    {
                        JAllCalls.instance.UnlockAchivments(2);
                    }
                    break;
                }
        }
    }

    private void SubmitScore()
    {
        if (JAllCalls.instance)
        {
            // Submits the cumulative total, not this level's score.
            JAllCalls.instance.SubmitScore(GameData.GetTotalScore());
        }
    }

    #endregion Other Click Function

    #region Sound FX Sprite Sheet


    private void OnClick()
    {
        // Plays the click sound prefab at the main camera when one exists.
        GameObject clip = (GameObject)Instantiate(Resources.Load("ClickClip" ));
        if(Camera.main){
            clip.transform.position = Camera.main.transform.position;
        }
    }

    #endregion Sound FX Sprite Sheet
}
