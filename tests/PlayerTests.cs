using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void StickMovesAtMoveSpeedTurnsTowardItAndSetsTheAnimatorSpeed()
    {
        Play.Start();
        PlayerModel player = Play.Player(1);
        Play.Run("stick 1 1 0", "wait 0.5");
        // 5 units in 0.5 s means 10 units per second; the last argument compares to 2 decimal
        // places.
        Assert.Equal(5f, player.transform.position.x, 2);
        Assert.True(player.transform.forward.x > 0.9f);
        // The animator speed matches the stick's length, which is 1 here.
        Assert.Equal(1f, player.GetComponentInChildren<Animator>().GetFloat("Speed"));
    }

    [Fact]
    public void AJumpsOnlyWhileGrounded()
    {
        Play.Start();
        Rigidbody body = Play.Player(4).GetComponent<Rigidbody>();
        Play.Run("press 4 a", "wait 0.05");
        Assert.Equal(65f, body.velocity.y);
        Play.Run("press 4 a", "wait 0.05");
        // Without gravity, a second impulse would have raised this to 130, so 65 shows that the
        // press in the air did nothing.
        Assert.Equal(65f, body.velocity.y);
    }

    [Fact]
    public void XShovesOnlyAPlayerWithinTwoUnitsAhead()
    {
        Play.Start();
        // Player 3 faces +z at z = -2; player 2 walks from z = 2 to z = 0, player 1 stands 4 behind.
        Play.Run("stick 2 0 -1", "wait 0.2", "stick 2 0 0", "press 1 x", "wait 0.05");
        // Player 3 is 4 units ahead of player 1, beyond the 2-unit reach, so player 1's shove
        // moves nobody.
        Assert.Equal(Vector3.zero, Play.Player(3).GetComponent<Rigidbody>().velocity);
        Play.Run("press 3 x", "wait 0.05");
        // Player 2 now stands 2 units ahead of player 3 and is shoved upward, while the shover
        // itself keeps a zero velocity.
        Assert.Equal(100f, Play.Player(2).GetComponent<Rigidbody>().velocity.y);
        Assert.Equal(Vector3.zero, Play.Player(3).GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void YAndTheThrowButtonThrowASpinningCanForwardAndUp()
    {
        Play.Start();
        // The wait of about one frame lets the throw happen before the can's velocity has moved
        // it.
        Play.Run("press 3 y", "wait 0.0167");
        Rigidbody can = Object.FindObjectOfType<DestroyTimer>().GetComponent<Rigidbody>();
        Assert.Equal("BeerCan(Clone)", can.gameObject.name);
        // The can appears 1 unit above player 3, who stands at z = -2.
        Assert.Equal(new Vector3(0, 1, -2), can.transform.position);
        Assert.Equal(new Vector3(0, 75, 100), can.velocity);
        Play.Run("wait 0.05");
        Assert.True(can.transform.position.y > 1 && can.transform.position.z > -2 && can.angularVelocity.magnitude > 0);
        // The on-screen Throw3 button throws for player 3 just as y does, which leaves two cans.
        Play.Run("click Throw3", "wait 0.05");
        Assert.Equal(2, Object.FindObjectsOfType<DestroyTimer>().Length);
    }

    [Fact]
    public void APlayerAtTheTruckBuysWithItsTeamsCurrency()
    {
        Play.Start();
        PlayerModel player = Play.Player(1);
        // The 5 s wait brings income of 40 (4 good breakables × 10 × multiplier 1) before the x
        // press, so ending at 20 means the speed buff costs 20.
        Play.Run("stick 1 0 -1", "wait 0.4", "stick 1 0 0", "wait 5", "press 1 x", "wait 0.05");
        Assert.Equal(PlayerModel.BUFF_SPEED, player.moveSpeed);
        Assert.Equal(20, Play.State.teamStates[0].currency);
        Play.Run("press 1 y", "wait 0.05");
        // The y purchase costs 10.
        Assert.Equal(10, Play.State.teamStates[0].currency);
        // After 10 s the speed buff has worn off.
        Play.Run("wait 10");
        Assert.Equal(PlayerModel.DEFAULT_SPEED, player.moveSpeed);
    }

    [Fact]
    public void TheTruckTurnsAwayASecondPlayerAndATeamThatCannotPay()
    {
        Play.Start();
        // This press comes before any income, with the team at 0, so nothing is bought.
        Play.Run("stick 1 0 -1", "wait 0.4", "stick 1 0 0", "press 1 x", "wait 0.05");
        Assert.Equal(PlayerModel.DEFAULT_SPEED, Play.Player(1).moveSpeed);

        // Player 2 comes while player 1 holds the store: its press buys nothing for it.
        Play.Run("stick 2 0 -1", "wait 1.2", "stick 2 0 0", "wait 4", "press 2 x", "wait 0.05");
        Assert.Equal(PlayerModel.DEFAULT_SPEED, Play.Player(2).moveSpeed);
        // Team 1 still has its full income of 40 because nothing was spent.
        Assert.Equal(40, Play.State.teamStates[1].currency);

        // Once player 1 leaves, the store is free for the next player.
        Play.Run("stick 1 0 1", "wait 0.5", "stick 1 0 0", "stick 2 0 1", "wait 0.3", "stick 2 0 -1", "wait 0.3", "stick 2 0 0", "press 2 x", "wait 0.05");
        Assert.Equal(PlayerModel.BUFF_SPEED, Play.Player(2).moveSpeed);
    }
}
