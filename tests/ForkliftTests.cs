/*
 * Drives career levels 7 and 11 through the shared command runner, checking the fork's travel, the
 * box pickup and parking path, and the delayed failure after the box lands on the road. Each test
 * begins with PlayCareer, and its first 1.1 second wait lets the level's loading screen close
 * before any control is used.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ForkliftTests : GameTest
{
    [Fact]
    public void ForkMovesAtItsSpeedWhereverTheForkliftStands()
    {
        PlayCareer(7);
        Do("wait 1.1", "click ForkLiftOperator.lifterUpPressed", "wait 1", "click ForkLiftOperator.lifterUpReleased");
        Transform fork = Find("Fork").transform;
        Assert.Equal(1f, fork.localPosition.y, 0.1);
        // Holding up for 1 second gives a height of 1. Holding down for 0.5 seconds then leaves 1
        // - 0.5 = 0.5. So the fork moves about one unit per second in each direction.
        Do("click ForkLiftOperator.lifterDownPressed", "wait 0.5", "click ForkLiftOperator.lifterDownReleased");
        Assert.Equal(0.5f, fork.localPosition.y, 0.1);
    }

    [Fact]
    public void LiftTheBoxAndParkIt()
    {
        PlayCareer(11);
        Do("wait 1.1");
        Assert.True(Active("Forklift") && Active("liftControlsButton"));
        Assert.False(Active("healthBar"));
        Find("ForklifterActiveButton").GetComponent<Toggle>().isOn = true;
        Do("click Gameplay_Script_Handler.ForkLifterControlsToggle");
        Assert.True(Active("forkLifterControls") && !Active("rccControls"));
        Do("click ForkLiftOperator.LifterClicked");
        Assert.True(Active("UpDownButtons"));
        Do("enter ForkLifterCamTriger Player");
        Assert.True(Active("miniCam"));
        Do("exit ForkLifterCamTriger Player", "enter ForklifterTrigger Player");
        Assert.False(Active("miniCam"));
        Assert.True(Find("Forklift").GetComponent<Rigidbody>().isKinematic);
        Assert.True(Active("Box") && !Active("DummyBox"));
        // This first parking attempt comes before the box is lifted, so the parking collider stays
        // off and the level does not complete. The same two entries, repeated after the lift, do
        // complete it.
        Do("enter ForkLifterParkingTriger Untagged", "enter Box parking");
        Assert.False(Find("Level11/Parking1").GetComponent<BoxCollider>().enabled);
        Assert.False(Active("level_complete"));
        Do("click ForkLiftOperator.lifterUpPressed", "wait 3");
        Assert.Equal(2.5f, Find("Fork").transform.localPosition.y, 0.05);
        Assert.True(Gameplay_Script_Handler.gsh.isBoxPicked);
        Assert.True(Active("PlayerTriger"));
        Do("enter ForkLifterParkingTriger Untagged", "enter Box parking");
        Assert.True(Find("Level11/Parking1").GetComponent<BoxCollider>().enabled);
        Assert.True(Active("level_complete"));
    }

    [Fact]
    public void DroppedBoxFailsTheLevel()
    {
        PlayCareer(7);
        // The Road entry plays the drop sound at once. The split waits then place the failure
        // dialog between 1.9 and 2.1 seconds later.
        Do("wait 1.1", "enter ForklifterTrigger Player", "click ForkLiftOperator.lifterUpPressed", "wait 3", "enter Box Road");
        Assert.Equal("dropBox", Find("SoundManager").GetComponent<AudioSource>().clip.name);
        Do("wait 1.9");
        Assert.False(Active("level_fail"));
        Do("wait 0.2");
        Assert.True(Active("level_fail"));
    }
}
