// Stand-in for the Unity engine (namespace UnityEngine): only the members that the scripts in src/
// call, plus the Engine class through which the host (example/) registers scenes, loads them and
// runs frames. It keeps objects, messages, a plain physics step, input and PlayerPrefs; it draws
// nothing and plays no sound, it prints what would be heard or opened.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Gives the scripts a scene of GameObjects that Engine drives frame by frame, sending Unity's
    /// messages by reflection, with a simple box physics and end-of-frame destroys and scene loads.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed or missing object tests false.
        public static implicit operator bool(Object o)
        {
            return o is not null && !(o is Component c ? c.gameObject.destroyed : o.destroyed);
        }

        /// <summary>
        /// Only a GameObject can be destroyed here, since a component passed in fails the cast,
        /// while Unity's Destroy also takes a component and removes just that component.
        /// </summary>
        public static void Destroy(Object o)
        {
            Engine.doomed.Add((GameObject)o);
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        // A child is active only while its parents are.
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake();
        }

        /// <summary>
        /// Awake is not sent here until the next SetActive or scene load, while Unity calls Awake
        /// at once when a component is added to an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return gameObject.GetComponents<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // A child's position follows its parent's.
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;

        /// <summary>
        /// Only the parents' offsets are added, while Unity's position also applies the parents'
        /// rotation and scale.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public static class Mathf
    {
        public static float Round(float f) { return (float)Math.Round(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    // Saved as key=value lines in a plain file in the folder the program runs in; a missing key reads 0.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";

        static Dictionary<string, int> Read()
        {
            return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        }

        public static int GetInt(string key)
        {
            return Read().GetValueOrDefault(key);
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> all = Read();
            all[key] = value;
            File.WriteAllLines(file, all.Select(p => p.Key + "=" + p.Value));
        }
    }

    // Keeps the triggers fired and the bools set, so the host can show them.
    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class SpriteRenderer : Component
    {
    }

    public class Sprite : Object
    {
    }

    // clip names the sound, which is printed in place of being heard.
    public class AudioSource : Behaviour
    {
        public string clip;

        public void Play()
        {
            if (enabled) Console.WriteLine("sound: " + gameObject.name + " plays " + clip);
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
        public static implicit operator int(LayerMask mask) { return mask.value; }
    }

    public static class Physics2D
    {
        // A box collider on a layer of the mask within the radius of the point, else null.
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            // Only box colliders are tested and rotation is ignored, while Unity's overlap test
            // checks every 2D collider shape.
            return Engine.Boxes().FirstOrDefault(b => (layerMask & (1 << b.gameObject.layer)) != 0 && Engine.Distance(b, point) <= radius);
        }
    }

    public enum KeyCode { None, Space }

    // The host holds a mouse button or a key down for one frame.
    public static class Input
    {
        public static int mouseButtonDown = -1;
        public static KeyCode keyDown;

        public static bool GetMouseButtonDown(int button) { return mouseButtonDown == button; }
        public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static void OpenURL(string url) { Console.WriteLine("open URL: " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("log: " + message); }
    }

    // The engine's own side: build settings, the loaded scene, messages, the frame loop and physics.
    public static class Engine
    {
        const float fixedDeltaTime = 0.02f;
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static SceneManagement.Scene active;
        internal static int? pendingScene;
        static bool building;
        static int frames;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static readonly HashSet<(Collider2D, Collider2D)> touched = new HashSet<(Collider2D, Collider2D)>();

        static float time { get { return frames * fixedDeltaTime; } }

        static List<MonoBehaviour> Scripts(IEnumerable<GameObject> of)
        {
            return of.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Live(MonoBehaviour script)
        {
            return script.enabled && script.gameObject.activeInHierarchy && !script.gameObject.destroyed;
        }

        // Messages go by name, private or public, as Unity sends them.
        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static void SendAll(string message, IEnumerable<GameObject> to, params object[] args)
        {
            foreach (MonoBehaviour script in Scripts(to))
            {
                if (Live(script)) Send(script, message, args);
            }
        }

        // Awake goes once to each script whose object is active, at scene load or a later SetActive(true).
        internal static void Wake()
        {
            if (building) return;
            foreach (MonoBehaviour script in Scripts(objects))
            {
                if (!script.awoken && script.gameObject.activeInHierarchy)
                {
                    script.awoken = true;
                    Send(script, "Awake");
                }
            }
        }

        static void StartScripts()
        {
            foreach (MonoBehaviour script in Scripts(objects))
            {
                if (!script.started && Live(script))
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
        }

        // Runs a coroutine to its next yield; after a WaitForSeconds it is due when that much time has passed.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            // A yielded IEnumerator is not run as a nested coroutine as in Unity, and any yield
            // other than WaitForSeconds adds no delay.
            if (routine.MoveNext()) routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal static List<BoxCollider2D> Boxes()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<BoxCollider2D>()).Where(b => b.enabled).ToList();
        }

        internal static float Distance(BoxCollider2D box, Vector2 point)
        {
            Vector3 centre = box.transform.position;
            float dx = Math.Max(Math.Abs(point.x - centre.x) - box.size.x / 2, 0);
            float dy = Math.Max(Math.Abs(point.y - centre.y) - box.size.y / 2, 0);
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            return Math.Abs(pa.x - pb.x) < (a.size.x + b.size.x) / 2 && Math.Abs(pa.y - pb.y) < (a.size.y + b.size.y) / 2;
        }

        // Gravity on bodies that are not kinematic, a move by the velocity, landing on solid boxes
        // and, at a body's first overlap with a trigger, OnTriggerEnter2D to both objects.
        static void Step()
        {
            List<BoxCollider2D> boxes = Boxes();
            foreach (Rigidbody2D body in objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
            {
                if (!body.isKinematic) body.velocity.y -= 9.81f * fixedDeltaTime;
                body.transform.position += new Vector3(body.velocity.x * fixedDeltaTime, body.velocity.y * fixedDeltaTime);
                BoxCollider2D own = body.GetComponent<BoxCollider2D>();
                foreach (BoxCollider2D other in boxes.Where(b => own != null && b != own && Overlap(own, b)))
                {
                    if (!other.isTrigger && !own.isTrigger)
                    {
                        // A rising body passes through solid boxes and a falling one is set on
                        // top, whichever side it hit, while Unity's solver pushes bodies out on
                        // any side.
                        if (body.velocity.y > 0) continue;
                        body.transform.position = new Vector3(body.transform.position.x, other.transform.position.y + (other.size.y + own.size.y) / 2, body.transform.position.z);
                        body.velocity.y = 0;
                    }
                    else if (touched.Add((own, other)))
                    {
                        // A pair fires only once until a scene load clears touched, while Unity
                        // sends OnTriggerEnter2D again after the two leave and re-enter.
                        SendAll("OnTriggerEnter2D", new[] { own.gameObject }, other);
                        SendAll("OnTriggerEnter2D", new[] { other.gameObject }, own);
                    }
                }
            }
        }

        // One frame of 0.02 s: Start where due, FixedUpdate, the physics step, Update, coroutines, LateUpdate.
        public static void Frame()
        {
            StartScripts();
            SendAll("FixedUpdate", objects);
            Step();
            SendAll("Update", objects);
            foreach (var due in routines.Where(r => r.due <= time + 0.001f).ToList())
            {
                routines.Remove(due);
                if (due.owner) Resume(due.owner, due.routine);
            }
            SendAll("LateUpdate", objects);
            frames++;
            Input.mouseButtonDown = -1;
            Input.keyDown = KeyCode.None;
            Flush();
        }

        static bool Under(GameObject g, GameObject root)
        {
            return g == root || (g.transform.parent != null && Under(g.transform.parent.gameObject, root));
        }

        // What waits for the end of a call or frame: destroyed objects go with their children, then a
        // requested scene replaces the loaded one.
        public static void Flush()
        {
            foreach (GameObject g in objects.Where(g => doomed.Any(d => Under(g, d))).ToList())
            {
                g.destroyed = true;
                objects.Remove(g);
            }
            doomed.Clear();
            if (pendingScene is int index)
            {
                pendingScene = null;
                objects.ForEach(g => g.destroyed = true);
                objects.Clear();
                routines.Clear();
                touched.Clear();
                active = new SceneManagement.Scene { name = scenes[index].name, buildIndex = index };
                building = true;
                scenes[index].build();
                building = false;
                Wake();
                StartScripts();
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
        /// <summary>
        /// An unknown name gives index -1, which throws when the scene is built in Flush, while
        /// Unity logs an error and loads nothing.
        /// </summary>
        public static void LoadScene(string sceneName) { LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName)); }
        public static Scene GetActiveScene() { return Engine.active; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        // The method that the scene wires to the button's On Click entry.
        public Action onClick;
    }
}
