// Stand-in for the Unity player loop: scenes built by registered builders, the life cycle
// (Awake, OnEnable, Start, Update, OnDisable, OnDestroy), simulated frames, Invoke, coroutines,
// tweens, key presses and pointer events as the host hands them in. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float at, repeat;
        }

        /// <summary>
        /// Every frame lasts exactly this long, unlike Unity, where deltaTime follows each frame's
        /// measured time. At a time scale of 1, one second of game time takes 30 calls to Step.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        public static Action<string> Output = Console.WriteLine;
        public static bool QuitRequested;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<DG.Tweening.Tween> tweens = new List<DG.Tweening.Tween>();
        internal static readonly HashSet<KeyCode> keys_down = new HashSet<KeyCode>(), keys_held = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        internal static readonly HashSet<string> shaders = new HashSet<string>();
        static readonly Dictionary<int, Tuple<string, Action>> scenes = new Dictionary<int, Tuple<string, Action>>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        static readonly List<Object> doomed = new List<Object>();
        static int building, pending_scene = -1;
        static List<Component> fresh = new List<Component>();

        public static void RegisterScene(int buildIndex, string name, Action build) { scenes[buildIndex] = Tuple.Create(name, build); }
        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = build; }
        public static void RegisterShader(string name) { shaders.Add(name); }

        internal static void Log(string line) { Output(line); }

        /*------------------ LIFE CYCLE ------------------*/
        static MethodInfo Method(Type type, string name)
        {
            var key = Tuple.Create(type, name);
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[key] = found;
            }
            return found;
        }

        static object Call(MonoBehaviour owner, string name, object arg = null)
        {
            MethodInfo m = Method(owner.GetType(), name);
            if (m == null) return null;
            int count = m.GetParameters().Length;
            if (arg != null && count != 1)
            {
                // As Unity does, an argument is passed only to a method that takes one.
                Log("[error] Failed to call function " + name + " of class " + owner.GetType().Name + ": it takes " + count + " parameters, not 1");
                return null;
            }
            try
            {
                return m.Invoke(owner, count == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }

        internal static void LogException(Exception e)
        {
            string where = (e.StackTrace ?? "").Split('\n')[0].Trim();
            Log("[exception] " + e.GetType().Name + ": " + e.Message + " " + where);
        }

        // Runs a callback from outside the player loop as Unity would: an exception is logged.
        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { LogException(e); }
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
            // Unlike Unity, which runs Awake, and OnEnable on an active object, inside
            // AddComponent, a component added while a scene builder or an Instantiate builder runs
            // waits in fresh. Build enables it once the builder returns, still before Instantiate
            // returns.
            if (building > 0) fresh.Add(c);
            else if (c.gameObject.activeInHierarchy) Enable(c);
        }

        static void Enable(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null) { c.Activated(); return; }
            if (b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        static void Disable(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || !b.awoken || b.destroyed) return;
            coroutines.RemoveAll(co => co.owner == b);
            if (b.enabled) Call(b, "OnDisable");
        }

        static IEnumerable<GameObject> Subtree(GameObject g, bool activeOnly)
        {
            yield return g;
            foreach (Transform child in g.transform.children.ToArray())
                if (!activeOnly || child.gameObject.activeSelf)
                    foreach (GameObject d in Subtree(child.gameObject, activeOnly)) yield return d;
        }

        internal static void ActiveChanged(GameObject g, bool active)
        {
            if (building > 0) return;
            foreach (GameObject o in Subtree(g, true).ToList())
                foreach (Component c in o.components.ToArray())
                    if (active) Enable(c); else Disable(c);
        }

        // Runs Awake and OnEnable for what a builder made, once it is whole.
        static void Build(Action builder)
        {
            List<Component> outer = fresh;
            fresh = new List<Component>();
            building++;
            try { builder(); }
            finally { building--; }
            List<Component> made = fresh;
            fresh = outer;
            foreach (Component c in made)
                if (c.gameObject.activeInHierarchy) Enable(c);
        }

        internal static void Keep(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            while (g.transform.parent != null) g = g.transform.parent.gameObject;
            // Unity only warns when DontDestroyOnLoad is given an object that has a parent. Here
            // the topmost ancestor is kept instead, along with everything under it.
            g.kept = true;
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !doomed.Contains(obj)) doomed.Add(obj);
        }

        static void Kill(Object obj)
        {
            if (obj.destroyed) return;
            GameObject g = obj as GameObject;
            if (g != null)
            {
                if (g.activeInHierarchy) ActiveChanged(g, false);
                List<GameObject> all = Subtree(g, false).ToList();
                foreach (GameObject o in all)
                    foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
                        if (b.awoken) Call(b, "OnDestroy");
                foreach (GameObject o in all)
                {
                    o.destroyed = true;
                    foreach (Component c in o.components) c.destroyed = true;
                }
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                else roots.Remove(g);
            }
            else if (obj is Component)
            {
                Component c = (Component)obj;
                if (c.gameObject.activeInHierarchy) Disable(c);
                if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call((MonoBehaviour)c, "OnDestroy");
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        static void Sweep()
        {
            while (doomed.Count > 0)
            {
                Object[] now = doomed.ToArray();
                doomed.Clear();
                foreach (Object o in now) Kill(o);
            }
            behaviours.RemoveAll(b => b.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
            coroutines.RemoveAll(co => co.owner.destroyed);
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject prefab = original as GameObject;
            GameObject made = null;
            Build(() =>
            {
                made = prefab.prefab_builder();
                if (position.HasValue) made.transform.position = position.Value;
                if (rotation.HasValue) made.transform.rotation = rotation.Value;
            });
            return made;
        }

        /*------------------ SCENES ------------------*/
        internal static void RequestScene(int buildIndex) { pending_scene = buildIndex; }

        // Loads a scene at once, as the player does for the first scene.
        public static void LoadScene(int buildIndex)
        {
            pending_scene = -1;
            foreach (GameObject root in roots.ToArray())
                if (!root.kept) Destroy(root);
            Sweep();
            Build(scenes[buildIndex].Item2);
            SceneManager.Loaded(new Scene { buildIndex = buildIndex, name = scenes[buildIndex].Item1 }, LoadSceneMode.Single);
        }

        /*------------------ FRAMES ------------------*/
        static void Each(Predicate<MonoBehaviour> ready, string method)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy && ready(b))
                    Call(b, method);
        }

        public static void Step()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;

            Each(b => !b.started && (b.started = true), "Start");
            Each(b => b.started, "Update");
            keys_down.Clear();

            foreach (Invocation i in invokes.ToArray())
            {
                if (i.at > Time.time || !invokes.Contains(i)) continue;
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                Call(i.owner, i.method);
            }
            foreach (Coroutine co in coroutines.ToArray())
                if (co.resume_at <= Time.time && coroutines.Contains(co)) Advance(co);
            foreach (DG.Tweening.Tween t in tweens.ToArray())
                if (t.Advance(Time.deltaTime)) tweens.Remove(t);

            Sweep();
            if (pending_scene >= 0) LoadScene(pending_scene);
        }

        // True while a Start, a tween, a one-shot Invoke, a coroutine or a scene load is pending.
        static bool Busy
        {
            get
            {
                return tweens.Count > 0 || invokes.Exists(i => i.repeat <= 0) || coroutines.Count > 0 || pending_scene >= 0
                    || behaviours.Exists(b => !b.started && b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy);
            }
        }

        // Runs frames until nothing one-shot is pending, for at most maxSeconds of frames.
        public static void RunUntilIdle(float maxSeconds)
        {
            int frames = 0;
            do { Step(); frames++; }
            while (Busy && Time.timeScale > 0 && frames * FrameTime < maxSeconds && !QuitRequested);
        }

        public static void RunFor(float seconds)
        {
            for (float t = 0; t < seconds && !QuitRequested; t += FrameTime) Step();
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string method, object value)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Log("[error] Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = (IEnumerator)Call(owner, method, value) };
            if (co.routine == null) return null;
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more) { coroutines.Remove(co); return; }
            // A yielded Coroutine counts as "anything but a wait" and resumes this routine on the
            // next frame. Unity would hold this routine until the yielded one ends.
            WaitForSeconds wait = co.routine.Current as WaitForSeconds;
            // Anything but a wait resumes on the next frame.
            co.resume_at = wait != null ? Time.time + wait.seconds : Time.time + FrameTime * Time.timeScale / 2;
        }

        /*------------------ INPUT ------------------*/
        public static void Press(KeyCode key, float seconds)
        {
            keys_down.Add(key);
            keys_held.Add(key);
            for (float t = 0; t < Math.Max(seconds, FrameTime / 2); t += FrameTime) Step();
            keys_held.Remove(key);
        }

        // Every object active in the hierarchy, parents first, in order.
        public static IEnumerable<GameObject> ActiveObjects()
        {
            return roots.ToArray().Where(r => r.activeSelf && !r.destroyed).SelectMany(r => Subtree(r, true));
        }

        // Finds an active object by its name or by the end of its path ("a/b"), a clickable one first.
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            List<GameObject> found = ActiveObjects().Where(g =>
            {
                Transform t = g.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
                return i < 0;
            }).ToList();
            return found.FirstOrDefault(Clickable) ?? found.FirstOrDefault();
        }

        public static bool Clickable(GameObject g)
        {
            UI.Button button = g.GetComponent<UI.Button>();
            if (button != null) return button.interactable;
            Collider2D collider = g.GetComponent<Collider2D>();
            return collider != null && collider.enabled && g.GetComponent<IPointerClickHandler>() != null;
        }

        // A click as the event system passes it: to a button, or through an enabled collider.
        public static bool Click(GameObject g)
        {
            if (!Clickable(g)) return false;
            UI.Button button = g.GetComponent<UI.Button>();
            if (button != null) Guard(button.onClick.Invoke);
            else foreach (IPointerClickHandler h in g.GetComponents<IPointerClickHandler>()) Guard(() => h.OnPointerClick(new PointerEventData()));
            return true;
        }

        public static bool Hover(GameObject g, bool enter)
        {
            bool any = false;
            if (enter) foreach (IPointerEnterHandler h in g.GetComponents<IPointerEnterHandler>()) { any = true; Guard(() => h.OnPointerEnter(new PointerEventData())); }
            else foreach (IPointerExitHandler h in g.GetComponents<IPointerExitHandler>()) { any = true; Guard(() => h.OnPointerExit(new PointerEventData())); }
            return any;
        }

        // Ends every object, kept ones too, and clears time and the pending work: a fresh start.
        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray()) Destroy(root);
            Sweep();
            behaviours.Clear(); invokes.Clear(); coroutines.Clear(); tweens.Clear(); keys_down.Clear(); keys_held.Clear();
            Time.time = 0; Time.timeScale = 1;
            pending_scene = -1;
            QuitRequested = false;
            PlayerPrefs.values = null;
            Resources.assets.Clear();
        }
    }
}
