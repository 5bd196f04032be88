using UnityEngine;

public delegate void GameEvent(); // Event without arguments, such as 'the round started'

/// <summary>
/// Holds the game's events; scripts add and remove their handlers, and invoke them.
/// </summary>
public class EventManager : MonoBehaviour
{
    public GameEvent onGameSetupStart;
    public GameEvent onGameSetupEnd;
    public GameEvent onPlayersReady;
    public GameEvent onRoundStart;
    public GameEvent onIncomeTimerTriggered;
    public GameEvent onGameFinished;
    public GameEvent onTruckStoreClose;

    public IdSpecifiedGameEvent onPlayerWantsIn;
    public IdSpecifiedGameEvent onBreakableBroken;
    public IdSpecifiedGameEvent onBreakableFixed;
    public IdSpecifiedGameEvent onPlayerTruckInteract;
    public IdSpecifiedGameEvent onPlayerBuyItemPress;

    public PlayerBuyItemEvent onPlayerBuyItem;
    public InitializedBreakableEvent onBreakableInitialized;
}
