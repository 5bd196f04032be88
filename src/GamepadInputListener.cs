using UnityEngine;

/// <summary>
/// Reads one joystick: the left stick from two named axes, the buttons from Unity's key names.
/// </summary>
public class GamepadInputListener
{
    int joystick;

    public GamepadInputListener(int joystick)
    {
        this.joystick = joystick;
    }

    public float lstick_vert { get { return Input.GetAxis("joystick " + joystick + " vertical"); } }
    public float lstick_horiz { get { return Input.GetAxis("joystick " + joystick + " horizontal"); } }
    public bool aPressed { get { return Button(0); } }
    public bool bPressed { get { return Button(1); } }
    public bool xPressed { get { return Button(2); } }
    public bool yPressed { get { return Button(3); } }
    public bool start { get { return Button(7); } }

    bool Button(int button)
    {
        return Input.GetKeyDown("joystick " + joystick + " button " + button);
    }
}
