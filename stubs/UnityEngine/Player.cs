// Stand-in for the Unity engine's player loop: life cycle (a started script is told the app is not
// paused, as on a phone), coroutines, simulated time, scene loading,
// input and pointer events, and the text print of the screen that stands in for the renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        /// <summary>
        /// Every frame advances time by exactly this step, unlike Unity, where deltaTime follows
        /// the real frame time.
        /// </summary>
        public const float FrameStep = 1f / 30f;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_scripts = new List<MonoBehaviour>();
        static readonly List<(Object obj, float at)> s_destroy = new List<(Object, float)>();
        static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static readonly List<(MonoBehaviour mb, Coroutine co)> s_endOfFrame = new List<(MonoBehaviour, Coroutine)>();
        static string s_pendingScene;
        static GameObject s_pressed, s_hovered;
        internal static bool QuitRequested;
        public static int Frame { get; private set; }
        public static bool Quitting { get { return QuitRequested; } }

        public static void RegisterScene(string name, Action build) { s_scenes[name] = build; }

        /// <summary>Forgets every object and setting, so that a new run starts from nothing.</summary>
        public static void Reset()
        {
            Objects.Clear(); s_scripts.Clear(); s_destroy.Clear(); s_scenes.Clear(); s_endOfFrame.Clear();
            s_pendingScene = null; s_pressed = s_hovered = null; QuitRequested = false; Frame = 0;
            Time.time = Time.realtimeSinceStartup = 0; Input.Reset(); Resources.ClearCache(); Random.InitState(1);
            DG.Tweening.DOTween.Clear();
        }

        internal static void Register(GameObject go) { Objects.Add(go); }

        internal static void Attach(Behaviour b)
        {
            if (b is MonoBehaviour mb) s_scripts.Add(mb);
            Refresh(b);
        }

        /// <summary>Awake and OnEnable when a behaviour becomes live, OnDisable when it stops being so.</summary>
        internal static void Refresh(Behaviour b)
        {
            if (b.destroyed || b.gameObject.isAsset) return;
            if (!b.awoken && b.gameObject.activeInHierarchy)
            {
                b.awoken = true;
                Messages.Send(b, "Awake");
                if (b.destroyed) return;
            }
            bool live = b.awoken && b.enabled && b.gameObject.activeInHierarchy;
            if (live && !b.enabledCalled) { b.enabledCalled = true; Messages.Send(b, "OnEnable"); }
            else if (!live && b.enabledCalled)
            {
                b.enabledCalled = false;
                if (b is MonoBehaviour mb && !b.gameObject.activeInHierarchy) mb.coroutines.Clear();
                Messages.Send(b, "OnDisable");
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay) { s_destroy.Add((obj, Time.time + delay)); }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                go.transform.SetParent(null, false);
                go.destroyed = true;
                Objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    if (b.enabledCalled) { b.enabledCalled = false; Messages.Send(b, "OnDisable"); }
                    if (b.awoken) Messages.Send(b, "OnDestroy");
                    if (b is MonoBehaviour mb) { mb.coroutines.Clear(); s_scripts.Remove(mb); }
                }
                c.destroyed = true;
                if (!(c is Transform)) c.gameObject.components.Remove(c);
            }
        }

        /// <summary>Runs one frame: Start, Update (of the scripts live when the pass begins), coroutines, end of frame,
        /// destruction, scene load.</summary>
        public static void RunFrame()
        {
            Frame++;
            Time.deltaTime = FrameStep;
            Time.time += FrameStep;
            // Real time is the frame count times the fixed step, so it moves with simulated time
            // rather than with the wall clock as in Unity.
            Time.realtimeSinceStartup = Frame * FrameStep;
            foreach (MonoBehaviour mb in s_scripts.Where(m => m.isActiveAndEnabled).ToList())
            {
                if (mb.destroyed || !mb.isActiveAndEnabled) continue;
                // Start runs for each script just before its own first Update in this pass,
                // whereas Unity runs all pending Start calls before any Update of the frame.
                if (!mb.started)
                {
                    mb.started = true;
                    Messages.Send(mb, "Start");
                    Messages.Send(mb, "OnApplicationPause", false);
                }
                if (mb.isActiveAndEnabled) Messages.Send(mb, "Update");
            }
            DG.Tweening.DOTween.Tick(FrameStep);
            foreach (MonoBehaviour mb in s_scripts.ToList())
                foreach (Coroutine co in mb.coroutines.ToList())
                    if (mb.coroutines.Contains(co) && co.wait != null && !(co.wait is WaitForEndOfFrame)) Resume(mb, co);
            List<(MonoBehaviour, Coroutine)> ends = s_endOfFrame.ToList();
            s_endOfFrame.Clear();
            foreach ((MonoBehaviour mb, Coroutine co) in ends) if (mb.coroutines.Contains(co)) { co.wait = null; Step(mb, co); }
            foreach ((Object obj, float at) in s_destroy.Where(d => d.at <= Time.time).ToList()) { s_destroy.Remove((obj, at)); DestroyNow(obj); }
            Input.EndFrame();
            if (s_pendingScene != null)
            {
                string scene = s_pendingScene;
                s_pendingScene = null;
                foreach (GameObject go in Objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
                s_scenes[scene]();
            }
        }

        public static void RunFor(float seconds)
        {
            int frames = Mathf.Max(1, (int)Math.Round(seconds / FrameStep));
            for (int i = 0; i < frames && !QuitRequested; i++) RunFrame();
        }

        static void Resume(MonoBehaviour mb, Coroutine co)
        {
            object w = co.wait;
            if (co.frame == Frame) return;
            if (w is WaitForSeconds ws && Time.time < ws.until) return;
            if (w is AsyncOperation op && !op.isDone) return;
            co.wait = null;
            Step(mb, co);
        }

        /// <summary>Advances a coroutine until its next wait; an exception is logged and ends it.</summary>
        internal static void Step(MonoBehaviour mb, Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator e = co.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); co.stack.Clear(); break; }
                if (!more) { co.stack.Pop(); continue; }
                object cur = e.Current;
                if (cur is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (cur is WaitForSeconds ws) ws.until = Time.time + ws.seconds;
                // Any other yielded value, a Coroutine from StartCoroutine among them, only waits
                // for the next frame, while Unity waits for that coroutine to finish.
                co.wait = cur ?? "frame";
                co.frame = Frame;
                if (cur is WaitForEndOfFrame) s_endOfFrame.Add((mb, co));
                return;
            }
            mb.coroutines.Remove(co);
        }

        internal static void LoadScene(string name)
        {
            if (!s_scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            s_pendingScene = name;
        }

        internal static void Broadcast(string message, object arg = null)
        {
            foreach (MonoBehaviour mb in s_scripts.ToList()) if (mb.isActiveAndEnabled) Messages.Send(mb, message, arg);
        }

        public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }

        /// <summary>Ends the run as the app does: OnApplicationQuit to every live script.</summary>
        public static void Quit()
        {
            Broadcast("OnApplicationQuit");
            QuitRequested = true;
        }

        // ---------- input ----------
        public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }

        static T Handler<T>(GameObject go) where T : class
        {
            for (Transform t = go ? go.transform : null; t != null; t = t.parent)
            {
                T h = t.gameObject.components.OfType<T>().FirstOrDefault(c => !(c is Behaviour b) || b.isActiveAndEnabled);
                if (h != null) return h;
            }
            return null;
        }

        public static void PointerDown(GameObject go)
        {
            Input.mouse = true;
            s_pressed = s_hovered = go;
            PointerEventData data = new PointerEventData();
            // No raycast is made: the event goes to the given object or its nearest ancestor with
            // an active, enabled handler, and the event data carries no position.
            Handler<IPointerEnterHandler>(go)?.OnPointerEnter(data);
            Handler<IPointerDownHandler>(go)?.OnPointerDown(data);
        }

        public static void PointerEnter(GameObject go)
        {
            PointerEventData data = new PointerEventData();
            if (s_hovered) Handler<IPointerExitHandler>(s_hovered)?.OnPointerExit(data);
            s_hovered = go;
            Handler<IPointerEnterHandler>(go)?.OnPointerEnter(data);
        }

        public static void PointerUp()
        {
            PointerEventData data = new PointerEventData();
            Input.mouse = false;
            if (s_pressed) Handler<IPointerUpHandler>(s_pressed)?.OnPointerUp(data);
            if (s_pressed && s_pressed == s_hovered) Handler<IPointerClickHandler>(s_pressed)?.OnPointerClick(data);
            if (s_hovered) Handler<IPointerExitHandler>(s_hovered)?.OnPointerExit(data);
            s_pressed = s_hovered = null;
        }

        public static void Tap(GameObject go) { PointerDown(go); PointerUp(); }

        /// <summary>An active object by instance id or by name (the last one made wins a tie).</summary>
        public static GameObject FindObject(string idOrName)
        {
            int id;
            List<GameObject> live = Objects.Where(g => g.activeInHierarchy).ToList();
            if (int.TryParse(idOrName, out id)) return live.FirstOrDefault(g => g.GetInstanceID() == id);
            return live.LastOrDefault(g => g.name == idOrName);
        }

        // ---------- the renderer's stand-in ----------
        public static string Screen()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in Objects.Where(g => g.transform.parent == null && g.activeInHierarchy).ToList()) Print(root, 0, sb);
            return sb.ToString();
        }

        static void Print(GameObject go, int depth, StringBuilder sb)
        {
            List<string> parts = new List<string>();
            foreach (Component c in go.components)
            {
                if (c is Behaviour b && !b.enabled) continue;
                if (c is Text t) parts.Add("\"" + t.text + "\"");
                else if (c is Image img && img.sprite) parts.Add("[" + img.sprite.name + "]");
                else if (c is RawImage raw && raw.texture) parts.Add("[" + raw.texture.name + "]");
                else if (c is Button) parts.Add("(button)");
            }
            if (parts.Count > 0) sb.Append(new string(' ', depth * 2)).Append('#').Append(go.GetInstanceID()).Append(' ').Append(go.name).Append(' ').AppendLine(string.Join(" ", parts));
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Print(child.gameObject, parts.Count > 0 ? depth + 1 : depth, sb);
        }
    }
}
