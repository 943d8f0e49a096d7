/*
 * Extends Joystick with three placement modes. Fixed keeps the background where it was placed and
 * visible. The other modes hide the background until a press, move it under the finger, and hide
 * it again on release. Dynamic also drags the background along whenever the finger goes further
 * than moveThreshold radii from its centre.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One joystick for all three placement modes, chosen by joystickType.
/// </summary>
public class VariableJoystick : Joystick
{
    [SerializeField] private float moveThreshold = 1;
    [SerializeField] private JoystickType joystickType = JoystickType.Fixed;

    protected override void Start()
    {
        base.Start();
        background.gameObject.SetActive(joystickType == JoystickType.Fixed);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (joystickType != JoystickType.Fixed)
        {
            // Centring the background on the press makes the first OnDrag, which
            // base.OnPointerDown calls, give zero input.
            background.anchoredPosition = ScreenPointToAnchoredPosition(eventData.position);
            background.gameObject.SetActive(true);
        }
        base.OnPointerDown(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (joystickType != JoystickType.Fixed)
        {
            background.gameObject.SetActive(false);
        }
        base.OnPointerUp(eventData);
    }

    protected override void HandleInput(float magnitude, Vector2 normalised, Vector2 radius, Camera cam)
    {
        if (joystickType == JoystickType.Dynamic && magnitude > moveThreshold)
        {
            // Example with moveThreshold 1 and a radius of 100: a finger at input (1.5, 0) moves
            // the background by 0.5 × 100 = 50 along x. The base class then clamps the input to
            // (1, 0).
            background.anchoredPosition += normalised * (magnitude - moveThreshold) * radius;
        }
        base.HandleInput(magnitude, normalised, radius, cam);
    }
}
