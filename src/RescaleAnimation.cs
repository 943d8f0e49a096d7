/*
 * Animates local scale to a new x and y over 0.4 seconds using a legacy clip built at call time;
 * Start and Update are empty.
 */
using UnityEngine;

public class RescaleAnimation: MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }


    // Update is called once per frame
    void Update()
    {
        
    }

    public void Rescale(float _x, float _y)
    {
        Animation anim = gameObject.GetComponent<Animation>();
        AnimationCurve curve;
        // Requires an Animation component on the object; the legacy flag lets that component play
        // the clip.
        AnimationClip clip = new AnimationClip();
        clip.legacy = true;

        // Each curve eases from the current value at time 0 to the target at 0.4 s; z is left
        // unchanged.
        curve = AnimationCurve.EaseInOut(0, transform.localScale.x, .4f, _x);
        clip.SetCurve("", typeof(Transform), "localScale.x", curve);

        curve = AnimationCurve.EaseInOut(0, transform.localScale.y, .4f, _y);
        clip.SetCurve("", typeof(Transform), "localScale.y", curve);

        anim.AddClip(clip, clip.name);

        anim.Play(clip.name);
    }
}
