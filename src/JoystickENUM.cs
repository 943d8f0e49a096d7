/*
 * Declares two enums: which input axes apply, and which of three joystick modes is used.
 */
using UnityEngine;

public enum AxisOptions
{
    Both,
    Horizontal,
    Vertical
};

public enum JoystickType
{
    Fixed,
    Floating,
    Dynamic
}
