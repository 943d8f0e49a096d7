// Stands in for the Unity engine: time, randomness, input, logging, saving, scene loading, pointer
// events and the attributes the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// Each frame lasts exactly fixedDeltaTime here, whereas Unity's deltaTime is the measured
        /// length of the last frame.
        /// </summary>
        public static float deltaTime { get { return fixedDeltaTime; } }
        internal static int frameCount;
        public static float time { get { return frameCount * fixedDeltaTime; } }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }

        // The float range includes max; the int range excludes it.
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }
    }

    public enum KeyCode
    {
        G
    }

    public static class Input
    {
        // Keys the host holds down.
        public static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return Held.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = Directory.CreateDirectory(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Game")).FullName;
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Newtonsoft writes public properties and skips private [SerializeField] fields, while
        /// Unity's JsonUtility writes public and [SerializeField] fields but not properties.
        /// </summary>
        public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj); }

        // Fills the fields of an object made without calling a constructor, as Unity does.
        public static T FromJson<T>(string json)
        {
            object obj = RuntimeHelpers.GetUninitializedObject(typeof(T));
            JsonConvert.PopulateObject(json, obj);
            return (T)obj;
        }
    }

    public static class LayerMask
    {
        static readonly Dictionary<string, int> Layers = new Dictionary<string, int> { { "Default", 0 } };

        public static int NameToLayer(string layerName)
        {
            if (!Layers.TryGetValue(layerName, out int layer))
            {
                // Unity returns -1 for a layer name it does not know, but this stub assigns a new
                // number, 7 plus the count so far, so the first new name gets 8.
                layer = Layers[layerName] = 7 + Layers.Count;
            }
            return layer;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public class StateMachineBehaviour : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Both load when the frame ends; the async load holds there until allowSceneActivation.
        public static void LoadScene(int sceneBuildIndex) { Engine.LoadSceneAfterFrame(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Engine.LoadSceneAsync(sceneBuildIndex); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
