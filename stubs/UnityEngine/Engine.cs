// Stand-in for the Unity engine's player loop, time, input, screen, application and PlayerPrefs.
// Engine.Step plays frames as the engine would; the example and the tests call it in its place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<CircleCollider2D> colliders = new List<CircleCollider2D>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
        internal static double time;
        internal static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // One frame: Start for new behaviours, FixedUpdate and triggers, Update, due coroutines and
        // invokes, then time advances.
        public static void Step(int frames = 1)
        {
            for (int n = 0; n < frames; n++)
            {
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (!mb.started && Live(mb))
                    {
                        mb.started = true;
                        Call(mb, "Start");
                    }
                }
                // As in Unity, physics does not step while time is stopped.
                if (Time.timeScale > 0)
                {
                    // FixedUpdate runs exactly once per frame here, whereas Unity runs it at its
                    // fixed timestep, which can mean none or several calls in one frame.
                    Each("FixedUpdate");
                    Triggers();
                }
                Each("Update");
                foreach (Coroutine co in routines.ToArray())
                {
                    if (routines.Contains(co) && co.resumeFrame <= frame && co.resumeAt <= time)
                    {
                        Resume(co);
                    }
                }
                foreach (var due in invokes.Where(i => i.due <= time).ToArray())
                {
                    invokes.Remove(due);
                    Guard(() => FindMethod(due.target.GetType(), due.method, 0)?.Invoke(due.target, null));
                }
                time += Time.deltaTime;
                frame++;
                Input.wasHeld = Input.mouseButtonHeld;
            }
        }

        // Destroys every object and clears time, input and the level.
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            colliders.Clear();
            touching.Clear();
            routines.Clear();
            invokes.Clear();
            time = 0;
            frame = 0;
            Time.timeScale = 1;
            Input.mousePosition = new Vector3();
            Input.mouseButtonHeld = Input.wasHeld = false;
            Application.loadedLevel = 0;
            Application.loadedLevelName = null;
            Random.generator = new System.Random(0);
            PlayerPrefs.Forget();
        }

        static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && Live(mb))
                {
                    Call(mb, message);
                }
            }
        }

        static void Call(MonoBehaviour mb, string message)
        {
            Action action = mb.Send<Action>(message);
            if (action != null)
            {
                Guard(action);
            }
        }

        // An exception in a script is logged and the frame goes on, as in Unity.
        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e is TargetInvocationException t ? t.InnerException : e);
            }
        }

        // Every overlapping pair of enabled colliders on active objects hears of the other, and a
        // pair that overlapped on the last step and no longer does hears that it has parted.
        static void Triggers()
        {
            var live = colliders.Where(c => c.enabled && c.gameObject.activeInHierarchy).ToArray();
            var pairs = new List<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < live.Length; i++)
            {
                for (int j = i + 1; j < live.Length; j++)
                {
                    if (live[i].gameObject != live[j].gameObject && live[i].Overlaps(live[j]))
                    {
                        pairs.Add((live[i], live[j]));
                    }
                }
            }
            // Only OnTriggerStay2D and OnTriggerExit2D are sent; unlike Unity, no OnTriggerEnter2D
            // ever arrives. Any two overlapping circles count, with no Rigidbody2D or isTrigger
            // needed, while Unity needs both before it sends trigger messages.
            foreach (var (a, b) in pairs)
            {
                Trigger(a, b, "OnTriggerStay2D");
                Trigger(b, a, "OnTriggerStay2D");
            }
            foreach (var (a, b) in touching.Except(pairs).ToArray())
            {
                Trigger(a, b, "OnTriggerExit2D");
                Trigger(b, a, "OnTriggerExit2D");
            }
            touching = new HashSet<(CircleCollider2D, CircleCollider2D)>(pairs);
        }

        static void Trigger(CircleCollider2D self, CircleCollider2D other, string message)
        {
            foreach (Component c in self.gameObject.components.ToArray())
            {
                if (!(self.gameObject.activeInHierarchy && (message == "OnTriggerExit2D" || self.enabled && other.enabled && other.gameObject.activeInHierarchy)))
                {
                    return;
                }
                if (c is MonoBehaviour mb && mb.enabled && mb.Send<Action<Collider2D>>(message) is Action<Collider2D> call)
                {
                    Guard(() => call(other));
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                }
                methods[(type, name)] = found;
            }
            return found;
        }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
            }
            else if (c is CircleCollider2D circle)
            {
                colliders.Add(circle);
            }
        }

        internal static void Resume(Coroutine co)
        {
            bool more = false;
            Guard(() => more = co.routine.MoveNext());
            if (!more)
            {
                routines.Remove(co);
                return;
            }
            co.resumeFrame = frame + 1;
            co.resumeAt = co.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now != wasActive)
            {
                if (now)
                {
                    Activate(go);
                }
                else
                {
                    Deactivate(go);
                }
            }
        }

        // Awake once, then OnEnable, for the object and its active children.
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && go.activeInHierarchy)
                {
                    Wake(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf && go.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && mb.gameObject.activeInHierarchy)
            {
                Call(mb, "OnEnable");
            }
        }

        // OnDisable for the object and its children; their coroutines stop, as in Unity.
        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.enabled && mb.awoken)
                    {
                        Call(mb, "OnDisable");
                    }
                    routines.RemoveAll(co => co.owner == mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
        }
    }

    // Instantiate's copy: the object with its children and components; references inside the copy
    // point at the copy, as in Unity.
    static class Cloning
    {
        internal static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = false };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyFrom(source.transform);
            parent?.Adopt(copy.transform);
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component clone = c.Copy();
                copy.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                Copy(child.gameObject, copy.transform, map);
            }
            copy.active = source.active;
            return copy;
        }

        internal static void Remap(Dictionary<Object, Object> map)
        {
            foreach (Object made in map.Values.ToArray())
            {
                if (!(made is Component c) || c is Transform)
                {
                    continue;
                }
                for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(c);
                        if (value is Object o && map.TryGetValue(o, out Object inside))
                        {
                            f.SetValue(c, inside);
                        }
                        else if (value is Array array)
                        {
                            var fresh = (Array)array.Clone();
                            for (int i = 0; i < fresh.Length; i++)
                            {
                                if (fresh.GetValue(i) is Object e && map.TryGetValue(e, out Object inner))
                                {
                                    fresh.SetValue(inner, i);
                                }
                            }
                            f.SetValue(c, fresh);
                        }
                        else if (value is IList list && value.GetType().IsGenericType && !f.IsInitOnly)
                        {
                            var fresh = (IList)Activator.CreateInstance(value.GetType());
                            foreach (object e in list)
                            {
                                fresh.Add(e is Object eo && map.TryGetValue(eo, out Object inner) ? inner : e);
                            }
                            f.SetValue(c, fresh);
                        }
                    }
                }
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Every frame lasts a fixed 1/60 second of scaled time, whereas Unity's deltaTime follows
        /// the real frame time. At timeScale 0.5 each Step adds 1/120 second.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
        public static float time => (float)Engine.time;
    }

    public static class Input
    {
        // Set by the example and the tests, as a mouse would.
        public static Vector3 mousePosition;
        public static bool mouseButtonHeld;
        internal static bool wasHeld;

        /// <summary>
        /// Only button 0 is modelled; every other button reads as not held, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseButtonHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonHeld && !wasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !mouseButtonHeld && wasHeld;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen has a fixed 1920×1080 size, whereas Unity reports the real window or display
        /// size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Application
    {
        public static int loadedLevel;
        // No scenes exist here, so LoadLevel records the name asked for.
        public static string loadedLevelName;
        /// <summary>
        /// This path is a folder under the system temp path, not Unity's per-platform application
        /// data location.
        /// </summary>
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "squad-game");

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
        }
    }

    // Kept in a file in Application.persistentDataPath; Save writes it.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        internal static void Forget() => values = null;

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : 0;
        public static float GetFloat(string key) => Values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0;
        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => Values[key] = value.ToString("R", CultureInfo.InvariantCulture);

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public static class Debug
    {
        // Nothing is drawn here.
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
