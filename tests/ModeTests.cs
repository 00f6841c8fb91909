/*
 * Checks what each menu entry starts. The challenge button loads Level1 with a challenge, a ring
 * bar and one of two cars. The truck button goes through a loading screen into free mode with the
 * truck. Each test launches the game, drives it with step strings, then asserts which objects are
 * active and what the saved preferences hold.
 */
using UnityEngine;
using Xunit;

public class ModeTests : GameTest
{
    [Fact]
    public void ChallengeLevelStartsFromTheMenu()
    {
        Launch();
        Do("wait 2.5", "click Menus_Script_Handler.PlayLevel_challenge 1", "wait 2.1");
        Assert.Equal("Level1", Engine.activeScene);
        Assert.True(Active("Challenge1"));
        Assert.True(Active("RingsBar"));
        Assert.True(Active("RedCar") || Active("WhiteCar"));
        Assert.False(Active("healthBar"));
        Assert.True(Active("objective_dailoug"));
        Do("click Gameplay_Script_Handler.Ok_dailoug_pressed");
        // Once the objective dialogue is dismissed, the challenge timer is expected at 200
        // seconds, within 0.1.
        Assert.Equal(200f, Live<TimeScript>().TimerVal, 0.1);
    }

    [Fact]
    public void TruckModeStartsFreeModeWithTheTruck()
    {
        Launch();
        Do("wait 2.5", "click Menus_Script_Handler.TruckMode", "wait 1");
        Assert.True(Active("loadingScreenObject"));
        // The loading screen is still up at 1 second and must be gone after 2.1 seconds in all.
        Do("wait 1.1");
        Assert.False(Active("loadingScreenObject"));
        Assert.True(Active("FreeMode"));
        Assert.True(Active("Truck"));
        Assert.Equal(2, GameConstant.vehicleNo);
        Assert.False(Active("healthBar"));
        Assert.False(Active("Level1"));
    }

    [Fact]
    public void EachWayIntoLevel1SetsItsOwnMode()
    {
        Launch();
        Do("wait 2.5", "click Menus_Script_Handler.TruckMode", "wait 2.5", "click Gameplay_Script_Handler.home", "wait 2.5",
           "click Menus_Script_Handler.playButton", "click Menus_Script_Handler.PlayLevel 1", "wait 1.1");
        Assert.True(Active("Level1"));
        Assert.False(Active("FreeMode"));
        // Picking career level 1 after going home from truck mode must reset the saved mode to 0.
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstant.ModePref));
        Do("click Gameplay_Script_Handler.home", "wait 2.5", "click Menus_Script_Handler.PlayLevel_challenge 4", "wait 2.1");
        Assert.True(Active("Challenge4"));
        Assert.False(Active("Level1") || Active("RingsBar"));
    }

    [Fact]
    public void ChallengeCarIsEitherCar()
    {
        Launch();
        Do("wait 2.5", "click Menus_Script_Handler.PlayLevel_challenge 4");
        bool red = false, white = false;
        // The car is picked at random, so eight fixed seeds are tried. The test passes only if
        // some restart gives vehicle 0 with the red car and some restart gives vehicle 1 with the
        // white car.
        for (int seed = 0; seed < 8; seed++)
        {
            Random.InitState(seed);
            Do("click Gameplay_Script_Handler.restart_game_play", "wait 0.1");
            red |= GameConstant.vehicleNo == 0 && Active("RedCar");
            white |= GameConstant.vehicleNo == 1 && Active("WhiteCar");
        }
        Assert.True(red && white);
    }
}
