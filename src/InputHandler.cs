using UnityEngine;

/// <summary>
/// The four gamepads; player ids are 1-based, so player 1 reads joystick 1.
/// </summary>
public class InputHandler : MonoBehaviour
{
    public GamepadInputListener gp1 = new GamepadInputListener(1);
    public GamepadInputListener gp2 = new GamepadInputListener(2);
    public GamepadInputListener gp3 = new GamepadInputListener(3);
    public GamepadInputListener gp4 = new GamepadInputListener(4);

    public GamepadInputListener getPlayerInput(int playerId)
    {
        switch (playerId)
        {
            case 1: return gp1;
            case 2: return gp2;
            case 3: return gp3;
            case 4: return gp4;
            default: return null;
        }
    }
}
