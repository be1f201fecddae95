// Stand-in for Unity's Input: the pointer, touches, keys and tilt that the host part sets, and the
// mouse and UI pointer events that Unity sends to the object under the pointer.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Holds only a few of Unity's KeyCode members, so code naming any other key will not compile
    /// against this stub; the members present carry Unity's numbers.
    /// </summary>
    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, A = 97, D = 100, R = 114, S = 115, W = 119, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319, Mouse0 = 323 }
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    /// <summary>
    /// Has fewer properties than Unity's Touch, which also reports pressure, radius, raw position
    /// and touch type.
    /// </summary>
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
        public float deltaTime { get; set; }
    }

    public static class Input
    {
        internal static Vector3 mouse;
        internal static Vector3 lastMouse;
        internal static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Touch[] touches;

        public static Vector3 mousePosition { get { return mouse; } }
        // As on Android, button 1 is down while two or more fingers touch (the host's touches).
        public static bool GetMouseButton(int button) { return held[button] || button == 1 && Fingers() >= 2; }
        public static bool GetMouseButtonDown(int button) { return down[button] || button == 1 && Fingers() >= 2 && lastFingers < 2; }
        public static bool GetMouseButtonUp(int button) { return up[button] || button == 1 && Fingers() < 2 && lastFingers >= 2; }
        static int Fingers() { return touches == null ? 0 : touches.Length; }
        internal static int lastFingers;
        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        /// <summary>
        /// Counts only mouse button 0, while Unity's anyKeyDown is also true on the first frame of
        /// any other mouse button.
        /// </summary>
        public static bool anyKeyDown { get { return keysDown.Count > 0 || down[0]; } }
        public static Vector3 acceleration { get; internal set; }
        public static bool multiTouchEnabled { get; set; } = true;
        /// <summary>
        /// A name the host never set gives 0 here, apart from the two mouse axes, whereas Unity
        /// throws an ArgumentException for an axis not set up in its input manager.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float v;
            if (axes.TryGetValue(axisName, out v)) return v;
            if (axisName == "Mouse X") return (mouse.x - lastMouse.x) * 0.1f;
            if (axisName == "Mouse Y") return (mouse.y - lastMouse.y) * 0.1f;
            return 0f;
        }

        // Touches set by the host; otherwise the pointer is the one finger while it is down.
        public static int touchCount { get { return Touches().Length; } }
        public static Touch GetTouch(int index) { return Touches()[index]; }

        /// <summary>
        /// Unity reports no touches for mouse input on desktop; this stub turns the held or
        /// just-released pointer into one touch with fingerId 0.
        /// </summary>
        static Touch[] Touches()
        {
            if (touches != null) return touches;
            if (!held[0] && !up[0]) return new Touch[0];
            Vector2 delta = mouse - lastMouse;
            TouchPhase phase = down[0] ? TouchPhase.Began : up[0] ? TouchPhase.Ended : delta.sqrMagnitude > 0f ? TouchPhase.Moved : TouchPhase.Stationary;
            return new[] { new Touch { position = mouse, deltaPosition = delta, phase = phase, tapCount = 1, deltaTime = Time.deltaTime } };
        }

        internal static void Reset()
        {
            mouse = lastMouse = Vector3.zero;
            for (int i = 0; i < 3; i++) held[i] = down[i] = up[i] = false;
            keysHeld.Clear(); keysDown.Clear(); keysUp.Clear(); axes.Clear();
            touches = null; acceleration = Vector3.zero; lastFingers = 0;
            hover = pressed = uiHover = uiPress = uiClick = uiDrag = null;
            dragging = false;
        }

        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) down[i] = up[i] = false;
            keysDown.Clear(); keysUp.Clear();
            lastMouse = mouse;
            lastFingers = Fingers();
        }

        // Mouse messages (OnMouseDown, ...) to the nearest collider under the pointer, seen from Camera.main.
        static GameObject hover, pressed;
        static GameObject uiHover, uiPress, uiClick, uiDrag;
        static bool dragging;
        static Vector2 pressPosition;

        internal static GameObject ColliderUnder(Vector3 screen)
        {
            Camera cam = Camera.main;
            if (cam == null) return null;
            Ray ray = cam.ScreenPointToRay(screen);
            RaycastHit hit;
            GameObject best = null;
            float bestD = float.PositiveInfinity;
            if (Physics.Raycast(ray, out hit)) { best = hit.collider.gameObject; bestD = hit.distance; }
            RaycastHit2D hit2 = Physics2D.GetRayIntersection(ray);
            if (hit2 && hit2.distance < bestD) best = hit2.collider.gameObject;
            return best;
        }

        internal static void Dispatch()
        {
            GameObject hit = ColliderUnder(mouse);
            if (hover != hit)
            {
                if (Object.Alive(hover)) Engine.Message(hover, "OnMouseExit", null);
                hover = hit;
                if (hit != null) Engine.Message(hit, "OnMouseEnter", null);
            }
            if (hit != null) Engine.Message(hit, "OnMouseOver", null);
            if (down[0])
            {
                pressed = hit;
                if (hit != null) Engine.Message(hit, "OnMouseDown", null);
            }
            else if (held[0] && Object.Alive(pressed)) Engine.Message(pressed, "OnMouseDrag", null);
            if (up[0] && pressed != null)
            {
                GameObject p = pressed;
                pressed = null;
                if (Object.Alive(p))
                {
                    Engine.Message(p, "OnMouseUp", null);
                    if (p == hit) Engine.Message(p, "OnMouseUpAsButton", null);
                }
            }
            DispatchUI();
        }

        // UI pointer events, as the EventSystem sends them, to the topmost graphic under the pointer.
        internal static GameObject UIUnder(Vector3 screen)
        {
            GameObject best = null;
            int bestOrder = int.MinValue, bestIndex = -1, index = 0;
            foreach (GameObject g in DrawOrder())
            {
                index++;
                Graphic gr = g.GetComponent<Graphic>();
                if (gr == null || !gr.raycastTarget || !gr.isActiveAndEnabled) continue;
                Canvas canvas = g.GetComponentInParent<Canvas>();
                if (canvas == null || !canvas.isActiveAndEnabled) continue;
                if (!Contains(g.transform as RectTransform, canvas, screen)) continue;
                if (canvas.sortingOrder > bestOrder || canvas.sortingOrder == bestOrder && index > bestIndex)
                {
                    best = g; bestOrder = canvas.sortingOrder; bestIndex = index;
                }
            }
            return best;
        }

        internal static bool Contains(RectTransform rt, Canvas canvas, Vector2 screen)
        {
            if (rt == null) return false;
            Camera cam = canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.worldCamera;
            return RectTransformUtility.RectangleContainsScreenPoint(rt, screen, cam);
        }

        // Objects in the order they are drawn: roots in scene order, children after their parent.
        internal static List<GameObject> DrawOrder()
        {
            List<GameObject> l = new List<GameObject>();
            foreach (GameObject g in Engine.objects.ToArray())
                if (!g.destroyed && g.transform.parentInternal == null) Walk(g, l);
            return l;
        }

        static void Walk(GameObject g, List<GameObject> l)
        {
            if (!g.activeInHierarchy) return;
            l.Add(g);
            foreach (Transform c in g.transform.children.ToArray()) Walk(c.gameObject, l);
        }

        static GameObject HandlerOf<T>(GameObject g) where T : class
        {
            for (Transform t = g == null ? null : g.transform; t != null; t = t.parentInternal)
                if (t.gameObject.GetComponent<T>() != null) return t.gameObject;
            return null;
        }

        static void Execute<T>(GameObject g, PointerEventData data, Action<T, PointerEventData> call) where T : class
        {
            if (!Object.Alive(g) || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
            {
                T h = c as T;
                if (h == null || c.destroyed) continue;
                Behaviour b = c as Behaviour;
                if (b != null && !b.isActiveAndEnabled) continue;
                try { call(h, data); } catch (Exception e) { Engine.Report(e); }
            }
        }

        static void DispatchUI()
        {
            GameObject hit = UIUnder(mouse);
            // clickCount is always 1 here, whereas Unity's input module raises it for clicks that
            // follow each other quickly.
            PointerEventData data = new PointerEventData { position = mouse, delta = mouse - lastMouse, pressPosition = pressPosition, pointerEnter = hit, pointerPress = uiPress, clickCount = 1 };
            if (hit != uiHover)
            {
                Execute<IPointerExitHandler>(HandlerOf<IPointerExitHandler>(uiHover), data, (h, d) => h.OnPointerExit(d));
                uiHover = hit;
                Execute<IPointerEnterHandler>(HandlerOf<IPointerEnterHandler>(hit), data, (h, d) => h.OnPointerEnter(d));
            }
            if (down[0])
            {
                pressPosition = mouse;
                data.pressPosition = mouse;
                uiPress = HandlerOf<IPointerDownHandler>(hit);
                uiClick = HandlerOf<IPointerClickHandler>(hit);
                uiDrag = HandlerOf<IDragHandler>(hit);
                dragging = false;
                data.pointerPress = uiPress ?? uiClick;
                Execute<IPointerDownHandler>(uiPress, data, (h, d) => h.OnPointerDown(d));
            }
            else if (held[0] && uiDrag != null && ((Vector2)(mouse - lastMouse)).sqrMagnitude > 0f)
            {
                data.dragging = true;
                // A drag begins on the first frame the held pointer moves at all, while Unity's
                // EventSystem waits until it passes its pixel drag threshold.
                if (!dragging) { dragging = true; Execute<IBeginDragHandler>(HandlerOf<IBeginDragHandler>(uiDrag), data, (h, d) => h.OnBeginDrag(d)); }
                Execute<IDragHandler>(uiDrag, data, (h, d) => h.OnDrag(d));
            }
            if (up[0])
            {
                GameObject pressHandler = HandlerOf<IPointerUpHandler>(uiPress ?? uiClick);
                Execute<IPointerUpHandler>(pressHandler, data, (h, d) => h.OnPointerUp(d));
                if (uiClick != null && uiClick == HandlerOf<IPointerClickHandler>(hit))
                    Execute<IPointerClickHandler>(uiClick, data, (h, d) => h.OnPointerClick(d));
                if (dragging) Execute<IEndDragHandler>(HandlerOf<IEndDragHandler>(uiDrag), data, (h, d) => h.OnEndDrag(d));
                uiPress = uiClick = uiDrag = null;
                dragging = false;
            }
        }
    }
}
