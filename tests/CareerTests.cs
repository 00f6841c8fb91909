/*
 * Plays career levels through the GameTest helpers on the stub engine and checks what the game's
 * scripts do: a level's start and timer, vehicle handovers at parkings, the ways a level ends and
 * what it pays or unlocks, damage with the rewarded-video and in-app offers, and the control,
 * camera and drive-mode buttons. Tests set any PlayerPrefs they need before PlayCareer, then
 * alternate Do steps, written as command strings for waits, clicks on Gameplay_Script_Handler
 * members, key presses and trigger enters or stays, with assertions on active objects, prefs, time
 * scale and script fields. Timings are pinned by one check just before and one just after the
 * expected moment.
 */
using UnityEngine;
using Xunit;

public class CareerTests : GameTest
{
    [Fact]
    public void CareerLevelStartsWithItsVehicleAndObjective()
    {
        // Level 2 is expected to start at night with the truck as vehicle 2, its dummy hidden and
        // Simulator driving; the waits of 0.5 s and then 0.6 s more place the end of the loading
        // screen between 0.5 s and 1.1 s, when the objective dialog takes over.
        PlayCareer(2);
        Do("wait 0.5");
        Assert.True(Active("loadingScreenObject"));
        Assert.False(Active("objective_dailoug"));
        Assert.Equal(2, GameConstant.vehicleNo);
        Assert.True(Gameplay_Script_Handler.gsh.isNight);
        Assert.True(Active("Truck"));
        Assert.False(Active("Level2/dummyTruck"));
        Assert.True(Active("rccControls"));
        Assert.Equal(RCC_Settings.BehaviorType.Simulator, RCC_Settings.instance.behaviorType);
        Do("wait 0.6");
        Assert.False(Active("loadingScreenObject"));
        Assert.True(Active("objective_dailoug"));
        Assert.Equal("Level 2: drive to the parking", Find("objectives").GetComponent<UnityEngine.UI.Text>().text);
        Assert.StartsWith("gpSound", Find("SoundManager/Music").GetComponent<AudioSource>().clip.name);
    }

    [Theory]
    [InlineData(0, 120f)]
    [InlineData(1, 240f)]
    public void ObjectiveOkStartsTheLevelsTime(int doubleTime, float seconds)
    {
        // DoubleTime 0 gives 120 s on the timer and 1 gives 240 s; counting starts only at OK, so
        // two seconds later it must read 118 or 238 within 0.1, and gp_1 must have appeared in
        // between.
        PlayerPrefs.SetInt("DoubleTime", doubleTime);
        PlayCareer(1);
        Do("wait 1.1", "click Gameplay_Script_Handler.Ok_dailoug_pressed");
        Assert.False(Active("objective_dailoug"));
        Assert.Equal(seconds, Live<TimeScript>().TimerVal, 0.1);
        Assert.False(Active("gp_1"));
        Do("wait 2");
        Assert.True(Active("gp_1"));
        Assert.Equal(seconds - 2, Live<TimeScript>().TimerVal, 0.1);
    }
}

public class HandoverTests : GameTest
{
    [Fact]
    public void Level9TruckTakesOverAtTheThirdParking()
    {
        // Each non-final VehicleParked click is a handover: the first brings in the white car as
        // vehicle 1, the second the truck as vehicle 2, with both cars hidden and Parking2 shown.
        PlayCareer(9);
        Do("wait 1.1", "click Gameplay_Script_Handler.VehicleParked false");
        Assert.Equal(1, GameConstant.vehicleNo);
        Assert.True(Active("WhiteCar"));
        Do("click Gameplay_Script_Handler.VehicleParked false");
        Assert.Equal(2, GameConstant.vehicleNo);
        Assert.True(Active("Truck"));
        Assert.False(Active("RedCar") || Active("WhiteCar"));
        Assert.True(Active("Level9/Parking2"));
    }

    [Fact]
    public void Level11WhiteCarTakesOverAndIsHiddenAtTheThirdParking()
    {
        // In level 11 the camera must follow the white car after the first handover, and the
        // second one hides that car and shows dummyPlaneStart.
        PlayCareer(11);
        Do("wait 1.1", "click Gameplay_Script_Handler.VehicleParked false");
        Assert.True(Active("WhiteCar"));
        Assert.Equal(Find("WhiteCar"), Find("RCCCamera").GetComponent<RCC_Camera>().playerCar);
        Do("click Gameplay_Script_Handler.VehicleParked false");
        Assert.False(Active("WhiteCar"));
        Assert.True(Active("Level11/dummyPlaneStart"));
    }
}

public class LevelEndTests : GameTest
{
    [Fact]
    public void TimeRunningOutFailsTheLevel()
    {
        PlayCareer(1);
        // With the 120 s timer started at OK, the level must still run after 119.8 s and have
        // failed by 120.1 s, with the time bar gone and the failure recorded in the analytics
        // stub's events list.
        Do("wait 1.1", "click Gameplay_Script_Handler.Ok_dailoug_pressed", "wait 119.8");
        Assert.False(Active("level_fail"));
        Do("wait 0.3");
        Assert.True(Active("level_fail"));
        Assert.False(Active("timeBar"));
        Assert.Contains("failed CareerMode Level 1", CustomAnalytics.events);
    }

    [Fact]
    public void PauseResumeRestartAndHome()
    {
        PlayCareer(1);
        Do("wait 1.1", "key Escape");
        Assert.True(Active("pause_dailoug"));
        Assert.True(Time.timeScale < 0.001f);
        // The AudioSource stub's Pause clears isPlaying and UnPause sets it again, so this flag
        // shows the music pausing and resuming with the game.
        Assert.False(Find("SoundManager/Music").GetComponent<AudioSource>().isPlaying);
        Do("click Gameplay_Script_Handler.resume_game_play");
        Assert.False(Active("pause_dailoug"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Find("SoundManager/Music").GetComponent<AudioSource>().isPlaying);
        Do("click Gameplay_Script_Handler.pause_game_play", "click Gameplay_Script_Handler.restart_game_play");
        Assert.Equal("Level1", Engine.activeScene);
        Assert.False(Active("pause_dailoug"));
        Assert.Equal(1f, Time.timeScale);
        // The stub's LoadScene only records the name and Engine.Frame switches scenes at the end
        // of a frame, so a short wait comes before activeScene is read.
        Do("click Gameplay_Script_Handler.home", "wait 0.1");
        Assert.Equal("Main_Menu", Engine.activeScene);
        Assert.True(Active("main_menu_screen"));
        Assert.False(Active("level_selection"));
    }

    [Fact]
    public void ParkingHandsOverThenCompletes()
    {
        PlayCareer(1);
        // VehicleParked false is a handover that should place the white car at (20, 0, 0) under
        // the camera; true is the final parking, which hides the controls, stops the engine, shows
        // the complete camera within 1 s and the complete dialog only between 1 s and 4 s later.
        Do("wait 1.1", "click Gameplay_Script_Handler.VehicleParked false");
        Assert.True(Active("Level1/Parking1"));
        Assert.True(Active("WhiteCar"));
        // Positions are compared as strings because the Vector3 stub prints two decimals, which
        // rounds small float differences away.
        Assert.Equal(new Vector3(20, 0, 0).ToString(), Find("WhiteCar").transform.position.ToString());
        Assert.Equal(Find("WhiteCar"), Find("RCCCamera").GetComponent<RCC_Camera>().playerCar);
        Do("click Gameplay_Script_Handler.VehicleParked true");
        Assert.False(Active("rccControls"));
        Assert.False(Find("WhiteCar").GetComponent<RCC_CarControllerV3>().engineRunning);
        Do("wait 1");
        Assert.True(Active("Level1/levelcompletecam"));
        Assert.False(Active("level_complete"));
        Do("wait 3");
        Assert.True(Active("level_complete"));
    }

    [Fact]
    public void CompletingTheHighestLevelUnlocksTheNextAndPaysXp()
    {
        // From 100 XP a completion must pay 180, the same 180 the video test sees from 0, giving
        // 280, shown with three leading spaces; finishing level 3 must store 4 as the unlocked
        // level and open the rate dialog.
        PlayerPrefs.SetInt("XP", 100);
        PlayCareer(3);
        Do("wait 1.1", "click Gameplay_Script_Handler.level_complete_dailoug", "wait 0.5");
        Assert.Equal(4, PlayerPrefs.GetInt(GameConstant.unlockLevelsPref));
        Assert.True(Active("level_complete"));
        Assert.True(Active("rate_us_dialoug"));
        Assert.Equal("levelComplete", Find("SoundManager/LevelEnd").GetComponent<AudioSource>().clip.name);
        Do("wait 0.5");
        Assert.Equal(280, PlayerPrefs.GetInt("XP"));
        Assert.Equal("   280", Find("Xptext").GetComponent<UnityEngine.UI.Text>().text);
        Do("click Gameplay_Script_Handler.level_fail_dailoug");
        Assert.False(Active("level_fail"));
        // Rating must set RatedByUser to 1, next must then open the in-app dialog, and its cross
        // must lead back to the menu on level selection.
        Do("click Gameplay_Script_Handler.rateUSButton", "click Gameplay_Script_Handler.not_now_rate", "click Gameplay_Script_Handler.next_button_pressed");
        Assert.Equal(1, PlayerPrefs.GetInt("RatedByUser"));
        Assert.True(Active("inappDialogue_complete"));
        Do("click Gameplay_Script_Handler.InApp_Dialogue_Complete_Cross", "wait 0.1");
        Assert.Equal("Main_Menu", Engine.activeScene);
        Assert.True(Active("level_selection"));
    }

    [Fact]
    public void ReplayingAnEarlierLevelUnlocksNothing()
    {
        // With 5 already unlocked, completing level 2 must leave 5, show no rate dialog and leave
        // the time scale under 0.001.
        PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 5);
        PlayCareer(2);
        Do("wait 1.1", "click Gameplay_Script_Handler.level_complete_dailoug", "wait 2");
        Assert.Equal(5, PlayerPrefs.GetInt(GameConstant.unlockLevelsPref));
        Assert.False(Active("rate_us_dialoug"));
        Assert.True(Time.timeScale < 0.001f);
        Do("click Gameplay_Script_Handler.next_button_pressed", "wait 0.1");
        Assert.Equal("Main_Menu", Engine.activeScene);
        Assert.True(Active("level_selection"));
    }

    /// <summary>
    /// Each case gives a level, a command that should fail it and the seconds until the fail
    /// screen: with a delay the screen must not be up right after the command, with 0 it must be up
    /// at once.
    /// </summary>
    [Theory]
    [InlineData(3, "enter CargoBox Road", 3)]
    [InlineData(12, "enter Passenger Untagged", 2.5)]
    [InlineData(12, "enter DriverFallTrigger Driver", 2)]
    [InlineData(1, "click Gameplay_Script_Handler.CrossButton", 0)]
    [InlineData(1, "click Gameplay_Script_Handler.InApp_Dialogue_Cross", 0)]
    public void EachWayToFailEndsTheLevelOnce(int level, string command, float delay)
    {
        PlayCareer(level);
        Do("wait 1.1", command);
        Assert.Equal(delay > 0, !Active("level_fail"));
        // InvariantCulture writes 2.5 as "2.5" in the command, where a culture with a decimal
        // comma would write "2,5".
        Do("wait " + delay.ToString(System.Globalization.CultureInfo.InvariantCulture));
        Assert.True(Active("level_fail"));
        Assert.False(Active("Level" + level));
        Assert.Equal("levelFail", Find("SoundManager/LevelEnd").GetComponent<AudioSource>().clip.name);
        // A later complete click must not open the complete dialog, and the stored unlocked level
        // must equal the failed level.
        Do("click Gameplay_Script_Handler.level_complete_dailoug");
        Assert.False(Active("level_complete"));
        Assert.Equal(level, PlayerPrefs.GetInt(GameConstant.unlockLevelsPref));
    }
}

public class DamageTests : GameTest
{
    /// <summary>
    /// The Image stub clamps fillAmount to 0..1, so Health stays in that range however many hits
    /// land.
    /// </summary>
    static float Health { get { return Find("healthBar/Health").GetComponent<UnityEngine.UI.Image>().fillAmount; } }

    static void Hit(int times, string tag = "Untagged") { for (int i = 0; i < times; i++) Commands.Run("enter HitTrigger " + tag); }

    [Fact]
    public void DamageOffersAVideoFirstThenTheInAppDialog()
    {
        PlayCareer(1);
        Do("wait 1.1", "click Gameplay_Script_Handler.Ok_dailoug_pressed");
        // 12 hits must leave 0.4 here and 2 Player hits leave 0.9 in the truck test, both 0.05 a
        // hit from full; at 20 hits health is 0 and the video offer must show between 1.7 s and
        // 1.8 s later, with the time bar hidden.
        Hit(12);
        Assert.Equal(0.4f, Health, 0.001);
        Assert.True(Find("healthBar").GetComponent<Animation>().enabled);
        Hit(8);
        Do("wait 1.7");
        Assert.False(Active("RewardedVideoDialogue"));
        Do("wait 0.1");
        Assert.True(Active("RewardedVideoDialogue"));
        Assert.False(Active("timeBar"));
        Do("click Gameplay_Script_Handler.WatchVideoClicked", "wait 2.2");
        // After the video's continue, 20 more hits must bring up the in-app dialog instead of a
        // second video offer within 1.6 s.
        Hit(20);
        Do("wait 1.6");
        Assert.True(Active("inappDialogue_fail"));
        Assert.False(Active("RewardedVideoDialogue"));
    }

    [Fact]
    public void TruckTakesDamageOnlyFromThePlayer()
    {
        // On level 2, untagged hits must leave health full and only hits tagged Player may cost
        // health.
        PlayerPrefs.SetInt("RemoveDamage", 0);
        PlayCareer(2);
        Do("wait 1.1");
        Hit(2);
        Assert.Equal(1f, Health);
        Hit(2, "Player");
        Assert.Equal(0.9f, Health, 0.001);
    }

    [Fact]
    public void RemoveDamageHidesHealthAndTakesNone()
    {
        PlayerPrefs.SetInt("RemoveDamage", 1);
        PlayCareer(1);
        Do("wait 1.1");
        Assert.False(Active("healthBar"));
        Hit(3);
        Assert.Equal(1f, Health);
    }

    [Fact]
    public void VideoContinuesTheCarAndDoublesTheReward()
    {
        PlayCareer(1);
        Do("wait 1.1", "click Gameplay_Script_Handler.Ok_dailoug_pressed");
        Hit(20);
        // The timer is read right after the hits; the video must add 60 s to it within 0.2 and set
        // health to 0.7, after a countdown that shows 1 s after the click and is gone 1.2 s later.
        float time = Find("Timer").GetComponent<TimeScript>().TimerVal;
        Do("wait 2", "click Gameplay_Script_Handler.WatchVideoClicked", "wait 1");
        Assert.True(Active("countDown_car"));
        Do("wait 1.2");
        Assert.False(Active("countDown_car"));
        Assert.Equal(0.7f, Health, 0.001);
        Assert.Equal(time + 60, Live<TimeScript>().TimerVal, 0.2);
        Assert.True(Active("rccControls"));
        Do("click Gameplay_Script_Handler.level_complete_dailoug", "wait 1");
        Assert.Equal(180, PlayerPrefs.GetInt("XP"));
        Do("click Gameplay_Script_Handler.WatchVideoClicked_DoubleReward");
        // In the stub, scaled time advances by deltaTime, which is 0 at a zero scale, so no
        // WaitForSeconds can finish while a completion leaves the scale near 0, as the replay test
        // shows; at 1, the one-second wait lets scaled-time steps run before XP must read 360,
        // twice 180.
        Time.timeScale = 1;
        Do("wait 1");
        Assert.Equal(360, PlayerPrefs.GetInt("XP"));
    }
}

public class ControlTests : GameTest
{
    [Fact]
    public void ControlsCameraAndDriveModes()
    {
        PlayCareer(1);
        // controller must be 2 for steering, 0 for arrows and 1 for tilt; after steering only the
        // arrows button may show, after arrows only the tilt button.
        Do("wait 1.1", "click Gameplay_Script_Handler.SteeringControlsActive");
        var buttons = Find("RccCanvas").GetComponent<RCC_MobileButtons>();
        Assert.Equal(2, buttons.controller);
        Assert.True(Active("arrowButton") && !Active("steeringButton") && !Active("tiltButton"));
        Do("click Gameplay_Script_Handler.ArrowsControlsActive");
        Assert.Equal(0, buttons.controller);
        Assert.True(Active("tiltButton") && !Active("arrowButton"));
        Do("click Gameplay_Script_Handler.TiltControlsActive", "click Gameplay_Script_Handler.ChangeCameraButton");
        Assert.Equal(1, buttons.controller);
        Assert.Equal(1, buttons.cameraMode);
        var camera = Find("RCCCamera").GetComponent<RCC_Camera>();
        // Fun driving must give camera height 2 and show the simulator button, which in turn must
        // give SemiArcade, not Simulator, with camera distance 8.
        Do("click Gameplay_Script_Handler.SwitchDriveFun");
        Assert.Equal(RCC_Settings.BehaviorType.Fun, RCC_Settings.instance.behaviorType);
        Assert.Equal(2f, camera.height);
        Assert.True(Active("SemulatorButton") && !Active("FunButton"));
        Do("click Gameplay_Script_Handler.SwitchDriveSImulator");
        Assert.Equal(RCC_Settings.BehaviorType.SemiArcade, RCC_Settings.instance.behaviorType);
        Assert.Equal(8f, camera.distance);
        // Staying in CarCamTriger as Player must set the camera height to 2.7, and leaving it 3.5.
        Do("stay CarCamTriger Player");
        Assert.Equal(2.7f, camera.height);
        Do("exit CarCamTriger Player");
        Assert.Equal(3.5f, camera.height);
        // The velocity is set by hand first so that the reset has something to clear; sqrMagnitude
        // 0 means all three parts are 0.
        Find("RedCar").GetComponent<Rigidbody>().velocity = new Vector3(3, 0, 0);
        Do("click Gameplay_Script_Handler.ResetCarButton");
        Assert.Equal(0f, Find("RedCar").GetComponent<Rigidbody>().velocity.sqrMagnitude);
    }
}
