using UnityEngine;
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
        Do("click ForkLiftOperator.lifterDownPressed", "wait 0.5", "click ForkLiftOperator.lifterDownReleased");
        Assert.Equal(0.5f, fork.localPosition.y, 0.1);
    }
}
