// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): the objects, components,
// frame loop, textures and settings that the game's scripts call. Nothing is rendered. A host (the
// player, or a test) registers scene builders and runs frames through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    /// <summary>
    /// The host's side: scene builders, the frame (0.02 s of game time) and lookups by name.
    /// </summary>
    public static class Engine
    {
        public const float FrameSeconds = 0.02f;
        public static readonly Dictionary<int, Action> SceneBuilders = new Dictionary<int, Action>();
        public static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int pendingScene = -1;
        public static int frame;
        public static double time { get { return frame * (double)FrameSeconds; } }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameSeconds); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            frame++;
            Each(b => !b.awoken, Enable);
            Each(b => b.awoken && !b.started, b => { b.started = true; Call(b, "Start"); });
            // FixedUpdate runs exactly once per frame here, before Update, whereas Unity calls it
            // on its own fixed timestep, zero or more times per frame.
            Each(b => b.started, b => Call(b, "FixedUpdate"));
            Each(b => b.started, b => Call(b, "Update"));
            Each(b => b.started, b => b.RunCoroutines());
            Each(b => b.started, b => Call(b, "LateUpdate"));
            if (pendingScene < 0) return;
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject go in Roots.Where(g => !g.kept).ToList()) Object.Destroy(go);
            SceneBuilders[index]();
        }

        /// <summary>Destroys every object, kept ones too, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Roots.ToList()) Object.Destroy(go);
            frame = 0;
            pendingScene = -1;
        }

        public static IEnumerable<GameObject> All()
        {
            return Roots.ToList().SelectMany(g => g.Tree());
        }

        /// <summary>The first object named as the path's first part, then its children by path.</summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Split(new[] { '/' }, 2);
            GameObject go = All().FirstOrDefault(g => g.name == parts[0]);
            if (go == null || parts.Length == 1) return go;
            Transform child = go.transform.FindChild(parts[1]);
            return child == null ? null : child.gameObject;
        }

        public static void Broadcast(string method, params object[] args)
        {
            foreach (MonoBehaviour b in behaviours.ToList()) if (b.awoken) Call(b, method, args);
        }

        static void Each(Func<MonoBehaviour, bool> which, Action<MonoBehaviour> act)
        {
            foreach (MonoBehaviour b in behaviours.ToList())
            {
                if (!b.destroyed && b.gameObject.activeInHierarchy && which(b)) act(b);
            }
        }

        internal static void Enable(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            Call(b, "OnEnable");
        }

        internal static void Disable(MonoBehaviour b)
        {
            b.StopCoroutines();
            Call(b, "OnDisable");
        }

        /// <summary>Calls the method, private ones too, if the target has it; false if not.</summary>
        internal static bool Call(object target, string method, params object[] args)
        {
            (Type, string, int) key = (target.GetType(), method, args.Length);
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                }
                methods[key] = m;
            }
            if (m == null) return false;
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
            return true;
        }

        internal static void LogException(Exception e)
        {
            Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }
    }

    /// <summary>
    /// This stub does not overload ==, so a destroyed object still compares unequal to null; in
    /// Unity a destroyed object equals null.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        /// <summary>
        /// Destruction happens at once here, while Unity waits until after the current Update loop.
        /// Given a component, this stub only flags it and leaves it in its object's list, so
        /// GetComponent still returns it; Unity removes it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null && !go.destroyed)
            {
                foreach (GameObject g in go.Tree().ToList())
                {
                    foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>())
                    {
                        if (b.awoken && g.activeInHierarchy) Engine.Disable(b);
                        Engine.behaviours.Remove(b);
                        b.destroyed = true;
                    }
                    g.destroyed = true;
                }
                go.transform.SetParent(null);
                Engine.Roots.Remove(go);
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Only a GameObject passes the cast here; Unity also accepts a component and keeps that
        /// component's object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.Roots.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Added components are woken at the next frame, or when the object becomes active.</summary>
        public Component AddComponent(Type type)
        {
            // Unity calls Awake and OnEnable inside AddComponent when the object is active; this
            // stub does not.
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour) Engine.behaviours.Add((MonoBehaviour)c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (value == active || destroyed) return;
            List<MonoBehaviour> list = Tree().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            List<bool> was = list.Select(b => b.gameObject.activeInHierarchy).ToList();
            active = value;
            for (int i = 0; i < list.Count; i++)
            {
                bool now = list[i].gameObject.activeInHierarchy;
                if (now && !was[i]) Engine.Enable(list[i]);
                else if (!now && was[i] && list[i].awoken) Engine.Disable(list[i]);
            }
        }

        /// <summary>Calls the method on each script of this object; private methods are reached too.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) received |= Engine.Call(b, methodName, args);
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            for (int i = 0; i < transform.childCount; i++)
            {
                foreach (GameObject g in transform.GetChild(i).gameObject.Tree()) yield return g;
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine
        {
            public IEnumerator body;
            public int frame;
            public double due;
        }

        internal bool awoken, started;
        readonly List<Routine> routines = new List<Routine>();

        /// <summary>The first step runs at once; a yielded null waits a frame, WaitForSeconds its time.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Step(new Routine { body = routine });
        }

        void Step(Routine r)
        {
            routines.Remove(r);
            try
            {
                if (!r.body.MoveNext()) return;
            }
            catch (Exception e)
            {
                Engine.LogException(e);
                return;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.frame = Engine.frame;
            r.due = Engine.time + (wait == null ? 0 : wait.seconds);
            routines.Add(r);
        }

        internal void RunCoroutines()
        {
            foreach (Routine r in routines.ToList())
            {
                if (r.frame < Engine.frame && Engine.time >= r.due - 0.0001) Step(r);
            }
        }

        internal void StopCoroutines()
        {
            routines.Clear();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }
        public int childCount { get { return children.Count; } }

        public void SetParent(Transform newParent)
        {
            if (parent != null) parent.children.Remove(this);
            else Engine.Roots.Remove(gameObject);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
            else if (!gameObject.destroyed) Engine.Roots.Add(gameObject);
        }

        public int GetChildCount()
        {
            return children.Count;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Finds a child by name, or a descendant by a path such as "a/b".</summary>
        public Transform FindChild(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) break;
            }
            return t;
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored here: the offset is simply added to the
            // parent's position, whereas Unity rotates and scales it by the parent.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Always 0.02 here; in Unity it is the measured length of the last frame.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameSeconds; } }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float min, float max)
        {
            // max is never returned here, because NextDouble stays below 1; Unity's float Range
            // can return it.
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; }
        public static bool QuitRequested { get; set; }

        /// <summary>
        /// This only raises QuitRequested for the host's loop to read, whereas Unity closes the
        /// running player.
        /// </summary>
        public static void Quit()
        {
            QuitRequested = true;
        }
    }

    /// <summary>Float settings, kept in a file in the parent folder of persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, float> values;

        static Dictionary<string, float> Values()
        {
            string path = Path.Combine(Directory.GetParent(Application.persistentDataPath).FullName, "PlayerPrefs.txt");
            if (path != file)
            {
                file = path;
                values = new Dictionary<string, float>();
                if (File.Exists(path))
                {
                    foreach (string[] kv in File.ReadAllLines(path).Select(l => l.Split('\t')))
                    {
                        values[kv[0]] = float.Parse(kv[1], CultureInfo.InvariantCulture);
                    }
                }
            }
            return values;
        }

        public static void SetFloat(string key, float value)
        {
            Values()[key] = value;
            // The file is rewritten on every SetFloat here; Unity writes preferences on quit or on
            // PlayerPrefs.Save.
            File.WriteAllLines(file, values.Select(kv => kv.Key + "\t" + kv.Value.ToString("R", CultureInfo.InvariantCulture)));
        }

        public static float GetFloat(string key)
        {
            float value;
            Values().TryGetValue(key, out value);
            return value;
        }
    }

    public static class Resources
    {
        /// <summary>Nothing is held apart from the garbage collector's heap.</summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        ARGB32 = 5
    }

    /// <summary>RGBA pixels, rows from the top.</summary>
    public class Texture2D : Texture
    {
        byte[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear)
        {
            // format, mipChain and linear are ignored, so every pixel takes four bytes whatever
            // the format, unlike Unity.
            Resize(width, height);
        }

        void Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }

        public bool LoadImage(byte[] data)
        {
            ImageResult image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            width = image.Width;
            height = image.Height;
            pixels = image.Data;
            return true;
        }

        /// <summary>
        /// Scales the live textures into this one in a row; null or destroyed ones get an empty
        /// Rect. The rects are fractions of the atlas.
        /// </summary>
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize, bool makeNoLongerReadable)
        {
            // padding and makeNoLongerReadable are ignored, and the textures are laid side by side
            // in a single row; Unity packs them in two dimensions with padding between them.
            List<Texture2D> live = textures.Where(t => t != null && !t.destroyed).ToList();
            int total = Math.Max(1, live.Sum(t => t.width)), tall = Math.Max(1, live.Select(t => t.height).DefaultIfEmpty(1).Max());
            float scale = Math.Min(1f, Math.Min((float)maximumAtlasSize / total, (float)maximumAtlasSize / tall));
            Resize(Math.Max(1, (int)(total * scale)), Math.Max(1, (int)(tall * scale)));
            Rect[] rects = new Rect[textures.Length];
            int x = 0;
            for (int i = 0; i < textures.Length; i++)
            {
                Texture2D t = textures[i];
                if (!live.Contains(t)) continue;
                int w = Math.Min(width - x, (int)(t.width * scale)), h = (int)(t.height * scale);
                for (int py = 0; py < h; py++)
                {
                    for (int px = 0; px < w; px++)
                    {
                        Array.Copy(t.pixels, ((int)(py / scale) * t.width + (int)(px / scale)) * 4, pixels, (py * width + x + px) * 4, 4);
                    }
                }
                rects[i] = new Rect((float)x / width, 0, (float)w / width, (float)h / height);
                x += w;
            }
            return rects;
        }

        public byte[] EncodeToPNG()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
                return stream.ToArray();
            }
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // pivot is not kept here; Unity stores it on the sprite.
            return new Sprite { texture = texture, rect = rect };
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The load happens at the end of the frame, through the host's builder for the index.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }

        /// <summary>
        /// Nothing is returned, and the load works as LoadScene's does; Unity's LoadSceneAsync
        /// returns an AsyncOperation.
        /// </summary>
        public static void LoadSceneAsync(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }
    }
}
