/*
 * When the game-finished event fires, writes the winning team into this object's Text. It
 * subscribes to the event only while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameoverView : MonoBehaviour
{
    private void OnEnable()
    {
        Singleton<EventManager>.Instance.onGameFinished += GameOver;
    }

    private void OnDisable()
    {
        Singleton<EventManager>.Instance.onGameFinished -= GameOver;
    }

    public void GameOver()
    {
        // Team one wins only with strictly more currency, so a tie goes to team two: 500 against
        // 500 shows TEAM TWO WINS.
        string teamwinner = Singleton<GameManager>.Instance.state.teamStates[0].currency > Singleton<GameManager>.Instance.state.teamStates[1].currency ? "ONE" : "TWO";
        text.text =
            $@"game over
        TEAM {teamwinner} WINS";
    }

    // Start is called before the first frame update
    void Start()
    {
        this.text = GetComponent<Text>();
    }
    Text text;
}
