/*
 * Tracks which player is using the truck and turns item-name presses into purchase events. The
 * first player to enter becomes the buyer until the store-close event resets it, and later
 * entrants are ignored. A buy press looks the name up in the inspector-set item list and raises
 * the buy event with the current buyer id and the matching item. A name with no match raises
 * nothing.
 */
using UnityEngine;

[System.Serializable]
public class TruckItem
{
    public string name;
    public int cost;
}

// This is just a list of item to buy
public class TruckStore : MonoBehaviour
{
    // Member variables
    private const string NO_PLAYER_INTERACT = "NO_PLAYER_INTERACT";
    /// <summary>
    /// Holds NO_PLAYER_INTERACT while nobody is using the truck.
    /// </summary>
    private string m_currentInteractPlayerId = NO_PLAYER_INTERACT;
    /// <summary>
    /// Searched by exact name, and the first match wins.
    /// </summary>
    public TruckItem[] m_truckItems;

    void start()
    {

    }

    void OnEnable()
    {
        Singleton<EventManager>.Instance.onPlayerTruckInteract += onPlayerTruckInteractHandler;
        Singleton<EventManager>.Instance.onTruckStoreClose += onTruckStoreCloseHandler;
        Singleton<EventManager>.Instance.onPlayerBuyItemPress += onPlayerBuyItemPressHandler;
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.onPlayerTruckInteract -= onPlayerTruckInteractHandler;
        Singleton<EventManager>.Instance.onTruckStoreClose -= onTruckStoreCloseHandler;
        Singleton<EventManager>.Instance.onPlayerBuyItemPress -= onPlayerBuyItemPressHandler;
    }

    void onPlayerTruckInteractHandler(object playerId)
    {
        // Compared by string value; player ids arrive as strings made from PlayerModel's playerID.
        if (m_currentInteractPlayerId == NO_PLAYER_INTERACT)
        {
            // Set current player buying item to this player
            m_currentInteractPlayerId = (string)playerId;
            Debug.Log("PlayerId: " + playerId + " is interacting with the truck");
        }

        else
        {
            // Only 1 player can buy an item at a time
            Debug.Log("Only 1 player can interact with the truck");
        }
    }

    void onPlayerBuyItemPressHandler(object itemName)
    {
        for (int i = 0; i < m_truckItems.Length; ++i)
        {
            if (m_truckItems[i].name == (string)itemName)
            {
                // If no buyer is recorded, the event carries NO_PLAYER_INTERACT as the id.
                Singleton<EventManager>.Instance.onPlayerBuyItem?.Invoke(m_currentInteractPlayerId, m_truckItems[i]);
                break;
            }
        }
    }

    void onTruckStoreCloseHandler()
    {
        // Any player leaving clears the buyer, even one who was not the recorded buyer.
        m_currentInteractPlayerId = NO_PLAYER_INTERACT;
    }

    void update()
    {

    }
}
