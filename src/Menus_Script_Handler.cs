/*
 * Runs the main menu scene. It picks the privacy link and social buttons from the store flags,
 * shows a timed loading screen, switches between the main menu and level selection, and starts
 * levels. Level progress lives in the "unlockLevel" PlayerPrefs key. levelCheck turns that number
 * into open level buttons, and both a finished rewarded ad and the unlock-all purchase raise it
 * and then refresh the buttons. Purchases go through PELDERIXInAppPurchases with this object as
 * the receiver, so results come back to PurchaseSuccessful or PurchaseFailed, which match the id
 * against SKUS[0] and SKUS[1].
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Runtime.InteropServices;

public class Menus_Script_Handler : MonoBehaviour,IGSSInAppPurchases {

	/// <summary>
	/// Static handle to this menu, set in Awake, so the last menu instance to wake is the one
	/// referenced.
	/// </summary>
	public static Menus_Script_Handler msh = null;
	[Header("######### Main Menu Screen Stuff #########")]
	public GameObject PlayButton;
	public GameObject loadingScreenObject;
	public GameObject main_menu_screen;
	public GameObject level_selection;
    public GameObject unlockAllButton;
    public GameObject RemoveAdsButton;
	public GameObject restore;
    public GameObject rewardedAdsButton;
    public GameObject privacyButton;
    public GameObject inAppSheet;

    [Header("######### About Us Screen Stuff #########")]
    public GameObject aboutUs_Dialoug;
	public GameObject aboutUsButton;
	public string aboutUs_text;
	public Text aboutUs_Text_UI;
	public GameObject[] aboutUsDialoug_InteractiveButtons;

	[Header("######### Settings Screen Stuff #########")]
	public GameObject settings_Dialoug;
	public Image lowButton;
	public Image mediumButton;
	public Image highButton;
	public Sprite lowButton_ON;
	public Sprite mediumButton_ON;
	public Sprite highButton_ON;
	public Sprite lowButton_OFF;
	public Sprite mediumButton_OFF;
	public Sprite highButton_OFF;
	public string fb_Link;
	public string youTube_Link;
	public string gPlus_Link;
    public string twitterLink;

	[Header("######### Level Selection Screen Stuff #########")]
	[Header("-- No need to assign automatically assigned from Levels Parent --")]
	[SerializeField]
	GameObject[] level;
	public GameObject levelParent;
    /// <summary>
    /// Copy of the "unlockLevel" value as last read by levelCheck.
    /// </summary>
    public int playerPrefUnlockValue;


    [Header("######### Other Important Variables Stuff #########")]
	public bool inLevelSelection;
    /// <summary>
    /// Awake checks these flags in the order they are declared and only the first true one takes
    /// effect; each one selects the matching index in privacyLinks and privacyImages.
    /// </summary>
    public bool vitalStore, pelderixStore, titanStore, whiplashStore,bravarenStore;
    public Slider volumeSilder_ref, musicSilder_ref;
    public bool showSocialMediaButtons;
    public string currentPrivacyLink;
    public string[] privacyLinks;
    public Sprite[] privacyImages;
	public GameObject Menu_btn;

	[Header("######### CLEAR ALL DATA (EDITOR ONLY) #########")]
    public bool clearData;
    public GameObject ConsoliAdsobject;

    /// <summary>
    /// Static, so the count survives scene reloads; PlayLevel uses it to show an interstitial on
    /// every other level start.
    /// </summary>
    public static int levelAd;

    void Awake(){
		msh = this;
		// Resets time scale in case the previous scene left it paused; the WaitForSeconds timers
		// in this class use scaled time and would never finish at a scale of 0.
		Time.timeScale = 1;

        //  Select PrivacyLink as per Store version
        if (vitalStore)
        {
            // Index 0 here up to index 4 in the last branch, so privacyLinks and privacyImages
            // need five entries for every flag to work. If no flag is set, currentPrivacyLink and
            // showSocialMediaButtons keep their inspector values.
            currentPrivacyLink = privacyLinks[0];

            privacyButton.GetComponent<Image>().sprite = privacyImages[0];
            showSocialMediaButtons = false;
        }
        else
        if (pelderixStore)
        {
            currentPrivacyLink = privacyLinks[1];

            privacyButton.GetComponent<Image>().sprite = privacyImages[1];
            showSocialMediaButtons = true;
        }
        else
        if (titanStore)
        {
            currentPrivacyLink = privacyLinks[2];

            privacyButton.GetComponent<Image>().sprite = privacyImages[2];
            showSocialMediaButtons = true;
        }
        else
        if (whiplashStore)
        {
            currentPrivacyLink = privacyLinks[3];

            privacyButton.GetComponent<Image>().sprite = privacyImages[3];
            showSocialMediaButtons = true;
        }
        else
        if (bravarenStore)
        {
            currentPrivacyLink = privacyLinks[4];

            privacyButton.GetComponent<Image>().sprite = privacyImages[4];
            showSocialMediaButtons = true;
        }

        // Resizes the button to the size of whichever sprite ended up assigned.
        if (privacyButton.GetComponent<Image>() != null)
        { privacyButton.GetComponent<Image>().SetNativeSize(); }


        //  Handle SocialMedia Buttons
        if (!showSocialMediaButtons)
        {
            // Hides every about-us social button when the selected store does not show social
            // media.
            for (int i = 0; i < aboutUsDialoug_InteractiveButtons.Length; i++)
            {
                aboutUsDialoug_InteractiveButtons[i].SetActive(false);
            }
        }
		
        //Hide Remove ads button here if remove ads is already purchased
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            RemoveAdsButton.SetActive(false);
        }
        else
        {
            RemoveAdsButton.SetActive(true);
        }
        // Code for level selection
        level = new GameObject[levelParent.transform.childCount];

        // Children are taken in hierarchy order, so child i becomes level i+1, which is the
        // numbering PlayLevel uses with levelNumber-1.
        for (int i = 0; i < levelParent.transform.childCount; i++)
        {
            level[i] = levelParent.transform.GetChild(i).gameObject;
        }

    }

    private void OnEnable()
    {
        // Subscribed here and unsubscribed in OnDisable so an inactive or destroyed menu stops
        // getting rewarded-ad callbacks.
        ConsoliAds.onRewardedVideoAdShownEvent += rewardedAdCompleted;
    }

    private void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdShownEvent -= rewardedAdCompleted;
    }

    public void privacyButton_Click(){
		
		//For button Click sound
		if(SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound();
		}

        Application.OpenURL(currentPrivacyLink);
	}

	// Use this for initialization
	void Start () {

		//play main menu sound here
		SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.mmSound);

        restore.SetActive(true);
		
		//This function will start loading screen...
		StartCoroutine(loadScreenDisplay());
		
		//Show Main menu Ads in Randoomized way!
		showMainMenuAds();

        //This is chartoast part, which will be called in the start screen first!
        if (PlayerPrefs.GetString("Coming_From_GP").Equals("Yes")) {
			
			//Start this level if chartoast is called...
			playButton();
			
			//Clear Player's Pref for this call back here!
			PlayerPrefs.DeleteKey("Coming_From_GP");
			
			//Again Set the player preference of ChartBoast here
			PlayerPrefs.SetInt("ChartBoastPart", 1);
        }


		SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.mmSound);
		// Hands this scene's sliders to the sound manager, then applies the saved volumes, which
		// default to 1 when nothing was saved.
		SoundManager_Script._instance.volumeSilder = volumeSilder_ref;
        SoundManager_Script._instance.musicSilder = musicSilder_ref;

        //Setting the PlayersPrefs which is there for Audio mixer
        SoundManager_Script._instance.set_AudioListinerVolume(PlayerPrefs.GetFloat("savedVolume", 1));
		SoundManager_Script._instance.set_AudioListinerMusic(PlayerPrefs.GetFloat("savedMusicVolume", 1));

		CustomAnalytics.logDesignEvent("Coming to mainmenu");
	}

	public void showRewardedAd()
    {
        ConsoliPELDERIXUtills.showRewardedVideo();
    }

    /// <summary>
    /// Reward for a finished rewarded video: it opens one more level. With no saved key the value
    /// goes from the default 1 to 2.
    /// </summary>
    void rewardedAdCompleted()
    {
        PlayerPrefs.SetInt("unlockLevel", PlayerPrefs.GetInt("unlockLevel", 1) + 1);

        //For Analytics
        CustomAnalytics.logDesignEvent("User Unlocked Level No "+ PlayerPrefs.GetInt("unlockLevel", 1) + " from Rewarded Ad");
        //turn off the 2 buttons if player had completed all the levels
        if (PlayerPrefs.GetInt("unlockLevel") >= level.Length) {
            unlockAllButton.SetActive(false);
            rewardedAdsButton.SetActive(false);
        }
        // Re-runs the unlock pass so the newly opened level shows at once, then asks the ad system
        // to load the next rewarded ad.
        levelCheck();
        ConsoliAds.Instance.LoadRewarded(4);
    }


    void showMainMenuAds(){
        CustomAnalytics.logDesignEvent("Showing mainmenu ads");
		// Show Chart-Boast Ad
		if (PlayerPrefs.GetInt("ChartBoastPart") == 1) {
            ConsoliPELDERIXUtills.showAd(ConsoliPELDERIXUtills.InterstitialType.ChartBoost);

            //Again set the player preferenece to hide Chart Boast in MM.
            PlayerPrefs.SetInt("ChartBoastPart", 0);
        }

		// Show Game-Push Ad
		if (PlayerPrefs.GetString("Coming_From_GP").Equals("Yes")) {
			
			//Clear Player's Pref for this call back here!
			PlayerPrefs.DeleteKey("Coming_From_GP"); 
			
			//Set PlayerPref for chartboast...
			PlayerPrefs.SetInt("ChartBoastPart", 1);
			
		}

    }



	IEnumerator loadScreenDisplay(){
		Debug.Log("Banner Call Sent Now Show Ad = Banner");
        ConsoliPELDERIXUtills.showBanner();

        loadingScreenObject.SetActive(true);
        // Scaled-time wait; the loading screen stays up until it ends and only then is Menu_btn
        // enabled.
        yield return new WaitForSeconds(9f);

		loadingScreenObject.SetActive(false);
        Menu_btn.SetActive(true);

    }


	// Update is called once per frame
	void Update () {
        if (!inLevelSelection)
        {
            // Escape means two different things: on the main menu it requests the exit ad, and on
            // level selection it goes back to the main menu.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Debug.Log("Interstitial Call Sent Now Show Ad = AppExit Interstitial");
                ConsoliPELDERIXUtills.showExitAd();
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                backButton();
            }
        }


    }

    public void aboutUsDialoug(bool temp){

		// for button click sound
		if(SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound();
		}


		// true opens the about-us dialog and false closes it; the settings dialog below works the
		// same way.
		if(temp){
            //Show dialoug
            aboutUs_Dialoug.SetActive(true);
        }else if(!temp){
            //hide dialoug
            aboutUs_Dialoug.SetActive(false);
        }
    }

    public void settingsDialoug(bool temp){

		// for button click sound
		if(SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound();
		}

		if(temp){
            //Show dialoug
            settings_Dialoug.SetActive(true);
        }else if(!temp){     
            //hide dialoug
            settings_Dialoug.SetActive(false);
        }
    }

    public void rateUSButton(){

		// for button click sound
		if(SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound();
		}

		CustomAnalytics.logDesignEvent("User Rated from Main Menu Button");
		Application.OpenURL(ConsoliAds.Instance.RateUsURL());
	}

    public void moreAppsButton()
    {

        // for button click sound
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        CustomAnalytics.logDesignEvent("User Rated from Main Menu Button");
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }


    public void visitFacebook(){
		// for button click sound
		if(SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound();
		}
		
		Application.OpenURL(fb_Link);
	}

	public void visitYoutube(){
		// for button click sound
		if(SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound();
		}
		
		Application.OpenURL(youTube_Link);
	}

    public void visitTwitter()
    {
        // for button click sound
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Application.OpenURL(twitterLink);
    }

    public void visitGooglePlus()
    {
        Application.OpenURL(gPlus_Link);
    }
	
    public void playButton()
    {

        // for button click sound
        if (SoundManager_Script._instance != null)
        {
			SoundManager_Script._instance.buttonClickSound();
		}

        // Swaps the panels and sets inLevelSelection so Escape returns to the menu, then refreshes
        // which levels are open.
        main_menu_screen.SetActive(false);
        level_selection.SetActive(true);

        inLevelSelection = true;
        level_selection_initaliztion();
    }



    public void changeQuality_Settings(int temp){

		// for button click sound
		if(SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound();
		}


		// Maps button 1, 2 and 3 to quality indexes 1, 3 and 5, turns vSync off, and marks only
		// the chosen button as on. Any other value changes nothing except the click sound.
		switch(temp){
		case 1:
			QualitySettings.SetQualityLevel(1,false);
			QualitySettings.vSyncCount = 0;
			QualitySettings.antiAliasing = 0;

			lowButton.sprite = lowButton_ON;
			mediumButton.sprite = mediumButton_OFF;
			highButton.sprite = highButton_OFF;
			break;

		case 2:
			QualitySettings.SetQualityLevel(3,false);
			QualitySettings.vSyncCount = 0;
			QualitySettings.antiAliasing = 0;

			lowButton.sprite = lowButton_OFF;
			mediumButton.sprite = mediumButton_ON;
			highButton.sprite = highButton_OFF;
			break;

		case 3:
			QualitySettings.SetQualityLevel(5,false);
			QualitySettings.vSyncCount = 0;
			QualitySettings.antiAliasing = 1;

			lowButton.sprite = lowButton_OFF;
			mediumButton.sprite = mediumButton_OFF;
			highButton.sprite = highButton_ON;
			break;
		}
		
    }
    public void RestoreButtonClick()
    {
        // for button click sound
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Passes this object as the receiver, so restored items are reported through
        // PurchaseSuccessful.
        PELDERIXInAppPurchases.restorePurchases(this);
    }
    public void level_selection_initaliztion()
    {
  
        Time.timeScale = 1f;
        // hides the unlock buttons when all levels are unlocked
        if (PlayerPrefs.GetInt("unlockLevel") >= level.Length)
        {
            unlockAllButton.SetActive(false);
            rewardedAdsButton.SetActive(false);
        }
        CustomAnalytics.logDesignEvent("Showing Level Selection Screen");
        levelCheck();
	}



	public void levelCheck(){
		playerPrefUnlockValue = PlayerPrefs.GetInt("unlockLevel", 1);
		// Levels 1..unlockLevel are opened by hiding each button's first child, which serves as
		// the lock overlay, and making the button interactable. A missing key counts as 1, so
		// level one is always open. A stored value above level.Length opens every level.
		for(int i=0;i<playerPrefUnlockValue && i<level.Length;i++){
			level[i].transform.GetChild(0).gameObject.SetActive(false);
			level[i].transform.GetComponent<Button>().interactable = true;
		}
	}


	public void PlayLevel(int levelNumber){
		
		// The counter goes up on every call, even for a locked level. Calls 1, 3, 5 and so on give
		// an odd count and show the interstitial; calls 2, 4 and so on do not.
		levelAd++;
		if (levelAd % 2 == 1)
            {
                ConsoliPELDERIXUtills.showAd(ConsoliPELDERIXUtills.InterstitialType.LevelSelect);
            }
		
		// A level counts as playable only when its lock child, child 0, has been hidden by
		// levelCheck. Clicks on locked levels do nothing else.
		if(!level[levelNumber-1].transform.GetChild(0).gameObject.activeSelf)
        {

            // for button click sound
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.buttonClickSound();
            }
		
            //LOADING SCREEN
            loadingScreenObject.SetActive(true);
			// The chosen level number is stored so the "Levels" scene can read which level to
			// build.
			PlayerPrefs.SetInt("Selected_level",levelNumber);
			
            StartCoroutine(LoadingAsyncScene("Levels"));
        }
    }


    IEnumerator LoadingAsyncScene(string scenename)
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(scenename);

        // Holding activation lets the scene load in the background while the loading screen stays
        // up for at least nine seconds. Switching happens once the flag is true and loading has
        // finished.
        asyncLoad.allowSceneActivation = false;

        yield return new WaitForSeconds(9f);

        asyncLoad.allowSceneActivation = true;

    }

	public void backButton(){

		// for button click sound
		if(SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound();
		}

		main_menu_screen.SetActive(true);
		level_selection.SetActive(false);

		// Clearing the flag gives Escape back to the exit ad, and a pending menu ad, if any, is
		// shown on return.
		inLevelSelection = false;
		
		//Show Main menu Ads in Randoomized way!
		showMainMenuAds();
	}

    public void unlockAllButtonPressed()
    {
        
        // for button click sound
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // SKUS[1] is taken to be the unlock-all product and SKUS[0] remove-ads; PurchaseSuccessful
        // and PurchaseFailed rely on the same order.
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[1].ID);
    }


    public void RemoveAdsButtonPressed()
    {
        // for button click sound
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[0].ID);
    }


    public void handlerIAPItem(string id)
    {

        PELDERIXInAppPurchases.PurchaseItem(id,this);
    }


    /// <summary>
    /// Only writes a log line; no state changes, so the buttons stay visible and the purchase can
    /// be tried again.
    /// </summary>
    public void PurchaseFailed(string Id)
    {
        
        if (PELDERIXInAppPurchases.instance.SKUS[0].ID.Equals(Id))
        {
            Debug.Log("######################## Remove Ads InApp Canceled ###########################");
        }
        if (PELDERIXInAppPurchases.instance.SKUS[1].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }
    }

    public void PurchaseSuccessful(string Id)
    {
        
        // Both checks run independently, and an id matching neither SKU is ignored.
        if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[0].ID))
        {
            CustomAnalytics.logDesignEvent("Remove Ads In Apps Purchased Successfully");
            ConsoliPELDERIXUtills.removeAds();
            RemoveAdsButton.SetActive(false);
        }

        if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[1].ID))
        {
            CustomAnalytics.logDesignEvent("Unlock AllLevels In Apps Purchased Successfully");
            // Storing the level count makes the check in level_selection_initaliztion hide the
            // unlock buttons, and its levelCheck call opens every level, e.g. 20 buttons gives a
            // value of 20 and levels 1 to 20 open.
            PlayerPrefs.SetInt("unlockLevel", level.Length);
            level_selection_initaliztion();
        }

    }


}
