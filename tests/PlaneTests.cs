/*
 * Exercises the plane stage of career level 4: take-off timing, fuel drain and warnings, the
 * rewarded refuel offer, paid refuelling at the gas zone, boost, brake, crashes and checkpoints.
 * Most tests first call Fly to reach the airborne plane. They then force states by writing the
 * GasFiller image's fill amount directly or by sending enter and crash steps. Finally they check
 * active objects, timer values, sound clips and XP. Fuel reads that same image, so its fill amount
 * stands for the tank level.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlaneTests : GameTest
{
    /// <summary>Career level 4 from the menu up to the plane in the air with its time running.</summary>
    void Fly()
    {
        PlayCareer(4);
        Do("wait 4.1", "click Gameplay_Script_Handler.Ok_dailoug_pressed", "click Gameplay_Script_Handler.PlanecountDownText", "wait 4.1",
           "click Gameplay_Script_Handler.PlaneHealthTutorial");
    }

    static float Fuel { get { return Find("GasFiller").GetComponent<Image>().fillAmount; } }

    [Fact]
    public void ContinueAfterFuelRunsOutRefuelsAndHidesTheCountdown()
    {
        Fly();
        // The fill is set just above empty so the tank runs out during the next one-second wait.
        Find("GasFiller").GetComponent<Image>().fillAmount = 0.001f;
        Do("wait 1");
        Assert.True(Active("RewardedVideoDialogue_Plane"));
        Assert.False(Active("level_fail"));
        float time = Live<TimeScript>().TimerVal;
        Do("click Gameplay_Script_Handler.WatchVideoClicked", "wait 2.2");
        Assert.False(Active("RewardedVideoDialogue_Plane"));
        Assert.False(Active("countDown_car"));
        Assert.True(Active("timeBar"));
        Assert.Equal(0.5f, Fuel, 0.01);
        // Continuing adds 120 seconds to the timer, less the 2.2 seconds waited since the click.
        // For example, a timer of 250 before the click is expected near 367.8.
        Assert.Equal(time + 120 - 2.2f, Live<TimeScript>().TimerVal, 0.2);
    }

    [Fact]
    public void ClosedFuelOfferFailsTheLevelAndStaysClosed()
    {
        Fly();
        Find("GasFiller").GetComponent<Image>().fillAmount = 0.001f;
        Do("wait 1", "click Gameplay_Script_Handler.CrossButton", "wait 0.5");
        Assert.True(Active("level_fail"));
        Assert.False(Active("RewardedVideoDialogue_Plane"));
    }

    [Fact]
    public void RefuellingChecksTheXpStoredWhenTheZoneIsEntered()
    {
        PlayerPrefs.SetInt("XP", 150);
        Fly();
        Do("wait 31");
        // XP is 150 at start but is lowered to 50 just before the zone is entered. The refusal and
        // the unchanged 50 after 12 seconds show that the check uses the value present at entry.
        PlayerPrefs.SetInt("XP", 50);
        Do("enter GasFillingZone Player");
        Assert.True(Active("NotEnoughCash") && !Active("cutScene"));
        Do("wait 12");
        Assert.Equal(50, PlayerPrefs.GetInt("XP"));
    }

    [Fact]
    public void BoostRefillsAtTheSameRateEachTime()
    {
        Fly();
        Image fill = Find("BoostFill").GetComponent<Image>();
        Do("click Gameplay_Script_Handler.PlaneBoostButton", "wait 35");
        Assert.Equal(1f, fill.fillAmount);
        Assert.True(Find("boostButton").GetComponent<Button>().interactable);
        // After a full refill in 35 seconds, a second boost is read after 10.1 seconds and must
        // show 0.3. This checks that the refill rate holds on a later cycle too.
        Do("click Gameplay_Script_Handler.PlaneBoostButton", "wait 10.1");
        Assert.Equal(0.3f, fill.fillAmount, 0.01);
    }

    [Theory]
    [InlineData(0, 300f)]
    [InlineData(1, 600f)]
    public void TakeOffGivesThePlaneItsTime(int doubleTime, float seconds)
    {
        // The two data rows expect the plane time to double from 300 to 600 seconds when
        // DoubleTime is 1.
        PlayerPrefs.SetInt("DoubleTime", doubleTime);
        PlayCareer(4);
        Do("wait 4.1");
        Assert.True(Active("Plane"));
        Assert.False(Active("Level4/dummyPlaneStart"));
        Do("click Gameplay_Script_Handler.Ok_dailoug_pressed");
        Assert.True(Active("countDown"));
        // The countdown lasts about four seconds: controls are absent at 3.9 seconds and present,
        // with the health sheet, by 4.1 seconds.
        Do("click Gameplay_Script_Handler.PlanecountDownText", "wait 3.9");
        Assert.False(Active("planeControls"));
        Do("wait 0.2");
        Assert.True(Active("planeControls") && Active("planeHealthsheet"));
        Do("click Gameplay_Script_Handler.PlaneHealthTutorial");
        Assert.Equal(seconds, Live<TimeScript>().TimerVal, 0.1);
        Assert.Equal(0.6f, Find("Throttle").GetComponent<Scrollbar>().value);
    }

    [Fact]
    public void FuelWarningsRefuellerAndEmptyTankTwice()
    {
        Fly();
        Do("wait 29.8");
        Assert.False(Active("FuelPlane"));
        Do("wait 0.3");
        Assert.True(Active("FuelPlane") && Active("fuelHelp"));
        Do("wait 3");
        Assert.False(Active("fuelHelp"));
        // Expected fuel is 1 − 0.004 × 33.3 ≈ 0.867, a drain of 0.004 per second, within 0.002.
        Assert.Equal(1 - 0.004f * 33.3f, Fuel, 0.002);
        // Fill levels just above 0.5 and then 0.3 cross two thresholds in turn. The first plays
        // the mayDay clip without the warning sign, and the second shows the warning.
        Find("GasFiller").GetComponent<Image>().fillAmount = 0.501f;
        Do("wait 0.5");
        Assert.Equal("mayDay", Find("SoundManager").GetComponent<AudioSource>().clip.name);
        Assert.False(Active("fuelWarning"));
        Find("GasFiller").GetComponent<Image>().fillAmount = 0.301f;
        Do("wait 0.5");
        Assert.True(Active("fuelWarning"));
        Find("GasFiller").GetComponent<Image>().fillAmount = 0.001f;
        // The first empty tank is continued through the video. The second must not bring the video
        // offer again: the in-app fail dialogue appears between 1.4 and 1.6 seconds and the plane
        // turns kinematic.
        Do("wait 0.5", "click Gameplay_Script_Handler.WatchVideoClicked", "wait 2.2");
        Find("GasFiller").GetComponent<Image>().fillAmount = 0;
        Do("wait 1.4");
        Assert.False(Active("inappDialogue_fail"));
        Do("wait 0.2");
        Assert.True(Active("inappDialogue_fail"));
        Assert.False(Active("RewardedVideoDialogue_Plane"));
        Assert.True(Find("Plane").GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void BoostBrakeAndCamera()
    {
        Fly();
        var controller = Find("Plane").GetComponent<UnityStandardAssets.Vehicles.Aeroplane.AeroplaneController>();
        Do("click Gameplay_Script_Handler.PlaneBoostButton");
        Assert.True(controller.isBoost);
        Assert.False(Find("boostButton").GetComponent<Button>().interactable);
        // Boost must end within four seconds, and its button stays disabled while it runs.
        Do("wait 4");
        Assert.False(controller.isBoost);
        Do("click Gameplay_Script_Handler.PlaneBrakeApplied");
        Assert.True(controller.isPlaneBrake);
        Do("click Gameplay_Script_Handler.PlaneBrakeRelease");
        Assert.False(controller.isPlaneBrake);
        Find("planeCamButton").GetComponent<Toggle>().isOn = true;
        Do("click Gameplay_Script_Handler.PlaneCamSwitch");
        Assert.True(Find("PlaneCamera").GetComponent<UnityStandardAssets.Cameras.AutoCam>().onSecondTarget);
    }

    [Fact]
    public void OnlyACrashAboveTheLimitDownsThePlane()
    {
        Fly();
        // An impact of 30 does nothing and 45 only shows speed particles. At 60 the plane is
        // swapped for the crash dummy and immobilized, no input axes stay registered, and the
        // level fails 2.1 seconds later.
        Do("crash Plane 30");
        Assert.False(Active("speedparticles"));
        Do("crash Plane 45");
        Assert.True(Active("speedparticles"));
        Assert.True(Active("Plane"));
        Do("crash Plane 60");
        Assert.False(Active("Plane"));
        Assert.True(Active("DummyCrashPlane"));
        Assert.True(Find("Plane").GetComponent<UnityStandardAssets.Vehicles.Aeroplane.AeroplaneController>().immobilized);
        Assert.Empty(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.registeredAxes);
        Do("wait 2.1");
        Assert.True(Active("level_fail"));
    }

    [Fact]
    public void PropellerHitFailsAfterTheCrashIsShown()
    {
        Fly();
        // Propeller contact with an untagged object crashes the plane at once with the blast
        // sound.
        Do("enter AircraftPropeller Untagged");
        Assert.True(Active("DummyCrashPlane"));
        Assert.False(Active("Plane"));
        Assert.Equal("blast", Find("SoundManager").GetComponent<AudioSource>().clip.name);
        Do("wait 2.1");
        Assert.True(Active("level_fail"));
    }

    [Theory]
    [InlineData(150)]
    [InlineData(50)]
    public void RefuellingCostsHundredXp(int xp)
    {
        PlayerPrefs.SetInt("XP", xp);
        Fly();
        Find("GasFiller").GetComponent<Image>().fillAmount = 0.6f;
        Do("wait 31", "enter GasFillingZone Player");
        // Below 100 XP the refuel is refused and the message clears within 4 seconds. With 150 XP
        // the refuel goes ahead and leaves 50.
        if (xp < 100)
        {
            Assert.True(Active("NotEnoughCash"));
            Do("wait 4");
            Assert.False(Active("NotEnoughCash"));
            Assert.Equal(50, PlayerPrefs.GetInt("XP"));
            return;
        }
        Assert.True(Active("cutScene") && !Active("planeControls"));
        Assert.True(Find("Plane").GetComponent<Rigidbody>().isKinematic);
        // The plane is kinematic during the cutscene. After 6 seconds the tank is full and a
        // countdown runs, and control returns 3.2 seconds later.
        Do("wait 6");
        Assert.Equal(1f, Fuel, 0.001);
        Assert.True(Active("countDown_car"));
        Do("wait 3.2");
        Assert.True(Active("planeControls") && !Active("cutScene"));
        Assert.False(Find("Plane").GetComponent<Rigidbody>().isKinematic);
        Do("wait 1");
        Assert.Equal(50, PlayerPrefs.GetInt("XP"));
        // The zone's collider is expected to be off after one refuel.
        Assert.False(Find("GasFillingZone").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void CheckpointsAndTheAirportSwitch()
    {
        Fly();
        GameObject point = Find("CheckPoint1");
        Do("enter CheckPoint1 Player");
        Assert.True(point.GetComponent<AudioSource>().isPlaying);
        // Unity's overloaded equality makes a destroyed object compare equal to null, so this
        // asserts that the checkpoint is destroyed on entry after starting its sound.
        Assert.True(point == null);
        // Career level 10 is started to check the switch that hides the environment and shows the
        // airport.
        PlayCareer(10);
        Do("wait 1.1", "enter EnvironmentSwitch Player");
        Assert.False(Active("environment"));
        Assert.True(Active("Airport"));
    }
}
