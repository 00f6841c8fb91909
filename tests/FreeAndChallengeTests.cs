/*
 * Exercises free mode, the numbered challenges and purchases made from the gameplay screen by
 * launching the menu and replaying clicks, trigger entries and waits. Free mode is reached through
 * the menu's truck mode button and then restarted after the vehicle mode pref is rewritten, so the
 * restarted scene is the one inspected. Challenges open with the challenge unlock pref preset.
 * Purchase tests flip GSSInAppPurchases.paidForTests, which every test starts with false. Unpaid
 * clicks must leave prefs untouched, while paid ones must save and return to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FreeModeTests : GameTest
{
    /// <summary>Free mode from the menu, then restarted with the vehicle mode given.</summary>
    void Free(int vehicleMode)
    {
        Launch();
        Do("wait 2.5", "click Menus_Script_Handler.TruckMode");
        // The pref is written after the first load. Only the restart that follows builds the scene
        // with this mode.
        PlayerPrefs.SetInt(GameConstant.VehicleModePref, vehicleMode);
        Do("click Gameplay_Script_Handler.restart_game_play", "wait 0.1");
    }

    [Theory]
    [InlineData(0, "WhiteCar")]
    [InlineData(2, "stunts")]
    [InlineData(3, "Truck")]
    public void FreeModeGroundVehicles(int vehicleMode, string shown)
    {
        // vehicle_no is set here because GameTest's constructor resets GameConstant's non-string
        // statics to defaults. Only mode 2 is expected without the bike fail collider. The 300
        // second wait shows that free mode neither fails nor shows a timer.
        GameConstant.vehicle_no = 3;
        Free(vehicleMode);
        Assert.True(Active(shown));
        Assert.Equal(vehicleMode == 2, !Active("bikeFailCollider"));
        Do("wait 2", "click Gameplay_Script_Handler.Ok_dailoug_pressed", "wait 300");
        Assert.False(Active("level_fail") || Active("timeBar"));
    }

    [Fact]
    public void FreeModeCarHasItsLightsOnAtNight()
    {
        GameConstant.vehicle_no = 0;
        Free(0);
        bool night = false;
        // Reseeding Unity's random generator before each of eight restarts varies whether the
        // level rolls night. Every run must match the red car's night lights to isNight, and at
        // least one seed must produce night, so the lights-on case is actually seen.
        for (int seed = 0; seed < 8; seed++)
        {
            Random.InitState(seed);
            Do("click Gameplay_Script_Handler.restart_game_play", "wait 0.1");
            Assert.Equal(Gameplay_Script_Handler.gsh.isNight, Find("RedCar/RedCar_0/NightLights").activeSelf);
            night |= Gameplay_Script_Handler.gsh.isNight;
        }
        Assert.True(night);
    }

    [Fact]
    public void FreeModePlaneHasNoFuelOrTime()
    {
        Free(1);
        Assert.True(Active("Planedata"));
        Do("wait 4", "click Gameplay_Script_Handler.Ok_dailoug_pressed");
        Assert.True(Active("Plane") && Active("countDown"));
        Do("click Gameplay_Script_Handler.PlanecountDownText", "wait 4.1", "click Gameplay_Script_Handler.PlaneHealthTutorial", "wait 40");
        Assert.True(Active("planeControls"));
        Assert.False(Active("GasFiller") || Active("FuelPlane") || Active("timeBar"));
        Assert.False(Find("FuelGauge").GetComponent<Image>().enabled);
    }

    [Fact]
    public void BonusZonePaysTwentyXpOnceAndCarResets()
    {
        // Starting from 140 XP, a single zone entry must leave 160, a 20 XP payout. After about
        // two seconds the zone is destroyed, and Unity's overloaded equality then reports it as
        // null.
        PlayerPrefs.SetInt("XP", 140);
        Free(3);
        GameObject zone = Find("BonusZone1");
        Do("enter BonusZone1 Player");
        Assert.Equal(160, PlayerPrefs.GetInt("XP"));
        Assert.True(Active("FreeMode/cashtext"));
        Do("wait 2.1");
        Assert.True(zone == null);
        // An upward velocity is forced so that ResetCar can be seen zeroing it.
        Find("Truck").GetComponent<Rigidbody>().velocity = new Vector3(0, 5, 0);
        Do("click FreeModeHandler.ResetCar");
        Assert.Equal(0f, Find("Truck").GetComponent<Rigidbody>().velocity.sqrMagnitude);
    }
}

public class ChallengeTests : GameTest
{
    void Challenge(int level, int unlocked = 1)
    {
        // unlocked defaults to 1, so only the first challenge is open unless a test passes a
        // higher count.
        PlayerPrefs.SetInt(GameConstant.unlockLevel_challengPrefs, unlocked);
        Launch();
        Do("wait 2.5", "click Menus_Script_Handler.PlayLevel_challenge " + level);
    }

    [Fact]
    public void EveryRingCountsAndTheLastCompletes()
    {
        Challenge(2);
        // Ring1 is entered twice, yet the count reads 2 after Ring2, so each ring counts once and
        // then disappears. The third of three rings completes the level.
        Do("wait 2.1", "enter Ring1 Player", "enter Ring1 Player", "enter Ring2 Player");
        Assert.Equal("2", Find("gotrings").GetComponent<Text>().text);
        Assert.Equal("3", Find("totalrings").GetComponent<Text>().text);
        Assert.False(Active("Ring1") || Active("level_complete"));
        Do("enter Ring3 Player");
        Assert.True(Active("level_complete"));
    }

    [Fact]
    public void ChallengeThreeFliesThePlane()
    {
        Challenge(3);
        Do("wait 4.1");
        // Challenge 3 sets vehicleNo to 4 and shows the plane, with the ring and health bars
        // hidden.
        Assert.Equal(4, GameConstant.vehicleNo);
        Assert.True(Active("Plane") && !Active("RingsBar") && !Active("healthBar"));
        Do("click Gameplay_Script_Handler.Ok_dailoug_pressed");
        Assert.True(Active("countDown"));
        Assert.True(Active("Challenge3/checkpoins"));
    }

    [Fact]
    public void ChallengeAndFreeModeShowTheirOwnObjective()
    {
        Challenge(1);
        Do("wait 2.1");
        Assert.Equal("Challenge 1", Find("objectives").GetComponent<Text>().text);
        Do("click Gameplay_Script_Handler.home", "wait 0.1", "click Menus_Script_Handler.TruckMode", "wait 2.1");
        Assert.Equal("Free mode", Find("objectives").GetComponent<Text>().text);
    }

    [Fact]
    public void ParkedPlaneChallengeCompletesWithoutTheCareerCompletionCamera()
    {
        Challenge(3, 3);
        // With three challenges open, parking the plane in challenge 3 completes it without
        // further steps and raises the unlock pref to 4.
        Do("wait 4.1", "click Gameplay_Script_Handler.Ok_dailoug_pressed", "click Gameplay_Script_Handler.VehicleParked true");
        Assert.True(Active("level_complete"));
        Assert.Equal(4, PlayerPrefs.GetInt(GameConstant.unlockLevel_challengPrefs));
    }

    [Fact]
    public void PlaneChallengeContinuesAfterTheFuelVideo()
    {
        Challenge(3);
        Do("wait 4.1", "click Gameplay_Script_Handler.Ok_dailoug_pressed", "click Gameplay_Script_Handler.PlanecountDownText", "wait 4.1",
           "click Gameplay_Script_Handler.PlaneHealthTutorial");
        // Nearly emptying the fuel gauge brings up the rewarded fuel dialog. After the video the
        // gauge is back at half, and the timer reads 300 - 1 + 120 - 2.2, about 416.8, so the
        // video adds 120 seconds.
        Find("GasFiller").GetComponent<Image>().fillAmount = 0.001f;
        Do("wait 1", "click Gameplay_Script_Handler.WatchVideoClicked", "wait 2.2");
        Assert.False(Active("RewardedVideoDialogue_Plane"));
        Assert.Equal(0.5f, Find("GasFiller").GetComponent<Image>().fillAmount, 0.01);
        Assert.Equal(300 - 1 + 120 - 2.2f, Live<TimeScript>().TimerVal, 0.2);
    }

    [Theory]
    [InlineData(1, 1, 2)]
    [InlineData(2, 3, 3)]
    [InlineData(4, 4, 4)]
    public void FinishingTheHighestOpenChallengeOpensTheNext(int level, int unlocked, int after)
    {
        // With DoubleTime owned, the challenge timer starts at 400. The cases show the unlock pref
        // rising only when the finished level is the highest open one: 1 of 1 opens 2, 2 of 3
        // stays at 3, and 4 of 4 stays at 4.
        PlayerPrefs.SetInt("DoubleTime", 1);
        Challenge(level, unlocked);
        Do("wait 2.1", "click Gameplay_Script_Handler.Ok_dailoug_pressed");
        Assert.Equal(400f, Live<TimeScript>().TimerVal, 0.1);
        Do("click Gameplay_Script_Handler.level_complete_dailoug");
        Assert.Equal(after, PlayerPrefs.GetInt(GameConstant.unlockLevel_challengPrefs));
    }
}

public class GameplayPurchaseTests : GameTest
{
    [Fact]
    public void UnpaidGameplayPurchasesChangeNothing()
    {
        PlayCareer(1);
        Do("wait 1.1", "click Gameplay_Script_Handler.RemoveDamageClick", "click Gameplay_Script_Handler.DoubleTimeClicked",
           "click Gameplay_Script_Handler.UnlockEverythingButtonPressed", "click Gameplay_Script_Handler.unlockAllLevelsButtonPressed");
        // After the unpaid clicks the scene is still Level1, each purchase pref is zero and the
        // level unlock is still 1.
        Assert.Equal("Level1", Engine.activeScene);
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveDamage") + PlayerPrefs.GetInt("DoubleTime") + PlayerPrefs.GetInt("unLockCar1"));
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstant.unlockLevelsPref));
    }

    [Theory]
    [InlineData("RemoveDamageClick", "RemoveDamage")]
    [InlineData("DoubleTimeClicked", "DoubleTime")]
    [InlineData("UnlockEverythingButtonPressed", "unLockCar4")]
    [InlineData("unlockAllLevelsButtonPressed", "Challenges Unlocked")]
    public void PaidGameplayPurchaseSavesAndReturnsToTheMenu(string button, string saved)
    {
        PlayCareer(1);
        Do("wait 1.1");
        // The paid flag is set only after the level has loaded, so the purchase click is the first
        // thing to see it.
        GSSInAppPurchases.paidForTests = true;
        Do("click Gameplay_Script_Handler." + button, "wait 0.1");
        Assert.True(PlayerPrefs.GetInt(saved) > 0);
        Assert.Equal("Main_Menu", Engine.activeScene);
        Assert.True(Active("level_selection"));
    }

    [Fact]
    public void OwnedPurchasesDisableTheirButtons()
    {
        // Every purchase is preset as owned and UnlockAllTruckMech runs before the level opens, so
        // each gameplay purchase button must load non-interactable.
        PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 15);
        PlayerPrefs.SetInt(GameConstant.unlockLevel_challengPrefs, 4);
        PlayerPrefs.SetInt("DoubleTime", 1);
        PlayerPrefs.SetInt("RemoveDamage", 1);
        Launch();
        Live<VehicleSelection>().UnlockAllTruckMech();
        Do("wait 2.5", "click Menus_Script_Handler.playButton", "click Menus_Script_Handler.PlayLevel 1");
        Assert.False(Live<Gameplay_Script_Handler>().unlockeverythingButton.interactable);
        Assert.False(Find("unlocklevelsButton").GetComponent<Button>().interactable);
        Assert.False(Find("doubletimeButton").GetComponent<Button>().interactable);
        Assert.False(Find("removeDamageButton").GetComponent<Button>().interactable);
    }
}
