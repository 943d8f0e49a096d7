using UnityEngine;

/// <summary>
/// Hands the joystick's input to the piece through the static JoystickDest.
/// </summary>
public class JoystickPad : MonoBehaviour
{
    public static Vector2 JoystickDest;

    [SerializeField] private Joystick Joystick;

    void Update()
    {
        JoystickDest = new Vector2(Joystick.Horizontal, Joystick.Vertical);
    }
}
