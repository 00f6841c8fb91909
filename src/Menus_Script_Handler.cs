/*
 * Runs the main menu scene. Awake sets msh and builds the level array from levelParent's children
 * in order. It also records the scroll view's starting x and makes store buttons non-interactable
 * for items already bought. Start restores sound settings, shows a two-second loading overlay with
 * a banner, and opens the home screen or level selection depending on GameConstant flags and
 * prefs. Level progress lives in the saved unlock count: rewarded videos, purchases and levelCheck
 * read and write it, and levelCheck hides each unlocked level's lock overlay. Ads and purchases
 * report back through the IGSSInAppPurchases and RewardedVideoListenrer callbacks implemented
 * here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menus_Script_Handler : MonoBehaviour, IGSSInAppPurchases, RewardedVideoListenrer
{
    [Header("######### Main Menu Screen Stuff #########")]
    public GameObject PlayButton;
    public GameObject loadingScreenObject, main_menu_screen, level_selection, unlockAllButton, RemoveAdsButton, restore, rewardedAdsButton, privacyButton, inAppSheet;
    [Header("######### Settings Screen Stuff #########")]
    public GameObject settings_Dialoug;
    public Image lowButton, mediumButton, highButton;
    public Sprite lowButton_ON, mediumButton_ON, highButton_ON;
    public Sprite lowButton_OFF, mediumButton_OFF, highButton_OFF;
    public string fb_Link, youTube_Link, gPlus_Link, twitterLink;
    [Header("######### Level Selection Screen Stuff #########")]
    [Header("-- No need to assign automatically assigned from Levels Parent --")]
    [SerializeField]
    private GameObject[] level;

    /// <summary>
    /// Its children, in order, become the level array in Awake, with index 0 as level 1. Each
    /// child's own first child is treated as that level's lock overlay. playButton also moves this
    /// object's local x to scroll the list.
    /// </summary>
    public GameObject levelParent;
    /// <summary>
    /// Copy of the saved unlock count, refreshed by playButton and levelCheck; levelCheck clamps it
    /// to the number of level buttons.
    /// </summary>
    public int playerPrefUnlockValue, playerPrefUnlockValue_challenge, playerPrefUnlockValue_challenge_parent;

    [Header("######### Other Important Variables Stuff #########")]
    public bool inLevelSelection;
    public bool vitalStore, gssStore, titanStore, whiplashStore, tgfStore;

    public Slider volumeSilder_ref, musicSilder_ref;

    public bool showSocialMediaButtons;

    [Header("######### CLEAR ALL DATA (EDITOR ONLY) #########")]
    public bool clearData;

    /// <summary>
    /// Set to this instance in Awake; MyStoreHandler reaches levelCheck through it after level
    /// purchases.
    /// </summary>
    public static Menus_Script_Handler msh;

    /// <summary>
    /// Local x of levelParent before any scrolling, used by playButton as the origin for its
    /// offset.
    /// </summary>
    public float ScrolViewInitPosX;

    public GameObject vehicleSelection;

    public GameObject garage;

    public GameObject rateusdialogue;

    public GameObject liveMenu;
    public GameObject Unlockeverything_button;
    public GameObject city;
    public Text XPText_garage;
    /// <summary>
    /// Working XP value: LateUpdate reloads it from the "XP" pref, XpCalculateAnim counts it up,
    /// and UpdateXpUi reloads and saves it.
    /// </summary>
    public int xp;
    public GameObject Store_Dialoug;
    public Button removeadsButton_Inapp;
    public Button careerlevelButton_Inapp;
    public Button chalengelevelButton_Inapp;
    public Button everythingButton_Inapp;
    public Button removedamageButton_Inapp;
    public Button doubletimeButton_Inapp;
    void Awake()
    {
        // Time.timeScale persists across scene loads, so this makes the menu run at normal speed
        // even if a previous scene changed it. It also keeps the two-second wait in
        // loadScreenDisplay at two real seconds.
        Time.timeScale = 1;
        msh = this;
        city.SetActive(true);
        // With ads already removed, both remove-ads entry points are disabled; otherwise only the
        // main-menu button is forced visible and the store button keeps its scene state.
        if (AdsUtility.areAdsRemoved())
        {
            RemoveAdsButton.SetActive(false);
            removeadsButton_Inapp.interactable = false;
        }
        else
        {
            RemoveAdsButton.SetActive(true);
        }

        // Adding or reordering children under levelParent changes level numbering. With no
        // children the array is empty, so every saved count counts as reaching the end.
        level = new GameObject[levelParent.transform.childCount];
        for (int i = 0; i < level.Length; i++)
        {
            level[i] = levelParent.transform.GetChild(i).gameObject;
        }

        // Read once here, before playButton moves the content, so scroll offsets are always taken
        // from the original x and do not accumulate.
        ScrolViewInitPosX = levelParent.GetComponent<RectTransform>().localPosition.x;

        // Disables the double-time and remove-damage store buttons when their prefs are already
        // set.
        InAppButtons_Status_Check();
    }

    void OnEnable()
    {
        
    }

    void OnDisable()
    {
      
    }

    public void privacyButton_Click()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Application.OpenURL("https://studio.example/privacy-policy");
    }


    void Start()
    {
        SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.mmSound);

        // The coroutine runs alongside the rest of Start; its banner call and overlay activation
        // happen immediately, the rest after two seconds.
        StartCoroutine(loadScreenDisplay());


        // When GameConstant.isModeScreen is set and career mode (ModePref 0) is saved, the game
        // opens on level selection. That branch only runs when GameConstant.isHomeScreen is false.
        if (GameConstant.isHomeScreen)
        {
            main_menu_screen.SetActive(true);
            liveMenu.SetActive(true);
            city.SetActive(true);
        }

        else if (GameConstant.isModeScreen && PlayerPrefs.GetInt(GameConstant.ModePref, 0) == 0)
        {
            level_selection.SetActive(true);
        }

        // When the return flag is "Yes", playButton opens level selection scrolled to the latest
        // unlock. The flag is deleted later, by showMainMenuAds after the loading delay.
        if (PlayerPrefs.GetString(GameConstant.Going_MainMenuPrefs).Equals("Yes"))
        {
            playButton();
        }



        SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.mmSound);
        // Hands this scene's sliders to the sound manager, then applies the saved volumes, which
        // default to full (1) when nothing is saved.
        SoundManager_Script._instance.volumeSilder = volumeSilder_ref;
        SoundManager_Script._instance.musicSilder = musicSilder_ref;
        SoundManager_Script._instance.set_AudioListinerVolume(PlayerPrefs.GetFloat("savedVolume", 1));
        SoundManager_Script._instance.set_AudioListinerMusic(PlayerPrefs.GetFloat("savedMusicVolume", 1));


    }



    /// <summary>
    /// Both this and showRewardedAd_Exit register this object as the listener, so either ends in
    /// RewardedVideoComplete and unlocks one level; only this one logs an event.
    /// </summary>
    public void showRewardedAd()
    {
        AdsUtility.showRewardedVideo(this);
        CustomAnalytics.logDesignEvent("RewardedVideoSelectionClicked");
    }
    public void showRewardedAd_Exit()
    {
        AdsUtility.showRewardedVideo(this);
    }

    public void RewardedVideoComplete()
    {
        // Adds one to the saved unlock count, starting from 1 when none is saved, so a first
        // reward takes it from 1 to 2.
        PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1) + 1);
        CustomAnalytics.logDesignEvent("LevelUnlockRewardedAd");


        // Once the count reaches the number of level buttons, say 10 of 10, the unlock-all and
        // rewarded-ad buttons are hidden.
        if (PlayerPrefs.GetInt(GameConstant.unlockLevelsPref) >= level.Length)
        {
            unlockAllButton.SetActive(false);
            rewardedAdsButton.SetActive(false);
        }
        // Refreshes lock overlays so the newly unlocked level is playable at once.
        levelCheck();

    }

    public void loadStore()
    {
        // Switches the persistent store into reward mode so its own rewarded-video callback grants
        // coins.
        MyStoreHandler.myStoreInstance.initStore();
    }

    void showMainMenuAds()
    {
        // Clears any set ChartBoastPart flag first. Then, if the return-to-menu flag is "Yes", it
        // consumes that flag and sets ChartBoastPart to 1. Because of this order, ChartBoastPart
        // ends at 1 only on the call that consumes the flag.
        if (PlayerPrefs.GetInt("ChartBoastPart") == 1)
        {
            PlayerPrefs.SetInt("ChartBoastPart", 0);
        }

        if (PlayerPrefs.GetString(GameConstant.Going_MainMenuPrefs).Equals("Yes"))
        {
            PlayerPrefs.DeleteKey(GameConstant.Going_MainMenuPrefs);
            PlayerPrefs.SetInt("ChartBoastPart", 1);
        }
    }

    IEnumerator loadScreenDisplay()
    {
        Debug.Log("Banner Call Sent Now Show Ad = Banner");

        AdsUtility.showBanner();

        loadingScreenObject.SetActive(true);
        // WaitForSeconds follows Time.timeScale, so this relies on the scale being 1.
        yield return new WaitForSeconds(2);
        loadingScreenObject.SetActive(false);

        showMainMenuAds();

    }



    void LateUpdate()
    {
        // Outside level selection, Escape only reloads xp from prefs; inside it, Escape behaves
        // like the back button.
        if (!inLevelSelection)
        {
            // Check Back Key to Exit

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                xp = PlayerPrefs.GetInt("XP", 0);

                return;
            }
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            backButton();
        }
    }
    public void RewardExitDialogueClose()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Debug.Log("Interstitial Call Sent Now Show Ad = AppExit Interstitial");

        AdsUtility.showExitAd();
    }
    public void RewardExitClame()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        CustomAnalytics.logDesignEvent("ClaimExitReward");
        // The reward is granted by the coroutine, which runs over about 1.3 seconds.
        StartCoroutine(XpCalculateAnim());


    }
    IEnumerator XpCalculateAnim()
    {
        // Ten ticks 0.08 s apart add 200 each, so xp rises by 2000 with a cash sound per tick.
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(0.08f);

            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.cashAddupSound();

            }
            xp += 200;

        }
        yield return new WaitForSeconds(0.5f);
        // Opens the garage before UpdateXpUi saves the reward.
        VehicleSelection();
        // UpdateXpUi reloads xp from prefs before adding its own 2000, so the counted-up value is
        // replaced and only UpdateXpUi's addition is saved.
        UpdateXpUi();
    }
    public void UpdateXpUi()
    {
        // Adds a flat 2000 to the saved XP on each call, for example 1500 becomes 3500.
        xp = PlayerPrefs.GetInt("XP", 0);
        xp += 2000;
        PlayerPrefs.SetInt("XP", xp);
        // Shows the saved value with the current culture's group separators, for example " 3,500".
        XPText_garage.text = " " + PlayerPrefs.GetInt("XP", 0).ToString("n0");
    }
    public void LevelModeActive()
    {
        // Saves career mode (challenge "no", ModePref 0). Unlike playButton, this does not set
        // inLevelSelection, refresh locks or scroll the list.
        PlayerPrefs.SetString(GameConstant.challengeModePref, "no");
        PlayerPrefs.SetInt(GameConstant.ModePref, 0);

        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        level_selection.SetActive(true);
        CustomAnalytics.logDesignEvent("LevelSelection_Career");
    }

    
    public void TruckMode()
    {
        // Stores mode 1 and vehicle mode 3 in prefs, then loads Level1 with them set.
        PlayerPrefs.SetString(GameConstant.challengeModePref, "no");
        PlayerPrefs.SetInt(GameConstant.ModePref, 1);
        PlayerPrefs.SetInt(GameConstant.VehicleModePref, 3);
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // The scene load that follows destroys this object and its coroutine, so only the banner
        // call and overlay activation, which run before the first yield, take effect here.
        StartCoroutine(loadScreenDisplay());
        SceneManager.LoadScene("Level1");
    }

    public void VehicleSelection()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Swaps the main menu, live menu and city out for the vehicle selection and garage panels.
        vehicleSelection.SetActive(true);
        main_menu_screen.SetActive(false);
        liveMenu.SetActive(false);
        city.SetActive(false);
        garage.SetActive(true);
        CustomAnalytics.logDesignEvent("VehicleSelection");
    }

    

    public void aboutUsDialoug(bool show)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        CustomAnalytics.logDesignEvent("AboutUs");
    }

    public void settingsDialoug(bool show)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        // The show argument sets the dialog's active state directly.
        if (show)
        {
            settings_Dialoug.SetActive(true);
        }
        else if (!show)
        {
            settings_Dialoug.SetActive(false);
        }

        CustomAnalytics.logDesignEvent("SettingDialog");
    }

    public void rateUSButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        CustomAnalytics.logDesignEvent("RateUs");
        // Closes the rate dialog before leaving for the store page.
        rateusdialogue.SetActive(false);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cargo.truck");

    }

    public void RateUsDialgueActive()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        rateusdialogue.SetActive(true);
    }
    public void not_now_rate()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        rateusdialogue.SetActive(false);
    }
    public void dont_like_rate()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        rateusdialogue.SetActive(false);
        // Sends players who pick the dislike option to a feedback email instead of the store page.
        AdsUtility.sendFeedbackEmail("support@studio.example");
    }

    public void StoreActiveButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Store_Dialoug.SetActive(true);

    }
    public void StoreDeActiveButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Store_Dialoug.SetActive(false);
    }
    public void moreAppsButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        CustomAnalytics.logDesignEvent("MoreAppsButton");

        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
    }
    public void visitFacebook()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Application.OpenURL(fb_Link);
        CustomAnalytics.logDesignEvent("FacebookButton");
        
    }

    public void visitYoutube()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Application.OpenURL(youTube_Link);
    }

    public void visitTwitter()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Application.OpenURL(twitterLink);
    }

    public void visitGooglePlus()
    {
        // Unlike the other link handlers, this plays no click sound.
        Application.OpenURL(gPlus_Link);
    }

    public void playButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        main_menu_screen.SetActive(false);
        liveMenu.SetActive(false);
        city.SetActive(false);

        // Reads the saved unlock count, defaulting to 1 when none is saved.
        playerPrefUnlockValue = PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1);

        // Scrolls the list so the latest unlocked level is in view, at 300 units per level left of
        // the starting x. With 4 levels unlocked and a start of 0, x becomes -900; y and z are set
        // to 0.
        levelParent.GetComponent<RectTransform>().localPosition = new Vector3(ScrolViewInitPosX - (300 * (playerPrefUnlockValue - 1)), 0f, 0f);

        level_selection.SetActive(true);
        // Lets LateUpdate route Escape to backButton.
        inLevelSelection = true;
        // Hides unlock offers if every level is unlocked and refreshes lock overlays.
        level_selection_initaliztion();
        CustomAnalytics.logDesignEvent("PlayButton_Menu");
    }

    public void changeQuality_Settings(int qualityButton)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Buttons 1, 2 and 3 select quality indices 1, 3 and 5. vSync is off for all three, and
        // anti-aliasing is 2x only for high. Passing false skips expensive changes on the switch;
        // anti-aliasing is then set directly. Any other argument changes nothing but still logs
        // the event.
        switch (qualityButton)
        {
            case 1:
                QualitySettings.SetQualityLevel(1, false);
                QualitySettings.vSyncCount = 0;
                QualitySettings.antiAliasing = 0;
                lowButton.sprite = lowButton_ON;
                mediumButton.sprite = mediumButton_OFF;
                highButton.sprite = highButton_OFF;
                break;
            case 2:
                QualitySettings.SetQualityLevel(3, false);
                QualitySettings.vSyncCount = 0;
                QualitySettings.antiAliasing = 0;
                lowButton.sprite = lowButton_OFF;
                mediumButton.sprite = mediumButton_ON;
                highButton.sprite = highButton_OFF;
                break;
            case 3:
                QualitySettings.SetQualityLevel(5, false);
                QualitySettings.vSyncCount = 0;
                QualitySettings.antiAliasing = 2;
                lowButton.sprite = lowButton_OFF;
                mediumButton.sprite = mediumButton_OFF;
                highButton.sprite = highButton_ON;
                break;
        }

        CustomAnalytics.logDesignEvent("ChangeQuality");
    }

    

    public void RestoreButtonClick()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Passes this object as the listener, so restore results come back through this class's
        // purchase callbacks.
        GSSInAppPurchases.restorePurchases(this);
    }

    public void level_selection_initaliztion()
    {
        Time.timeScale = 1;

        // GetInt without a default gives 0 when nothing is saved. The unlock-all, rewarded-ad and
        // career store buttons are disabled only once the count reaches the number of level
        // buttons.
        if (PlayerPrefs.GetInt(GameConstant.unlockLevelsPref) >= level.Length)
        {
            unlockAllButton.SetActive(false);
            rewardedAdsButton.SetActive(false);
            careerlevelButton_Inapp.interactable = false;
        }
        levelCheck();
    }

    public void levelCheck()
    {
        // Hides the lock overlay on levels 1 up to the saved count, clamped to the number of
        // levels so the loop stays in range. For example, a count of 3 clears level[0] to
        // level[2]. It only ever hides overlays, so a lower count does not lock levels again.
        playerPrefUnlockValue = PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1);

        if (playerPrefUnlockValue > level.Length)
        {
            playerPrefUnlockValue = level.Length;
            Debug.Log("if men playerPrefUnlockValue " + playerPrefUnlockValue);
        }

        for (int i = 0; i < playerPrefUnlockValue; i++)
        {
            level[i].transform.GetChild(0).gameObject.SetActive(false);
        }
    }
   


    

    public void PlayLevel(int levelNumber)
    {
        PlayerPrefs.SetString(GameConstant.challengeModePref, "no");
        PlayerPrefs.SetInt(GameConstant.ModePref, 0);
        // levelNumber is 1-based and must be between 1 and the number of level buttons. A level
        // whose lock overlay is still active does nothing beyond saving career mode.
        if (!level[levelNumber - 1].transform.GetChild(0).gameObject.activeSelf)
        {
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.buttonClickSound();
            }
            loadingScreenObject.SetActive(true);
            PlayerPrefs.SetInt(GameConstant.currentLevelpref, levelNumber);
            SceneManager.LoadScene("Level1");
        }
    }

    public void PlayLevel_challenge(int levelNumber)
    {
        // Has no lock check; it saves challenge mode (ModePref 2) and the challenge level, then
        // loads the same Level1 scene.
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        loadingScreenObject.SetActive(true);
        PlayerPrefs.SetString(GameConstant.challengeModePref, "yes");
        PlayerPrefs.SetInt(GameConstant.ModePref, 2);
        PlayerPrefs.SetInt(GameConstant.challenge_currentLevelPref, levelNumber);
        SceneManager.LoadScene("Level1");
    }

    public void backButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Reverses playButton's panel swap and clears inLevelSelection.
        main_menu_screen.SetActive(true);
        liveMenu.SetActive(true);
        city.SetActive(true);
        level_selection.SetActive(false);
        inLevelSelection = false;

        // The return flag was already consumed after loading, so this call just resets
        // ChartBoastPart to 0.
        showMainMenuAds();
    }

    public void unlockAllLevelsButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Store buttons buy fixed SKUS indices: 0 removes ads, 1 unlocks levels, 3 removes damage,
        // 4 gives double time and 5 unlocks everything. Reordering SKUS changes what each button
        // buys.
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[1].ID); // Unlock All Pack 
    }

    public void RemoveAdsButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[0].ID); // Remove Ads   
    }
    public void UnlockAllButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[5].ID); // Unlock Everything   
    }

    public void RemoveDamageClick()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[3].ID); // Remove damge  
    }
    public void DoubleTimeClicked()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[4].ID); // Double time   
    }
    public void handlerIAPItem(string id)
    {
        GSSInAppPurchases.PurchaseItem(id, this);
    }

    public void ShowAchievment()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        CustomAnalytics.logDesignEvent("achievement button clicked");
    }

    public void OnSignInEventSuccess()
    {
        ShowAchievment();
    }

    public void OnSignInEventFail()
    {
        Debug.Log("Unable to SignIn Google Game Center:");
    }




    public void PurchaseFailed(string Id)
    {
        // Only logs cancellations for indices 0 to 3; no UI changes and other SKUs fail silently.
        if (GSSInAppPurchases.instance.SKUS[0].ID.Equals(Id))
        {
            Debug.Log("######################## Remove Ads InApp Canceled ###########################");
        }

        if (GSSInAppPurchases.instance.SKUS[1].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }

        if (GSSInAppPurchases.instance.SKUS[2].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(challange Levels) InApp Canceled ###########################");
        }

        if (GSSInAppPurchases.instance.SKUS[3].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Everything) InApp Canceled ###########################");
        }
    }

    public void PurchaseSuccessful(string Id)
    {

        // Each check is a separate if, so one call can match more than one branch.
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[0].ID))
        {
            PlayerPrefs.SetInt(GameConstant.removeAdsPrefs, 1);
            AdsUtility.removeAds();
            RemoveAdsButton.SetActive(false);
            removeadsButton_Inapp.interactable = false;
        }
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[1].ID))
        {
            // Stores the full level count instead of a fixed number. level_selection_initaliztion
            // then hides the unlock offers and clears every overlay.
            PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, level.Length);
            level_selection_initaliztion();
        }
        // The everything bundle sets the level, ads, damage and double-time prefs and unlocks
        // vehicles through a VehicleSelection component on this same GameObject. The double-time
        // and remove-damage buttons are only disabled when InAppButtons_Status_Check next runs.
        if(Id.Equals(GSSInAppPurchases.instance.SKUS[5].ID))
        {
            Unlockeverything_button.SetActive(false);
            PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, level.Length);
            level_selection_initaliztion();
            PlayerPrefs.SetInt(GameConstant.removeAdsPrefs, 1);
            AdsUtility.removeAds();
            RemoveAdsButton.SetActive(false);
            gameObject.GetComponent<VehicleSelection>().UnlockAllTruckMech();
            PlayerPrefs.SetInt("DoubleTime", 1);
            PlayerPrefs.SetInt("RemoveDamage", 1);
        }
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[3].ID))
        {
            PlayerPrefs.SetInt("RemoveDamage", 1);
            CustomAnalytics.logDesignEvent("remove damage in Store ");
        }
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[4].ID))
        {
            PlayerPrefs.SetInt("DoubleTime", 1);
            CustomAnalytics.logDesignEvent("double time in Store ");
        }
    }
    public void InAppButtons_Status_Check()
    {
        // Only disables buttons; nothing here enables them again.
        if (PlayerPrefs.GetInt("DoubleTime") == 1)
        {
            doubletimeButton_Inapp.interactable = false;
        }
        if (PlayerPrefs.GetInt("RemoveDamage") == 1)
        {
            removedamageButton_Inapp.interactable = false;
        }
    }
}
