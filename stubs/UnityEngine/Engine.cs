// Stands in for the Unity engine: the part that Unity itself plays for a game. Scenes registered by
// build index, a fixed-step frame loop, coroutines, box overlaps sent as OnCollisionEnter2D,
// Instantiate, Destroy, and setting a [SerializeField] field by name as a scene load does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        const float SceneLoadSeconds = 2;

        static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        static readonly HashSet<(BoxCollider2D, BoxCollider2D)> Touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static readonly List<GameObject> Doomed = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        static int pendingScene = -1;
        static AsyncOperation sceneOperation;
        static int sceneOperationIndex;

        public static void RegisterScene(int buildIndex, Action build) { Scenes[buildIndex] = build; }

        // Unloads everything and builds the scene; Awake runs once its fields are set.
        public static void LoadScene(int buildIndex)
        {
            Clear();
            loading = true;
            Scenes[buildIndex]();
            loading = false;
            foreach (GameObject go in Objects.ToList())
            {
                Awake(go);
            }
        }

        public static void Clear()
        {
            foreach (GameObject go in Objects)
            {
                go.destroyed = true;
            }
            Objects.Clear();
            Coroutines.Clear();
            Touching.Clear();
            Doomed.Clear();
            sceneOperation = null;
            pendingScene = -1;
        }

        // A prefab is an asset, not part of the scene: it never runs, and only its copies do.
        public static void MakePrefab(GameObject prefab)
        {
            Objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
            {
                MakePrefab(child.gameObject);
            }
        }

        public static void SetField(Object target, string field, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, Members);
                if (f != null)
                {
                    f.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.fixedDeltaTime); i++)
            {
                Step();
            }
        }

        /// <summary>
        /// Each step is both a fixed step and a frame, so FixedUpdate runs exactly once before each
        /// Update. In Unity, FixedUpdate runs zero or more times per rendered frame.
        /// </summary>
        public static void Step()
        {
            List<MonoBehaviour> scripts = Scripts().ToList();
            foreach (MonoBehaviour b in scripts.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in scripts)
            {
                Send(b, "FixedUpdate");
            }
            foreach (MonoBehaviour b in scripts)
            {
                Send(b, "Update");
            }
            foreach (Coroutine c in Coroutines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    Coroutines.Remove(c);
                }
                else if (Time.time >= c.resumeAt)
                {
                    Advance(c);
                }
            }
            foreach (Component c in Live().SelectMany(g => g.components).ToList())
            {
                c.Tick();
            }
            Collide();
            foreach (GameObject go in Doomed)
            {
                Remove(go);
            }
            Doomed.Clear();
            if (sceneOperation != null)
            {
                // A load here always takes SceneLoadSeconds to reach 0.9. In Unity the time
                // depends on the actual loading. As in Unity, progress stays at 0.9 until
                // allowSceneActivation is set.
                sceneOperation.progress = Math.Min(0.9f, sceneOperation.progress + 0.9f * Time.fixedDeltaTime / SceneLoadSeconds);
                if (sceneOperation.progress >= 0.9f && sceneOperation.allowSceneActivation)
                {
                    sceneOperation.progress = 1;
                    sceneOperation = null;
                    pendingScene = sceneOperationIndex;
                }
            }
            Time.frameCount++;
            if (pendingScene >= 0)
            {
                LoadScene(pendingScene);
            }
        }

        internal static IEnumerable<GameObject> Live() { return Objects.Where(g => g.activeInHierarchy); }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            return Live().SelectMany(g => g.components).OfType<MonoBehaviour>();
        }

        internal static void Awake(GameObject go)
        {
            if (loading || !go.activeInHierarchy || !Objects.Contains(go))
            {
                return;
            }
            // Only Awake is sent here. Unity also calls OnEnable on each enabled script right
            // after its Awake, and OnDisable when it is turned off.
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (Transform child in go.transform.children)
            {
                Awake(child.gameObject);
            }
        }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (b.destroyed)
            {
                return;
            }
            Type type = b.GetType();
            if (!Messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, Members);
                }
                Messages[(type, message)] = method;
            }
            method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            Coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                Coroutines.Remove(c);
                return;
            }
            // Half a frame of slack: null resumes next frame, a wait at the first frame past it.
            float wait = c.routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime;
            c.resumeAt = Time.time + wait - Time.deltaTime / 2;
        }

        /// <summary>
        /// Any two overlapping boxes send OnCollisionEnter2D to both objects, with no Rigidbody2D
        /// needed and no Stay or Exit messages. Unity sends 2D collision messages only when a
        /// Rigidbody2D takes part.
        /// </summary>
        static void Collide()
        {
            List<BoxCollider2D> boxes = Live().Select(g => g.GetComponent<BoxCollider2D>()).Where(b => b != null).ToList();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if (!boxes[i].Overlaps(boxes[j]))
                    {
                        Touching.Remove((boxes[i], boxes[j]));
                    }
                    else if (Touching.Add((boxes[i], boxes[j])))
                    {
                        Hit(boxes[i].gameObject, boxes[j].gameObject);
                        Hit(boxes[j].gameObject, boxes[i].gameObject);
                    }
                }
            }
        }

        static void Hit(GameObject go, GameObject other)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                Send(b, "OnCollisionEnter2D", new Collision2D(other));
            }
        }

        /// <summary>
        /// Only a GameObject can be destroyed here: a component gives an InvalidCastException,
        /// whereas Unity removes just that component.
        /// </summary>
        internal static void Destroy(Object obj) { Doomed.Add((GameObject)obj); }

        static void Remove(GameObject go)
        {
            go.destroyed = true;
            Objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                Remove(child.gameObject);
            }
        }

        internal static void LoadSceneAfterFrame(int buildIndex) { pendingScene = buildIndex; }

        internal static AsyncOperation LoadSceneAsync(int buildIndex)
        {
            sceneOperation = new AsyncOperation();
            sceneOperationIndex = buildIndex;
            return sceneOperation;
        }

        // Copies the object with its components and children; references inside the copy point at
        // the copy, and [Serializable] values are copied too, as Unity does.
        internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            CopyTree(source, map);
            foreach (Object copy in map.Values.Cast<Object>().ToList())
            {
                for (Type t = copy.GetType(); t != null; t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(Members))
                    {
                        f.SetValue(copy, CopyValue(f.GetValue(copy), map));
                    }
                }
            }
            GameObject root = (GameObject)map[source];
            root.name = source.name + "(Clone)";
            root.transform.parent = null;
            root.transform.position = position;
            root.transform.rotation = rotation;
            Awake(root);
            return (T)map[original];
        }

        static void CopyTree(GameObject go, Dictionary<object, object> map)
        {
            GameObject copy = (GameObject)go.ShallowCopy();
            map[go] = copy;
            Objects.Add(copy);
            foreach (Component c in go.components)
            {
                Component cc = (Component)c.ShallowCopy();
                if (cc is MonoBehaviour b)
                {
                    b.awoken = false;
                    b.started = false;
                }
                map[c] = cc;
            }
            foreach (Transform child in go.transform.children)
            {
                CopyTree(child.gameObject, map);
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (map.TryGetValue(value, out object copy) || value is Object)
            {
                return copy ?? value;
            }
            if (value is Array array)
            {
                Array a = (Array)array.Clone();
                for (int i = 0; i < a.Length; i++)
                {
                    a.SetValue(CopyValue(a.GetValue(i), map), i);
                }
                return a;
            }
            Type type = value.GetType();
            if (value is IList list && type.IsGenericType)
            {
                IList l = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    l.Add(CopyValue(item, map));
                }
                return l;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
            {
                object clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
                map[value] = clone;
                foreach (FieldInfo f in type.GetFields(Members))
                {
                    f.SetValue(clone, CopyValue(f.GetValue(clone), map));
                }
                return clone;
            }
            return value;
        }
    }
}
