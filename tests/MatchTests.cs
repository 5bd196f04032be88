/*
 * Plays scripted matches through MatchScene commands and checks the match state that Play.State
 * reads from the GameManager singleton. Each test first rebuilds the scene, either directly or
 * through Play.Start, and then alternates Play.Run batches of pad presses, stick settings and
 * waits with assertions. The assertions cover joining, the flow of rounds, breaking and repairing,
 * income and the text views. Play.Run passes commands one by one in the order given, so a check
 * between batches sees the state after the batch's last wait. The scene is static and shared,
 * which is why the tests run one at a time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests
{
    [Fact]
    public void PadsJoinTheTeamWithFewerPlayersAndStartBeginsTheRound()
    {
        MatchScene.Build();
        // All three joins come before any wait, and the expected split is 1 and 3 against 2. That
        // fits joining the smaller team with ties going to the first: pad 1 finds both empty, pad
        // 2 finds team 1 smaller, and pad 3 finds a tie.
        Play.Run("press 1 a", "press 2 a", "press 3 a", "wait 0.1");
        Assert.Equal(GameState.Setup, Play.State.gameState);
        // Assert.Equal on sequences compares element by element, so the keys must also come out in
        // join order.
        Assert.Equal(new[] { 1, 3 }, Play.State.teamStates[0].players.Keys);
        Assert.Equal(new[] { 2 }, Play.State.teamStates[1].players.Keys);

        // Pad 2 is not the first pad to join, yet its start press still begins the round.
        Play.Run("press 2 start", "wait 0.1");
        Assert.True(Play.State.playersReady);
        Assert.Equal(GameState.InRound, Play.State.gameState);
        // Assert.Same checks identity, so the current round must be the very object in rounds[0],
        // not a copy of it.
        Assert.Same(Singleton<GameManager>.Instance.rounds[0], Play.State.currentRoundState);
    }

    [Fact]
    public void SetupIgnoresStartWithNobodyInASecondJoinAndJoinsAfterSetup()
    {
        MatchScene.Build();
        // With nobody joined, start leaves the game in Setup.
        Play.Run("press 1 start", "wait 0.1");
        Assert.Equal(GameState.Setup, Play.State.gameState);

        // Pad 1's second a press neither moves it to the other team nor adds it again.
        Play.Run("press 1 a", "wait 0.1", "press 1 a", "wait 0.1");
        Assert.Equal(new[] { 1 }, Play.State.teamStates[0].players.Keys);
        Assert.Empty(Play.State.teamStates[1].players);

        // Once start has begun the round, an a press from a new pad no longer joins it to a team.
        Play.Run("press 1 start", "wait 0.1", "press 2 a", "wait 0.1");
        Assert.Empty(Play.State.teamStates[1].players);
    }

    [Fact]
    public void RoundStartSpawnsEachJoinedPlayerAtTheSpawnPositions()
    {
        Play.Start();
        PlayerModel[] players = Object.FindObjectsOfType<PlayerModel>();
        // The order found follows the spawn order: team 0's players first, then team 1's, each in
        // join order, at z = -6, -2, 2 and 6.
        Assert.Equal(new[] { 1, 3, 2, 4 }, players.Select(p => p.playerID));
        Assert.Equal(new[] { -6f, -2f, 2f, 6f }, players.Select(p => p.transform.position.z));
    }

    [Fact]
    public void BIsABreakForAnOpponentAndARepairForTheOwner()
    {
        Play.Start();
        GameObject door = Play.Find("RightDoor");
        // PlayerTests measures 5 units in 0.5 s at full stick, so 0.6 s carries player 1 about 6
        // units along +x before it stops and presses b.
        Play.Run("stick 1 1 0", "wait 0.6", "stick 1 0 0", "press 1 b", "wait 0.1");
        Assert.Equal(BreakableState.Broken, door.GetComponent<InteractModel>().bs);
        // The door is listed among team 1's breakables, so player 1 of team 0 breaks it as an
        // opponent, and the model and the team state both record it.
        Assert.Equal(BreakableState.Broken, Play.State.teamStates[1].breakables["RightDoor"].state);
        // Every piece of the broken door is shown.
        Assert.All(MatchScene.Pieces[door], p => Assert.True(p.GetComponent<MeshRenderer>().enabled));

        // Player 2 owns the door: it walks over and repairs it once the pieces' cooldown is over.
        Play.Run("stick 2 1 0", "wait 0.6", "stick 2 0 -1", "wait 0.8", "stick 2 0 0", "wait 2", "press 1 b", "wait 0.1");
        // An opponent's b on a door that is already broken leaves it broken.
        Assert.Equal(BreakableState.Broken, Play.State.teamStates[1].breakables["RightDoor"].state);
        Play.Run("press 2 b", "wait 0.1");
        Assert.Equal(BreakableState.Good, Play.State.teamStates[1].breakables["RightDoor"].state);
        // A second b from the owner on a good door leaves it good; the owner does not break it.
        Play.Run("press 2 b", "wait 0.1");
        Assert.Equal(BreakableState.Good, door.GetComponent<InteractModel>().bs);
    }

    [Fact]
    public void IncomePaysForGoodBreakablesOnlyAndTheCashViewShowsIt()
    {
        Play.Start();
        Play.State.currentRoundState.currencyMultiplier = 2;
        // After the 0.1 s of Play.Start, these waits add 4.8 s with no income yet; the next 0.2 s
        // brings the first payment.
        Play.Run("stick 1 1 0", "wait 0.6", "stick 1 0 0", "press 1 b", "wait 4.2");
        Assert.Equal(0, Play.State.teamStates[0].currency);
        Play.Run("wait 0.2");
        // The figures fit 10 for each good breakable times the multiplier: team 0 has 4 × 10 × 2 =
        // 80, and team 1, with its right door broken, has 3 × 10 × 2 = 60.
        Assert.Equal(80, Play.State.teamStates[0].currency);
        Assert.Equal(60, Play.State.teamStates[1].currency);
        // The cash view shows the currency as eight zero-padded digits.
        Assert.Equal("00000080", MatchScene.CashDigits(0));
        Assert.Equal("00000060", MatchScene.CashDigits(1));
    }

    [Fact]
    public void RoundsRunInTurnAndTheLastEndsTheGameWithAWinner()
    {
        MatchScene.Build();
        // Two short rounds, each paying income every second and lasting 2 s, differ only in their
        // multipliers of 1 and 2.
        RoundState[] rounds = { new RoundState { incomeTimerInSeconds = 1, roundTimeInSeconds = 2, currencyMultiplier = 1 }, new RoundState { incomeTimerInSeconds = 1, roundTimeInSeconds = 2, currencyMultiplier = 2 } };
        Singleton<GameManager>.Instance.rounds = rounds;
        // A wait of 2.05 s after start runs past round 0's 2 s, so round 0 is marked finished and
        // play moves straight into round 1.
        Play.Run("press 1 a", "wait 0.1", "press 1 start", "wait 2.05");
        Assert.True(rounds[0].finished);
        Assert.Equal(1, Play.State.currentRoundIndex);
        Assert.Equal(GameState.InRound, Play.State.gameState);

        // This puts team 0 one unit ahead of whatever it had, so that it is the winner.
        Play.State.teamStates[0].currency += 1;
        // Round 1 is the last round, so once its 2 s pass, both the game state and the application
        // state become GameOver.
        Play.Run("wait 2");
        Assert.Equal(GameState.GameOver, Play.State.gameState);
        Assert.Equal(ApplicationState.GameOver, Play.State.applicationState);
        // Team 0 is shown to the players as team one.
        Assert.Contains("TEAM ONE WINS", Play.Find("GameOverText").GetComponent<Text>().text);
    }

    [Fact]
    public void DebugViewWritesTheStateEveryFrame()
    {
        Play.Start();
        string text = Play.Find("DebugText").GetComponent<Text>().text;
        // Removing carriage returns lets the check hold whichever newline the text uses; the round
        // is shown as its index from 0.
        Assert.Contains("ApplicationState: InGame\nGameState: InRound\nRound: 0\nCurrency Multiplier: 1", text.Replace("\r", ""));
        // Splitting on a phrase and subtracting one counts how often it occurs: once per team,
        // since each team has 2 players and 4 breakables.
        Assert.Equal(2, text.Split("#Players: 2").Length - 1);
        Assert.Equal(2, text.Split("#Breakables: 4").Length - 1);
    }
}
