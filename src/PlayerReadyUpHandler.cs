/*
 * During game setup, checks the four gamepads each frame. Pressing A on pad i raises the wants-in
 * event with index i, and Start raises the players-ready event. The setup start and end events
 * switch listening on and off, and they are subscribed only while this component is enabled.
 */
using UnityEngine;


public class PlayerReadyUpHandler : MonoBehaviour
{
    GamepadInputListener[] inputListeners;
    bool isListening = false;
    private void OnEnable()
    {
        Singleton<EventManager>.Instance.onGameSetupStart += StartListening;
        Singleton<EventManager>.Instance.onGameSetupEnd += CleanUp;
    }

    private void OnDisable()
    {
        Singleton<EventManager>.Instance.onGameSetupStart -= StartListening;
        Singleton<EventManager>.Instance.onGameSetupEnd -= CleanUp;
    }

    void StartListening()
    {
        isListening = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isListening)
        {
            // The array is rebuilt every frame from the input handler's current pads, and the
            // position 0 to 3 becomes the player index sent with the event.
            inputListeners = new GamepadInputListener[4] { Singleton<InputHandler>.Instance.gp1, Singleton<InputHandler>.Instance.gp2,
            Singleton<InputHandler>.Instance.gp3, Singleton<InputHandler>.Instance.gp4 };
            for(int i = 0;i<inputListeners.Length;i++)
            {
                // On one pad, A takes precedence over Start in the same frame. An event fires on
                // every frame its flag reads true.
                if(inputListeners[i].aPressed)
                {
                    Singleton<EventManager>.Instance.onPlayerWantsIn?.Invoke(i);
                }
                else if(inputListeners[i].start)
                {
                    Singleton<EventManager>.Instance.onPlayersReady?.Invoke();
                }
            }
        }
    }

    void CleanUp()
    {
        isListening = false;
    }
}
