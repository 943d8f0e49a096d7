using UnityEngine;

/// <summary>
/// Turns the camera while IsRotating, by the same rule as the piece, and brings it back upright
/// otherwise.
/// </summary>
public class CameraRotation : MonoBehaviour
{
    public bool IsRotating;
    public float RotationSpeed;

    void Update()
    {
        if (IsRotating)
            transform.Rotate(Vector3.forward * RotationSpeed * Mathf.Ceil(Time.deltaTime));
        else
            PublicVariables.Rotation.ResetRotation(gameObject, RotationSpeed);
    }
}
