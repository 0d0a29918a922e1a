// The host's part of the engine stand-in: it steps frames (Start, FixedUpdate, Update, coroutines, LateUpdate,
// time), holds the frame's input, delivers clicks and contacts, and resets the world between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal string methodName;
        internal float resumeAt = float.MinValue;
        internal Coroutine waitFor;
        internal int yieldedFrame = -1;
        internal bool done;
    }

    public static class UnityHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static string pendingScene;

        /// <summary>Runs frames of the given length (seconds, unscaled).</summary>
        public static void Step(int frames = 1, float dt = 1f / 60f)
        {
            for (int f = 0; f < frames; f++)
            {
                if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadNow(s); }
                Time.deltaTime = dt * Time.timeScale;
                Time.time += Time.deltaTime;
                Time.frameCount++;
                foreach (MonoBehaviour mb in Live()) if (!mb.started && mb.awoken) { mb.started = true; Call(mb, "Start"); }
                // FixedUpdate runs once per frame whatever dt is; Unity runs it on a fixed
                // timestep, zero or several times per frame.
                if (Time.timeScale > 0) foreach (MonoBehaviour mb in Live()) if (mb.started) Call(mb, "FixedUpdate");
                foreach (MonoBehaviour mb in Live()) if (mb.started) Call(mb, "Update");
                foreach (Coroutine r in routines.ToList())
                {
                    if (r.done || r.yieldedFrame == Time.frameCount || (r.waitFor != null && !r.waitFor.done) || Time.time < r.resumeAt) continue;
                    r.waitFor = null; r.resumeAt = float.MinValue;
                    Advance(r);
                }
                foreach (MonoBehaviour mb in Live()) if (mb.started) Call(mb, "LateUpdate");
                // OnGUI runs once per frame here; Unity calls it several times a frame, once per
                // GUI event.
                foreach (MonoBehaviour mb in Live()) if (mb.started) { GUI.changed = false; Call(mb, "OnGUI"); }
                touches.Clear(); keysDown.Clear();
                if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadNow(s); }
            }
        }

        /// <summary>Runs frames until the condition holds or the frame count runs out; true when it held.</summary>
        public static bool StepUntil(Func<bool> condition, int maxFrames = 3000)
        {
            for (int i = 0; i < maxFrames; i++) { if (condition()) return true; Step(); }
            return condition();
        }

        /// <summary>Forgets every object, routine, input, preference and scene handler.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) { go.destroyed = true; go.components.ForEach(c => c.destroyed = true); }
            objects.Clear(); routines.Clear(); touches.Clear(); keysDown.Clear();
            pendingScene = null;
            Time.Reset();
            Application.quitRequested = false;
            GUI.Typed = null;
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            SceneManager.Reset();
            Random.InitState(12345);
        }

        // ----- input -----
        public static void Touch(Vector3 worldPoint, TouchPhase phase, int fingerId = 0)
        {
            Vector3 p = Camera.main.WorldToScreenPoint(worldPoint);
            touches.Add(new Touch { position = new Vector2(p.x, p.y), phase = phase, fingerId = fingerId });
        }
        public static void Touch(GameObject target, TouchPhase phase, int fingerId = 0) { Touch(target.transform.position, phase, fingerId); }
        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        public static void Click(GameObject target) { Send(target, "OnMouseDown", null); Send(target, "OnMouseUp", null); Send(target, "OnMouseUpAsButton", null); }
        public static void MouseDown(GameObject target) { Send(target, "OnMouseDown", null); }
        public static void MouseUp(GameObject target) { Send(target, "OnMouseUp", null); Send(target, "OnMouseUpAsButton", null); }

        // ----- contacts, as the engine's physics would deliver them -----
        public static void Trigger(GameObject receiver, GameObject other, string phase = "Enter")
        {
            Send(receiver, "OnTrigger" + phase + "2D", other.GetComponent<Collider2D>());
        }
        public static void Collide(GameObject receiver, GameObject other, string phase = "Enter")
        {
            Send(receiver, "OnCollision" + phase + "2D", new Collision2D(other));
        }

        // ----- lifecycle -----
        static IEnumerable<MonoBehaviour> Live()
        {
            return objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList())
                .OfType<MonoBehaviour>().Where(m => !m.destroyed && m.enabled && m.gameObject.activeInHierarchy);
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Call(mb, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList()) { if (!go.activeInHierarchy) return; Wake(c); }
            foreach (Transform child in go.transform) if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            routines.Where(r => r.owner.gameObject == go).ToList().ForEach(r => { r.done = true; routines.Remove(r); });
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour mb && mb.awoken && mb.enabled) Call(mb, "OnDisable");
            foreach (Transform child in go.transform) if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        /// <summary>Ends a scene's root object and its children: OnDisable, then '== null' holds for them.</summary>
        static void End(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) Deactivate(go);
            MarkDestroyed(go);
        }

        /// <summary>
        /// Components are marked destroyed without an OnDestroy call; Unity calls OnDestroy when a
        /// scene's objects are unloaded.
        /// </summary>
        static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform) MarkDestroyed(child.gameObject);
            foreach (Component c in go.components) c.destroyed = true;
            routines.RemoveAll(r => r.owner.gameObject == go);
            go.destroyed = true;
            objects.Remove(go);
        }

        public static void LoadNow(string sceneName)
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) End(go);
            SceneManager.Activate(sceneName);
        }

        /// <summary>Fills null serialised class fields and arrays, as Unity's deserialisation does.</summary>
        internal static void CreateSerializedFields(object c)
        {
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || f.GetValue(c) != null) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    Type ft = f.FieldType;
                    if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsClass && ft != typeof(string) && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
                        && (ft.IsSerializable || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))) && ft.GetConstructor(Type.EmptyTypes) != null)
                        f.SetValue(c, Activator.CreateInstance(ft));
                }
        }

        // ----- messages -----
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        internal static void Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            object result;
            // An exception is rethrown, ending the whole Step; Unity logs an exception from a
            // message method and goes on to the other scripts.
            try { result = m.Invoke(mb, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator routine) StartRoutine(mb, routine, null);
        }

        internal static void Send(GameObject go, string name, object arg)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList()) if (c is MonoBehaviour mb && !mb.destroyed) Call(mb, name, arg);
        }

        // ----- coroutines -----
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy) { Debug.Log("Coroutine couldn't be started because the game object is inactive"); return null; }
            Coroutine r = new Coroutine { owner = owner, methodName = name };
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r);
            return r;
        }

        static void Advance(Coroutine r)
        {
            while (!r.done && r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                // A coroutine that throws ends, and the exception reaches the caller of Step or
                // StartCoroutine; Unity logs it instead.
                try { more = top.MoveNext(); }
                catch { r.done = true; routines.Remove(r); throw; }
                if (r.done) return;
                if (!more) { r.stack.Pop(); continue; }
                r.yieldedFrame = Time.frameCount;
                switch (top.Current)
                {
                    case IEnumerator nested: r.stack.Push(nested); continue;
                    case WaitForSeconds w: r.resumeAt = Time.time + w.seconds; return;
                    case Coroutine c: if (!c.done) { r.waitFor = c; return; } continue;
                    // Any other yielded value, an AsyncOperation included, resumes next frame;
                    // Unity waits on an AsyncOperation until it completes.
                    default: return;
                }
            }
            r.done = true;
            routines.Remove(r);
        }

        internal static void StopRoutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine r in routines.Where(r => r.owner == owner && which(r)).ToList()) { r.done = true; routines.Remove(r); }
        }
    }
}
