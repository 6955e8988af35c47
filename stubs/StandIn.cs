// The stand-in's own host side, not part of the engine's API: what the engine's player loop,
// scene loader, prefab assets and saved-values file do for a game. The example and the tests
// call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class StandIn
    {
        internal class Call { public MonoBehaviour target; public string method; public float time, rate; }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;

            public bool Step()
            {
                if (!body.MoveNext()) return false;
                wait = body.Current is WaitForSeconds pause ? pause.seconds : 0;
                return true;
            }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static int active = -1, pending = -1;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Set by Application.Quit: the host ends the run.</summary>
        public static bool quitRequested { get; internal set; }

        /// <summary>The live objects of the scene, active or not, in creation order.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.Where(go => go.live); } }

        /// <summary>Registers a scene's builder; scenes take build indexes in the order registered.</summary>
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        /// <summary>Holds the object as a prefab: it does not run and is not found until Instantiate copies it.</summary>
        public static GameObject Prefab(GameObject go) { go.prefab = true; return go; }

        /// <summary>A one-finger drag of dx pixels during the next frame.</summary>
        public static void Touch(float dx) { Input.touch = new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(dx, 0) }; }

        /// <summary>Every saved value as a key=value line, sorted.</summary>
        public static IEnumerable<string> Prefs { get { return PlayerPrefs.values.Select(pair => pair.Key + "=" + pair.Value); } }

        /// <summary>Reads the saved values from the file, when it exists, and writes them back as they change.</summary>
        public static void UsePrefsFile(string path)
        {
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path).Where(l => l.Contains('=')))
                    PlayerPrefs.values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
            PlayerPrefs.file = path;
        }

        /// <summary>Forgets the scenes, objects, saved values and time scale, as a fresh start of the program.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Forget(go);
            invokes.Clear();
            routines.Clear();
            scenes.Clear();
            active = pending = -1;
            quitRequested = false;
            PlayerPrefs.values.Clear();
            PlayerPrefs.file = null;
            Time.timeScale = 1;
            Input.touch = null;
        }

        /// <summary>
        /// One frame: load a pending scene, Start what has not started, Update, then advance invokes
        /// and coroutines by the scaled time.
        /// </summary>
        public static void Frame(float seconds)
        {
            if (pending >= 0) LoadPending();
            Time.deltaTime = seconds * Time.timeScale;
            Behaviour[] running = Running();
            foreach (Behaviour b in running)
                if (b.running && !b.started) { b.started = true; Send(b, "Start"); }
            foreach (Behaviour b in running)
                if (b.running) Send(b, "Update");
            foreach (Call call in invokes.ToArray())
            {
                if (!invokes.Contains(call)) continue;
                if (call.target == null) { invokes.Remove(call); continue; }
                call.time -= Time.deltaTime;
                if (call.time > 0) continue;
                if (call.rate < 0) invokes.Remove(call); else call.time += call.rate;
                Send(call.target, call.method);
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (!routines.Contains(routine)) continue;
                routine.wait -= Time.deltaTime;
                if (routine.wait <= 0 && !routine.Step()) routines.Remove(routine);
            }
            Input.touch = null;
        }

        /// <summary>The behaviours that are awake, enabled and on an active object.</summary>
        static Behaviour[] Running() { return objects.SelectMany(go => go.components).OfType<Behaviour>().Where(b => b.running).ToArray(); }

        internal static void Request(int index)
        {
            Debug.Log("scene: loading " + scenes[index].Key);
            pending = index;
        }

        internal static void Request(string name) { Request(scenes.FindIndex(scene => scene.Key == name)); }

        static void LoadPending()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToArray()) Kill(go);
            invokes.Clear();
            routines.Clear();
            active = pending;
            pending = -1;
            scenes[active].Value();
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && o.activeSelf && o.live).ToArray())
                Activate(go);
        }

        /// <summary>Sends a message as the engine does: found by name, private or public, the most derived declaration winning.</summary>
        internal static void Send(Behaviour target, string message)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(Behaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, message)] = method;
            }
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void Activate(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
            {
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
                if (b.enabled && !b.running && go.activeInHierarchy) { b.running = true; Send(b, "OnEnable"); }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
                if (b.running) { b.running = false; Send(b, "OnDisable"); }
            routines.RemoveAll(routine => routine.owner.gameObject == go);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void Kill(GameObject go)
        {
            if (go.activeInHierarchy) Deactivate(go);
            go.transform.parent?.children.Remove(go.transform);
            Forget(go);
        }

        static void Forget(GameObject go)
        {
            go.destroyed = true;
            foreach (Component component in go.components) component.destroyed = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Forget(child.gameObject);
        }

        internal static void Quit()
        {
            foreach (Behaviour b in Running()) Send(b, "OnApplicationQuit");
            quitRequested = true;
        }
    }
}
