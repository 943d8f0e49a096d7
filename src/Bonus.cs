/*
 * A pickup that moves in world space along TravelDirection at Speed units a second, scaled by the
 * shared SlowMotion factor. When an object with a Piece component touches it, it starts its
 * ability's coroutine on the GameManager found by name, stores the Coroutine handle in BonusStates
 * and destroys itself. Each coroutine sets the shared flags and values, waits Duration seconds,
 * then restores the neutral values: false, and 1 for the factors.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Travels across the screen; the piece that touches it gets its ability for a while. The ability
/// runs on the GameManager, so it outlives the bonus.
/// </summary>
public class Bonus : MonoBehaviour
{
    public Vector2 TravelDirection;
    public PublicVariables.BonusAbility bonusAbility;

    [SerializeField] private float Speed = 2;
    [SerializeField] private float Duration = 5;
    [SerializeField] private float SlowMotionFactor = 0.5f;
    [SerializeField] private float MinimizerFactor = 0.5f;

    void Update()
    {
        // The bonus is slowed too while slow motion is active. With Speed 2 and a factor of 0.5,
        // it covers 2 × 0.5 = 1 unit a second.
        transform.Translate(TravelDirection * Speed * Time.deltaTime * PublicVariables.BonusStates.SlowMotion, Space.World);
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        Piece _piece = other.gameObject.GetComponent<Piece>();
        if (_piece == null)
        {
            // Contact with anything without a Piece, such as an obstacle, is ignored, and the
            // bonus keeps travelling.
            return;
        }

        // This relies on an object named exactly "GameManager" existing in the scene.
        GameManager _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        switch (bonusAbility)
        {
            case PublicVariables.BonusAbility.Immunity:
                // A second bonus of the same kind starts another coroutine and replaces the stored
                // handle. The earlier coroutine keeps running and, when its own Duration ends,
                // clears the shared state.
                PublicVariables.BonusStates.ImmunityCoroutine = _gameManager.StartCoroutine(Immunity(_piece));
                break;
            case PublicVariables.BonusAbility.SlowMotion:
                PublicVariables.BonusStates.SlowMotionCoroutine = _gameManager.StartCoroutine(SlowMotion());
                break;
            case PublicVariables.BonusAbility.Minimizer:
                PublicVariables.BonusStates.MinimizerCoroutine = _gameManager.StartCoroutine(Minimizer());
                break;
        }
        Destroy(gameObject);
    }

    IEnumerator Immunity(Piece _piece)
    {
        PublicVariables.BonusStates.OnImmunity = true;
        _piece.IsImmu = true;
        _piece.SetImmunityColor();
        yield return new WaitForSeconds(Duration);
        PublicVariables.BonusStates.OnImmunity = false;
        _piece.IsImmu = false;
        _piece.UnSetImmunityColor();
    }

    IEnumerator SlowMotion()
    {
        PublicVariables.BonusStates.OnSlowMotion = true;
        PublicVariables.BonusStates.SlowMotion = SlowMotionFactor;
        yield return new WaitForSeconds(Duration);
        PublicVariables.BonusStates.OnSlowMotion = false;
        PublicVariables.BonusStates.SlowMotion = 1;
    }

    IEnumerator Minimizer()
    {
        PublicVariables.BonusStates.OnMinimizer = true;
        PublicVariables.ObstaclesClass.ObstaclesScaleMultiplier = MinimizerFactor;
        yield return new WaitForSeconds(Duration);
        PublicVariables.BonusStates.OnMinimizer = false;
        PublicVariables.ObstaclesClass.ObstaclesScaleMultiplier = 1;
    }
}
