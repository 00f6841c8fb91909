using UnityEngine;
using Xunit;

public class CareerTests : GameTest
{
    [Fact]
    public void G1_CareerLevelStartsWithItsVehicleAndObjective()
    {
        PlayCareer(2);
        Do("wait 0.5");
        Assert.True(Active("loadingScreenObject"));
        Assert.False(Active("objective_dailoug"));
        Assert.Equal(2, GameConstant.vehicleNo);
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

    [Fact]
    public void G2_ObjectiveOkStartsTheLevelsTime()
    {
        PlayCareer(1);
        Do("wait 1.1", "click Gameplay_Script_Handler.Ok_dailoug_pressed");
        Assert.False(Active("objective_dailoug"));
        Assert.Equal(120f, Live<TimeScript>().TimerVal, 0.1);
        Assert.False(Active("gp_1"));
        Do("wait 2");
        Assert.True(Active("gp_1"));
        Assert.Equal(118f, Live<TimeScript>().TimerVal, 0.1);
    }
}

public class HandoverTests : GameTest
{
    [Fact]
    public void Level9TruckTakesOverAtTheThirdParking()
    {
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
}
