// Stand-in for the Unity host loop: it calls the scripts' lifecycle methods by reflection, runs
// frames of 1/30 s with coroutines, Invoke and tweens, dispatches the host's input calls, clones
// hierarchies for Instantiate and unloads scenes. Tests and the example play the scene files' part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Runs the scripts in simulated frames. Each frame adds 1/30 s, runs Start on newly live
    /// scripts, applies the host's input, calls Update, steps the tweens, resumes coroutines whose
    /// wait is over, fires due Invoke calls, and then carries out queued destroys and a pending
    /// scene load. Scripts are reached by reflection on method names. Sync keeps each script's
    /// Awake, OnEnable and OnDisable in step with its object's active state. Instantiate clones a
    /// hierarchy and points references inside it at the clones.
    /// </summary>
    public class YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int waitFrame = -1;
        internal double resumeAt;
        internal object waitOn;
    }

    public static class Host
    {
        /// <summary>
        /// Every frame advances time by exactly this step, so Time.deltaTime is fixed here. In
        /// Unity it is the measured length of the last frame.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double due, float repeat)> invokes =
            new List<(MonoBehaviour, string, double, float)>();
        private static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static double time;
        internal static int frame;
        internal static bool mouseDown, mouseUp, mouseHeld;
        internal static Vector3 mousePosition;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static GameObject pressed;
        internal static string pendingScene;

        /// <summary>Exceptions the scripts threw inside callbacks; the engine logs and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Every scene the game loaded, in order.</summary>
        public static readonly List<string> LoadedScenes = new List<string>();

        /// <summary>Clears every object, timer, tween, input and preference.</summary>
        public static void Reset()
        {
            foreach (var t in roots.ToList()) DestroyNow(t.gameObject, false);
            foreach (var p in prefabs.Values.ToList()) DestroyNow(p, false);
            prefabs.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            DG.Tweening.DOTween.Clear();
            time = 0;
            frame = 0;
            mouseDown = mouseUp = mouseHeld = false;
            pressed = null;
            keysDown.Clear();
            pendingScene = null;
            Errors.Clear();
            LoadedScenes.Clear();
            SceneManager.Reset();
            PlayerPrefs.DeleteAll();
            Application.Reset();
            Screen.Reset();
            Debug.Messages.Clear();
            GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
            Purchasing.UnityPurchasing.approved = false;
            Random.InitState(0);
        }

        /// <summary>Makes a prefab: an object outside the scene that only serves as an original.</summary>
        public static GameObject Asset(GameObject go)
        {
            go.transform.parent = null;
            roots.Remove(go.transform);
            go.asset = true;
            return go;
        }

        /// <summary>Registers the prefab that Resources.Load&lt;GameObject&gt;(path) returns.</summary>
        public static void RegisterPrefab(string path, GameObject go) { prefabs[path] = Asset(go); }

        internal static GameObject Prefab(string path) { return prefabs.TryGetValue(path, out var g) ? g : null; }

        public static void Frame() { Frame(null); }

        /// <summary>Runs frames for the given simulated seconds.</summary>
        public static void Run(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < n; i++) Frame(null);
        }

        /// <summary>Mouse button down on go this frame (OnMouseDown), at a screen point if given.</summary>
        public static void Press(GameObject go, Vector2? at = null)
        {
            if (at.HasValue) mousePosition = at.Value;
            mouseDown = mouseHeld = true;
            pressed = go;
            Frame(() => SendMouse(go, "OnMouseDown"));
        }

        /// <summary>The held pointer enters go this frame (OnMouseEnter).</summary>
        public static void Enter(GameObject go) { Frame(() => SendMouse(go, "OnMouseEnter")); }

        /// <summary>Mouse button up this frame (OnMouseUp on the pressed object).</summary>
        public static void Release(Vector2? at = null)
        {
            if (at.HasValue) mousePosition = at.Value;
            mouseUp = true;
            mouseHeld = false;
            var go = pressed;
            pressed = null;
            Frame(() => SendMouse(go, "OnMouseUp"));
        }

        /// <summary>A click on go: its Button's onClick when interactable, and pointer click handlers.</summary>
        public static void Click(GameObject go)
        {
            Frame(() =>
            {
                if (go == null || !go.activeInHierarchy) return;
                var button = go.GetComponent<Button>();
                if (button != null && button.enabled && button.IsInteractable()) button.onClick.Invoke();
                foreach (var h in go.All<IPointerClickHandler>().ToList()) h.OnPointerClick(new PointerEventData(null));
            });
        }

        /// <summary>The key is down this frame (Input.GetKeyDown).</summary>
        public static void Key(KeyCode key)
        {
            keysDown.Add(key);
            Frame(null);
        }

        public static void Focus(bool focus) { Broadcast("OnApplicationFocus", focus); }

        public static void Pause(bool pause) { Broadcast("OnApplicationPause", pause); }

        private static void Broadcast(string method, bool arg)
        {
            foreach (var b in Behaviours().Where(b => b.enabledCalled).ToList()) Try(() => Call(b, method, arg));
        }

        private static void SendMouse(GameObject go, string method)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (var b in go.All<MonoBehaviour>().ToList()) Try(() => Call(b, method));
        }

        private static void Frame(Action input)
        {
            frame++;
            time += FrameTime;
            RunStarts();
            input?.Invoke();
            RunStarts();
            foreach (var b in Behaviours().ToList())
            {
                // Only Update is called each frame. This loop never calls FixedUpdate or
                // LateUpdate, which Unity would also call.
                if (b.started && b.enabledCalled && !b.destroyed) Try(() => Call(b, "Update"));
            }
            DG.Tweening.DOTween.Step(FrameTime);
            foreach (var c in coroutines.ToList()) if (!c.done && Ready(c)) Advance(c);
            coroutines.RemoveAll(c => c.done);
            RunInvokes();
            mouseDown = mouseUp = false;
            keysDown.Clear();
            EndOfFrame();
        }

        private static void RunStarts()
        {
            while (true)
            {
                var pending = Behaviours().Where(b => b.enabledCalled && !b.started && !b.destroyed).ToList();
                if (pending.Count == 0) return;
                foreach (var b in pending)
                {
                    if (b.started || !b.enabledCalled) continue;
                    b.started = true;
                    Try(() =>
                    {
                        var r = Call(b, "Start");
                        if (r is IEnumerator e) StartCoroutine(b, e, null);
                    });
                }
            }
        }

        private static void RunInvokes()
        {
            foreach (var inv in invokes.ToList())
            {
                if (!invokes.Contains(inv) || inv.due > time + 1e-6) continue;
                invokes.Remove(inv);
                if (inv.owner.destroyed) continue;
                if (inv.repeat >= 0) invokes.Add((inv.owner, inv.method, inv.due + inv.repeat, inv.repeat));
                Try(() => Call(inv.owner, inv.method));
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add((owner, method, time + delay, repeat));
        }

        private static void EndOfFrame()
        {
            foreach (var d in destroyQueue.ToList())
            {
                if (d.at > time + 1e-6) continue;
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
            if (pendingScene != null)
            {
                var scene = pendingScene;
                pendingScene = null;
                foreach (var t in roots.ToList()) if (!t.gameObject.keepOnLoad) DestroyNow(t.gameObject);
                LoadedScenes.Add(scene);
                SceneManager.Loaded(scene);
            }
        }

        internal static void Try(Action a)
        {
            try { a(); }
            catch (TargetInvocationException e) { Errors.Add(e.InnerException); Console.Error.WriteLine(e.InnerException); }
            catch (Exception e) { Errors.Add(e); Console.Error.WriteLine(e); }
        }

        /// <summary>Calls a method of the script by name (private ones and those of base classes too).</summary>
        internal static object Call(object target, string method, params object[] args)
        {
            for (var t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m != null) return m.Invoke(target, args);
            }
            return null;
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            var list = new List<GameObject>();
            foreach (var r in roots.ToList()) Collect(r, list);
            return list;
        }

        private static void Collect(Transform t, List<GameObject> list)
        {
            if (t.destroyed) return;
            list.Add(t.gameObject);
            foreach (var c in t.children.ToList()) Collect(c, list);
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return SceneObjects().SelectMany(g => g.All<MonoBehaviour>());
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.active == value) return;
            go.active = value;
            Sync(go, true);
        }

        /// <summary>
        /// Brings every script under go (or on go alone) in line with its object's state: Awake on
        /// first activation, then OnEnable or OnDisable as the script becomes live or not.
        /// </summary>
        internal static void Sync(GameObject go, bool subtree)
        {
            var list = new List<GameObject>();
            if (subtree) Collect(go.transform, list); else list.Add(go);
            foreach (var g in list)
            {
                foreach (var b in g.All<MonoBehaviour>().ToList())
                {
                    if (b.destroyed) continue;
                    if (g.activeInHierarchy && !b.awoken)
                    {
                        b.awoken = true;
                        Try(() => Call(b, "Awake"));
                    }
                    bool live = g.activeInHierarchy && b.enabled && b.awoken && !b.destroyed;
                    if (live && !b.enabledCalled)
                    {
                        b.enabledCalled = true;
                        Try(() => Call(b, "OnEnable"));
                    }
                    else if (!live && b.enabledCalled)
                    {
                        b.enabledCalled = false;
                        Try(() => Call(b, "OnDisable"));
                    }
                    if (!g.activeInHierarchy) StopCoroutines(b, c => true);
                }
            }
        }

        internal static void KeepOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.Root().gameObject.keepOnLoad = true;
        }

        private static Transform Root(this Transform t) { return t.parent == null ? t : t.parent.Root(); }

        internal static void Destroy(Object obj, float delay)
        {
            if (!ReferenceEquals(obj, null)) destroyQueue.Add((obj, time + delay));
        }

        internal static void DestroyNow(Object obj) { DestroyNow(obj, true); }

        private static void DestroyNow(Object obj, bool callbacks)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is Transform) obj = ((Transform)obj).gameObject;
            if (obj is GameObject go)
            {
                var list = new List<GameObject>();
                Collect(go.transform, list);
                foreach (var g in list) foreach (var c in g.components.ToList()) DestroyComponent(c, callbacks);
                foreach (var g in list) g.destroyed = true;
                go.transform.Siblings().Remove(go.transform);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c, callbacks);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        private static void DestroyComponent(Component c, bool callbacks)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour b)
            {
                if (callbacks && b.enabledCalled) Try(() => Call(b, "OnDisable"));
                b.enabledCalled = false;
                if (callbacks && b.awoken) Try(() => Call(b, "OnDestroy"));
                StopCoroutines(b, x => true);
                invokes.RemoveAll(i => i.owner == b);
            }
            c.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            // As in the engine, a destroyed script cannot start a coroutine.
            if (owner.destroyed) throw new NullReferenceException("The " + owner.GetType().Name + " has been destroyed.");
            var c = new Coroutine { owner = owner, routine = routine, methodName = name };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner && which(c)).ToList()) c.done = true;
        }

        private static bool Ready(Coroutine c)
        {
            if (c.waitOn is Coroutine other) return other.done;
            if (c.waitOn is IEnumerator custom) return !custom.MoveNext();
            if (c.resumeAt > 0) return time + 1e-4 >= c.resumeAt;
            return frame > c.waitFrame;
        }

        private static void Advance(Coroutine c)
        {
            c.waitOn = null;
            c.resumeAt = 0;
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool moved = false;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Errors.Add(e); Console.Error.WriteLine(e); c.done = true; return; }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                var y = top.Current;
                if (y is WaitForSeconds w) { c.resumeAt = time + w.seconds; return; }
                if (y is Coroutine other) { if (other.done) continue; c.waitOn = other; return; }
                if (y is CustomYieldInstruction cy) { c.waitOn = cy; return; }
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitFrame = frame;
                return;
            }
        }

        /// <summary>Instantiate: clones the hierarchy and points references inside it at the clones.</summary>
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            var srcGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CloneTree(srcGo, map);
            var src = srcGo.transform;
            var t = copy.transform;
            if (parent != null) t.SetParent(parent, false);
            if (parent == null || worldPositionStays)
            {
                t.position = src.position;
                t.rotation = src.rotation;
            }
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            }
            Sync(copy, true);
            return (Object)map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            // The clone keeps the original's name. Unity's Instantiate appends "(Clone)" to it.
            var go = new GameObject(src.name) { tag = src.tag, active = src.active };
            map[src] = go;
            RectTransform s = (RectTransform)src.transform, d = (RectTransform)go.transform;
            d.localPosition = s.localPosition;
            d.localRotation = s.localRotation;
            d.localScale = s.localScale;
            d.sizeDelta = s.sizeDelta;
            d.pivot = s.pivot;
            map[s] = d;
            foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (var child in s.children.Where(x => !x.destroyed))
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.Attach(d);
            }
            return go;
        }

        /// <summary>Copies what the engine serializes: public and [SerializeField] fields; the stand-ins' own state in full.</summary>
        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                bool ours = t.Assembly == typeof(Host).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.DeclaringType == typeof(MonoBehaviour) || f.IsInitOnly && !ours) continue;
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField)) || ours;
                    if (!serialized || f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!ours && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() != typeof(List<>)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            var type = value.GetType();
            if (value is Object || value is string || type.IsPrimitive || type.IsEnum) return value;
            if (value is Array a)
            {
                var copy = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value is Events.UnityEvent e) return e.Clone(map);
            // An object of a class without [Serializable] is shared by reference between the
            // original and the clone here. Unity does not serialize such a field, so its clone
            // would not receive the original's object.
            if (type.IsValueType || !type.IsDefined(typeof(SerializableAttribute), false)) return value;
            var clone = Activator.CreateInstance(type, true);
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                f.SetValue(clone, Remap(f.GetValue(value), map));
            }
            return clone;
        }
    }
}
