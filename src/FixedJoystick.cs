/*
 * Uses the Joystick base behaviour unchanged and adds no members.
 */
using UnityEngine;

public class FixedJoystick : Joystick
{
    
}
