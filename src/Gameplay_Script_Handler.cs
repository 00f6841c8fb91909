/*
 * Runs one gameplay scene. On wake it reads the saved mode and level number from PlayerPrefs,
 * activates the matching career, challenge or free-mode level object, shows a loading screen and
 * then the objective dialog, and applies vehicle textures and purchased perks. During play it
 * drains plane fuel every frame and drives countdowns, pause, control layouts and plane boost. It
 * also offers rewarded videos that respawn a car or plane with extra time. Completion and failure
 * share level_complete_or_fail_event, so only the first one acts; completion unlocks the next
 * level, adds XP and later nearly stops time. Purchase callbacks write unlock keys to PlayerPrefs
 * and return to Main_Menu.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityStandardAssets.Utility;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Vehicles.Aeroplane;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.Purchasing;
using UnityEngine.Networking;
using Stores;
using UnityEngine.Purchasing.Security;
using UnityEngine.SocialPlatforms;
using UnityEngine.EventSystems;

/// <summary>
/// Other scripts reach this handler through the static gsh, which Awake sets, so anything calling
/// through gsh must run after this Awake.
/// </summary>
public class Gameplay_Script_Handler : MonoBehaviour ,IGSSInAppPurchases, RewardedVideoListenrer {

	[Header("### Objective Screen ###")]
	public GameObject objective_dailoug;
	public Text objectives;
	/// <summary>
	/// Set when the primary objective dialog opens, and read by Ok_dailoug_pressed to hide the
	/// overlay buttons for 2 seconds; the secondary-objective path never clears it.
	/// </summary>
	public bool showingPrimaryObjectives=false;

    [Header("### Assign Gameplay Button ###")]
    public GameObject gp_1;
	public GameObject gp_2;
	public GameObject gp_3;
	[Header("### Loading Screen ###")]
	public GameObject loadingScreenObject;
	[Header("### Level Paused Dialoug ###")]
	public GameObject pause_dailoug;
	[Header("### Level Failed Dialoug ###")]
	public GameObject level_fail;
	[Header("### Level Complete Dialoug ###")]
	public GameObject level_complete;
	[Header("### InApp_Fail Dialoug  ###")]
	public GameObject inappDialogue_fail;
	[Header("### InApp_Complete Dialoug  ###")]
	public GameObject inappDialogue_complete;
	[Header("### Total Levels in Scene ###")]
	[Header("-- No need to assign levels here automatically assigned on runtime --")]
	[SerializeField]
	public GameObject[] totalLevels;
	public GameObject totalLevels_Parent;
	/// <summary>
	/// Indexed directly by the saved challenge level number, in the same way as totalLevels.
	/// </summary>
	public GameObject[] challengeLevels;
	public GameObject freeModeLevel;
	[Header("### Other Gameplay Variables ###")]
	public bool level_complete_or_fail_event=false;
    /// <summary>
    /// Makes showAds act at most once per scene.
    /// </summary>
    public bool displayAdsOnce=false;
	/// <summary>
	/// One-shot triggers polled in LateUpdate; setting either one, for example from the Inspector,
	/// raises the matching dialog once and clears the flag.
	/// </summary>
	public bool level_complete_test= false;
	public bool level_fail_test= false;
	public bool isBoxPicked = false;
	/// <summary>
	/// Set by counting once the take-off countdown ends. While it is true, LateUpdate drains fuel
	/// and Activating_Controls can go on.
	/// </summary>
	public bool isPlane = false;
	public bool isRewardedVideo = false;
	public bool isPlanFuelReward = false;
	public bool istimeFiller = false;
	/// <summary>
	/// Latch so the empty-tank coroutine starts once; RespawnAfterReward_Plane clears it after
	/// refuelling.
	/// </summary>
	public bool isFuelFiller = false;
	public bool isNight = false;
	public bool isRain = false;
	/// <summary>
	/// Together with mayDaySound, this keeps the low-fuel warning and the mayday sound to one play
	/// each. Neither flag is cleared on refuel, so a tank refilled to 0.5 does not replay them.
	/// </summary>
	public bool isFuelEnd = false;
	public bool mayDaySound = false;
	public bool isPlaneCrashed = false;
	public bool isPlaneTimer = false;
	public bool isDoubleReward= false;
	public bool isRemoveDamage = false;
	public bool isDoubleTime = false;
	/// <summary>
	/// Records that a rewarded respawn was used; PlaneFuelEndCounter checks once_plane so that a
	/// second empty tank leads to the in-app fail dialog instead of another video.
	/// </summary>
	public bool once_car = false;
	public bool once_plane = false;
	public GameObject rate_us_dialoug;
	/// <summary>
	/// Career level number read from PlayerPrefs, default 1, used both as an index into totalLevels
	/// and in the level-number lists below.
	/// </summary>
	public int selectedLevel_Prefs;
	public int unlockedLevel_Prefs;
	public int challengeselectedLevel_Prefs;
	public int unlockedLevel_Prefs_challenge;
	public GameObject parkingFiller;
	public static Gameplay_Script_Handler gsh;
	public Sprite parkingMap;
	public GameObject RccCanvas;
	public GameObject planeControls;
	public GameObject rccControls;
	public GameObject forkLifterControls;
	public GameObject steeringButton;
	public GameObject tiltButton;
	public GameObject arrowButton;
	public GameObject planeMap;
	public GameObject groundMap;
	public GameObject timeBar;
	public Toggle ForklifterActiveButton;
	public GameObject countDown;
	public GameObject countDownText;
	public GameObject countDown_car;
	public GameObject planeHealthButton;
	public GameObject planeHealthsheet;
	public Rigidbody plane;
	public GameObject boostImage;
	public GameObject boostButton;
	public AutoCam planecam;
	public Toggle planeCamButton;
	public GameObject planealtitudeBar;
	public GameObject planespeedBar;
	public AeroplaneController planecontroler;
	public int checkPointCounter;
	public Text Xptext;
	public GameObject waterMaterial;
	public Material daySkybox;
	public Material nightSkybox;
	public GameObject directionallight_day;
	public GameObject directionallight_night;
	public GameObject pointslights;
	public Color daycolor;
	public Color nightcolor;
	public Material buildingsMat;
	public Texture dayBuildings;
	public Texture nightBuildings;
	public Texture[] planeTexture;
	public Material planeMaterial;
	public Texture[] car1Texture;
	public Material car1Material;
	public Texture[] car2Texture;
	public Material car2Material;
	public Texture[] truckTexture;
	public Material truckMaterial;

	public GameObject healthBar;
	public GameObject RewardedVideoDialogue;
	public GameObject RewardedVideoDialogue_Plane;

	public Image timerFiller_sprite;
	public Image timerFiller_plane_sprite;

	public GameObject FunButton;
	public GameObject SemulatorButton;
	public GameObject environment;
	public GameObject DriverCatgory;
	public Image GasFiller;
	public GameObject FuelPlane;
	public string achievment;

	public GameObject fuelWarning;
	public GameObject fuelHelp;
	/// <summary>
	/// Career time limits indexed by level number minus one, so level 1 reads timeAllow[0].
	/// </summary>
	public int[] timeAllow;
	public AudioSource rainsound;
	public Text gotrings;
	public Text totalrings;
	/// <summary>
	/// Working copy of the saved XP total while XpCalculateAnim counts it up.
	/// </summary>
	public int xp;

	public bl_MiniMap bl_MiniMaphandler;

	public Button watchVideo_reward;


	[Header("### InApps Buttons  ###")]
	public Button unlockeverythingButton;
	public Button unlocklevelsButton;
	public Button removeDamageButton;
	public Button doubletimeButton;

    void OnEnable()
    {
        
    }

    void OnDisable()
    {
		// Hides the big banner that pause_game_play and showAds open, so it does not outlive this
		// object.
		AdsUtility.hideBigBanner();
	}

	/* 
	// Displaying reward in rewarded video advertisment ...  
	*/
	public void RewardedAd()
	{
        // Passes this handler as the listener; RewardedVideoComplete below is its callback and
        // reads the level flags to decide what the reward is.
        AdsUtility.showRewardedVideo(this);
	}


    /// <summary>
    /// Picks the reward from the current level's flags: a vehicle level respawns the car, a plane
    /// level respawns the plane, and otherwise isDoubleReward grants XP again. Time goes back to 1
    /// first, because pause and the end-of-level paths leave it near zero and the respawn countdown
    /// waits in scaled time.
    /// </summary>
    public void RewardedVideoComplete()
	{
		Time.timeScale = 1;

		if (totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isVehicleLevel)
		{
            // Both respawn branches clear the two level flags before starting, so a later callback
            // in the same level falls through to the double-reward check.
            once_car = true;
            isRewardedVideo = true;
				istimeFiller = false;
				totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isPlaneLevel = false;
				totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isVehicleLevel = false;
                isDoubleReward = false;
			// The countdown uses WaitForSeconds, so it only advances because the time scale was
			// restored above.
			StartCoroutine(RespawnAfterReward_Car());
		}
		else if (totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isPlaneLevel)
		{
			isPlaneTimer = false;
            once_plane = true;

            totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isPlaneLevel = false;
			totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isVehicleLevel = false;
            isDoubleReward = false;
            StartCoroutine(RespawnAfterReward_Plane());
		}
		else if (isDoubleReward)
		{
			// Reached after WatchVideoClicked_DoubleReward has cleared both level flags, so
			// neither respawn branch matches; this runs a second XP count-up that adds 180.
			XpCalculate();
		}
	}

	/* 
	// Watch video button 
	*/
	public void WatchVideoClicked()
	{
        // Clears any pending double-reward request so that the callback takes a respawn branch.
        isDoubleReward = false;

        if (totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isVehicleLevel)
        {
            // Before the ad plays, every coroutine running on each HitCountTriger in the scene is
            // stopped, so none of them keeps going during the video.
            HitCountTriger[] hitTriggers = FindObjectsOfType<HitCountTriger>();

            foreach (HitCountTriger hitTrigger in hitTriggers)
            {
                hitTrigger.StopAllCoroutines();
            }
            Debug.Log("watch video car ......");
            // Goes through the static instance, which is this same object once Awake has run.
            Gameplay_Script_Handler.gsh.RewardedAd();
        }
		else if (totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isPlaneLevel)
		{
			
            Debug.Log("watch video plane ......");
            Gameplay_Script_Handler.gsh.RewardedAd();
        }
    }

    public void WatchVideoClicked_DoubleReward()
    {
        // Clearing both flags steers RewardedVideoComplete past its respawn branches and into the
        // isDoubleReward branch.
        totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isPlaneLevel = false;
        totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isVehicleLevel = false;
        isDoubleReward = true;
        Debug.Log("watch video double reward ......");
        RewardedAd();
    }
    /* 
	// Close watch video button 
	*/
    public void CrossButton()
    {
        // Declining the video ends the level. Time resumes so the fail path's one-second delay can
        // pass, and the fail dialog is raised before the video dialog is hidden.
        Time.timeScale = 1;
        level_fail_dailoug();

        if (totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isVehicleLevel)
        {
            RewardedVideoDialogue.SetActive(false);
            isRewardedVideo = true;
            istimeFiller = false;
        }
        else if (totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isPlaneLevel)
        {
			RewardedVideoDialogue_Plane.SetActive(false);
			timerFiller_plane_sprite.fillAmount = 0;
            isPlaneTimer = true;
        }
        // With both level flags and isDoubleReward cleared, a late RewardedVideoComplete only
        // restores time and does nothing else.
        totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isPlaneLevel = false;
        totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isVehicleLevel = false;
        isDoubleReward = false;
    }

    /*
	// Actual process of showing watch video when Plane is run out of fuel  
	*/
    IEnumerator PlaneFuelEndCounter()
	{
		// On the first empty tank this hides the plane controls, shows the video offer and freezes
		// the plane body by making it kinematic. After a rewarded refuel (once_plane set), it
		// waits instead, then freezes the plane and shows the in-app fail dialog.
		if(!once_plane)
        {
            PlaneControlsDeActive();
            RewardedVideoDialogue_Plane.SetActive(true);
            planecontroler.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            yield return new WaitForSeconds(0f);
        }else
        {

            // 1.5 seconds of scaled game time pass before the plane is frozen.
            yield return new WaitForSeconds(1.5f);

            planecontroler.gameObject.GetComponent<Rigidbody>().isKinematic = true;

            inappDialogue_fail.SetActive(true);
        }
	}


    /// <summary>
    /// Shows the three children of countDown_car in turn for 0.7 s each, 2.1 s in all. It then
    /// resets the car, refills health to 0.7, adds 60 to the running timer and brings back the
    /// driving controls.
    /// </summary>
    IEnumerator RespawnAfterReward_Car()
    {
        RewardedVideoDialogue.SetActive(false);
        countDown_car.SetActive(true);
		countDown_car.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(.7f);
		countDown_car.transform.GetChild(0).gameObject.SetActive(false);
        countDown_car.transform.GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(.7f);
        countDown_car.transform.GetChild(1).gameObject.SetActive(false);
		countDown_car.transform.GetChild(2).gameObject.SetActive(true);
        yield return new WaitForSeconds(.7f);
		countDown_car.transform.GetChild(2).gameObject.SetActive(false);
		countDown_car.SetActive(false);
        ResetCarButton();
        healthBar.transform.GetChild(0).GetComponent<Image>().fillAmount = 0.7f;
		// Adds to TimerVal rather than setting it, so 15 s left becomes 75 s.
		timeBar.transform.GetChild(0).GetComponent<TimeScript>().TimerVal += 60;
		// Disables the health bar's Animation component so it stops playing after the refill.
		healthBar.GetComponent<Animation>().enabled = false;
		RccControlsActive();
        timeBar.SetActive(true);
    }

	/// <summary>
	/// Refills fuel to half and clears isFuelFiller before the countdown, so LateUpdate can detect
	/// the next empty tank; at 0.004 per second a half tank lasts 125 seconds. The body is
	/// unfrozen, and 120 seconds are added to the timer, only after the 2.1-second countdown.
	/// </summary>
	IEnumerator RespawnAfterReward_Plane()
    {
        GasFiller.fillAmount = 0.5f;
        isFuelFiller = false;
        timerFiller_plane_sprite.fillAmount = 0;
        RewardedVideoDialogue_Plane.SetActive(false);
        countDown_car.SetActive(true);
        countDown_car.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(.7f);
        countDown_car.transform.GetChild(0).gameObject.SetActive(false);
        countDown_car.transform.GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(.7f);
        countDown_car.transform.GetChild(1).gameObject.SetActive(false);
        countDown_car.transform.GetChild(2).gameObject.SetActive(true);
        yield return new WaitForSeconds(.7f);
        countDown_car.transform.GetChild(2).gameObject.SetActive(false);
        countDown_car.SetActive(false);
        planecontroler.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        timeBar.transform.GetChild(0).GetComponent<TimeScript>().TimerVal += 120;
        // PlaneControlsActive waits for isPlane, which has stayed true since the first take-off,
        // so the controls come back at once.
        PlaneControlsActive();
        timeBar.SetActive(true);
    }

    private void Awake()
	{
        environment.SetActive(true);
        gsh = this;
		totalLevels_Parent.SetActive(true);
		selectedLevel_Prefs = PlayerPrefs.GetInt (GameConstant.currentLevelpref, 1);
		// Replaces whatever the Inspector assigned with the children of totalLevels_Parent, which
		// is activated just above.
		totalLevels = new GameObject[totalLevels_Parent.transform.childCount];
		for (int i = 0; i < totalLevels_Parent.transform.childCount; i++) {
			totalLevels [i] = totalLevels_Parent.transform.GetChild (i).gameObject;
		}
		unlockedLevel_Prefs = PlayerPrefs.GetInt (GameConstant.unlockLevelsPref, 1);
		unlockedLevel_Prefs_challenge = PlayerPrefs.GetInt (GameConstant.unlockLevel_challengPrefs, 1);

		// the mode chosen in the menu decides which level wakes ...
		if (PlayerPrefs.GetString (GameConstant.challengeModePref, "no") == "yes") {
			// Challenge mode is picked when challengeModePref is "yes", ahead of ModePref;
			// ModePref 1 means free mode, and any other value falls through to career.
			challengeselectedLevel_Prefs = PlayerPrefs.GetInt (GameConstant.challenge_currentLevelPref, 1);
			loadNextLevel_challenge (challengeselectedLevel_Prefs);
			StartCoroutine (loadScreenChallengeMode ());
		} else if (PlayerPrefs.GetInt (GameConstant.ModePref, 0) == 1) {
			freeModeLevel.SetActive (true);
			StartCoroutine (loadScreenFreeMode ());
		} else {
		// if level number is not greater than total then load that level ...
		if (selectedLevel_Prefs <= totalLevels.Length ) {
			loadNextLevel (selectedLevel_Prefs );
		}
		// Loading Next level Screen ...
		// running coroutine of load screen display ...
		StartCoroutine (loadScreenDisplay ());
		}
		// level started call ...
        // adding level name with its number to differentiate in analytics
        
        CustomAnalytics.logLevelStarted("CareerMode", "Level", ""+ selectedLevel_Prefs);
        
        // playing gameplay background music according to level.. (randomised music)
        int rndMusic = UnityEngine.Random.Range(0, 2);
        // Random.Range with int bounds excludes the upper bound, so rndMusic is 0 or 1 and exactly
        // one of the two tracks plays.
        if (SoundManager_Script._instance != null)
        {
            if (rndMusic == 0)
            {
                SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.gpSound);
            }
            else if (rndMusic == 1)
            {
                SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.gpSound_2);
            }
            // Lowers the sound manager's first child AudioSource to half volume.
            SoundManager_Script._instance.transform.GetChild(0).GetComponent<AudioSource>().volume = .5f;
        }
        // Reads the same key again, which gives the value already read at the top of Awake.
        selectedLevel_Prefs = PlayerPrefs.GetInt(GameConstant.currentLevelpref, 1);

		
		Debug.Log ("Hide Banner and Log Screen Event Call Sent");
		// Time.timeScale is global and carries over when a scene loads, so it is reset here after
		// a pause or an end-of-level freeze.
		Time.timeScale = 1;		

	    PlayerPrefs.SetInt("ChartBoastPart", 1);

        
		// if vehicle selected 0 then show c1 statesman ...
		if (GameConstant.vehicle_no==0) {
			// vehicle_no picks both material and texture: 0 and 2 use car1Material with textures 0
			// and 1, and 1 and 3 use car2Material with textures 0 and 1. Any other value leaves
			// both car materials as they are.
			SetTextureCar1 (car1Texture [0]);
		// if vehicle selected 2 then show ch guerrilla ...
		} else if (GameConstant.vehicle_no==2) {
			SetTextureCar1 (car1Texture [1]);
		// if vehicle selected 1 then show jeep  ...
		} else if (GameConstant.vehicle_no==1) {
			SetTextureCar2 (car2Texture [0]);
		// if vehicle selected 3 then show swat-truck ...
		} else if(GameConstant.vehicle_no==3) {
			SetTextureCar2 (car2Texture [1]);
		}
		// Plane and truck textures are applied whatever the vehicle, each indexed by its own saved
		// number.
		SetTexturePlane(planeTexture[GameConstant.Plane_Texture_no]);
		SetTextureTruck(truckTexture[GameConstant.Truck_Texture_no]);


		// Caches perks bought earlier. PlayerPrefs.GetInt without a default returns 0 for a
		// missing key, so no purchase means false.
		isRemoveDamage = PlayerPrefs.GetInt("RemoveDamage") == 1;
		isDoubleTime = PlayerPrefs.GetInt("DoubleTime") == 1;

        // Runs last so it sees the unlock counts read above; it may also hide the health bar.
        InAppButtons_Check();
    }

	// loading level via number ...
	void loadNextLevel(int levelNumber) {
		// Activates the level object whose index equals the level number.
		totalLevels [levelNumber].SetActive (true);
	}

	void loadNextLevel_challenge(int levelNumber) {
		challengeLevels [levelNumber].SetActive (true);

	}

	// loading screen display for challenge mode ...
	IEnumerator loadScreenChallengeMode(){
		// loading on ...
		loadingScreenObject.SetActive (true);
		// The challenge and free-mode loading screens stay up for 2 seconds and the career one for
		// 1 second, all measured in scaled time.
		yield return new WaitForSeconds (2);
		// loading off ...
		loadingScreenObject.SetActive (false);
		// checking if level contains cut scene or not ...
		if (!challengeLevels [challengeselectedLevel_Prefs].GetComponent<ChalangeModehandler> ().containsCutScene) {
			// if no then hide loading and display dialoug ...
			showPrimaryObjectives();
		} else {
			// if yes then run cut scene for some time then display dialoug ...
			StartCoroutine (challengeLevels[challengeselectedLevel_Prefs].GetComponent<ChalangeModehandler> ().cutSceneInitilized ());
		}
	}

	// loading screen display for free mode ...
	IEnumerator loadScreenFreeMode(){
		// loading on ...
		loadingScreenObject.SetActive (true);
		yield return new WaitForSeconds (2);
		// loading off ...
		loadingScreenObject.SetActive (false);
	}


	// loading screen display ...
	IEnumerator loadScreenDisplay(){
		// loading on ...
		loadingScreenObject.SetActive (true);
		// After the loading screen, a career level without a cut scene shows its objective at
		// once. Otherwise the level's cutSceneInitilized coroutine is started on this handler
		// rather than on the level component.
		yield return new WaitForSeconds (1);
		// loading off ...
		loadingScreenObject.SetActive (false);
		// checking if level contains cut scene or not ...
		if (!totalLevels [selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().containsCutScene) {
            // if no then hide loading and display dialoug ...
            showPrimaryObjectives();
        } else {
			// if yes then run cut scene for some time then display dialoug ...
			StartCoroutine (totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().cutSceneInitilized ());
		}
	}
	public void SetTextureCar1(Texture car1Texture){
		// Sets mainTexture on a shared Material, so every renderer using car1Material changes at
		// once; the other three texture setters work the same way.
		car1Material.mainTexture = car1Texture;
	}
	public void SetTextureCar2(Texture car2Texture){
		car2Material.mainTexture = car2Texture;
	}

	void SetTexturePlane(Texture planeTexture){
		planeMaterial.mainTexture = planeTexture;
	}
	void SetTextureTruck(Texture truckTexture){
		truckMaterial.mainTexture = truckTexture;
	}
	public void DayScene(){
		// DayScene and NightScene each set the same five things: skybox, ambient colour,
		// directional light, building texture and point lights. Either one fully replaces the
		// other, and isNight records which ran last.
		RenderSettings.skybox = daySkybox;
		RenderSettings.ambientLight = daycolor;
		directionallight_day.SetActive (true);
		directionallight_night.SetActive (false);
		buildingsMat.mainTexture = dayBuildings;
		pointslights.SetActive (false);
		isNight = false;
    }
	public void NightScene(){
		RenderSettings.skybox = nightSkybox;
		directionallight_day.SetActive (false);
		directionallight_night.SetActive (true);
		RenderSettings.ambientLight = nightcolor;
		buildingsMat.mainTexture = nightBuildings;
		pointslights.SetActive (true);
		isNight = true;
	}
		

	// initialize objective Dialoug text according to level number ...
	void initializeObjective_Text(){
        // assigning objective text to objective Dialoug text ...
        objectives.text = totalLevels [selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().objectiveText;
		// challenge and free mode show their own level's objective ...
		if (PlayerPrefs.GetString (GameConstant.challengeModePref, "no") == "yes") {
			// Challenge and free mode overwrite the career text set just above; that career lookup
			// still runs in every mode.
			objectives.text = challengeLevels [challengeselectedLevel_Prefs].GetComponent<ChalangeModehandler> ().objectiveText;
		} else if (PlayerPrefs.GetInt (GameConstant.ModePref, 0) == 1) {
			objectives.text = freeModeLevel.GetComponent<FreeModeHandler> ().objectiveText;
		}
		// activating objecitve dialoug ...
		objective_dailoug.SetActive (true);
		// verifying if showing primary or secondary objectives ...
		showingPrimaryObjectives = true;
	}

	// overloaded function for secondary checkpoints ...
	void initializeObjective_Text(int objectiveIndex){
        // assigning objective text to objective Dialoug text ...
        objectives.text = totalLevels [selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().secObjective [objectiveIndex];
		// activating objecitve dialoug ...
		objective_dailoug.SetActive (true);
    }

    // returning current level view model ...
    public LevelViewModel_Handler returnCurrentLevelViewModel(){
		// Always returns the career level's view model, even in challenge or free mode.
		return totalLevels [selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ();
	}


	// initialize primary objectives ...
	public void  showPrimaryObjectives(){
		initializeObjective_Text ();
	}

	// initialize secondary objectives ...
	public void showSecondaryObjectives(int objectiveIndex){
		// objectiveIndex selects from the level's secObjective array. Unlike the primary path,
		// showingPrimaryObjectives is left as it is.
		initializeObjective_Text (objectiveIndex);
	}
	void LateUpdate(){
		// on pressed escape button (PC) ...
		if (Input.GetKeyDown (KeyCode.Escape)) {
            // On Android the back button also arrives as KeyCode.Escape, so it pauses the game
            // too.
            pause_game_play();
		}
        // Each test flag is cleared before its dialog is raised, so one set raises the dialog
        // exactly once.
        if (level_complete_test) {
			level_complete_test = false;
			level_complete_dailoug ();
		}

		if (level_fail_test) {
			level_fail_test = false;
			level_fail_dailoug ();
		}

        


        // Whenever istimeFiller is found set, it and isRewardedVideo are both cleared on that same
        // frame.
        if (istimeFiller) {
			isRewardedVideo = false;
			istimeFiller = false;
		}

		// The drain is 0.004 of the gauge per second of scaled time. A full tank reaches the
		// mayday point at 0.5 after 125 s, the warning at 0.3 after 175 s, and empty after 250 s.
		// Pausing stops the drain because deltaTime shrinks with timeScale.
		if (isPlane)
		{
			GasFiller.fillAmount -= (0.004f) * Time.deltaTime;

			if (GasFiller.fillAmount <= 0.5f && !mayDaySound)
				MayDaySound();
			if (GasFiller.fillAmount <= 0.3f && !isFuelEnd)
				RanOutFuel();

			// An empty gauge starts PlaneFuelEndCounter once; isFuelFiller is cleared again when
			// the tank is refilled.
			if (GasFiller.fillAmount <= 0 && !isFuelFiller)
			{
				StartCoroutine(PlaneFuelEndCounter());
				isFuelFiller = true;
				// If the plane video timer image is already full when the tank empties, the level
				// fails at once and the fuel flags are cleared.
				if (timerFiller_plane_sprite.fillAmount == 1)
				{
					isPlaneTimer = false;
					isFuelFiller = false;
					isPlanFuelReward = false;
					level_fail_dailoug();
				}
            }
		}

	}

	/// <summary>
	/// Sets the flag even without a sound manager, so LateUpdate stops calling this.
	/// </summary>
	private void MayDaySound()
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.MayDaySound();
		}
		mayDaySound = true;
	}

	/// <summary>
	/// Shows the fuel warning and latches isFuelEnd, so LateUpdate calls this only once in the
	/// scene.
	/// </summary>
	public void RanOutFuel()
    {
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.RanOutFuelSound();
		}
		isFuelEnd = true;
		fuelWarning.SetActive(true);
	}

    /// <summary>
    /// SwitchDriveSImulator and SwitchDriveFun swap which of the two buttons is visible, so the
    /// visible button always offers the other mode, and pass the switch on to the current career
    /// level.
    /// </summary>
    public void SwitchDriveSImulator()
    {
        SemulatorButton.SetActive(false);
        FunButton.SetActive(true);
        totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().SwitchSImulator();
    }

    public void SwitchDriveFun()
    {
        FunButton.SetActive(false);
        SemulatorButton.SetActive(true);
        totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().SwitchFun();
    }



    public void rateUSButton(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.cargo.truck");
		// Marks the player as rated, which stops the every-third-level prompt in
		// level_complete_dailoug.
		PlayerPrefs.SetInt ("RatedByUser", 1);
	}
		
	// hide all game play overlay buttons ...
	public void hide_all_game_play_buttons(){
		gp_1.SetActive (false);
		gp_2.SetActive (false);
		gp_3.SetActive (false);
	}

	// show all game play overlay buttons ...
	public void show_all_game_play_buttons(){
		gp_1.SetActive (true);
		gp_2.SetActive (true);
		gp_3.SetActive (true);
	}
		
	// tasks to be done if ok dialoug button pressed ... 
	public void Ok_dailoug_pressed(){
		// playing sound ...
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		// Closing the objective starts the level's timer or countdown, chosen by mode and level
		// number.
		objective_dailoug.SetActive (false);
        //only time limit mode
        if (PlayerPrefs.GetInt(GameConstant.ModePref, 0) == 0)
        {
            // Career levels 1, 2, 3, 6, 9, 10 and 13 are timed. timeAllow is zero-based, so if
            // timeAllow[2] held 90, level 3 would get 90 seconds, or 180 with the double-time
            // perk.
            if (selectedLevel_Prefs == 1 || selectedLevel_Prefs == 2 || selectedLevel_Prefs == 3 || selectedLevel_Prefs == 6 || selectedLevel_Prefs == 9 || selectedLevel_Prefs == 10 || selectedLevel_Prefs == 13)
            {
                timeBar.SetActive(true);
                if (isDoubleTime)
                {
                    timeBar.transform.GetChild(0).GetComponent<TimeScript>().TimerVal = timeAllow[selectedLevel_Prefs - 1] * 2;
                }
                else
                {
                    timeBar.transform.GetChild(0).GetComponent<TimeScript>().TimerVal = timeAllow[selectedLevel_Prefs - 1];
                }
            }
        }
        
        // Career levels 4, 5, 8 and 15, and level 10 with vehicle 4, start with the take-off
        // countdown, so level 10 with vehicle 4 gets both the timer above and this countdown.
        if ((PlayerPrefs.GetInt(GameConstant.ModePref, 0) == 0) && (selectedLevel_Prefs == 4 || selectedLevel_Prefs == 5 || selectedLevel_Prefs == 15 || selectedLevel_Prefs == 8 || (selectedLevel_Prefs == 10 && GameConstant.vehicleNo == 4)))
        {
            // countdown to play button before start for plane level ...
            countDown.SetActive(true);
			AdsUtility.hideBanner();
        }else if(PlayerPrefs.GetString(GameConstant.challengeModePref,"no")=="yes" && challengeselectedLevel_Prefs==3)
        {
            // Challenge level 3 also starts with the countdown, with the banner hidden.
            countDown.SetActive(true);
            AdsUtility.hideBanner();
		}else if (PlayerPrefs.GetString(GameConstant.challengeModePref, "no") == "yes" && challengeselectedLevel_Prefs == 1 || challengeselectedLevel_Prefs == 2 || challengeselectedLevel_Prefs == 4)
		{
            // Timed challenge levels get a fixed 200 seconds, or 400 with double time.
            timeBar.SetActive(true);
            if (isDoubleTime)
            {
                timeBar.transform.GetChild(0).GetComponent<TimeScript>().TimerVal = 400f;
            }
            else
            {
                timeBar.transform.GetChild(0).GetComponent<TimeScript>().TimerVal = 200f;
            }
        }
        else if (PlayerPrefs.GetInt(GameConstant.ModePref, 0) == 1 && PlayerPrefs.GetInt(GameConstant.VehicleModePref, 0) == 1)
        {
           
            // Free mode with VehicleModePref 1 gets the countdown but no timer.
            countDown.SetActive(true);
        }
        // if showing primary objective then disable button of speed,map,help ...
        if (showingPrimaryObjectives == true) {
			// disable buttons for mentioned time ...
			StartCoroutine(disable_game_play_buttons_on_start(2));

		}
	}

	// function to disable gameplay overlay buttons for specific time ...
	IEnumerator disable_game_play_buttons_on_start(float disable_time){
		// hide all buttons ...
		hide_all_game_play_buttons();
		// wait for seconds ...
		yield return new WaitForSeconds(disable_time);
		// show all buttons ...
		show_all_game_play_buttons();
	}

	// tasks to be done if pause button pressed ... 
	public void pause_game_play(){
		// Pausing stops the music, hides the overlay buttons, disables both AudioListeners, shows
		// ads and drops timeScale to 0.00001. resume_game_play undoes each of these except the ad,
		// and hides the big banner.
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
			SoundManager_Script._instance.gp_Sound_Stop ();

		}
		hide_all_game_play_buttons ();
		
        // The plane camera's listener sits at child 0 of child 0 of planecam's object; the resume,
        // fail and XP code use the same path.
        planecam.gameObject.transform.GetChild(0).GetChild(0).GetComponent<AudioListener>().enabled = false;
		if (SoundManager_Script._instance != null)
        {
			SoundManager_Script._instance.gameObject.GetComponent<AudioListener> ().enabled = false;
		}
		// show pause dialoug ...
		pause_dailoug.SetActive (true);
        // Vehicle 4 uses the plane map, which is hidden while paused and shown again on resume.
        if (GameConstant.vehicleNo == 4)
        {
            planeMap.SetActive(false);
        }

        AdsUtility.showAd(false);
        // The near-zero time scale set next stretches every scaled wait and the fuel drain by a
        // factor of 100000, so play effectively halts while the pause dialog's buttons still
        // respond.
        AdsUtility.showBigBanner(BigBannerPosition.Right);

        // stop game ...
        Time.timeScale = 0.00001f;
	}
	// tasks to be done if resume button pressed ... 
	public void resume_game_play(){
		// Hides the banner first, then restores sound, buttons and time in that order.
		AdsUtility.hideBigBanner();

		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
			SoundManager_Script._instance.gp_Sound_Resume ();

		}
		// show all gaim play buttons ...
		show_all_game_play_buttons ();
		// resume game ...
		Time.timeScale = 1;
		planecam.gameObject.transform.GetChild(0).GetChild(0).GetComponent<AudioListener>().enabled = true;
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.gameObject.GetComponent<AudioListener> ().enabled = true;
		}
		// close pause dialoug ...
		pause_dailoug.SetActive (false);
        if (GameConstant.vehicleNo == 4)
        {
            planeMap.SetActive(true);
        }
    }
	// tasks to be done if restart button pressed ... 
	public void restart_game_play(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		// timeScale is reset before loading because it is global and would otherwise carry the
		// pause into the reloaded scene.
		Time.timeScale = 1;
		// Reloads the Level1 scene; its Awake reads the same saved level number, so the same level
		// starts again.
		SceneManager.LoadScene ("Level1");

	}

	// tasks to be done if home button pressed ...
	public void home(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
        // These static flags tell the menu scene which screen to open: home goes to the home
        // screen, while the next button and purchases go to the mode screen.
        GameConstant.isHomeScreen = true;
        GameConstant.isModeScreen = false;
		Time.timeScale = 1;
		// load main menu scene ...
		SceneManager.LoadScene ("Main_Menu");
	}

	// tasks to be done if not now button pressed ... (On level Completed)
	public void not_now_rate(){
		// Reached from the rate dialog, which took the place of the delayed freeze, so time is
		// still running when the complete dialog shows.
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		// close rate us dialoug ...
		rate_us_dialoug.SetActive (false);
		// show level complete dialoug ...
		level_complete.SetActive (true);
	}

	// tasks to be done on level fail ...
	public void level_fail_dailoug(){
		// Guarded by the shared latch, so a fail after a completion, or a second fail, does
		// nothing.
		if (!level_complete_or_fail_event) {
			level_complete_or_fail_event = true;
			if (SoundManager_Script._instance != null) {
				SoundManager_Script._instance.gp_Sound_Stop ();
				SoundManager_Script._instance.levelFail_Or_CompleteSound (SoundManager_Script._instance.levelFail);
			}
			// hide gameplay buttons ...
			hide_all_game_play_buttons ();
			// vibrate ...
			Handheld.Vibrate ();
			// show level fail dialoug ...
			level_fail.SetActive (true);
			// The career-indexed level object is deactivated just after this, in every mode, which
			// also stops the scripts on it.
			planeMap.SetActive (false);
			// de-activating current level ...
			totalLevels [selectedLevel_Prefs].SetActive (false);
			// disabling audio listner ...
			if (SoundManager_Script._instance != null) {
				SoundManager_Script._instance.gameObject.GetComponent<AudioListener> ().enabled = false;
			}
			// delayed stoppeing of time ...
			StartCoroutine (delayedTimeScaler_CompleteFail ());

			// disabling camera sound ...
			planecam.gameObject.transform.GetChild(0).GetChild(0).GetComponent<AudioListener>().enabled = false;
			// log level failed event ...
			CustomAnalytics.logLevelFailed("CareerMode", "Level",selectedLevel_Prefs+"");
            timeBar.SetActive(false);
            planeMap.SetActive(false);
            groundMap.SetActive(false);
		}
	}

	public void OnSignInEventSuccess()
	{
		
	}

	public void OnSignInEventFail()
	{
		
	}


	// tasks to be done on level complete ...
	public void level_complete_dailoug(){
		// The main work runs only for the first end-of-level event; the three hide calls after the
		// guard run on every call.
		if (!level_complete_or_fail_event) {

			print ("PlayerPrefs.GetInt (GameConstant.currentLevelpref, 1) +" + 
				PlayerPrefs.GetInt (GameConstant.currentLevelpref, 1));
			
			level_complete_or_fail_event = true;
			if (SoundManager_Script._instance != null) {
				SoundManager_Script._instance.gp_Sound_Stop ();
				SoundManager_Script._instance.levelFail_Or_CompleteSound (SoundManager_Script._instance.levelComplete);
			}
			// log level completed event ...
			CustomAnalytics.logLevelCompleted("CareerMode", "Level",selectedLevel_Prefs+"");
            
            // challenge mode ...

            if (PlayerPrefs.GetString(GameConstant.challengeModePref,"no")=="yes") {
				CustomAnalytics.logLevelCompleted("ChallengeMode", "Level",challengeselectedLevel_Prefs+"");
				// The unlock advances only when the challenge level just played is the highest one
				// unlocked, so replaying an earlier level changes nothing. Example: finishing
				// level 2 with 2 unlocked stores 3, and the cap below holds the value at 4.
				if (PlayerPrefs.GetInt (GameConstant.challenge_currentLevelPref, 1) == 
					PlayerPrefs.GetInt (GameConstant.unlockLevel_challengPrefs, 1)) {
					PlayerPrefs.SetInt (GameConstant.unlockLevel_challengPrefs, PlayerPrefs.GetInt (
						GameConstant.unlockLevel_challengPrefs, 1) + 1);
					// logging unlock level event ...
					CustomAnalytics.logLevelCompleted("ChallengeMode", "Level",PlayerPrefs.GetInt (GameConstant.unlockLevel_challengPrefs, 1)+"");
					unlockedLevel_Prefs_challenge = PlayerPrefs.GetInt (GameConstant.unlockLevel_challengPrefs, 1);
					// maximum 4 can be unlocked ...
					if (unlockedLevel_Prefs_challenge>=4) {
						PlayerPrefs.SetInt (GameConstant.unlockLevel_challengPrefs, 4);
						unlockedLevel_Prefs_challenge = 4;
					}

				}
			} else {
				// Career follows the same rule with a cap of 15: finishing level 7 with 7 unlocked
				// stores 8, and finishing level 15 with 15 unlocked stores 16, which is then cut
				// back to 15.
				if (PlayerPrefs.GetInt (GameConstant.currentLevelpref, 1) == 
					PlayerPrefs.GetInt (GameConstant.unlockLevelsPref, 1)) {
					PlayerPrefs.SetInt (GameConstant.unlockLevelsPref, PlayerPrefs.GetInt (
						GameConstant.unlockLevelsPref, 1) + 1);
					unlockedLevel_Prefs = PlayerPrefs.GetInt (GameConstant.unlockLevelsPref, 1);
					// maximum 15 can be unlocked ...
					if (unlockedLevel_Prefs>=15) {
						PlayerPrefs.SetInt (GameConstant.unlockLevelsPref, 15);
						unlockedLevel_Prefs = 15;
					}
				}

			}
			Handheld.Vibrate ();
			// hiding gameplay buttons ...
			hide_all_game_play_buttons ();
            // When the saved level number divides by 3 and the player has not rated yet, the rate
            // dialog takes the place of the delayed freeze.
            planeMap.SetActive(false);
            // check for rating ..
            if ( (PlayerPrefs.GetInt(GameConstant.currentLevelpref,1)%3==0) && (PlayerPrefs.GetInt("RatedByUser",0)==0)) {
				rate_us_dialoug.SetActive(true);
			} else {
				StartCoroutine(delayedTimeScaler_CompleteFail ());
			}
			// showing level complete dialoug ...
			level_complete.SetActive (true);

            // Adds 180 XP. The count-up's last step lands at 0.9 s, before the one-second freeze
            // started above.
            XpCalculate();

            // The level object is deactivated only after the dialogs are shown.
            totalLevels [selectedLevel_Prefs].SetActive (false);
		}
        // These hides sit outside the latch, so they also run when this is called after a fail.
        timeBar.SetActive(false);
        planeMap.SetActive(false);
        groundMap.SetActive(false);
    }

	/// <summary>
	/// Starts from the saved XP, so the double-reward call adds on top of the total saved by the
	/// first count-up.
	/// </summary>
	public void XpCalculate() {
        xp = PlayerPrefs.GetInt("XP", 0);
        StartCoroutine(XpCalculateAnim());
	}

    IEnumerator XpCalculateAnim()
    {
        // Nine steps of 20 XP, 0.1 s apart, add 180 in all. The total is saved after each step, so
        // leaving mid-animation keeps the XP already added.
        for (int i = 0; i < 9; i++)
        {
            yield return new WaitForSeconds(0.1f);
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.cashAddupSound();
            }
            xp += 20;
            Xptext.text = "   "+xp.ToString();
            PlayerPrefs.SetInt("XP", xp);
        }
        // After a 3 s scaled wait both AudioListeners are disabled; with timeScale at 0.00001 that
        // wait lasts far longer in real time.
        yield return new WaitForSeconds(3);
        planecam.gameObject.transform.GetChild(0).GetChild(0).GetComponent<AudioListener>().enabled = false;
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled = false;
        }
    }

    public void VehicleParked (bool last)
	{
		// When the final spot is reached, the completion coroutine is started by name, so
		// StopCoroutine with the same string could stop it.
		if (last) {
			StartCoroutine ("LevelComplete_Dialogue");
		} else {
			// Otherwise the level's view model moves on to its next parking spot.
			totalLevels [selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().NextParking ();
		}		
	}

	IEnumerator LevelComplete_Dialogue ()
	{
		// Only career levels 1, 2 and 6 stop the engine and play the completion camera, a 4-second
		// wait, before the dialogue.
		if (PlayerPrefs.GetInt (GameConstant.ModePref, 0) == 0 && (selectedLevel_Prefs == 1 || selectedLevel_Prefs == 2 || selectedLevel_Prefs == 6)) {
			RccControlsDeActive ();
			// The vehicle is the entry of the level's VehicleNo array at index
			// GameConstant.vehicleNo.
			totalLevels [selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().VehicleNo [GameConstant.vehicleNo].GetComponent<RCC_CarControllerV3> ().KillOrStartEngine ();
			yield return new WaitForSeconds (1);
			totalLevels [selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().LevelCompleteCamActive ();
			yield return new WaitForSeconds (3);
		}
		
        // Every other case reaches the complete dialog with no delay.
        level_complete_dailoug ();
	}

	/// <summary>
	/// The freeze comes one scaled second after the end dialog appears, and showAds runs just
	/// before it.
	/// </summary>
	IEnumerator delayedTimeScaler_CompleteFail (){
		yield return new WaitForSeconds (1);

        showAds();
        
        Time.timeScale = 0.00001f;

	}

	// tasks to be done if next button pressed ... (On level Completed)
	public void next_button_pressed(){
		// Time is restored first, since the end-of-level freeze is still in effect.
		Time.timeScale = 1;
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
			SoundManager_Script._instance.Stop_levelFail_Or_CompleteSound ();
		}
		// showing in-app offer after some levels ...
		if (selectedLevel_Prefs == 1 || selectedLevel_Prefs == 3 || selectedLevel_Prefs == 7) {
			// After career levels 1, 3 and 7 the in-app offer replaces the complete dialog; its
			// cross button, InApp_Dialogue_Complete_Cross, then goes to the menu.
			inappDialogue_complete.SetActive (true);
			level_complete.SetActive (false);
		} else {
			GameConstant.isModeScreen = true;
			GameConstant.isHomeScreen = false;
			PlayerPrefs.SetString (GameConstant.Going_MainMenuPrefs, "Yes");
			// Stores 0 under ChartBoastPart here, where Awake and showAds store 1.
			PlayerPrefs.SetInt ("ChartBoastPart", 0);
			SceneManager.LoadScene ("Main_Menu");
		}
	}

	public void PlaneControlsActive(){
		StartCoroutine (Activating_Controls ());
	}

	// wait until plane is ready then show its controls ...
	IEnumerator Activating_Controls(){
		// Waits until counting sets isPlane at the end of the take-off countdown.
		yield return new WaitUntil (() => isPlane);
		planeControls.SetActive (true);
		// textBoxShow swaps the altitude and speed bar children 8 s later.
		StartCoroutine (textBoxShow ());
	}

	public void PlaneControlsDeActive(){
		planeControls.SetActive (false);
	}

	public void RccControlsActive(){
		rccControls.SetActive (true);
		// The driver category panel shows for vehicles 0 and 1 in career mode, or in any challenge
		// level.
		if (((GameConstant.vehicleNo == 0 || GameConstant.vehicleNo == 1) && PlayerPrefs.GetInt (GameConstant.ModePref, 0) == 0) || PlayerPrefs.GetString (GameConstant.challengeModePref, "no") == "yes") {
			DriverCatgory.SetActive (true);
		}
	}

	public void RccControlsDeActive(){
		rccControls.SetActive (false);
	}

	public void ForkLifterControlsToggle(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		// The toggle swaps between forklift and driving controls; switching it off goes through
		// RccControlsActive, so the driver panel rule applies again.
		if (ForklifterActiveButton.isOn) {
			forkLifterControls.SetActive (true);
			RccControlsDeActive ();
		} else if (!ForklifterActiveButton.isOn) {
			forkLifterControls.SetActive (false);
			RccControlsActive ();
		}
	}

	public void ResetCarButton(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		// The reset itself is done by the current career level's view model.
		totalLevels [selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().ResetCar ();
	}

	public void GroundMapActive(){
		groundMap.SetActive (true);
		planeMap.SetActive (false);
	}

	public void PlanMapActive(){
		planeMap.SetActive (true);
		groundMap.SetActive (false);
	}

	public void PlanecountDownText(){
		StartCoroutine (counting ());
	}

	// countdown before plane take off ...
	IEnumerator counting(){
		// Hides countDown's first child and shows the countdown text; 4 s later the plane is
		// marked ready, which releases Activating_Controls and starts the fuel drain.
		countDown.transform.GetChild (0).gameObject.SetActive (false);
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.CountDownEffect ();
		}
		countDownText.SetActive (true);
		yield return new WaitForSeconds (4);
		isPlane = true;
		// The plane level flags are set in career and challenge mode with vehicle 4. Free mode
		// never sets them, so no fuel ad is offered there.
		if (PlayerPrefs.GetInt (GameConstant.ModePref, 0) != 1 && GameConstant.vehicleNo == 4) {
			totalLevels [selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().isVehicleLevel = false;
			totalLevels [selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().isPlaneLevel = true;
		}
		countDownText.SetActive (false);
		countDown.SetActive (false);
		planeHealthsheet.SetActive (true);
		planeHealthButton.SetActive (true);
		// Free mode hides the fuel gauge and its background. Other modes show the gauge, and
		// career also reveals FuelPlane and a 3 s fuel hint 30 s after take-off.
		if (PlayerPrefs.GetInt (GameConstant.ModePref, 0) == 1) {
			// no fuel in free mode ...
			FuelPlane.SetActive (false);
			GasFiller.gameObject.SetActive (false);
			GasFiller.gameObject.transform.parent.gameObject.GetComponent<Image> ().enabled = false;
		} else {
			GasFiller.gameObject.SetActive (true);
			if (PlayerPrefs.GetInt (GameConstant.ModePref, 0) == 0) {
				// These are scaled waits, so pausing delays the hint.
				yield return new WaitForSeconds (30);
				FuelPlane.SetActive (true);
				fuelHelp.SetActive (true);
				yield return new WaitForSeconds (3);
				fuelHelp.SetActive (false);
			}
		}
	}

	public void PlaneHealthTutorial(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		// Releases the plane body and sets the fourth child of planeControls, a Scrollbar, to 0.6.
		// The timer then starts at 300 s, or 600 s with double time, except in free mode, which
		// has no timer.
		plane.isKinematic = false;
		planeHealthsheet.SetActive (false);
		planeHealthButton.SetActive (false);
		planeControls.transform.GetChild (3).GetComponent<Scrollbar> ().value = 0.6f;
		if (PlayerPrefs.GetInt (GameConstant.ModePref, 0) == 1) {
			timeBar.SetActive (false);
		} else {
			timeBar.SetActive (true);
			if (isDoubleTime) {
				timeBar.transform.GetChild (0).GetComponent<TimeScript> ().TimerVal = 600f;
			} else {
				timeBar.transform.GetChild (0).GetComponent<TimeScript> ().TimerVal = 300f;
			}
		}
	}

	public void PlaneCamSwitch(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		// Toggle on switches the camera with SecondTarget; toggle off uses RobortSet.
		if (planeCamButton.isOn) {
			planecam.SecondTarget ();
		} else if (!planeCamButton.isOn) {
			planecam.RobortSet ();
		}
	}

	public void SteeringControlsActive(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		// The three buttons form a cycle: choosing steering (controller 2) shows the arrows
		// button, arrows (0) shows tilt, and tilt (1) shows steering, so only the next option is
		// ever visible.
		RccCanvas.GetComponent<RCC_MobileButtons> ().ChangeController (2);
		steeringButton.SetActive (false);
		arrowButton.SetActive (true);
		tiltButton.SetActive (false);
	}

	public void ArrowsControlsActive(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		RccCanvas.GetComponent<RCC_MobileButtons> ().ChangeController (0);
		arrowButton.SetActive (false);
		steeringButton.SetActive (false);
		tiltButton.SetActive (true);
	}

	public void TiltControlsActive(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		RccCanvas.GetComponent<RCC_MobileButtons> ().ChangeController (1);
		tiltButton.SetActive (false);
		arrowButton.SetActive (false);
		steeringButton.SetActive (true);
	}

	public void ChangeCameraButton(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		RccCanvas.GetComponent<RCC_MobileButtons> ().ChangeCamera ();
	}

	public void PlaneBoostButton(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		// The button is locked and its fill emptied; Boost then runs for 4 s while FillIt refills
		// the button separately.
		boostButton.GetComponent<Button> ().interactable = false;
		boostButton.transform.GetChild (0).GetComponent<Image> ().fillAmount = 0;
		StartCoroutine (Boost ());
		Filler ();
	}

	// boosting plane with blur effect for some time ...
	IEnumerator Boost(){
		// The radial blur sits on the same camera child that holds the plane's AudioListener; it
		// runs at intensity 0.1 during the boost and goes back to 0 afterwards.
		CameraFilterPack_Blur_Radial blur = planecam.gameObject.transform.GetChild (0).GetChild (0).GetComponent<CameraFilterPack_Blur_Radial> ();
		blur.enabled = true;
		blur.Intensity = 0.1f;
		planecontroler.isBoost = true;
		yield return new WaitForSeconds (4);
		blur.enabled = false;
		blur.Intensity = 0;
		planecontroler.isBoost = false;
	}

	void Filler(){
		StartCoroutine (FillIt ());
	}

	// refilling boost button ...
	IEnumerator FillIt(){
		// Boost is 4 seconds long, while a refill from 0 at 0.03 per second takes about 34
		// seconds; the refill stops once full.
		yield return new WaitForSeconds (1);
		Image boostFill = boostButton.transform.GetChild (0).GetComponent<Image> ();
		// A UI Image clamps fillAmount to 0..1, so after 34 steps (1.02) it reads exactly 1 and
		// the check below ends the loop.
		boostFill.fillAmount += 0.03f;
		if (boostFill.fillAmount == 1) {
			boostButton.GetComponent<Button> ().interactable = true;
			boostButton.transform.GetChild (0).gameObject.SetActive (false);
			yield break;
		}
		// Each step starts a fresh coroutine instead of looping, one second apart.
		StartCoroutine (FillIt ());
	}

	public void PlaneBrakeApplied(){
		// Held-button pair: PlaneBrakeApplied sets isPlaneBrake and PlaneBrakeRelease clears it.
		planecontroler.isPlaneBrake = true;
	}

	public void PlaneBrakeRelease(){
		planecontroler.isPlaneBrake = false;
	}

	IEnumerator textBoxShow(){
		// After 8 s, each bar switches from showing child 1 to showing child 0.
		yield return new WaitForSeconds (8);
		planealtitudeBar.transform.GetChild (0).gameObject.SetActive (true);
		planespeedBar.transform.GetChild (0).gameObject.SetActive (true);
		planealtitudeBar.transform.GetChild (1).gameObject.SetActive (false);
		planespeedBar.transform.GetChild (1).gameObject.SetActive (false);
	}

	void showAds()
    {
        // Called from the end-of-level delay; the latch means a second call in the same scene
        // shows nothing.
        if (!displayAdsOnce)
        {
            displayAdsOnce = true;
            PlayerPrefs.SetInt("ChartBoastPart", 1);
            Debug.Log("Interstitial Call Sent Now Show Ad = Gameplay(Fail/Complete) Interstitial");

            AdsUtility.showAd(false);
            AdsUtility.showBigBanner(BigBannerPosition.Right);
        }
    }

    public void handlerIAPItem(string id)
    {

        // Passes this handler as the listener, so PurchaseSuccessful or PurchaseFailed receives
        // the item id.
        GSSInAppPurchases.PurchaseItem(id, this);
    }

    #region InAppButtonsClick
    public void RemoveDamageClick()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        // Each purchase button maps to a fixed SKUS index: 9 remove damage, 10 double time, 3
        // unlock everything, 1 unlock all levels. PurchaseSuccessful matches on the same indices.
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[9].ID);
    }

    public void DoubleTimeClicked()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        handlerIAPItem(GSSInAppPurchases.instance.SKUS[10].ID);
    }

    public void UnlockEverythingButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        handlerIAPItem(GSSInAppPurchases.instance.SKUS[3].ID);
    }

    public void unlockAllLevelsButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[1].ID);
    }
    #endregion

    public void InApp_Dialogue_Cross()
    {
        // Dismissing the in-app offer, shown after a second empty tank, fails the level.
        inappDialogue_fail.SetActive(false);
        level_fail_dailoug();
    }

	public void InApp_Dialogue_Complete_Cross()
	{
		// Goes to the menu's mode screen, the same way next_button_pressed does.
		inappDialogue_complete.SetActive(false);
        GameConstant.isModeScreen = true;
        GameConstant.isHomeScreen = false;
        PlayerPrefs.SetString(GameConstant.Going_MainMenuPrefs, "Yes");
		SceneManager.LoadScene("Main_Menu");
	}

    public void PurchaseFailed(string Id)
    {
    }

    public void PurchaseSuccessful(string Id)
    {
        // Each branch writes its unlock keys and reloads Main_Menu on the mode screen. The perk
        // flags cached in Awake are not updated here, so the effects appear only after a later
        // scene load.
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[1].ID))
        {
            PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 15);
            unlockedLevel_Prefs = PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1);
            PlayerPrefs.SetInt(GameConstant.unlockLevel_challengPrefs, 4);
            unlockedLevel_Prefs_challenge = 4;
            CustomAnalytics.logDesignEvent("unlock all levels in Gameplay ");

            GameConstant.isModeScreen = true;
            GameConstant.isHomeScreen = false;
            PlayerPrefs.SetString(GameConstant.Going_MainMenuPrefs, "Yes");

            SceneManager.LoadScene("Main_Menu");


        }
        // Unlock everything repeats the level unlocks, sets the remove-ads key and calls
        // AdsUtility.removeAds, then unlocks trucks 1-3, planes 1-3 and cars 1-4 through numbered
        // keys.
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[3].ID))
        {
            PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 15);
            unlockedLevel_Prefs = PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1);
            PlayerPrefs.SetInt(GameConstant.unlockLevel_challengPrefs, 4);
            unlockedLevel_Prefs_challenge = 4;
            PlayerPrefs.SetInt(GameConstant.removeAdsPrefs, 1);
            AdsUtility.removeAds();

            for (int i = 0; i < 3; i++)
            {
                PlayerPrefs.SetInt("unLockTruck" + (i + 1), 1);
            }
            for (int i = 0; i < 3; i++)
            {
                PlayerPrefs.SetInt("unLockPlane" + (i + 1), 1);
            }
            for (int i = 0; i < 4; i++)
            {
                PlayerPrefs.SetInt("unLockCar" + (i + 1), 1);
            }
            CustomAnalytics.logDesignEvent("unlock everything in Gameplay ");
            GameConstant.isModeScreen = true;
            GameConstant.isHomeScreen = false;
            PlayerPrefs.SetString(GameConstant.Going_MainMenuPrefs, "Yes");

            SceneManager.LoadScene("Main_Menu");
        }
        if(Id.Equals(GSSInAppPurchases.instance.SKUS[9].ID))
        {
            PlayerPrefs.SetInt("RemoveDamage", 1);
            GameConstant.isModeScreen = true;
            GameConstant.isHomeScreen = false;
            PlayerPrefs.SetString(GameConstant.Going_MainMenuPrefs, "Yes");
            SceneManager.LoadScene("Main_Menu");
            // LoadScene finishes loading in a later frame, so the analytics call after it still
            // runs.
            CustomAnalytics.logDesignEvent("remove damage in Gameplay ");
        }
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[10].ID))
        {
            PlayerPrefs.SetInt("DoubleTime", 1);
            GameConstant.isModeScreen = true;
            GameConstant.isHomeScreen = false;
            PlayerPrefs.SetString(GameConstant.Going_MainMenuPrefs, "Yes");
            SceneManager.LoadScene("Main_Menu");
            CustomAnalytics.logDesignEvent("double time in Gameplay ");
        }
    }
    /// <summary>
    /// The four purchase buttons are disabled together only when all 18 nested checks pass: 15
    /// career and 4 challenge levels unlocked, both perks bought, and every truck, plane, bike and
    /// car key set. The checks after the nest disable buttons one at a time.
    /// </summary>
    public void InAppButtons_Check()
    {
        //all thing unlocked
        if (unlockedLevel_Prefs == 15)
        {
            if (unlockedLevel_Prefs_challenge == 4)
            {
                if (PlayerPrefs.GetInt("DoubleTime") == 1)
                {
                    if (PlayerPrefs.GetInt("RemoveDamage") == 1)
                    {
                        if (PlayerPrefs.GetInt("unLockTruck1", 0) == 1)
                        {
                            if (PlayerPrefs.GetInt("unLockTruck2", 0) == 1)
                            {
                                if (PlayerPrefs.GetInt("unLockTruck3", 0) == 1)
                                {
                                    if (PlayerPrefs.GetInt("unLockPlane1", 0) == 1)
                                    {
                                        if (PlayerPrefs.GetInt("unLockPlane2", 0) == 1)
                                        {
                                            if (PlayerPrefs.GetInt("unLockPlane3", 0) == 1)
                                            {
                                                if (PlayerPrefs.GetInt("unLockBike1", 0) == 1)
                                                {
                                                    if (PlayerPrefs.GetInt("unLockBike2", 0) == 1)
                                                    {
                                                        if (PlayerPrefs.GetInt("unLockBike3", 0) == 1)
                                                        {
                                                            if (PlayerPrefs.GetInt("unLockBike4", 0) == 1)
                                                            {
                                                                if (PlayerPrefs.GetInt("unLockCar1", 0) == 1)
                                                                {
                                                                    if (PlayerPrefs.GetInt("unLockCar2", 0) == 1)
                                                                    {
                                                                        if (PlayerPrefs.GetInt("unLockCar3", 0) == 1)
                                                                        {
                                                                            if (PlayerPrefs.GetInt("unLockCar4", 0) == 1)
                                                                            {
                                                                                Debug.Log("every thing");
                                                                                
                                                                                unlockeverythingButton.interactable = false;
                                                                                doubletimeButton.interactable = false;
                                                                                unlocklevelsButton.interactable = false;
                                                                                removeDamageButton.interactable = false;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }

            // Runs whenever all 15 career levels are unlocked, whatever the nested checks found.
            unlocklevelsButton.interactable = false;
        }
        if(PlayerPrefs.GetInt("DoubleTime") == 1)
        {
            doubletimeButton.interactable = false;
        }
        if( PlayerPrefs.GetInt("RemoveDamage") == 1)
        {
            removeDamageButton.interactable = false;
            // Owning the remove-damage perk also hides the health bar for the whole scene.
            healthBar.SetActive(false);
        }
    }
}
