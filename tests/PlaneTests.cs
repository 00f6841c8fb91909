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
        Assert.Equal(time + 120 - 2.2f, Live<TimeScript>().TimerVal, 0.2);
    }

    [Fact]
    public void BoostRefillsAtTheSameRateEachTime()
    {
        Fly();
        Image fill = Find("BoostFill").GetComponent<Image>();
        Do("click Gameplay_Script_Handler.PlaneBoostButton", "wait 35");
        Assert.Equal(1f, fill.fillAmount);
        Assert.True(Find("boostButton").GetComponent<Button>().interactable);
        Do("click Gameplay_Script_Handler.PlaneBoostButton", "wait 10.1");
        Assert.Equal(0.3f, fill.fillAmount, 0.01);
    }
}
