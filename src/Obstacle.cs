using UnityEngine;

/// <summary>
/// Travels and turns at per-second speeds, slowed by the SlowMotion bonus as the wave timers are.
/// </summary>
public class Obstacle : MonoBehaviour
{
    public Vector2 Scale;
    public Vector2 TravelDirection;
    public float TravelSpeed;
    public float RotationSpeed;
    public float Angle;

    void Start()
    {
        transform.localScale = Scale;
        transform.rotation = Quaternion.Euler(0, 0, Angle);
    }

    void Update()
    {
        float _slowMotion = PublicVariables.BonusStates.SlowMotion;
        transform.Translate(TravelDirection * TravelSpeed * Time.deltaTime * _slowMotion, Space.World);
        transform.Rotate(Vector3.forward * RotationSpeed * Time.deltaTime * _slowMotion);
    }
}
