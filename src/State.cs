using System;
using System.Collections.Generic;

/// <summary>
/// Stored per team in TeamGameState.breakables, keyed by id.
/// </summary>
public class BreakableGameState
{
    public string id;
    public float value;
    public BreakableState state;
}
[Serializable]
public class PlayerGameState
{
    public int id; // Unity Input in InputHandler based off 1 indexing
}
[Serializable]
public class RoundState
{
    public int BreakableSpawnCount;
    // How often the income event triggers in seconds
    public float incomeTimerInSeconds;
    // How long the round lasts in seconds
    public float roundTimeInSeconds;
    // IsFinished
    public bool finished;

    public float currencyMultiplier;
}
[Serializable]
public class State
{
    public ApplicationState applicationState;
    public GameState gameState;
    public RoundState currentRoundState;
    public int currentRoundIndex;
    /// <summary>
    /// The views read index 0 as team one and index 1 as team two, so both entries must exist.
    /// </summary>
    public List<TeamGameState> teamStates;
    public bool playersReady;
}
[Serializable]
public class TeamGameState
{
    public string id;
    /// <summary>
    /// Game over compares currency, not score.
    /// </summary>
    public long score;
    public float currency;   
    
    // PlayerId, PlayerData
    public Dictionary<int, PlayerGameState> players;

    // ID, breakableGameState
    public Dictionary<string, BreakableGameState> breakables;
}
