/*
 * Each frame, writes a text readout of the shared game state into the Text component on this
 * object. It shows the application and game state, the round index, the currency multiplier, and
 * the player count, breakable count and currency for the first two teams. While the state is null,
 * the text is left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugView : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        this.text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        State state = Singleton<GameManager>.Instance.state;
        if (state == null)
        {
            return;
        }

        // When no round state exists, -1 is shown so the readout still renders between rounds.
        float curMul = state.currentRoundState == null ? -1 : state.currentRoundState.currencyMultiplier;

        // Reads teamStates[0] and [1] directly, so the list must hold at least two teams.
        text.text = $@"----------
ApplicationState: {state.applicationState}
GameState: {state.gameState}
Round: {state.currentRoundIndex}
Currency Multiplier: {curMul}
----------
Team1:
        #Players: {state.teamStates[0].players.Count}
        #Breakables: {state.teamStates[0].breakables.Count}
        $$$: {state.teamStates[0].currency}
----------
Team2:
        #Players: {state.teamStates[1].players.Count}
        #Breakables: {state.teamStates[1].breakables.Count}
        $$$: {state.teamStates[1].currency}
";
    }

    Text text;
}
