// Stand-in for the game's two Unity scenes, Main_Menu and Level1: blank placeholder objects where
// the scenes hold art and wiring, with the game's scripts on them, wired the way the scripts walk
// them. No scene file is written.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Vehicles.Aeroplane;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Main_Menu", MainMenu);
        Engine.RegisterScene("Level1", Level1);
    }

    static GameObject Make(string name, Transform parent = null, bool active = true, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    static GameObject Child(GameObject go, int index) { return go.transform.GetChild(index).gameObject; }

    /// <summary>Adds blank children until the object has count of them.</summary>
    static GameObject Children(GameObject go, int count, bool active = true)
    {
        for (int i = go.transform.childCount; i < count; i++) Make(go.name + "_" + i, go.transform, active);
        return go;
    }

    /// <summary>
    /// Gives every unassigned inspector reference of an engine type a blank placeholder of that
    /// type named after the field: GameObjects inactive (dialogs and the like start hidden), widgets
    /// and components on an active object of their own.
    /// </summary>
    static void Fill(object script, Transform parent = null)
    {
        for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                if (f.GetValue(script) is UnityEngine.Object existing && existing != null) continue;
                Type type = f.FieldType;
                object value = null;
                if (type == typeof(GameObject)) value = Make(f.Name, parent, false);
                else if (type == typeof(Transform)) value = Make(f.Name, parent).transform;
                else if (typeof(Component).IsAssignableFrom(type)) value = Make(f.Name, parent).AddComponent(type);
                else if (type == typeof(Material) || type == typeof(Texture) || type == typeof(Sprite) || type == typeof(AudioClip))
                    value = Activator.CreateInstance(type, f.Name);
                if (value != null) f.SetValue(script, value);
            }
    }

    static void Show(params GameObject[] objects) { foreach (GameObject go in objects) go.SetActive(true); }

    static Texture[] Textures(string name, int count) { return Enumerable.Range(0, count).Select(i => new Texture(name + i)).ToArray(); }

    // ---------------------------------------------------------------- Main_Menu

    static void MainMenu()
    {
        var sound = Make("SoundManager", null, true, typeof(SoundManager_Script), typeof(AudioSource), typeof(AudioListener));
        Make("Music", sound.transform, true, typeof(AudioSource));
        Make("LevelEnd", sound.transform, true, typeof(AudioSource));
        Fill(sound.GetComponent<SoundManager_Script>(), sound.transform);

        var menuObject = Make("Menus_Script_Handler", null, true, typeof(Menus_Script_Handler), typeof(VehicleSelection));
        var menu = menuObject.GetComponent<Menus_Script_Handler>();
        menu.levelParent = Make("levelParent", null, true, typeof(RectTransform));
        for (int i = 1; i <= 15; i++) Make("Lock", Make("LevelButton" + i, menu.levelParent.transform).transform);
        menu.fb_Link = "https://facebook.example/game";
        menu.youTube_Link = "https://youtube.example/game";
        menu.twitterLink = "https://twitter.example/game";
        menu.gPlus_Link = "https://plus.example/game";
        Fill(menu);
        Show(menu.PlayButton, menu.main_menu_screen, menu.unlockAllButton, menu.restore, menu.rewardedAdsButton, menu.privacyButton,
             menu.liveMenu, menu.city, menu.Unlockeverything_button);

        var live = Add<LiveMainMenuScript>(menu.liveMenu);
        Fill(live, menu.liveMenu.transform);
        live.staticPlane.SetActive(true);

        var storeObject = Make("MyStoreHandler", null, true, typeof(MyStoreHandler), typeof(GSSInAppPurchases));
        var store = storeObject.GetComponent<MyStoreHandler>();
        store.gssInApp = storeObject.GetComponent<GSSInAppPurchases>();
        store.gssInApp.SKUS = Enumerable.Range(0, 11).Select(i => new GSSInAppPurchases.SKU { ID = "com.example.game.sku" + i }).ToArray();
        store.totalRewardsPerLevel = Enumerable.Range(1, 15).Select(i => 100 * i).ToArray();
        store.costOfProduct = new[] { 500, 1000, 2000, 5000 };
        store.videoReward = 100;
        store.firstPack = 1000;
        store.secondPack = 5000;
        store.thirdPack = 10000;
        Fill(store, storeObject.transform);
        Show(store.unlockAllButton);
    }

    // ---------------------------------------------------------------- Level1

    static void Level1()
    {
        var gshObject = Make("Gameplay_Script_Handler", null, true, typeof(Gameplay_Script_Handler));
        var gsh = gshObject.GetComponent<Gameplay_Script_Handler>();

        // The vehicles every level, challenge and free mode hands control to: 0 red car, 1 white
        // car, 2 truck, 3 cargo truck, 4 plane, 5 forklift, 6 bike.
        var vehicles = Make("Vehicles").transform;
        string[] names = { "RedCar", "WhiteCar", "Truck", "CargoTruck", "Plane", "Forklift", "Bike" };
        GameObject[] vehicleNo = names.Select(n => Make(n, vehicles, false, typeof(Rigidbody))).ToArray();
        foreach (GameObject v in vehicleNo)
        {
            v.tag = "Player";
            if (v.name == "Plane") continue;
            Add<RCC_CarControllerV3>(v);
            Children(v, 9, false);
            Make("NightLights", Child(v, 0).transform, false);
        }
        GameObject plane = vehicleNo[4];
        Make("Body", plane.transform);
        Make("AircraftPropeller", plane.transform, true, typeof(AirportLevelFail), typeof(BoxCollider));
        Children(plane, 4);
        Make("NightLight", Make("Lamp", Child(Children(Child(plane, 0), 4), 3).transform).transform, false);
        var detector = Add<AirplaneCollisionForce_Detector>(plane);
        detector.collisionForceLimit = 2500;
        detector.speedparticles = Make("speedparticles", plane.transform, false);
        Add<AeroplaneController>(plane);
        var crashDummy = Make("DummyCrashPlane", null, false, typeof(LevelFailCrash));
        var airportFail = Child(plane, 1).GetComponent<AirportLevelFail>();
        airportFail.realPlane = plane;
        airportFail.dummyPlane = crashDummy;
        GameObject forklift = vehicleNo[5];
        forklift.transform.localPosition = new Vector3(0, 0.3f, 0);
        var fork = Add<ForkLiftOperator>(forklift);
        fork.slider = Make("Fork", forklift.transform);
        fork.speed = 1;
        fork.upperLimit = 2.5f;
        fork.lowerLimit = 0;
        Fill(fork, forklift.transform);

        var rccCamObject = Make("RCCCamera", null, false, typeof(RCC_Camera));
        Make("Camera", Make("Pivot", rccCamObject.transform).transform, true, typeof(Camera), typeof(CameraFilterPack_Atmosphere_Rain_Pro_3D));
        var planeCam = Make("PlaneCamera", null, true, typeof(UnityStandardAssets.Cameras.AutoCam), typeof(CameraFilterPack_Atmosphere_Rain_Pro_3D));
        Make("Camera", Make("Pivot", planeCam.transform).transform, true, typeof(Camera), typeof(AudioListener), typeof(CameraFilterPack_Blur_Radial));
        rccCamObject.transform.GetChild(0).GetChild(0).GetComponent<CameraFilterPack_Atmosphere_Rain_Pro_3D>().enabled = false;
        planeCam.GetComponent<CameraFilterPack_Atmosphere_Rain_Pro_3D>().enabled = false;
        planeCam.transform.GetChild(0).GetChild(0).GetComponent<CameraFilterPack_Blur_Radial>().enabled = false;

        gsh.planecam = planeCam.GetComponent<UnityStandardAssets.Cameras.AutoCam>();
        gsh.plane = plane.GetComponent<Rigidbody>();
        gsh.planecontroler = plane.GetComponent<AeroplaneController>();
        gsh.totalLevels_Parent = Make("Levels", null, false);
        gsh.timeAllow = new[] { 120, 150, 180, 0, 0, 150, 0, 0, 240, 240, 0, 0, 120, 0, 0 };
        gsh.planeTexture = Textures("planeTexture", 1);
        gsh.truckTexture = Textures("truckTexture", 1);
        gsh.car1Texture = Textures("car1Texture", 2);
        gsh.car2Texture = Textures("car2Texture", 2);
        var fuelGauge = Make("FuelGauge", null, true, typeof(Image));
        gsh.GasFiller = Make("GasFiller", fuelGauge.transform, false, typeof(Image)).GetComponent<Image>();
        var ringsBar = Make("RingsBar", null, false);
        gsh.gotrings = Make("gotrings", ringsBar.transform, true, typeof(Text)).GetComponent<Text>();
        gsh.totalrings = Make("totalrings", ringsBar.transform, true, typeof(Text)).GetComponent<Text>();
        Fill(gsh);
        Show(gsh.gp_1, gsh.gp_2, gsh.gp_3, gsh.healthBar, gsh.RccCanvas, gsh.parkingFiller, gsh.steeringButton, gsh.SemulatorButton,
             gsh.boostButton);
        gsh.timerFiller_sprite.fillAmount = 0;
        gsh.timerFiller_plane_sprite.fillAmount = 0;
        Add<RCC_MobileButtons>(gsh.RccCanvas);
        Make("Health", gsh.healthBar.transform, true, typeof(Image));
        Add<Animation>(gsh.healthBar).enabled = false;
        Make("Timer", gsh.timeBar.transform, true, typeof(TimeScript));
        Children(gsh.countDown, 1);
        Children(gsh.countDown_car, 3, false);
        Children(gsh.planeControls, 3);
        Make("Throttle", gsh.planeControls.transform, true, typeof(Scrollbar));
        Children(gsh.planealtitudeBar, 2);
        Children(gsh.planespeedBar, 2);
        Add<Button>(gsh.boostButton);
        Make("BoostFill", gsh.boostButton.transform, true, typeof(Image));
        Make("FuelPlaneBody", gsh.FuelPlane.transform);
        Add<SWS.splineMove>(gsh.FuelPlane);

        var refuel = Make("GasFillingZone", gsh.FuelPlane.transform, true, typeof(GasFillingHandler), typeof(BoxCollider)).GetComponent<GasFillingHandler>();
        refuel.plane = plane;
        refuel.Fuelplane = gsh.FuelPlane;
        refuel.PlaneCamera = planeCam;
        Fill(refuel);
        Make("FuelGaugeFill", refuel.gasfilling_Dummy.transform, true, typeof(Image)).GetComponent<Image>().fillAmount = 0;
        Make("Pipe", refuel.cutScene.transform, true, typeof(Animation));
        Make("CutSceneCamera", refuel.cutScene.transform);
        Make("CutSceneRain", refuel.cutScene.transform, true, typeof(CameraFilterPack_Atmosphere_Rain_Pro_3D)).GetComponent<CameraFilterPack_Atmosphere_Rain_Pro_3D>().enabled = false;

        Make("Level0", gsh.totalLevels_Parent.transform, false);
        for (int level = 1; level <= 15; level++) CareerLevel(gsh, level, vehicleNo, rccCamObject, planeCam);

        gsh.challengeLevels = new GameObject[5];
        for (int number = 1; number <= 4; number++)
        {
            var levelObject = Make("Challenge" + number, null, false, typeof(ChalangeModehandler));
            var challenge = levelObject.GetComponent<ChalangeModehandler>();
            challenge.objectiveText = "Challenge " + number;
            challenge.VehicleNo = vehicleNo;
            challenge.rccCam = rccCamObject;
            challenge.ringsBar = ringsBar;
            Fill(challenge, levelObject.transform);
            Show(challenge.dummyPlaneStart);
            if (number <= 2)
            {
                var rings = Make("Rings", levelObject.transform, true, typeof(Total_Rings_Count)).GetComponent<Total_Rings_Count>();
                for (int i = 1; i <= 3; i++)
                {
                    var ring = Make("Ring" + i, rings.transform, true, typeof(Opponent_Ring_Counter));
                    Make("RingSprite", ring.transform, true, typeof(SpriteRenderer));
                    ring.GetComponent<Opponent_Ring_Counter>().total_Rings_Count = rings;
                }
            }
            gsh.challengeLevels[number] = levelObject;
        }

        gsh.freeModeLevel = Make("FreeMode", null, false, typeof(FreeModeHandler));
        var free = gsh.freeModeLevel.GetComponent<FreeModeHandler>();
        free.VehicleNo = vehicleNo;
        free.rccCam = rccCamObject;
        free.objectiveText = "Free mode";
        free.redcarTextures = Textures("redcarTexture", 2);
        free.greycarTextures = Textures("greycarTexture", 2);
        Fill(free, gsh.freeModeLevel.transform);
        Show(free.dummyPlaneStart, free.dummyTruck, free.cityMap, free.bikeFailCollider);
        for (int i = 1; i <= 3; i++)
            Fill(Make("BonusZone" + i, gsh.freeModeLevel.transform, true, typeof(FreeModeBonus), typeof(BoxCollider)).GetComponent<FreeModeBonus>(), gsh.freeModeLevel.transform);
    }

    static void CareerLevel(Gameplay_Script_Handler gsh, int number, GameObject[] vehicleNo, GameObject rccCam, GameObject planeCam)
    {
        var levelObject = Make("Level" + number, gsh.totalLevels_Parent.transform, false, typeof(LevelViewModel_Handler));
        var level = levelObject.GetComponent<LevelViewModel_Handler>();
        bool planeLevel = number == 4 || number == 5 || number == 8 || number == 15;
        level.objectiveText = "Level " + number + ": " + (planeLevel ? "take off and fly through the checkpoints" : "drive to the parking");
        level.secObjective = new[] { "Level " + number + ": fly the plane to the airport" };
        level.containsCutScene = number == 5;
        level.VehicleNo = vehicleNo;
        level.rccCam = rccCam;
        level.planecam = planeCam;
        level.isVehicleLevel = !planeLevel;
        level.No_of_Parkings = Enumerable.Range(0, 4).Select(i => Make("Parking" + i, levelObject.transform, i == 0, typeof(BoxCollider))).ToArray();
        foreach (GameObject parking in level.No_of_Parkings) parking.tag = "parking";
        Fill(level, levelObject.transform);
        level.spawnPos.localPosition = new Vector3(10, 0, 0);
        level.secondSpawnPos.localPosition = new Vector3(20, 0, 0);
        level.thirdSpawnPos.localPosition = new Vector3(30, 0, 0);
        Show(level.dummyredCar, level.dummywhiteCar, level.dummyTruck, level.dummyPlaneStart, level.cityMap, level.forklifter_ResetButton);
        for (int i = 1; i <= 3; i++)
        {
            var point = Make("CheckPoint" + i, level.checkpoins.transform, true, typeof(CheckPointDestroy), typeof(AudioSource));
            point.GetComponent<CheckPointDestroy>().ding = point.GetComponent<AudioSource>();
        }

        if (!planeLevel && number != 7 && number != 11)
        {
            Make("HitTrigger", levelObject.transform, true, typeof(HitCountTriger)).GetComponent<HitCountTriger>().Dialogue = gsh.RewardedVideoDialogue;
            Make("CarCamTriger", levelObject.transform, true, typeof(CarCamTriger)).GetComponent<CarCamTriger>().rcccam = rccCam.GetComponent<RCC_Camera>();
        }
        if (number == 3) Make("CargoBox", levelObject.transform, true, typeof(BoxFallTrigger));
        if (number == 7 || number == 11)
        {
            var trigger = Make("ForklifterTrigger", levelObject.transform, true, typeof(ForklifterTrigger)).GetComponent<ForklifterTrigger>();
            trigger.ForkLifter = vehicleNo[5];
            trigger.Box = Make("Box", levelObject.transform, false, typeof(BoxPickUpTriger));
            trigger.DummyBox = Make("DummyBox", levelObject.transform);
            GameObject lastParking = level.No_of_Parkings[1];
            lastParking.GetComponent<BoxCollider>().enabled = false;
            Make("ForkLifterParkingTriger", levelObject.transform, true, typeof(ForkLifterParkingTriger)).GetComponent<ForkLifterParkingTriger>().parking = lastParking;
            Fill(Make("ForkLifterCamTriger", levelObject.transform, true, typeof(ForkLifterCamTriger)).GetComponent<ForkLifterCamTriger>(), levelObject.transform);
        }
        if (number >= 12 && number <= 14)
        {
            Make("DriverFallTrigger", levelObject.transform, true, typeof(DriverFallLevelFail));
            var passenger = Make("Passenger", levelObject.transform, true, typeof(CharacterAnimScript), typeof(Animation));
            passenger.tag = "Passenger";
        }
        if (number == 10)
        {
            var environmentSwitch = Make("EnvironmentSwitch", levelObject.transform, true, typeof(EnvironmentSwitch)).GetComponent<EnvironmentSwitch>();
            environmentSwitch.city = gsh.environment;
            Fill(environmentSwitch, levelObject.transform);
        }
    }
}
