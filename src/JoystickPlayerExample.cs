/*
 * Pushes a rigidbody across the horizontal plane from a joystick on every physics step.
 */
using UnityEngine;


public class JoystickPlayerExample : MonoBehaviour
{
    public float speed;
    public VariableJoystick variableJoystick;
    public Rigidbody rb;

    public void FixedUpdate()
    {
        Vector3 pos = Vector3.forward * variableJoystick.Vertical + Vector3.right * variableJoystick.Horizontal;
        // VelocityChange ignores mass, so velocity grows by the axis input times speed times the
        // fixed step each tick.
        rb.AddForce(pos * speed * Time.fixedDeltaTime, ForceMode.VelocityChange);
    }
}
