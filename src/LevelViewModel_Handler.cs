/*
 * Sets up a level's playable vehicle from the level number held by the gameplay handler. It also
 * moves the player between vehicles as parkings are completed. Awake picks day, night or rain and
 * calls one setup method; each writes its index into the static GameConstant.vehicleNo, enables
 * that VehicleNo entry, and turns on the matching camera, controls and map. NextParking advances
 * parking_counter and calls NextVehicle or NextVehicle_Bike, which swap the index and the active
 * object. Other scripts, such as the damage trigger, find the current vehicle through the same
 * static index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RCC = RCC_CarControllerV3;

public class LevelViewModel_Handler : MonoBehaviour {

	[Header("### Primary and Secondary Objective Text ###")]
	public String objectiveText;
	public String[] secObjective;

	[Header("### Does it contain a Cut Scene? ###")]
	[Header("-- Leave it unchecked if does not contain any cut scene --")]
	public bool containsCutScene;
	public int selectedLevel_Prefs;
	public GameObject[] No_of_Parkings;
	/// <summary>
	/// Indexed by GameConstant.vehicleNo. The setup methods use 0 red car, 1 white car, 2 truck, 3
	/// cargo truck, 4 plane, 5 forklift and 6 bike.
	/// </summary>
	public GameObject[] VehicleNo;
	public GameObject rccCam;
	public GameObject planecam;
	public Transform spawnPos;
	public Transform secondSpawnPos;
	public Transform thirdSpawnPos;
	public GameObject dummyredCar;
	public GameObject dummywhiteCar;
	public GameObject dummyTruck;
	public GameObject levelcompletecam;
	public GameObject dummyPlaneStart;
	public GameObject dummyPlane_Level10;
	public GameObject checkpoins;
	public GameObject cityMap;
	public GameObject forklifter_ResetButton;
	public GameObject liftControlsButton;

	[Header("######### Other Important Variables Stuff #########")]
	public bool isVehicleLevel;
	public bool isPlaneLevel;
	/// <summary>
	/// Starts at 1, so the first NextParking call enables No_of_Parkings[1]; this script never
	/// enables index 0.
	/// </summary>
	public int parking_counter = 1;
	/// <summary>
	/// Waits four seconds, then shows the primary objectives through the gameplay handler.
	/// </summary>
	public IEnumerator cutSceneInitilized(){
		yield return new WaitForSeconds(4f);
		Gameplay_Script_Handler.gsh.showPrimaryObjectives ();
	}
	// Use this for initialization

	void Awake () {
		selectedLevel_Prefs = Gameplay_Script_Handler.gsh.selectedLevel_Prefs;
		// Night is applied first as the default, so level numbers that match no branch below keep
		// it.
		Gameplay_Script_Handler.gsh.NightScene ();
		Debug.Log (selectedLevel_Prefs);
		if (selectedLevel_Prefs == 1 || selectedLevel_Prefs == 6 || selectedLevel_Prefs == 9 || selectedLevel_Prefs == 10) {
			// Random.Range with ints excludes the upper bound, giving 0 to 3. A roll of 0 is
			// night, 2 is night with rain on the car camera, and 1 or 3 is day, so rain comes
			// about one time in four.
			int chooseScene = UnityEngine.Random.Range (0, 4);
			if (chooseScene == 0) {
				Gameplay_Script_Handler.gsh.NightScene ();

			} else if (chooseScene == 2) {
				Gameplay_Script_Handler.gsh.NightScene ();
				rccCam.transform.GetChild (0).GetChild (0).GetComponent<CameraFilterPack_Atmosphere_Rain_Pro_3D> ().enabled = true;
				Gameplay_Script_Handler.gsh.rainsound.Play ();
			Gameplay_Script_Handler.gsh.isRain = true;
			} else {
				Gameplay_Script_Handler.gsh.DayScene ();
				Gameplay_Script_Handler.gsh.isRain = false;
			}
			RedcarActive ();
	
		} else if (selectedLevel_Prefs == 2) {
			VehicleTruckActive ();
		} else if (selectedLevel_Prefs == 4 || selectedLevel_Prefs == 5 || selectedLevel_Prefs == 8 || selectedLevel_Prefs == 15) {
			// Same roll for plane levels, but 3 means rain here. This branch does not clear isRain
			// on a day or night roll.
			int chooseScene = UnityEngine.Random.Range (0, 4);
			if (chooseScene == 0) {
				Gameplay_Script_Handler.gsh.NightScene ();

			} else if (chooseScene == 3) {
				Gameplay_Script_Handler.gsh.NightScene ();
				planecam.GetComponent<CameraFilterPack_Atmosphere_Rain_Pro_3D> ().enabled = true;
				Gameplay_Script_Handler.gsh.rainsound.Play ();
				Gameplay_Script_Handler.gsh.isRain = true;
			} else {
				Gameplay_Script_Handler.gsh.DayScene ();
	
			}
			PlaneActive ();

		} else if (selectedLevel_Prefs == 3) {
			CargoTruckActive ();
		} else if (selectedLevel_Prefs == 7 || selectedLevel_Prefs == 11) {
			ForkLifterActive ();
		} else if (selectedLevel_Prefs == 12 || selectedLevel_Prefs == 13 || selectedLevel_Prefs == 14) {
			BikeActive ();
		}
	
	}
	/// <summary>
	/// The first call enables parking 1 and leaves the counter at 2. The second call enables
	/// parking 2 and leaves it at 3, which triggers the level 9, 10 and 11 hand-offs in
	/// NextVehicle.
	/// </summary>
	public void NextParking(){
		No_of_Parkings [parking_counter].SetActive (true);
		parking_counter++;
		if (selectedLevel_Prefs != 13) {
			NextVehicle ();
		} else {
			NextVehicle_Bike ();
		}
	
	}

	public void RedcarActive(){
		GameConstant.vehicleNo = 0;
		if (selectedLevel_Prefs == 6 || selectedLevel_Prefs == 10) {
			dummyredCar.SetActive (false);
		}
		VehicleNo [GameConstant.vehicleNo].SetActive (true);
		// Only the red car gets semi-arcade handling, set both globally and on the car; the other
		// setups use Simulator.
		RCC_Settings.instance.behaviorType = RCC_Settings.BehaviorType.SemiArcade;
		VehicleNo[GameConstant.vehicleNo].GetComponent<RCC> ().Semi_ArcadeSettings();
		VehicleNo [GameConstant.vehicleNo].transform.position = spawnPos.position;
		rccCam.SetActive (true);	
		rccCam.GetComponent<RCC_Camera> ().SetPlayerCar (VehicleNo [GameConstant.vehicleNo]);
		// graphicsMemorySize is in megabytes: 256 or less gives a 130 far plane and above 257
		// gives 250. Exactly 257 keeps the camera's current value.
		if (SystemInfo.graphicsMemorySize <= 256) { 
			rccCam.transform.GetChild(0).GetChild(0).GetComponent<Camera> ().farClipPlane = 130f;
		} else if (SystemInfo.graphicsMemorySize > 257) {
			rccCam.transform.GetChild(0).GetChild(0).GetComponent<Camera> ().farClipPlane = 250f;
			}
		Gameplay_Script_Handler.gsh.RccControlsActive ();
		Gameplay_Script_Handler.gsh.GroundMapActive ();
		if (Gameplay_Script_Handler.gsh.isNight) {
			VehicleNo [GameConstant.vehicleNo].transform.GetChild (0).GetChild (0).gameObject.SetActive (true);
			}

	}

	public void WhitecarActive(){
		GameConstant.vehicleNo = 1;
		VehicleNo [GameConstant.vehicleNo].SetActive (true);
		VehicleNo [GameConstant.vehicleNo].transform.position = spawnPos.position;
		rccCam.SetActive (true);
		rccCam.GetComponent<RCC_Camera> ().SetPlayerCar (VehicleNo [GameConstant.vehicleNo]);
		if (SystemInfo.graphicsMemorySize <= 256) { 
			rccCam.transform.GetChild(0).GetChild(0).GetComponent<Camera> ().farClipPlane = 130f;
		} else if (SystemInfo.graphicsMemorySize > 257) {
			rccCam.transform.GetChild(0).GetChild(0).GetComponent<Camera> ().farClipPlane = 250f;
		}
		Gameplay_Script_Handler.gsh.RccControlsActive ();
		Gameplay_Script_Handler.gsh.GroundMapActive ();
		RCC_Settings.instance.behaviorType = RCC_Settings.BehaviorType.Simulator; }

	public void VehicleTruckActive(){
		StartCoroutine (RealTruck ());

	}
	/// <summary>
	/// vehicleNo is set before the 0.1 second wait, so readers already see the truck while the
	/// dummy truck is still shown.
	/// </summary>
	IEnumerator RealTruck () {
		GameConstant.vehicleNo = 2;
		yield return new WaitForSeconds(0.1f);
		dummyTruck.SetActive (false);
		VehicleNo [GameConstant.vehicleNo].SetActive (true);
		VehicleNo[GameConstant.vehicleNo].transform.position = spawnPos.position;
		rccCam.SetActive (true);
		rccCam.GetComponent<RCC_Camera> ().SetPlayerCar (VehicleNo [GameConstant.vehicleNo]);
		if (SystemInfo.graphicsMemorySize <= 256) { 
			rccCam.transform.GetChild(0).GetChild(0).GetComponent<Camera> ().farClipPlane = 130f;
		} else if (SystemInfo.graphicsMemorySize > 257) {
			rccCam.transform.GetChild(0).GetChild(0).GetComponent<Camera> ().farClipPlane = 250f;
		}
		Gameplay_Script_Handler.gsh.RccControlsActive ();
		Gameplay_Script_Handler.gsh.GroundMapActive ();
		RCC_Settings.instance.behaviorType = RCC_Settings.BehaviorType.Simulator;
	
	}

	public void CargoTruckActive(){
		GameConstant.vehicleNo = 3;
		VehicleNo [GameConstant.vehicleNo].SetActive (true);
		VehicleNo [GameConstant.vehicleNo].transform.position = spawnPos.position;
		rccCam.SetActive (true);
		rccCam.GetComponent<RCC_Camera> ().SetPlayerCar (VehicleNo [GameConstant.vehicleNo]);
		if (SystemInfo.graphicsMemorySize <= 256) { 
			rccCam.transform.GetChild(0).GetChild(0).GetComponent<Camera> ().farClipPlane = 130f;
		} else if (SystemInfo.graphicsMemorySize > 257) {
			rccCam.transform.GetChild(0).GetChild(0).GetComponent<Camera> ().farClipPlane = 250f;
		}
		Gameplay_Script_Handler.gsh.RccControlsActive ();
		Gameplay_Script_Handler.gsh.GroundMapActive ();
		RCC_Settings.instance.behaviorType = RCC_Settings.BehaviorType.Simulator;
		
	}

	public void PlaneActive(){

		GameConstant.vehicleNo = 4;
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.PlaneDoorEffect ();
		}
		StartCoroutine (RealPlaneActive ());
	}
	/// <summary>
	/// After four seconds the real plane replaces both dummy planes; the minimap follows the
	/// plane's child 0, not its root.
	/// </summary>
	IEnumerator RealPlaneActive(){
		
		yield return new WaitForSeconds(4f);

		VehicleNo [GameConstant.vehicleNo].SetActive (true);
		Gameplay_Script_Handler.gsh.PlanMapActive ();
		Gameplay_Script_Handler.gsh.bl_MiniMaphandler.m_Target = VehicleNo [GameConstant.vehicleNo].gameObject.transform.GetChild (0).gameObject;
		dummyPlaneStart.SetActive (false);
		dummyPlane_Level10.SetActive (false);
		Gameplay_Script_Handler.gsh.PlaneControlsActive ();
		checkpoins.SetActive (true);
		if (Gameplay_Script_Handler.gsh.isNight) {
			VehicleNo [GameConstant.vehicleNo].transform.GetChild (0).GetChild (3).GetChild (0).GetChild (0).gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// The forklift is not moved to spawnPos; the city map and health bar are hidden and the lift
	/// button is shown.
	/// </summary>
	public void ForkLifterActive(){
		GameConstant.vehicleNo = 5;
		VehicleNo[GameConstant.vehicleNo].SetActive (true);
		forklifter_ResetButton.SetActive (false);
		RCC_Settings.instance.behaviorType = RCC_Settings.BehaviorType.Simulator;
		rccCam.SetActive (true);
		Gameplay_Script_Handler.gsh.RccControlsActive ();
		Gameplay_Script_Handler.gsh.GroundMapActive ();
		cityMap.SetActive (false);
		liftControlsButton.SetActive (true);
		rccCam.GetComponent<RCC_Camera> ().SetPlayerCar (VehicleNo[GameConstant.vehicleNo]);
		Gameplay_Script_Handler.gsh.healthBar.SetActive (false);
	}

	/// <summary>
	/// The bike is only enabled, placed and given the ground map; camera, controls and behaviour
	/// type are left as they were.
	/// </summary>
	public void BikeActive(){
		GameConstant.vehicleNo = 6;
		VehicleNo [GameConstant.vehicleNo].SetActive (true);
		VehicleNo [GameConstant.vehicleNo].transform.position = spawnPos.position;
		Gameplay_Script_Handler.gsh.GroundMapActive ();
	}
	/// <summary>
	/// Always moves the player to the white car at secondSpawnPos and leaves the old vehicle in
	/// place with its child 7 hidden. On levels 6 and 10 the old vehicle is also frozen, and the
	/// rain filter is turned on if it is raining.
	/// </summary>
	public void NextVehicle(){
		VehicleNo [GameConstant.vehicleNo].GetComponent<RCC> ().KillOrStartEngine ();
		VehicleNo [GameConstant.vehicleNo].gameObject.transform.GetChild (7).gameObject.SetActive (false);
		if (selectedLevel_Prefs == 6 || selectedLevel_Prefs == 10) {
			VehicleNo [GameConstant.vehicleNo].GetComponent<Rigidbody> ().isKinematic = true;
			dummywhiteCar.SetActive (false);
		if (Gameplay_Script_Handler.gsh.isRain) {
					rccCam.transform.GetChild (0).GetChild (0).gameObject.GetComponent<CameraFilterPack_Atmosphere_Rain_Pro_3D> ().enabled = true;
				}
			}	
		
		GameConstant.vehicleNo = 1;
		VehicleNo [GameConstant.vehicleNo].SetActive (true);
		VehicleNo [GameConstant.vehicleNo].transform.position = secondSpawnPos.position;
		rccCam.GetComponent<RCC_Camera> ().SetPlayerCar (VehicleNo [GameConstant.vehicleNo]);

		if (GameConstant.vehicleNo == 1 && Gameplay_Script_Handler.gsh.isNight) {
						VehicleNo [GameConstant.vehicleNo].transform.GetChild (0).GetChild (0).gameObject.SetActive (true);
					}

		// Counter 3 means the second NextParking call; on level 9 the player goes on from the
		// white car to the truck at thirdSpawnPos.
		if (selectedLevel_Prefs == 9 && parking_counter == 3) {
			GameConstant.vehicleNo = 2;
			dummyTruck.SetActive (false);
			VehicleNo [GameConstant.vehicleNo].SetActive (true);
			VehicleNo [GameConstant.vehicleNo].transform.position = thirdSpawnPos.position;
			rccCam.GetComponent<RCC_Camera> ().SetPlayerCar (VehicleNo [GameConstant.vehicleNo]);
			RCC_Settings.instance.behaviorType = RCC_Settings.BehaviorType.Simulator;
			// Indices 0 and 1 are set only to hide both cars; the truck's 2 is left in place.
			GameConstant.vehicleNo = 0;	
			VehicleNo [GameConstant.vehicleNo].SetActive (false);
			GameConstant.vehicleNo = 1;	
			VehicleNo [GameConstant.vehicleNo].SetActive (false);
			GameConstant.vehicleNo = 2;
		} else if (selectedLevel_Prefs == 10 && parking_counter == 3) {
			Gameplay_Script_Handler.gsh.showSecondaryObjectives (0);
			GameConstant.vehicleNo = 0;
			VehicleNo [GameConstant.vehicleNo].SetActive (false);
			GameConstant.vehicleNo = 1;
			VehicleNo [GameConstant.vehicleNo].SetActive (false);
			Gameplay_Script_Handler.gsh.RccControlsDeActive ();
			GameConstant.vehicleNo = 4;
			dummyPlaneStart.SetActive (false);
			dummyPlane_Level10.SetActive (true);
			StartCoroutine (RealPlaneActive ());

			rccCam.SetActive (false);
			dummyTruck.SetActive (false);
		} else if (selectedLevel_Prefs == 11 && parking_counter == 3) {
			// vehicleNo is 1 here, so on level 11 this hides the white car just activated and
			// shows the starting dummy plane.
			VehicleNo [GameConstant.vehicleNo].SetActive (false);
			dummyTruck.SetActive (false);
			dummyPlaneStart.SetActive (true);
		}


	}

	/// <summary>
	/// Level 13 hand-off from bike to truck: the bike and all dummies are hidden, and the truck
	/// gets secondSpawnPos, the camera, controls and Simulator handling.
	/// </summary>
	public void NextVehicle_Bike(){
		
			VehicleNo [GameConstant.vehicleNo].SetActive (false);
			dummyredCar.SetActive (false);
			dummywhiteCar.SetActive (false);
			GameConstant.vehicleNo = 2;
			dummyTruck.SetActive (false);
			VehicleNo [GameConstant.vehicleNo].SetActive (true);
			VehicleNo [GameConstant.vehicleNo].transform.position = secondSpawnPos.position;
			rccCam.SetActive (true);
			rccCam.GetComponent<RCC_Camera> ().SetPlayerCar (VehicleNo [GameConstant.vehicleNo]);
			Gameplay_Script_Handler.gsh.RccControlsActive ();
			RCC_Settings.instance.behaviorType = RCC_Settings.BehaviorType.Simulator;
		
		

	}

	public void ResetCar(){
		
		VehicleNo [GameConstant.vehicleNo].GetComponent<RCC> ().ResetCar();
	}
	public void LevelCompleteCamActive(){
		Gameplay_Script_Handler.gsh.parkingFiller.SetActive (false);
		levelcompletecam.SetActive (true);
		rccCam.SetActive (false);
	}

	/// <summary>
	/// Despite its name, applies semi-arcade handling with the camera at height 3.5 and distance 8;
	/// SwitchFun below uses Fun handling with height 2 and distance 6.
	/// </summary>
	public void SwitchSImulator(){
		RCC_Settings.instance.behaviorType = RCC_Settings.BehaviorType.SemiArcade;
		VehicleNo[GameConstant.vehicleNo].GetComponent<RCC_CarControllerV3> ().Semi_ArcadeSettings();
		rccCam.GetComponent<RCC_Camera> ().height = 3.5f;
		rccCam.GetComponent<RCC_Camera> ().distance = 8f;

	}
	public void SwitchFun(){
		RCC_Settings.instance.behaviorType = RCC_Settings.BehaviorType.Fun;
		VehicleNo[GameConstant.vehicleNo].GetComponent<RCC_CarControllerV3> ().FunSettings();
		rccCam.GetComponent<RCC_Camera> ().height = 2f;
		rccCam.GetComponent<RCC_Camera> ().distance = 6f;
	}
}
