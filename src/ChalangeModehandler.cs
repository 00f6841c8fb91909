/*
 * Sets up a challenge level in Awake from the level number held by the gameplay handler. Levels 1
 * and 2 show the rings bar, level 3 brings in the plane after a delay, and every other level picks
 * the red or white car at random. Car setup places the chosen vehicle at spawnPos, attaches the
 * RCC camera, sets the far clip plane from graphics memory and enables car controls. The chosen
 * index is stored in the static GameConstant.vehicleNo, which ResetCar reads later.
 */
using UnityEngine;
using System.Collections;

public class ChalangeModehandler : MonoBehaviour {

	[Header("### Primary and Secondary Objective Text ###")]
	public string objectiveText;
	public string[] secObjective;

	[Header("### Does it contain a Cut Scene? ###")]
	[Header("-- Leave it unchecked if does not contain any cut scene --")]
	public bool containsCutScene;

    public int challengeselectedLevel_Prefs;

    public GameObject[] VehicleNo;
    public GameObject rccCam;
    public Transform spawnPos;

    public GameObject dummyPlaneStart;
    public GameObject checkpoins;

    public GameObject levelcompletecam;

    public GameObject ringsBar;

    // Use this for initialization
    void Awake () {

        // Awake reads Gameplay_Script_Handler.gsh, so that static must already be set when this
        // runs.
        challengeselectedLevel_Prefs = Gameplay_Script_Handler.gsh.challengeselectedLevel_Prefs;

        if (challengeselectedLevel_Prefs == 1 || challengeselectedLevel_Prefs == 2)
        {
            ringsBar.SetActive(true);           
        }

        if (challengeselectedLevel_Prefs == 3)
        {
            PlaneActive();
        }
        else
        {
            // The integer overload of Random.Range excludes its maximum, so chooseCar is 0 or 1
            // and each car has an even chance.
            int chooseCar = Random.Range(0, 2);

            if (chooseCar == 0)
            {
                RedcarActive();
            }
            else if (chooseCar == 1)
            {
                WhitecarActive();
            }
        }

        // The health bar is hidden for every challenge level, whichever vehicle is chosen.
        Gameplay_Script_Handler.gsh.healthBar.SetActive(false);
    }

    /// <summary>
    /// Waits six seconds and then shows the primary objectives.
    /// </summary>
    public IEnumerator cutSceneInitilized()
    {
        yield return new WaitForSeconds(6f);
        Gameplay_Script_Handler.gsh.showPrimaryObjectives();
    }
	
    public void RedcarActive()
    {
        // Slot 0 of VehicleNo is the red car.
        GameConstant.vehicleNo = 0;
        VehicleNo[GameConstant.vehicleNo].SetActive(true);
        VehicleNo[GameConstant.vehicleNo].transform.position = spawnPos.position;

        rccCam.SetActive(true);
        rccCam.GetComponent<RCC_Camera>().SetPlayerCar(VehicleNo[GameConstant.vehicleNo]);

        // Devices reporting 256 MB or less get a 130 far plane, which shortens the draw distance;
        // a device with 512 MB gets 250.
        if (SystemInfo.graphicsMemorySize <= 256)
        {
            // The camera sits at the first child of rccCam's first child.
            rccCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 130f;
        }
        else if (SystemInfo.graphicsMemorySize > 257)
        {
            rccCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 250f;
        }
        

        Gameplay_Script_Handler.gsh.RccControlsActive();
        // Switches the shared RCC settings to semi-arcade handling after the controls are enabled.
        RCC_Settings.instance.behaviorType = RCC_Settings.BehaviorType.SemiArcade;
    }

    /// <summary>
    /// Same steps as RedcarActive, but with slot 1.
    /// </summary>
    public void WhitecarActive()
    {
        GameConstant.vehicleNo = 1;
        VehicleNo[GameConstant.vehicleNo].SetActive(true);
        VehicleNo[GameConstant.vehicleNo].transform.position = spawnPos.position;

        rccCam.SetActive(true);
        rccCam.GetComponent<RCC_Camera>().SetPlayerCar(VehicleNo[GameConstant.vehicleNo]);

        if (SystemInfo.graphicsMemorySize <= 256)
        {
            rccCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 130f;
        }
        else if (SystemInfo.graphicsMemorySize > 257)
        {
            rccCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 250f;
        }

        Gameplay_Script_Handler.gsh.RccControlsActive();
        RCC_Settings.instance.behaviorType = RCC_Settings.BehaviorType.SemiArcade;
    }
	
	public void PlaneActive()
    {
        // Slot 4 holds the plane; the plane stays hidden until RealPlaneActive finishes waiting.
        GameConstant.vehicleNo = 4;        
        StartCoroutine(RealPlaneActive());
    }

    IEnumerator RealPlaneActive()
    {
        // For four seconds dummyPlaneStart remains shown, and then the real plane replaces it.
        yield return new WaitForSeconds(4f);
        VehicleNo[GameConstant.vehicleNo].SetActive(true);
        Gameplay_Script_Handler.gsh.PlanMapActive();
        // The minimap follows the plane's first child rather than its root.
        Gameplay_Script_Handler.gsh.bl_MiniMaphandler.m_Target = VehicleNo[GameConstant.vehicleNo].gameObject.transform.GetChild(0).gameObject;
        dummyPlaneStart.SetActive(false);

        Gameplay_Script_Handler.gsh.PlaneControlsActive();

        // Checkpoints appear only when the challenge-mode pref holds "yes"; a missing pref reads
        // as "no".
        if (PlayerPrefs.GetString(GameConstant.challengeModePref, "no") == "yes")
        {
            checkpoins.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the parking filler and switches from the RCC camera to the level-complete camera.
    /// </summary>
    public void LevelCompleteCamActive()
    {
        Gameplay_Script_Handler.gsh.parkingFiller.SetActive(false);
        levelcompletecam.SetActive(true);
        rccCam.SetActive(false);
    }


    public void ResetCar()
    {
        VehicleNo[GameConstant.vehicleNo].GetComponent<RCC_CarControllerV3>().ResetCar();
    }
}
