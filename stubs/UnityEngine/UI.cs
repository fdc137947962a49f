// Stand-in for the Unity engine: the UI components (UnityEngine.UI).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        public void SetNativeSize()
        {
            if (sprite != null && rectTransform != null) rectTransform.sizeDelta = sprite.rect.size;
        }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    // Setting isOn to a new value fires onValueChanged.
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        public Graphic graphic;
        private bool m_IsOn = true;

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                // The check graphic is switched on or off here, while Unity fades its alpha and
                // leaves it active.
                if (graphic != null) graphic.gameObject.SetActive(value);
                onValueChanged.Invoke(value);
            }
        }
    }

    // Lays its active children out in rows from the top, centred, before the frame is drawn whenever a child
    // was added or removed.
    public class GridLayoutGroup : MonoBehaviour
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing = Vector2.zero;
        public Constraint constraint = Constraint.Flexible;
        public int constraintCount = 2;

        internal void Layout()
        {
            RectTransform rt = transform as RectTransform;
            if (rt == null) return;
            List<Transform> children = new List<Transform>();
            for (int i = 0; i < rt.childCount; i++)
            {
                if (rt.GetChild(i).gameObject.activeSelf) children.Add(rt.GetChild(i));
            }
            Rect area = rt.rect;
            // FixedRowCount is handled here like Flexible, while Unity derives the column count
            // from the fixed number of rows.
            int columns = constraint == Constraint.FixedColumnCount
                ? constraintCount
                : Mathf.Max(1, (int)((area.width + spacing.x) / (cellSize.x + spacing.x)));
            int used = Mathf.Min(columns, Mathf.Max(1, children.Count));
            float rowWidth = used * cellSize.x + (used - 1) * spacing.x;
            for (int i = 0; i < children.Count; i++)
            {
                int col = i % columns, row = i / columns;
                float x = -rowWidth / 2 + cellSize.x / 2 + col * (cellSize.x + spacing.x);
                float y = area.yMax - cellSize.y / 2 - row * (cellSize.y + spacing.y);
                children[i].localPosition = new Vector3(x, y, 0);
                if (children[i] is RectTransform crt) crt.sizeDelta = cellSize;
            }
        }
    }

    public static class LayoutUtility
    {
        /// <summary>
        /// This gives the current rect height, while Unity asks the layout elements for their
        /// preferred height, for example a Text's.
        /// </summary>
        public static float GetPreferredHeight(RectTransform rect) { return rect.rect.height; }
    }
}
