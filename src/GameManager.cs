/*
 * Keeps the match state for two teams and moves the game from setup through the rounds to game
 * over. Awake builds the empty team states, OnEnable subscribes the handlers to the shared
 * EventManager, and Start enters Setup and raises onGameSetupStart. Pad slots join teams through
 * onPlayerWantsIn while in Setup, and onPlayersReady starts the first round. Update then pays each
 * team for its intact breakables on every income period and ends rounds by their timers;
 * breakables report their state through events, and purchases take their cost from the buyer's
 * team.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the game state and runs the match: setup, the rounds with their income and timers, and
/// game over. Keeps the teams' players, breakables and currency up to date from the events.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Built in Awake, so it exists before OnEnable subscribes the handlers that write to it.
    /// </summary>
    public State state;
    public RoundState[] rounds;

    /// <summary>
    /// Both timers count seconds within the current round, and StartRound sets them back to zero.
    /// </summary>
    float incomeTimer;
    float roundTimer;

    void Awake()
    {
        state = new State();
        state.teamStates = new List<TeamGameState>();
        for (int i = 0; i < 2; ++i)
        {
            TeamGameState team = new TeamGameState();
            team.id = "Team" + (i + 1);
            team.players = new Dictionary<int, PlayerGameState>();
            team.breakables = new Dictionary<string, BreakableGameState>();
            state.teamStates.Add(team);
        }
    }

    private void OnEnable()
    {
        Singleton<EventManager>.Instance.onBreakableInitialized += RegisterBreakable;
        Singleton<EventManager>.Instance.onBreakableBroken += BreakableBroken;
        Singleton<EventManager>.Instance.onBreakableFixed += BreakableFixed;
        Singleton<EventManager>.Instance.onPlayerWantsIn += PlayerWantsIn;
        Singleton<EventManager>.Instance.onPlayersReady += PlayersReady;
        Singleton<EventManager>.Instance.onPlayerBuyItem += PlayerBuyItem;
    }

    private void OnDisable()
    {
        Singleton<EventManager>.Instance.onBreakableInitialized -= RegisterBreakable;
        Singleton<EventManager>.Instance.onBreakableBroken -= BreakableBroken;
        Singleton<EventManager>.Instance.onBreakableFixed -= BreakableFixed;
        Singleton<EventManager>.Instance.onPlayerWantsIn -= PlayerWantsIn;
        Singleton<EventManager>.Instance.onPlayersReady -= PlayersReady;
        Singleton<EventManager>.Instance.onPlayerBuyItem -= PlayerBuyItem;
    }

    // Start is called before the first frame update
    void Start()
    {
        state.applicationState = ApplicationState.InGame;
        state.gameState = GameState.Setup;
        Singleton<EventManager>.Instance.onGameSetupStart?.Invoke();
    }

    // Update is called once per frame
    void Update()
    {
        if (state.gameState != GameState.InRound)
        {
            return;
        }

        // Subtracting the period instead of zeroing it carries the overshoot over: a timer of 5.01
        // against a 5 s period leaves 0.01 toward the next payout. At most one payout happens per
        // frame, even when a single frame is longer than the period.
        incomeTimer += Time.deltaTime;
        if (incomeTimer >= state.currentRoundState.incomeTimerInSeconds)
        {
            incomeTimer -= state.currentRoundState.incomeTimerInSeconds;
            foreach (TeamGameState team in state.teamStates)
            {
                foreach (BreakableGameState breakable in team.breakables.Values)
                {
                    if (breakable.state == BreakableState.Good)
                    {
                        // Only intact breakables earn: four Good breakables of value 10 with a
                        // multiplier of 1 add 40 to their team on each payout, and a broken one
                        // adds nothing.
                        team.currency += breakable.value * state.currentRoundState.currencyMultiplier;
                    }
                }
            }
            Singleton<EventManager>.Instance.onIncomeTimerTriggered?.Invoke();
        }

        roundTimer += Time.deltaTime;
        if (roundTimer >= state.currentRoundState.roundTimeInSeconds)
        {
            state.currentRoundState.finished = true;
            state.gameState = GameState.PostRound;
            // With a one-round array, the first round's end goes straight to GameOver; otherwise
            // the next round starts in the same frame.
            if (state.currentRoundIndex + 1 < rounds.Length)
            {
                state.currentRoundIndex++;
                StartRound();
            }
            else
            {
                state.gameState = GameState.GameOver;
                state.applicationState = ApplicationState.GameOver;
                Singleton<EventManager>.Instance.onGameFinished?.Invoke();
            }
        }
    }

    void StartRound()
    {
        state.currentRoundState = rounds[state.currentRoundIndex];
        incomeTimer = 0;
        roundTimer = 0;
        state.gameState = GameState.InRound;
        Singleton<EventManager>.Instance.onRoundStart?.Invoke();
    }

    // The 0-based pad slot joins as player slot + 1, on the team with fewer players.
    void PlayerWantsIn(object slot)
    {
        // Slot 0 becomes player 1. A second request from the same player, or any request after
        // setup, is ignored.
        int playerId = (int)slot + 1;
        if (state.gameState != GameState.Setup || WhatPlayerTeam(playerId) != -1)
        {
            return;
        }
        // Ties go to team 0, so players joining in the order 1, 2, 3, 4 land on teams 0, 1, 0, 1.
        int team = state.teamStates[1].players.Count < state.teamStates[0].players.Count ? 1 : 0;
        PlayerGameState player = new PlayerGameState();
        player.id = playerId;
        state.teamStates[team].players.Add(playerId, player);
    }

    void PlayersReady()
    {
        // Ready is ignored outside setup and while no player has joined, so a second ready cannot
        // restart the round.
        if (state.gameState != GameState.Setup || state.teamStates[0].players.Count + state.teamStates[1].players.Count == 0)
        {
            return;
        }
        state.playersReady = true;
        Singleton<EventManager>.Instance.onGameSetupEnd?.Invoke();
        StartRound();
    }

    void RegisterBreakable(string id, float value, int teamIndex)
    {
        BreakableGameState breakable = new BreakableGameState();
        breakable.id = id;
        breakable.value = value;
        breakable.state = BreakableState.Good;
        // The indexer overwrites, so a breakable registering again under the same id is reset to
        // Good.
        state.teamStates[teamIndex].breakables[id] = breakable;
    }

    void BreakableBroken(object id)
    {
        SetBreakableState((string)id, BreakableState.Broken);
    }

    void BreakableFixed(object id)
    {
        SetBreakableState((string)id, BreakableState.Good);
    }

    void SetBreakableState(string id, BreakableState breakableState)
    {
        // An id that no team registered is ignored.
        int team = WhatBreakableTeam(id);
        if (team != -1)
        {
            state.teamStates[team].breakables[id].state = breakableState;
        }
    }

    // The cost leaves the buyer's team currency when it covers it; the id can be the store's
    // no-player text, which buys nothing.
    void PlayerBuyItem(string playerId, TruckItem item)
    {
        int id;
        // A playerId that does not parse leaves id at 0 and team at -1, so nothing is bought.
        int team = int.TryParse(playerId, out id) ? WhatPlayerTeam(id) : -1;
        PlayerModel player = System.Array.Find(FindObjectsOfType<PlayerModel>(), p => p.playerID == id);
        if (team == -1 || player == null || state.teamStates[team].currency < item.cost)
        {
            return;
        }
        if (item.name == "Speed")
        {
            player.BuySpeedBoost();
        }
        else if (item.name == "Jump")
        {
            player.BuyJumpAbility();
        }
        else
        {
            // An item with any other name is neither applied nor paid for.
            return;
        }
        // The cost is taken only after the item was applied.
        state.teamStates[team].currency -= item.cost;
    }

    public int WhatBreakableTeam(string id)
    {
        // Gives -1 when no team holds the id, and the first team that holds it otherwise.
        return state.teamStates.FindIndex(team => team.breakables.ContainsKey(id));
    }

    public int WhatPlayerTeam(int playerId)
    {
        return state.teamStates.FindIndex(team => team.players.ContainsKey(playerId));
    }
}
