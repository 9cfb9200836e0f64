// Stand-in for the Unity engine (UnityEngine), which cannot run here: only the members that the
// game's scripts call, doing their plain work on .NET, plus the host's part (class Host), which
// runs frames and empties the scene. No physics or rendering: the host reports contacts itself.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal bool destroyed;

        internal static List<Object> destroyLater = new List<Object> ();

        // As in Unity, a destroyed object equals null.
        public static bool operator == (Object a, Object b) => ReferenceEquals (a?.destroyed == true ? null : a, b?.destroyed == true ? null : b);
        public static bool operator != (Object a, Object b) => !(a == b);

        public static void Destroy (Object obj)
        {
            destroyLater.Add (obj);
        }

        public static void DestroyImmediate (Object obj)
        {
            // Only this object is flagged destroyed: its components and child objects stay
            // unflagged and do not compare equal to null, whereas Unity destroys them along with a
            // GameObject.
            obj.destroyed = true;
            if (obj is GameObject go) {
                go.Remove ();
            } else if (obj is Component c) {
                c.gameObject.components.Remove (c);
            }
        }

        // No scenes load here, so there is nothing to keep.
        public static void DontDestroyOnLoad (Object obj)
        {
        }

        public static GameObject Instantiate (GameObject original, Transform parent = null)
        {
            // Copy clones components field by field and keeps the name; Unity names the copy with
            // (Clone) and points references inside the copied hierarchy at the new objects, which
            // this copy leaves aimed at the originals.
            GameObject copy = original.Copy (parent);
            if (copy.Live) {
                copy.Enable ();
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject> ();

        internal List<Component> components = new List<Component> ();

        internal bool inScene = true;

        public int layer;

        public string tag = "Untagged";

        public bool activeSelf = true;

        public GameObject (string name)
        {
            this.name = name;
            all.Add (this);
            Add (new Transform ());
        }

        public Transform transform => (Transform)components [0];

        internal bool Live => inScene && activeSelf && (transform.parent == null || transform.parent.gameObject.Live);

        public void SetActive (bool value)
        {
            // Only activation is handled: turning an object off calls no OnDisable, unlike Unity.
            bool wasLive = Live;
            activeSelf = value;
            if (!wasLive && Live) {
                Enable ();
            }
        }

        public T GetComponent<T> ()
        {
            foreach (Component c in components) {
                if (c is T t) {
                    return t;
                }
            }
            return default (T);
        }

        public T AddComponent<T> () where T : Component, new()
        {
            T c = Add (new T ());
            if (Live) {
                Wake (c);
            }
            return c;
        }

        T Add<T> (T c) where T : Component
        {
            c.gameObject = this;
            components.Add (c);
            return c;
        }

        public void SendMessage (string methodName, object value = null)
        {
            // A method no component has is skipped silently; Unity's SendMessage reports an error
            // by default when nothing receives it.
            foreach (Component c in components.ToArray ()) {
                Host.Call (c, methodName, value);
            }
        }

        public static GameObject[] FindGameObjectsWithTag (string tag)
        {
            return all.FindAll (go => go.Live && go.tag == tag).ToArray ();
        }

        internal GameObject Copy (Transform parent)
        {
            GameObject copy = (GameObject)MemberwiseClone ();
            copy.inScene = true;
            copy.components = new List<Component> ();
            all.Add (copy);
            foreach (Component c in components) {
                copy.Add (c.Copy ());
            }
            copy.transform.children = new List<Transform> ();
            copy.transform.SetParent (parent);
            foreach (Transform child in transform.children) {
                child.gameObject.Copy (copy.transform);
            }
            return copy;
        }

        // As in Unity, Awake waits until the object is first active.
        static void Wake (Component c)
        {
            if (!c.awake) {
                c.awake = true;
                Host.Call (c, "Awake");
            }
            if (c.gameObject.Live) {
                Host.Call (c, "OnEnable");
            }
        }

        internal void Enable ()
        {
            foreach (Component c in components.ToArray ()) {
                Wake (c);
            }
            foreach (Transform child in transform.children.ToArray ()) {
                if (child.gameObject.activeSelf) {
                    child.gameObject.Enable ();
                }
            }
        }

        internal void Remove ()
        {
            transform.parent?.children.Remove (transform);
            Drop ();
        }

        void Drop ()
        {
            inScene = false;
            all.Remove (this);
            foreach (Transform child in transform.children) {
                child.gameObject.Drop ();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        internal bool awake, started;

        public Transform transform => gameObject.transform;

        public T GetComponent<T> ()
        {
            return gameObject.GetComponent<T> ();
        }

        internal Component Copy ()
        {
            Component c = (Component)MemberwiseClone ();
            c.awake = c.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke (string methodName, float time)
        {
            InvokeRepeating (methodName, time, 0);
        }

        public void InvokeRepeating (string methodName, float time, float repeatRate)
        {
            Host.invokes.Add ((this, methodName, Time.time + time, repeatRate));
        }

        public static void print (object message)
        {
            Console.WriteLine (message);
        }
    }

    public class Transform : Component
    {
        internal Transform parent;

        internal List<Transform> children = new List<Transform> ();

        public Vector3 position;

        public Vector3 forward = new Vector3 (0, 0, 1);

        public int childCount => children.Count;

        public Transform GetChild (int index)
        {
            return children [index];
        }

        public void SetParent (Transform p)
        {
            parent?.children.Remove (this);
            parent = p;
            p?.children.Add (this);
        }

        // Rotation as forward gives it, with world up kept upright.
        public Vector3 TransformDirection (Vector3 d)
        {
            Vector3 f = forward;
            Vector3 r = new Vector3 (f.z, 0, -f.x);
            r.Normalize ();
            Vector3 u = new Vector3 (f.y * r.z - f.z * r.y, f.z * r.x - f.x * r.z, f.x * r.y - f.y * r.x);
            return r * d.x + u * d.y + f * d.z;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName (string name)
        {
            return name == state;
        }
    }

    public class Animator : Behaviour
    {
        string state;

        /// <summary>
        /// Only records the state name; no clip plays and no animation events fire, so the host
        /// sends those itself.
        /// </summary>
        public void Play (string stateName, int layer = 0, float normalizedTime = 0)
        {
            state = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer)
        {
            return new AnimatorStateInfo { state = state };
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play ()
        {
            // isPlaying stays true until Stop, as no clip runs out here; in Unity it turns false
            // when playback ends.
            isPlaying = true;
        }

        public void Stop ()
        {
            isPlaying = false;
        }
    }

    public class Renderer : Component
    {
        // Set by the host.
        public bool isVisible;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Throws when no live object is tagged MainCamera; Unity's Camera.main returns null then.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectsWithTag ("MainCamera") [0].GetComponent<Camera> ();
    }

    public class CharacterController : Collider
    {
        public void Move (Vector3 motion)
        {
            // Adds the motion with no collision; Unity's Move stops at colliders.
            transform.position += motion;
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3 (float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3 (0, 0, 0);
        public static Vector3 up => new Vector3 (0, 1, 0);
        public static Vector3 down => new Vector3 (0, -1, 0);

        public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

        public float sqrMagnitude => x * x + y * y + z * z;

        public void Normalize ()
        {
            float m = (float)Math.Sqrt (sqrMagnitude);
            this = m > 0.00001f ? this * (1 / m) : zero;
        }

        public static float Distance (Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt ((a - b).sqrMagnitude);
        }

        // A critically damped spring that eases current toward target over about smoothTime.
        public static Vector3 SmoothDamp (Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime)
        {
            // Unlike Unity's SmoothDamp, there is no maxSpeed limit and no check against
            // overshooting the target.
            float omega = 2f / Math.Max (0.0001f, smoothTime);
            float x = omega * Time.deltaTime;
            float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            Vector3 change = current - target;
            Vector3 temp = (velocity + change * omega) * Time.deltaTime;
            velocity = (velocity - temp * omega) * exp;
            return target + (change + temp) * exp;
        }

        public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2 (float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2 (0, 0);

        public override string ToString () => $"({x:0.##}, {y:0.##})";
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color (float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static int CeilToInt (float f) => (int)Math.Ceiling (f);
        public static float Abs (float f) => Math.Abs (f);
    }

    public static class Random
    {
        static System.Random random = new System.Random ();

        public static void InitState (int seed)
        {
            random = new System.Random (seed);
        }

        public static int Range (int min, int max) => random.Next (min, max);
    }

    public static class Time
    {
        public static float time, deltaTime, smoothDeltaTime;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int (LayerMask mask) => mask.value;
        public static implicit operator LayerMask (int value) => new LayerMask { value = value };

        // The project's layer 15 is Character, as LayerMaskManager has it.
        public static int NameToLayer (string layerName) => layerName == "Character" ? 15 : -1;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3 (0, -9.81f, 0);

        public static Collider[] OverlapSphere (Vector3 position, float radius)
        {
            List<Collider> found = new List<Collider> ();
            foreach (GameObject go in GameObject.all) {
                Collider c = go.GetComponent<Collider> ();
                // Tests only the distance to each object's position, with no collider size or
                // layer mask; Unity tests the colliders' shapes.
                if (go.Live && c != null && c.enabled && Vector3.Distance (go.transform.position, position) <= radius) {
                    found.Add (c);
                }
            }
            return found.ToArray ();
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, so saves end with the process; Unity writes PlayerPrefs to disk.
        /// </summary>
        static Dictionary<string, object> prefs = new Dictionary<string, object> ();

        public static int GetInt (string key, int defaultValue = 0) => prefs.TryGetValue (key, out object v) ? (int)v : defaultValue;
        public static void SetInt (string key, int value) => prefs [key] = value;
        public static string GetString (string key, string defaultValue = "") => prefs.TryGetValue (key, out object v) ? (string)v : defaultValue;
        public static void SetString (string key, string value) => prefs [key] = value;
        public static void DeleteAll () => prefs.Clear ();
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent (Type type)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    // The host's part, not Unity's API.
    public static class Host
    {
        internal static List<(MonoBehaviour target, string method, float time, float rate)> invokes = new List<(MonoBehaviour, string, float, float)> ();

        // Runs one frame in Unity's order: Start once, FixedUpdate, Update, LateUpdate, the invokes
        // that are due, then the destroys asked for during the frame.
        public static void Frame (float deltaTime)
        {
            Time.deltaTime = Time.smoothDeltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (string step in new [] { "Start", "FixedUpdate", "Update", "LateUpdate" }) {
                foreach (GameObject go in GameObject.all.ToArray ()) {
                    foreach (Component c in go.components.ToArray ()) {
                        // FixedUpdate runs exactly once per frame with the frame's deltaTime,
                        // where Unity runs it on a fixed timestep zero or more times a frame.
                        if (go.Live && (step != "Start" || !c.started)) {
                            c.started = true;
                            Call (c, step);
                        }
                    }
                }
            }
            foreach (var i in invokes.ToArray ()) {
                if (i.time <= Time.time) {
                    invokes.Remove (i);
                    if (i.rate > 0) {
                        invokes.Add ((i.target, i.method, i.time + i.rate, i.rate));
                    }
                    if (i.target.gameObject.inScene) {
                        Call (i.target, i.method);
                    }
                }
            }
            foreach (Object obj in Object.destroyLater.ToArray ()) {
                Object.DestroyImmediate (obj);
            }
            Object.destroyLater.Clear ();
        }

        // Empties the scene for the next run.
        public static void Clear ()
        {
            foreach (GameObject go in GameObject.all.ToArray ()) {
                go.Remove ();
            }
            invokes.Clear ();
            Object.destroyLater.Clear ();
        }

        // Takes an object out of the scene and keeps it as a prefab for Instantiate.
        public static GameObject Prefab (GameObject go)
        {
            go.Remove ();
            return go;
        }

        internal static void Call (object target, string method, object value = null)
        {
            MethodInfo m = target.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            m?.Invoke (target, m.GetParameters ().Length == 0 ? null : new [] { value });
        }
    }
}
