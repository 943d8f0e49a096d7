/*
 * Drives the player piece. Each frame it either spins or calls the shared rotation reset, then
 * moves along JoystickPad.JoystickDest. Hitting an Obstacle-layer object destroys that obstacle
 * while IsImmu is set; otherwise the piece turns into an obstacle and GameManager.GameOver starts.
 * GoodObstacle contacts only trigger their elimination. SetImmunityColor stores the current
 * colours that UnSetImmunityColor later restores, so the two must be called in that order.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class Piece : MonoBehaviour
{
    GameManager GameManager;

    GameObject ThumbCircle;
    GameObject ThumbDot;

    public float MovmentSpeed;
    public float RotationSpeed;
    public Vector2 Scale;
    Vector2 Center;

    public bool IsRotating;

    public bool IsImmu;

    Light2D Light;
    Light2D ChildLight;
    Animator Animator;
    public Color ImmunitySpriteColor;
    public Color ImmunityLightColor;
    public Color ImmunityChildLightColor;
    Color SpriteColor;
    Color LightColor;
    Color ChildLightColor;

    void Start()
    {
        Animator = gameObject.GetComponent<Animator>();

        Light = gameObject.GetComponent<Light2D>();
        ChildLight = transform.Find("Child Light").GetComponent<Light2D>();


        GameManager = GameObject.Find("GameManager").GetComponent<GameManager>();


        PerformScale();
    }

    // Update is called once per frame
    void Update()
    {
        // Mathf.Ceil turns any frame time between 0 and 1 second into 1, so the piece turns
        // RotationSpeed degrees per frame whatever the frame rate.
        if (IsRotating)
            transform.Rotate(Vector3.forward * RotationSpeed * Mathf.Ceil(Time.deltaTime));
        else
            PublicVariables.Rotation.ResetRotation(gameObject, RotationSpeed);

        // Moving in world space keeps the piece's rotation from bending its path; for example,
        // direction (1,0), speed 5 and a 0.02 s frame move it 0.1 units.
        transform.Translate(JoystickPad.JoystickDest * Time.deltaTime * MovmentSpeed, Space.World);

        if (Input.GetKey(KeyCode.G))
        {
            Debug.Log("G");
            gameObject.GetComponent<Animator>().Play("Dissolve", 0);
        }
    }

    public void PerformScale()
    {
        transform.localScale = Scale;
    }


    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Obstacle"))
        {
            // While immune, the obstacle leaves the shared list and plays its elimination and
            // sound, and the return skips GameOver.
            if (IsImmu)
            {
                PublicVariables.ObstaclesClass.Obstacles.Remove(other.gameObject);
                other.gameObject.GetComponent<Animator>().SetTrigger("Eliminate");
                other.gameObject.GetComponent<SoundPlayer>().PlaySound("SquareDestroy");
                return;
            }
            GameOver(other.gameObject);
        }
        else if (other.gameObject.layer == LayerMask.NameToLayer("GoodObstacle"))
        {
            other.gameObject.GetComponent<Animator>().SetTrigger("Eliminate");
        }
    }

    void GameOver(GameObject _obs)
    {
        gameObject.layer = LayerMask.NameToLayer("Obstacle");

        gameObject.name = "obstalce-piece";
        // Needs Obstacle components on both objects; the piece copies its own scale and the
        // obstacle's motion and colours, then joins the shared obstacle list.
        var currentObs = gameObject.GetComponent<Obstacle>();
        var contactObs = _obs.GetComponent<Obstacle>();
        currentObs.Scale = gameObject.transform.localScale;
        currentObs.TravelDirection = contactObs.TravelDirection;
        currentObs.TravelSpeed = contactObs.TravelSpeed;
        currentObs.RotationSpeed = contactObs.RotationSpeed;


        Color myColor = _obs.GetComponent<Light2D>().color;

        Light.color = myColor;
        ChildLight.color = myColor;
        gameObject.GetComponent<SpriteRenderer>().color = _obs.GetComponent<SpriteRenderer>().color;

        StartCoroutine(GameManager.GameOver());

        gameObject.layer = LayerMask.NameToLayer("Obstacle");

        PublicVariables.ObstaclesClass.Obstacles.Add(gameObject);

        Animator.SetTrigger("Contact");

    }

    public void SetImmunityColor()
    {
        // The saved colours are what UnSetImmunityColor restores, so calling this twice in a row
        // would save the immunity colours.
        SpriteColor = gameObject.GetComponent<SpriteRenderer>().color;
        gameObject.GetComponent<SpriteRenderer>().color = ImmunitySpriteColor;

        LightColor = gameObject.GetComponent<Light2D>().color;
        gameObject.GetComponent<Light2D>().color = ImmunityLightColor;


        ChildLightColor = transform.GetChild(0).GetComponent<Light2D>().color;
        transform.GetChild(0).GetComponent<Light2D>().color = ImmunityChildLightColor;
    }

    public void UnSetImmunityColor()
    {
        gameObject.GetComponent<SpriteRenderer>().color = SpriteColor;
        gameObject.GetComponent<Light2D>().color = LightColor;
        transform.GetChild(0).GetComponent<Light2D>().color = ChildLightColor;
    }
}
