/*
 * Sets up free mode on Awake from the saved VehicleMode preference: mode 0 spawns a car under
 * random weather, 1 starts the plane after a delay, 2 turns on stunts, and 3 spawns the truck.
 * Ground vehicles go through SpawnGroundVehicle, which stores the index in GameConstant.vehicleNo,
 * moves that VehicleNo entry to spawnPos and hands it to the RCC camera. ResetCar later relies on
 * that stored index. Most scene work is delegated to the shared Gameplay_Script_Handler.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class FreeModeHandler : MonoBehaviour {

    [Header("### Primary and Secondary Objective Text ###")]
    public string objectiveText;
    public string[] secObjective;

    [Header("### Does it contain a Cut Scene? ###")]
    [Header("-- Leave it unchecked if does not contain any cut scene --")]
    public GameObject[] VehicleNo;
    public GameObject rccCam;
    public GameObject bikeCam;
    public Transform spawnPos;
    public Transform secondSpawnPos;
    public GameObject dummyPlaneStart;
    public GameObject checkpoins;
    public GameObject cityMap;
    public GameObject Planedata;
    public GameObject dummyTruck;
    public Texture[] redcarTextures;
    public Texture[] greycarTextures;
    public GameObject bikeFailCollider;
    public GameObject stunts;

    void Awake()
    {
        Gameplay_Script_Handler gsh = Gameplay_Script_Handler.gsh;
        gsh.showPrimaryObjectives();

        // The integer Random.Range excludes its upper bound, so weather is 0 to 3. ApplyWeather
        // leaves the lighting untouched for 3, and for 2 when rain is not allowed.
        int weather = Random.Range(0, 4);
        int vehicleMode = PlayerPrefs.GetInt(GameConstant.VehicleModePref, 0);

        if (vehicleMode == 0)
        {
            // vehicle_no 0 and 2 use the red car, 1 and 3 the grey one; only the first two allow
            // rain. Other values spawn no car. The weather comes first, so the car sees the night.
            switch (GameConstant.vehicle_no)
            {
                case 0:
                    ApplyWeather(weather, true);
                    RedcarActive();
                    gsh.SetTextureCar1(redcarTextures[0]);
                    break;
                case 1:
                    ApplyWeather(weather, true);
                    WhitecarActive();
                    gsh.SetTextureCar2(greycarTextures[0]);
                    break;
                case 2:
                    ApplyWeather(weather, false);
                    RedcarActive();
                    gsh.SetTextureCar1(redcarTextures[1]);
                    break;
                case 3:
                    ApplyWeather(weather, false);
                    WhitecarActive();
                    gsh.SetTextureCar2(greycarTextures[1]);
                    break;
            }
            // This runs only in car mode; the truck path hides the health bar itself.
            gsh.healthBar.SetActive(false);
        }
        else if (vehicleMode == 1)
        {
            PlaneActive();
        }
        else if (vehicleMode == 2)
        {
            // Bike mode spawns no vehicle here; it only disables bikeFailCollider and enables
            // stunts.
            bikeFailCollider.SetActive(false);
            stunts.SetActive(true);
        }
        else if (vehicleMode == 3)
        {
            VehicleTruckActive();
        }
    }

    void ApplyWeather(int weather, bool allowRain)
    {
        Gameplay_Script_Handler gsh = Gameplay_Script_Handler.gsh;
        if (weather == 0)
        {
            gsh.DayScene();
        }
        else if (weather == 1)
        {
            gsh.NightScene();
        }
        else if (weather == 2 && allowRain)
        {
            gsh.NightScene();
            // The rain filter sits on the object two children below rccCam. SpawnGroundVehicle
            // sets the far clip on the Camera of that same object.
            rccCam.transform.GetChild(0).GetChild(0).GetComponent<CameraFilterPack_Atmosphere_Rain_Pro_3D>().enabled = true;
            gsh.rainsound.Play();
        }
    }

    void SpawnGroundVehicle(int vehicleIndex)
    {
        // The index is written to the shared static before use, so ActivateCar, ResetCar and any
        // other reader of GameConstant.vehicleNo see the vehicle just spawned.
        GameConstant.vehicleNo = vehicleIndex;
        GameObject vehicle = VehicleNo[GameConstant.vehicleNo];
        vehicle.SetActive(true);
        vehicle.transform.position = spawnPos.position;

        rccCam.SetActive(true);
        rccCam.GetComponent<RCC_Camera>().SetPlayerCar(vehicle);

        Camera cam = rccCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>();
        // graphicsMemorySize is in megabytes. A value of 256 or less gives a far clip of 130, and
        // more than 257 gives 250; exactly 257 keeps the camera's existing far clip.
        int graphicsMemory = SystemInfo.graphicsMemorySize;
        if (graphicsMemory <= 256)
        {
            cam.farClipPlane = 130f;
        }
        else if (graphicsMemory > 257)
        {
            cam.farClipPlane = 250f;
        }

        Gameplay_Script_Handler.gsh.RccControlsActive();
    }

    void ActivateCar(int vehicleIndex)
    {
        SpawnGroundVehicle(vehicleIndex);
        RCC_Settings.instance.behaviorType = RCC_Settings.BehaviorType.SemiArcade;
        // At night this activates the first child of the vehicle's first child.
        if (Gameplay_Script_Handler.gsh.isNight)
        {
            VehicleNo[GameConstant.vehicleNo].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        }
        CustomAnalytics.logDesignEvent("Free Mode Started with car");
    }

    public void RedcarActive()
    {
        ActivateCar(0);
    }

    public void WhitecarActive()
    {
        ActivateCar(1);
    }

    public void PlaneActive()
    {
        Planedata.SetActive(true);
        // Index 4 of VehicleNo is the plane. The index is stored now, but the plane itself is
        // enabled only after RealPlaneActive's four-second wait, while Planedata is already shown.
        GameConstant.vehicleNo = 4;
        StartCoroutine(RealPlaneActive());
        CustomAnalytics.logDesignEvent("Free Mode Started with Plane");
    }

    IEnumerator RealPlaneActive()
    {
        yield return new WaitForSeconds(4f);
        GameObject plane = VehicleNo[GameConstant.vehicleNo];
        plane.SetActive(true);
        Gameplay_Script_Handler.gsh.PlanMapActive();
        // The minimap tracks the plane's first child rather than its root.
        Gameplay_Script_Handler.gsh.bl_MiniMaphandler.m_Target = plane.transform.GetChild(0).gameObject;
        dummyPlaneStart.SetActive(false);
        Gameplay_Script_Handler.gsh.PlaneControlsActive();
        checkpoins.SetActive(true);
    }

    public void ResetCar()
    {
        // Acts on whichever vehicle index was stored last in GameConstant.vehicleNo.
        VehicleNo[GameConstant.vehicleNo].GetComponent<RCC_CarControllerV3>().ResetCar();
    }

    public void VehicleTruckActive()
    {
        // The truck is VehicleNo index 2. It uses the Simulator behaviour instead of the
        // SemiArcade behaviour set for cars, and the behaviour is set after spawning, as in
        // ActivateCar.
        SpawnGroundVehicle(2);
        Gameplay_Script_Handler.gsh.GroundMapActive();
        RCC_Settings.instance.behaviorType = RCC_Settings.BehaviorType.Simulator;
        Gameplay_Script_Handler.gsh.healthBar.SetActive(false);
        CustomAnalytics.logDesignEvent("Free Mode Started with Truck");
    }

}
