/*
 * A text host drives the player through commands read one line at a time. Execute routes each
 * command. Show walks the active objects of every root canvas in drawing order and numbers those
 * that carry a Selectable or EventTrigger. tap, press and move look their target up in the list
 * from the last show. Before pointer input is sent, Reachable refuses any target drawn under an
 * active full-screen raycast Graphic. Press and Release share the held object and pointer position
 * through fields, so a drag is press, then any number of moves, then release.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    // The host's part of the Unity player: starts a scene, runs frames, and turns typed commands into
    // pointer and key input. `show` numbers what a tap can reach; `tap N` uses the numbers of the last show.
    public class Host
    {
        private readonly TextWriter m_Out;
        /// <summary>
        /// This list is rebuilt on every Show, so numbers from an older listing stop being valid
        /// once show runs again.
        /// </summary>
        private List<GameObject> m_Numbered = new List<GameObject>();
        private GameObject m_Pressed;
        /// <summary>
        /// This holds the last screen point sent to the engine. Move starts from it and Release
        /// lifts the pointer there.
        /// </summary>
        private Vector3 m_Pointer;

        public Host(TextWriter output) { m_Out = output; }

        public static void Boot(string scene)
        {
            Engine.Reset();
            Scenes.Register();
            Engine.LoadScene(scene);
            // One frame runs after loading, so the first command sees the scene after a step.
            Engine.Step();
        }

        // Runs one command; false once the game has ended.
        public bool Execute(string line)
        {
            // The line splits into at most two parts, the command and the rest. The rest is
            // trimmed, so "tap   3" still yields "3".
            string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return true;
            string arg = parts.Length > 1 ? parts[1].Trim() : null;
            switch (parts[0])
            {
                case "show": m_Out.Write(Show()); break;
                case "tap": WithTarget(arg, Tap); break;
                case "press": WithTarget(arg, Press); break;
                case "move": WithTarget(arg, Move); break;
                case "release": Release(); break;
                case "wait":
                    float seconds;
                    // The number is parsed with the invariant culture, so "1.5" works on any
                    // machine. "-1", "1,5" or a missing argument prints the usage line instead.
                    if (arg != null && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0) Engine.Run(seconds);
                    else m_Out.WriteLine("wait takes seconds, e.g. wait 2");
                    break;
                case "key":
                    if (arg == "escape") { Engine.PressKey(KeyCode.Escape); Engine.Step(); }
                    else m_Out.WriteLine("unknown key: " + arg);
                    break;
                case "pause": Engine.SendToAll("OnApplicationPause", true); Engine.Step(); break;
                case "resume": Engine.SendToAll("OnApplicationPause", false); Engine.Step(); break;
                case "quit": Application.Quit(); break;
                default: m_Out.WriteLine("unknown command: " + parts[0]); break;
            }
            return !Engine.quitRequested;
        }

        private void WithTarget(string arg, Action<GameObject> action)
        {
            int n;
            // With no listing yet, the numbers are built silently, so tap 1 works before any show.
            if (m_Numbered.Count == 0) Show();
            if (arg == null || !int.TryParse(arg, out n) || n < 1 || n > m_Numbered.Count)
            {
                m_Out.WriteLine("no such number: " + arg);
                return;
            }
            GameObject target = m_Numbered[n - 1];
            // Unity's == reports a destroyed object as null, so this catches objects destroyed
            // since the listing as well as those deactivated.
            if (target == null || !target.activeInHierarchy)
            {
                m_Out.WriteLine("[" + n + "] is no longer on the screen");
                return;
            }
            action(target);
        }

        // ---- the screen ----

        private class Drawn
        {
            public GameObject go;
            public int depth;
        }

        // Every active, visible object of the root canvases in drawing order.
        private static List<Drawn> DrawList()
        {
            List<Drawn> list = new List<Drawn>();
            List<Canvas> canvases = new List<Canvas>();
            // Only root canvases are collected. Nested canvases are reached as children by Walk,
            // so nothing is listed twice.
            foreach (GameObject root in Engine.roots) canvases.AddRange(root.GetComponentsInChildren<Canvas>().Where(c => c.isRootCanvas));
            // OrderBy is stable, so canvases with equal sortingOrder keep the order of
            // Engine.roots.
            foreach (Canvas canvas in canvases.OrderBy(c => c.sortingOrder)) Walk(canvas.gameObject, 0, list);
            return list;
        }

        private static void Walk(GameObject go, int depth, List<Drawn> list)
        {
            if (!go.activeInHierarchy) return;
            CanvasGroup group = go.GetComponent<CanvasGroup>();
            // A zero-alpha group hides its whole subtree, because the children are never walked.
            if (group != null && group.alpha <= 0) return;
            list.Add(new Drawn { go = go, depth = depth });
            for (int i = 0; i < go.transform.childCount; i++) Walk(go.transform.GetChild(i).gameObject, depth + 1, list);
        }

        private static bool Tappable(GameObject go)
        {
            return go.GetComponent<Selectable>() != null || go.GetComponent<EventTrigger>() != null;
        }

        public string Show()
        {
            StringWriter w = new StringWriter();
            w.WriteLine(string.Format(CultureInfo.InvariantCulture, "== {0}  {1:F1}s", Engine.sceneName, Time.time));
            m_Numbered = new List<GameObject>();
            foreach (Drawn d in DrawList())
            {
                string line = new string(' ', d.depth * 2) + d.go.name;
                if (Tappable(d.go))
                {
                    m_Numbered.Add(d.go);
                    // Numbers are 1-based, matching the n - 1 lookup in WithTarget.
                    line = new string(' ', d.depth * 2) + "[" + m_Numbered.Count + "] " + d.go.name;
                    Selectable s = d.go.GetComponent<Selectable>();
                    if (s != null && !s.interactable) line += " (disabled)";
                    Toggle t = d.go.GetComponent<Toggle>();
                    if (t != null) line += t.isOn ? " (on)" : " (off)";
                }
                Image image = d.go.GetComponent<Image>();
                if (image != null && image.sprite != null) line += " <" + image.sprite.name + ">";
                Text text = d.go.GetComponent<Text>();
                // Line breaks are escaped, so each object stays on one output line.
                if (text != null && !string.IsNullOrEmpty(text.text)) line += " \"" + text.text.Replace("\r", "").Replace("\n", "\\n") + "\"";
                w.WriteLine(line);
            }
            PE2D.ParticleFactory particles = PE2D.ParticleFactory.instance;
            if (particles != null && particles.ParticleCount > 0) w.WriteLine("particles: " + particles.ParticleCount);
            return w.ToString();
        }

        // The screen point of an object's centre, and its rect on the screen.
        public static Vector3 ScreenPoint(GameObject go)
        {
            Canvas canvas = RootCanvas(go);
            return canvas == null ? go.transform.position : canvas.WorldToScreen(go.transform.position);
        }

        private static Canvas RootCanvas(GameObject go)
        {
            // The loop continues up to the root, so the outermost canvas wins over any nested one.
            Canvas found = null;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                Canvas c = t.GetComponent<Canvas>();
                if (c != null) found = c;
            }
            return found;
        }

        private static Rect ScreenRect(GameObject go)
        {
            RectTransform rt = go.transform as RectTransform;
            Canvas canvas = RootCanvas(go);
            if (rt == null || canvas == null) return new Rect();
            // Overlay canvases map one unit to one pixel. Camera canvases divide by the camera's
            // worldPerPixel, so a 100-unit width at scale 1 and worldPerPixel 0.5 becomes 200
            // pixels.
            float k = canvas.renderMode == RenderMode.ScreenSpaceOverlay ? 1f : Camera.main.worldPerPixel;
            Vector3 centre = canvas.WorldToScreen(rt.position);
            Vector2 size = new Vector2(rt.rect.width * rt.lossyScale.x / k, rt.rect.height * rt.lossyScale.y / k);
            return new Rect(centre.x - size.x / 2, centre.y - size.y / 2, size.x, size.y);
        }

        // The active full-screen Graphic taking raycasts drawn above the target, if any.
        private static GameObject Blocker(GameObject target)
        {
            List<Drawn> list = DrawList();
            int index = list.FindIndex(d => d.go == target);
            // The scan runs from the topmost object down to the target. If the target is not in
            // the list, index is -1, nothing runs, and the target counts as reachable.
            for (int i = list.Count - 1; i > index && index >= 0; i--)
            {
                GameObject go = list[i].go;
                Graphic g = go.GetComponent<Graphic>();
                // An ancestor of the target never counts, since the target itself sits inside it.
                if (g == null || !g.raycastTarget || target.transform.IsChildOf(go.transform) || !BlocksRaycasts(go)) continue;
                Rect r = ScreenRect(go);
                // A one-pixel tolerance on each edge lets rounding still count as full screen.
                if (r.xMin <= 1 && r.yMin <= 1 && r.xMax >= UnityEngine.Screen.width - 1 && r.yMax >= UnityEngine.Screen.height - 1) return go;
            }
            return null;
        }

        private static bool BlocksRaycasts(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                // Any ancestor group that lets raycasts through, such as the toast's, makes the
                // object non-blocking.
                if (group != null && !group.blocksRaycasts) return false;
            }
            return true;
        }

        private bool Reachable(GameObject target)
        {
            GameObject blocker = Blocker(target);
            if (blocker == null) return true;
            m_Out.WriteLine("refused: " + target.name + " is covered by " + blocker.name);
            return false;
        }

        // ---- pointer ----

        private static PointerEventData Data() { return new PointerEventData { position = Input.mousePosition }; }

        public void Tap(GameObject target)
        {
            if (!Reachable(target)) return;
            // The sequence is: pointer down, one frame held, pointer up, the trigger's up and
            // click, then the Selectable click, then another frame.
            m_Pointer = ScreenPoint(target);
            Engine.SetPointer(m_Pointer, true);
            EventTrigger trigger = target.GetComponent<EventTrigger>();
            if (trigger != null) trigger.OnPointerDown(Data());
            Engine.Step();
            Engine.SetPointer(m_Pointer, false);
            if (trigger != null)
            {
                trigger.OnPointerUp(Data());
                trigger.OnPointerClick(Data());
            }
            Click(target);
            Engine.Step();
        }

        private void Click(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) return;
            Selectable s = target.GetComponent<Selectable>();
            if (s == null) return;
            if (!s.interactable)
            {
                m_Out.WriteLine(target.name + " is not interactable");
                return;
            }
            // Buttons fire onClick and toggles flip their state. Other Selectables get no action.
            if (s is Button b) b.onClick.Invoke();
            else if (s is Toggle t) t.isOn = !t.isOn;
        }

        public void Press(GameObject target)
        {
            if (!Reachable(target)) return;
            m_Pressed = target;
            m_Pointer = ScreenPoint(target);
            Engine.SetPointer(m_Pointer, true);
            EventTrigger trigger = target.GetComponent<EventTrigger>();
            if (trigger != null) trigger.OnPointerDown(Data());
            Engine.Step();
        }

        // The held pointer travels to the target's screen point over a few frames.
        public void Move(GameObject target)
        {
            // Move runs no Reachable check. The pointer counts as held only after a press, and
            // without one it just hovers.
            Vector3 from = m_Pointer, to = ScreenPoint(target);
            const int frames = 6;
            for (int i = 1; i <= frames; i++)
            {
                // With 6 frames, moving from x 0 to x 60 sends x 10, 20, 30, 40, 50 and 60,
                // reaching the target on the last step.
                m_Pointer = Vector3.Lerp(from, to, (float)i / frames);
                Engine.SetPointer(m_Pointer, m_Pressed != null);
                Engine.Step();
            }
        }

        public void Release()
        {
            Engine.SetPointer(m_Pointer, false);
            GameObject pressed = m_Pressed;
            m_Pressed = null;
            EventTrigger trigger = pressed != null ? pressed.GetComponent<EventTrigger>() : null;
            if (trigger != null)
            {
                trigger.OnPointerUp(Data());
                // The click fires only if the pressed object is still active and the pointer ends
                // inside its screen rect, so dragging off the object cancels it.
                if (trigger != null && pressed.activeInHierarchy && ScreenRect(pressed).Contains(m_Pointer)) trigger.OnPointerClick(Data());
            }
            Engine.Step();
        }
    }
}
