using UnityEngine;

/// <summary>
/// Sits on each breakable: its id, the index of the team that owns it, what it earns, and its state.
/// </summary>
public class InteractModel : MonoBehaviour
{
    public string id;
    public int teamIndex;
    public float value;
    public BreakableState bs;

    // Start is called before the first frame update
    void Start()
    {
        Singleton<EventManager>.Instance.onBreakableInitialized?.Invoke(id, value, teamIndex);
    }
}
