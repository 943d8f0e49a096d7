// Stands in for the Unity engine and its packages: the built-in components the game's scripts use.
// Nothing is drawn or heard: a playing AudioSource prints its clip's name, an Animator keeps what
// it was given, texts, sliders and lights keep their values, and a legacy Animation clip is
// sampled onto the transform each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 1;

        /// <summary>
        /// Any Camera found counts here, whereas Unity's Camera.main returns only a camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);

        // Axis-aligned boxes of size times scale, centred on the position.
        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.localScale;
            Vector3 b = other.transform.localScale;
            Vector3 d = transform.position + other.transform.position * -1;
            return Math.Abs(d.x) * 2 < Math.Abs(size.x * a.x) + Math.Abs(other.size.x * b.x)
                && Math.Abs(d.y) * 2 < Math.Abs(size.y * a.y) + Math.Abs(other.size.y * b.y);
        }
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; }
    }

    public enum ForceMode
    {
        VelocityChange
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force; }

        /// <summary>
        /// No gravity is applied here, unlike a Unity Rigidbody, which falls under gravity by
        /// default.
        /// </summary>
        internal override void Tick() { transform.position = transform.position + velocity * Time.fixedDeltaTime; }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Animator : Behaviour
    {
        public List<string> Triggers = new List<string>();
        public string State;

        public void Play(string stateName, int layer) { State = stateName; }
        public void SetTrigger(string name) { Triggers.Add(name); }
    }

    public class AnimationCurve
    {
        float startTime, startValue, endTime, endValue;

        // Flat tangents at both keys: a smoothstep from one value to the other.
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve { startTime = timeStart, startValue = valueStart, endTime = timeEnd, endValue = valueEnd };
        }

        internal float length { get { return endTime; } }

        public float Evaluate(float time)
        {
            float s = endTime > startTime ? Mathf.Clamp((time - startTime) / (endTime - startTime), 0, 1) : 1;
            return startValue + (endValue - startValue) * s * s * (3 - 2 * s);
        }
    }

    public class AnimationClip : Object
    {
        readonly List<(string property, AnimationCurve curve)> curves = new List<(string, AnimationCurve)>();
        public bool legacy;

        internal float length { get { return curves.Max(c => c.curve.length); } }

        /// <summary>
        /// The path and type are ignored here. Only localScale.x and localScale.y curves are ever
        /// sampled, while Unity animates any property at that path.
        /// </summary>
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            curves.Add((propertyName, curve));
        }

        internal void Sample(Transform target, float time)
        {
            foreach ((string property, AnimationCurve curve) in curves)
            {
                if (property == "localScale.x")
                {
                    target.localScale.x = curve.Evaluate(time);
                }
                else if (property == "localScale.y")
                {
                    target.localScale.y = curve.Evaluate(time);
                }
            }
        }
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        AnimationClip playing;
        float time;

        public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }

        public bool Play(string animation)
        {
            // An unknown name throws KeyNotFoundException here, whereas Unity's Animation.Play
            // returns false.
            playing = clips[animation];
            time = 0;
            return true;
        }

        internal override void Tick()
        {
            if (playing == null)
            {
                return;
            }
            time += Time.deltaTime;
            playing.Sample(transform, time);
            if (time >= playing.length)
            {
                playing = null;
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch;
        public float volume;
        public bool loop;

        public void Play() { Console.WriteLine("sound: " + clip.name); }
        public void Pause() { }
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        /// <summary>
        /// No clamping here, unlike Unity's Slider, which keeps value between minValue and
        /// maxValue.
        /// </summary>
        public float value;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
