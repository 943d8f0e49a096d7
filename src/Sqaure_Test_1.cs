/*
 * Plays a short shrink animation on this object as soon as it starts.
 */
using UnityEngine;

public class Sqaure_Test_1 : MonoBehaviour
{
    private void Start()
    {
        // Builds a legacy clip that halves the local scale over 0.4 seconds and plays it
        Animation anim = gameObject.GetComponent<Animation>();

        AnimationCurve curve;
        AnimationClip clip = new AnimationClip();
        // The Animation component plays only legacy clips, and SetCurve at runtime works only on a
        // legacy clip.
        clip.legacy = true;

        // Each axis eases from its current value to half of it, e.g. 4 to 2, and z is left
        // untouched.
        curve = AnimationCurve.EaseInOut(0.0f, transform.localScale.x,
                                        0.4f, transform.localScale.x / 2);
        clip.SetCurve("", typeof(Transform), "localScale.x", curve);

        curve = AnimationCurve.EaseInOut(0.0f, transform.localScale.y,
                                        0.4f, transform.localScale.y / 2);
        clip.SetCurve("", typeof(Transform), "localScale.y", curve);

        anim.AddClip(clip, clip.name);
        anim.Play(clip.name);
    }

    private void Update()
    {

    }
}
