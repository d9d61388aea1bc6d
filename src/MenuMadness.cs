/*
 * Runs the main menu. Awake registers the static instance and spawns the menu background, and
 * Start chooses an entry animation after 0.5 seconds. Screens (title, bow selection, settings,
 * store) change by sliding the current one out and invoking the next one's tween 0.8 seconds
 * later. Coins and bow unlocks go through GameData, while sign-in, purchases, rewarded videos and
 * ads go through JAllCalls.instance and are skipped when it is absent. Results return through
 * public callbacks that use signFrom, rewardType and atPanel to know which panel started them, and
 * Escape toggles the exit page.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuMadness : MonoBehaviour {
	
	public static MenuMadness instance;
	/// <summary>
	/// Price by bow index; bows 0 and 1 cost nothing, and callers of OnBowBuy must pass 0 to 5 or
	/// the lookup throws.
	/// </summary>
	int[] price_bow=new int[6]{0,0,1000,1500,2200,3000};


	//Menu On Plae
	public GameObject TitleObj;
	public GameObject playBtn_Menu;
    public GameObject signInBtn;
	
	public GameObject backBtn_bowSelection;
	public GameObject panelObj;

	public GameObject settingBtn_Bow;
    public GameObject moreGameBtn_Bow;
    public GameObject storeBtn_Bow;

	public GameObject backBtn_Settings;
	public GameObject panel_setting;

	public GameObject panel_Store;
	public GameObject backBtn_Store;
	
	//GameObject
	public GameObject earnCoin_Store;

	//FadeScene
	public GameObject fadeObj;
	
    /// <summary>
    /// Set to "Menu" when sign-in starts from the title button, so CallBackSignInSucc knows to
    /// continue into OnPlay.
    /// </summary>
    string signFrom = string.Empty;

	//ForSettings
	public Image signInRend_Setting;
	public Sprite signIn_Image;
	public Sprite signOut_Image;


	//Bow Selection
	public GameObject bow_Unlock_Panel;
	public Animator anim_Unlock_Panel;

	public GameObject bow_NotEnough_Panel;
	public Animator anim_NotEnough_Panel;
	public Text youHaveOnly_txt;
	public Text youhaveOnly_border_txt;

	/// <summary>
	/// rewardType and atPanel are set when a video is requested and read back when CallBackVideo
	/// arrives.
	/// </summary>
	string rewardType=string.Empty;
	string atPanel=string.Empty;
    string backTo = string.Empty;

	//Exit Page
	bool isExitPage;
	public Animator anim_Exit_Page;

	public GameObject loadingPanel;
	public Text LoadingTxt;

	//Item1 Panel
	public Animator anim_success_item1_panel;
	public Animator anim_success_item2_panel;
	public Animator anim_success_item3_panel;
	public Animator anim_success_item4_panel;

	//Coins Success
	public GameObject succ_GetCoins_Panel;
	public Animator anim_succ_GetCoins_Panel;

    /// <summary>
    /// Static, so the ShowAdvanceAds cycle carries over when the menu scene loads again.
    /// </summary>
    public static int adsShowCounts;


    void Awake()
    {
        // Assigned in Awake, before any Start runs, so other scripts can call back into the menu.
        instance = this;
        LoadMenuBg();
    }
	// Use this for initialization
	void Start () {
       Invoke("CheckFromWhereItCome", 0.5f);
	}
    void InvokeLogin()
    {
      
    }
    public void OnClaimReward()
    {
        CheckFromWhereItCome();
    }
    void CheckFromWhereItCome()
    {

        // While a DailyReward instance exists, the menu entry is skipped here; OnClaimReward calls
        // this method again.
        if (DailyReward.instance)
        {
            if (DailyReward.instance.isGain)
            {

            }
            return;
        }

        // Entry depends on the saved origin: "Sel" fades out and tweens after 1 s, "Com" only
        // waits 1 s, and any other value tweens at once.
        switch(GameData.GetComeFrom())
        {
            case "Sel":

                FadeOut();
                Invoke("TweenMenu", 1f);
                break;
            case "Com":
                
                Invoke("TweenMenu",1f);
                break;
            default:
                TweenMenu();
                break;
        }

    }
	void TweenMenu()
    {
        HideGPlus();
        ShowAdvanceAds();
	
		TitleObj.GetComponent<Animator>().SetTrigger("In");
		// Slides the play button to local x 0 after 2 s; the sign-in button slides in only when
		// not yet connected with Google.
		iTween.MoveTo(playBtn_Menu.gameObject,iTween.Hash("x",0,"islocal",true,"time",1,"delay",2,"easetype","spring"));
        if (JAllCalls.instance && !JAllCalls.instance.IsConnectedWithGoogle())
        {
            iTween.MoveTo(signInBtn.gameObject, iTween.Hash("x", 0, "islocal", true, "time", 1, "delay", 2, "easetype", "spring"));
        }
	}
	
	void DeTweenMenu()
	{
		TitleObj.GetComponent<Animator>().SetTrigger("Out");
		// Sends the buttons to off-screen x positions that TweenMenu later returns to 0.
		iTween.MoveTo(playBtn_Menu.gameObject,iTween.Hash("x",1133,"islocal",true,"time",1,"delay",0.25f,"easetype","spring"));
        iTween.MoveTo(signInBtn.gameObject, iTween.Hash("x", -457, "islocal", true, "time", 1, "delay", 0.25f, "easetype", "spring"));
	}
	
	void TweenBowSelection()
	{
        ShowGPlus();
        StartCoroutine(ShowAd("upgradepage", 1.45f, 1.45f));

		panelObj.GetComponent<Animator>().SetTrigger("In");
	
		// Buttons arrive staggered at 1, 1, 1.15 and 1.25 seconds.
		iTween.MoveTo(backBtn_bowSelection.gameObject,iTween.Hash("x",0,"islocal",true,"time",1,"delay",1f,"easetype","spring"));
		iTween.MoveTo(settingBtn_Bow.gameObject,iTween.Hash("x",0,"islocal",true,"time",1,"delay",1f,"easetype","spring"));
		iTween.MoveTo(storeBtn_Bow.gameObject,iTween.Hash("x",0,"islocal",true,"time",1,"delay",1.15f,"easetype","spring"));
        iTween.MoveTo(moreGameBtn_Bow.gameObject, iTween.Hash("x", 0, "islocal", true, "time", 1, "delay", 1.25f, "easetype", "spring"));

	}
	
	void DeTweenBowSelection()
	{
		panelObj.GetComponent<Animator>().SetTrigger("Out");
		iTween.MoveTo(backBtn_bowSelection.gameObject,iTween.Hash("x",-1330,"islocal",true,"time",1,"delay",0.25f,"easetype","spring"));
		iTween.MoveTo(settingBtn_Bow.gameObject,iTween.Hash("x",1330,"islocal",true,"time",1,"delay",0.45f,"easetype","spring"));
		iTween.MoveTo(storeBtn_Bow.gameObject,iTween.Hash("x",1330,"islocal",true,"time",1,"delay",0.35f,"easetype","spring"));
        iTween.MoveTo(moreGameBtn_Bow.gameObject, iTween.Hash("x", 1330, "islocal", true, "time", 1, "delay", 0.25f, "easetype", "spring"));

	}
	
	void TweenSettings()
	{
		panel_setting.GetComponent<Animator>().SetTrigger("In");
		
		iTween.MoveTo(backBtn_Settings.gameObject,iTween.Hash("x",0,"islocal",true,"time",1,"delay",1,"easetype","spring"));

	}
	
	void DeTweenSettings()
	{
		panel_setting.GetComponent<Animator>().SetTrigger("Out");
        iTween.MoveTo(backBtn_Settings.gameObject, iTween.Hash("x", -1330, "islocal", true, "time", 1, "delay", 0.25f, "easetype", "spring"));
	}
	
	void TweenStore()
	{
        StartCoroutine(ShowAd("storepage", 1.45f, 1.45f));

		panel_Store.GetComponent<Animator>().SetTrigger("In");
	
		iTween.MoveTo(backBtn_Store.gameObject,iTween.Hash("x",0,"islocal",true,"time",1,"delay",1,"easetype","spring"));
		iTween.MoveTo(earnCoin_Store.gameObject,iTween.Hash("y",0,"islocal",true,"time",1,"delay",1f,"easetype","spring"));

	}
	
	void DeTweenStore()
	{
		panel_Store.GetComponent<Animator>().SetTrigger("Out");
		
		iTween.MoveTo(backBtn_Store.gameObject,iTween.Hash("x",-1330,"islocal",true,"time",1,"delay",0.25f,"easetype","spring"));
		iTween.MoveTo(earnCoin_Store.gameObject,iTween.Hash("y",-330,"islocal",true,"time",1,"delay",0.25f,"easetype","spring"));
	}
	
	public void FadeIn()
	{
		fadeObj.GetComponent<Animator>().SetTrigger("In");
	}

	public void FadeOut()
	{
		fadeObj.GetComponent<Animator>().SetTrigger("Out");
	}

	public void OnPlay()
	{
		OnClick();
		DeTweenMenu();
		// The 0.8 s gap lets the outgoing slide run before the next screen enters, the same gap
		// every screen change uses.
		Invoke("TweenBowSelection",0.8f);
	}

    public void OnSignIn()
    {
        // If the connection is already up right after the request, the button hides now; otherwise
        // CallBackSignInSucc hides it, because signFrom is "Menu".
        if (JAllCalls.instance)
        {
            JAllCalls.instance.SignInGoogle();
            signFrom = "Menu";
         
        }

        if (JAllCalls.instance)
        {
            if (JAllCalls.instance.IsConnectedWithGoogle())
            {
                iTween.MoveTo(signInBtn.gameObject, iTween.Hash("x", -457, "islocal", true, "time", 1, "delay", 0.25f, "easetype", "spring"));

            }
          
        }
       
        
    }
  
    public void ApplySpecificSignOption()
    {
        // Cleared so a success callback from this settings toggle doesn't start OnPlay.
        signFrom = string.Empty;

        if (JAllCalls.instance)
        {
            if (JAllCalls.instance.IsConnectedWithGoogle())
            {
                JAllCalls.instance.SignOutGoogle();
                signInRend_Setting.sprite = signIn_Image;
            }
            else
            {
                JAllCalls.instance.SignInGoogle();
            }
        }
    }

    public void CallBackSignInSucc()
    {
        if (JAllCalls.instance)
        {
            // Shows the sign-out sprite, since the settings toggle now signs out.
            signInRend_Setting.sprite = signOut_Image;

            //From Menu
            if (signFrom == "Menu")
            {
                if (JAllCalls.instance)
                {
                    if (JAllCalls.instance.IsConnectedWithGoogle())
                    {
                        iTween.MoveTo(signInBtn.gameObject, iTween.Hash("x", -457, "islocal", true, "time", 1, "delay", 0.25f, "easetype", "spring"));

                    }

                }
                OnPlay();
            }
        }
        else
        {
            signInRend_Setting.sprite = signIn_Image;
        }

          // Always cleared, so only the first callback after a title-screen sign-in moves on to
          // play.
          signFrom = string.Empty;
    }


	public void OnBackBowSel()
	{
		OnClick();
		DeTweenBowSelection();
		
		Invoke("TweenMenu",0.8f);
	}

	public void OnSelectBow(int currentBow)
	{
		OnClick();
		// The archery scene's EnableBow reads this back through GameData.GetPlayerBow to show the
		// matching bow.
		GameData.SetPlayerBow(currentBow);
		DeTweenBowSelection();
	
		LoadLoading();
		
		

	}

	public void OnBowBuy(int currentBow)
	{
		OnClick();
		// With 1200 coins, for example, bow 2 (1000) leaves 200 and unlocks, while bow 3 (1500)
		// opens the not-enough panel showing 1200.
		if (GameData.GetCoins() >= price_bow [currentBow]) {
			GameData.SetCoins (GameData.GetCoins () - price_bow [currentBow]);
			GameData.UnLockBow (currentBow);
		 
		  CallBackSuccessUnlockBow();
		} else {
			CallBackNotEnoughkBow ();
			Debug.Log ("Not Enough Coins" + GameData.GetCoins ());
		}

	}

	void CallBackSuccessUnlockBow(){
		Debug.Log ("is It here");
		ShowExitPage ();//Ads
		// Each BowButton in the scene rechecks its lock so the new unlock shows without reloading.
		BowButton[] btn=FindObjectsOfType<BowButton>();
		foreach(BowButton obj in btn){
			obj.CheckLock();
		}
		anim_Unlock_Panel.SetTrigger ("In");
		
	}

	public void OnClose_Unlock_Panel_bow()
	{
		OnClick();

		
		HideExitPage ();//Ads
		anim_Unlock_Panel.SetTrigger ("Out");

	}

	void CallBackNotEnoughkBow(){
		// Both the text and its border copy show the current coin count.
		youHaveOnly_txt.text = youhaveOnly_border_txt.text = GameData.GetCoins ().ToString ();
		ShowExitPage ();
		anim_NotEnough_Panel.SetTrigger ("In");
	}

	public void OnClose_NotEnough_Panel_bow()
	{
		OnClick();


		HideExitPage ();//Ads
		anim_NotEnough_Panel.SetTrigger ("Out");
	}
	public void OnStore_At_NotEnough()
	{
		OnClick();

		HideExitPage ();//Ads
		anim_NotEnough_Panel.SetTrigger ("Out");

		// Goes from the not-enough dialog straight to the store, sliding bow selection out first.
		DeTweenBowSelection();
		Invoke("TweenStore",0.8f);
	}



	public void OnSettings()
	{
		OnClick();
		DeTweenBowSelection();
		Invoke("TweenSettings",0.8f);
	}
	
	public void OnBackSetting()
	{
		OnClick();
		DeTweenSettings();
		Invoke("TweenBowSelection",0.8f);
	}
	
	public void OnStoreEnter()
	{
		OnClick();
		DeTweenBowSelection();
		Invoke("TweenStore",0.8f);
	}
	
	public void OnBackStore()
	{
		OnClick();
		DeTweenStore();
		Invoke("TweenBowSelection",0.8f);
	}


	public void OnExit_Yes()
	{
		Application.Quit();
	}

	public void OnNo_Exit()
	{
		isExitPage = false;
		anim_Exit_Page.SetTrigger ("Out");

		HideExitPage ();
	}
	
	public void OnExitShow()
	{
		isExitPage = true;
		ShowExitPage ();
		anim_Exit_Page.SetTrigger ("In");
	}

	void OnExitHide()
	{
		isExitPage = false;
		HideExitPage ();
		anim_Exit_Page.SetTrigger ("Out");
	}


	void LoadLoading()
	{
		loadingPanel.SetActive (true);
		StartCoroutine (LoadLevelSelection ());
	}


	IEnumerator LoadLevelSelection()
	{
		FadeIn ();
		yield return new WaitForSeconds (1f);
		// The one-second wait gives the fade-in time to play before the scene changes.
		SceneManager.LoadScene ("LevelSelection");
		
	}




	/* IAP SCope */
	public void OnPurcaseItem(int no)
	{

		if (JAllCalls.instance)
		{
			JAllCalls.instance.PurchaseItem(no);
		}
	}

	public void OnCallBackPurchasedItem(int no)
	{
		// Item 1 only shows its panel, item 2 unlocks all bows and refreshes the buttons, and
		// items 3 and 4 add 30000 and 60000 coins; any other number does nothing.
		switch(no)
		{
			case 1:
			OnShow_Item1_PanelSucc();
			break;
			
		case 2:
			// Unlocks every bow that has a price, indices 0 through 5.
			for(int i=0;i<price_bow.Length;i++)
			{
				GameData.UnLockBow(i);
			}
			BowButton[] btn=FindObjectsOfType<BowButton>();
			foreach(BowButton obj in btn){
				obj.CheckLock();
			}

			OnShow_Item2_PanelSucc();
			break;
			case 3:
			GameData.SetCoins( GameData.GetCoins ()+30000);
			OnShow_Item3_PanelSucc();
			break;
			case 4:
			GameData.SetCoins( GameData.GetCoins ()+60000);
			OnShow_Item4_PanelSucc();
			break;
		}

	}
	public void OnShow_Item1_PanelSucc()
	{
		anim_success_item1_panel.SetTrigger ("In");
	}
	public void OnClose_Item1_PanelSucc()
	{
		anim_success_item1_panel.SetTrigger ("Out");
	}
	public void OnShow_Item2_PanelSucc()
	{
		anim_success_item2_panel.SetTrigger ("In");
	}
	public void OnClose_Item2_PanelSucc()
	{
		anim_success_item2_panel.SetTrigger ("Out");
	}

	public void OnShow_Item3_PanelSucc()
	{
		anim_success_item3_panel.SetTrigger ("In");
	}
	public void OnClose_Item3_PanelSucc()
	{
		anim_success_item3_panel.SetTrigger ("Out");
	}
	public void OnShow_Item4_PanelSucc()
	{
		anim_success_item4_panel.SetTrigger ("In");
	}
	public void OnClose_Item4_PanelSucc()
	{
		anim_success_item4_panel.SetTrigger ("Out");
	}
	public void Share()
	{
		if (JAllCalls.instance)
		{
			JAllCalls.instance.Share();
		}
	}


	public void RateTheGame()
	{
		Application.OpenURL ("market://details?id=com.example.archery.appleshootermadness");

	}



	public void WatchToGet_Coins_At_NotEnough()
	{
		// Stored now because the result arrives later through CallBackVideo.
		rewardType="Coins";
		atPanel="NotEnough";
		if (JAllCalls.instance)
		{
			JAllCalls.instance.GiveRewards();
		}
	}
	public void WatchToGet_Coins_At_Unlock()
	{
		rewardType="Coins";
        atPanel="UnlockBow";
		if (JAllCalls.instance)
		{
			JAllCalls.instance.GiveRewards();
		}
	}

	public void WatchToGet_Coins_At_Store()
	{
		rewardType="Coins";
		atPanel="Store";
		if (JAllCalls.instance)
		{
			JAllCalls.instance.GiveRewards();
		}
	}
	
	public void CallBackVideo()
	{
		switch(rewardType)
		{
			case "Coins":

			// A coin reward adds 500, e.g. 800 becomes 1300; other reward types are ignored.
			GameData.SetCoins(GameData.GetCoins()+500);
			CheckOtherPanelToDisable();
			CallBackSuccessGetCoins();


			break;

		}
	}


	void CheckOtherPanelToDisable()
	{
		// Closes the dialog the video was started from; the store has no dialog to close.
		switch(atPanel)
		{
			case "NotEnough":
			anim_NotEnough_Panel.SetTrigger ("Out");
			break;
		case "UnlockBow":
			anim_Unlock_Panel.SetTrigger ("Out");
			break;
		case "Store":
			break;
				

			
		}
		// Cleared so a later reward doesn't close a panel from an earlier request.
		atPanel = string.Empty;
	}



	void CallBackSuccessGetCoins(){
		ShowExitPage ();//Ads
		anim_succ_GetCoins_Panel.SetTrigger ("In");

	}
	
	public void OnClose_GetCoins_Panel()
	{

		anim_succ_GetCoins_Panel.SetTrigger ("Out");
		HideExitPage ();//Ads
	}

	public void OnMoreGame()
	{
		if (JAllCalls.instance)
		{
			JAllCalls.instance.ShowMoreGames();
		}
	}
    IEnumerator ShowAd(string at,float xval,float yval)
    {
        // Yields once in the coroutine before calling ShowAdAt.
        yield return new WaitForSeconds(0f);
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

    //-----------------------For Ads -----//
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
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowBigAd();
        }
    }

    private void ShowAdvanceAds()
    {
         // Cycles on the counter: 0 shows the big ad, 1 and 2 the small menu ad, and 3 resets to 0
         // and shows the big ad again, so the big ad comes on the 1st, 4th and 7th menu entry.
         if (adsShowCounts == 0 || adsShowCounts==3)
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


    void Update()
    {
        CheckBackEvent();
    }
    
    void CheckBackEvent()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape closes the exit dialog if it is open, otherwise opens it.
            if (isExitPage)
            {//exit
                OnExitHide();
               
            }
             else
            {
                OnExitShow();
                
            }
        }
    }

    void OnClick()
    {

        // Spawns the click sound prefab, placed at the main camera when one exists.
        GameObject obj = Instantiate(Resources.Load("ClickClip")) as GameObject;
        if (Camera.main)
        {
            obj.transform.position=Camera.main.transform.position;
        }
    }
    void LoadMenuBg()
    {
        // Skips creation when a MenuClipBg already exists, so returning to the menu doesn't stack
        // backgrounds.
        if (FindObjectOfType<MenuClipBg>())
        {
            return;
        }
        GameObject obj = Instantiate(Resources.Load("MenuBg")) as GameObject;
        if (Camera.main)
        {
            obj.transform.position = Camera.main.transform.position;
        }
    }

}
