// The host's calls: what the Unity player itself does around the scripts (run frames, deliver the
// pointer and keys, set the screen and the data folder, register prefabs, start afresh). The
// stand-in's own, used by example/ and tests/ only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        static readonly Dictionary<FieldInfo, object> firstValues = new Dictionary<FieldInfo, object>();

        /// <summary>One frame of the given real duration.</summary>
        public static void Frame(float seconds = 1f / 60) => Scene.RunFrame(seconds);

        /// <summary>Frames of 1/60 s for that many seconds of real time.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0 && !Application.quit; i--) Frame();
        }

        public static void PointerDown(float x, float y) { Input.mousePosition = new Vector3(x, y); Input.downNext = Input.held = true; }
        public static void PointerMove(float x, float y) { Input.mousePosition = new Vector3(x, y); }
        public static void PointerUp() { Input.upNext = true; Input.held = false; }
        public static void Key(KeyCode key) { Input.keyNext = key; }
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

        /// <summary>The data folder (Application.persistentDataPath): another folder is another device,
        /// so the services' stand-ins forget their accounts.</summary>
        public static string DataFolder
        {
            get => Application.persistentDataPath;
            set { Application.persistentDataPath = value; GooglePlayGames.PlayGamesPlatform.NewDevice(); }
        }

        /// <summary>Registers a prefab under a Resources path; it leaves the scene.</summary>
        public static void Prefab(string path, GameObject root)
        {
            root.prefab = true;
            Scene.prefabs[path] = root;
        }

        public static IEnumerable<GameObject> Roots => Scene.objects.Where(o => o.Running && o.transform.parent == null);
        public static IReadOnlyList<string> ActivityCalls => AndroidJavaObject.calls;
        public static bool Quitting => Application.quit;

        /// <summary>Starts afresh, as a restart of the game: an empty scene, time 0, input cleared, the
        /// scripts' static fields at their first values and PlayerPrefs read again from the data folder.</summary>
        public static void Reset()
        {
            Scene.Clear();
            Input.Clear();
            Time.time = Time.deltaTime = Time.realTime = 0;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            Application.quit = false;
            AndroidJavaObject.calls.Clear();
            Social.Active = null;
            Billing.Store.paid = false;
            foreach (var f in GameStatics())
                if (firstValues.TryGetValue(f, out var v)) f.SetValue(null, v);
                else firstValues[f] = f.GetValue(null);
            PlayerPrefs.Load();
        }

        /// <summary>The static fields of every loaded assembly built against this one, and of those they reference.</summary>
        static IEnumerable<FieldInfo> GameStatics()
        {
            var me = typeof(Host).Assembly.GetName().Name;
            var seen = new HashSet<string>();
            var todo = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (todo.Count > 0)
            {
                var a = todo.Dequeue();
                var refs = a.GetReferencedAssemblies();
                if (!seen.Add(a.FullName) || !refs.Any(r => r.Name == me)) continue;
                foreach (var r in refs) todo.Enqueue(Assembly.Load(r));
                foreach (var t in a.GetTypes().Where(t => !t.ContainsGenericParameters))
                    foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) yield return f;
            }
        }
    }
}
