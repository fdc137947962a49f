// Stand-in for the Unity engine: Transform and RectTransform. Positions and scales compose through the
// parents; rotation is stored only.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        private Vector3 m_LocalPosition;
        private Vector3 m_LocalScale = Vector3.one;
        private Vector3 m_LocalEuler;

        internal virtual void CopyFrom(Transform other)
        {
            m_LocalPosition = other.m_LocalPosition;
            m_LocalScale = other.m_LocalScale;
            m_LocalEuler = other.m_LocalEuler;
        }

        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }

        public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index) { return m_Children[index]; }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_Parent)) return;
            Vector3 worldPos = position;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            Transform old = m_Parent;
            if (old != null)
            {
                old.m_Children.Remove(this);
                old.OnChildrenChanged();
            }
            else
            {
                Engine.RemoveRoot(gameObject);
            }
            m_Parent = p;
            if (p != null)
            {
                p.m_Children.Add(this);
            }
            else if (!gameObject.template)
            {
                Engine.AddRoot(gameObject);
            }
            // Only world position and scale are kept here, and the local Euler angles stay as they
            // were, while Unity also keeps the world rotation.
            if (worldPositionStays)
            {
                position = worldPos;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_LocalScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
            }
            if (p != null) p.OnChildrenChanged();
            if (!wasActive && gameObject.activeInHierarchy && Engine.CanAwake(gameObject)) Engine.AwakeTree(gameObject);
        }

        private static float Div(float a, float b) { return b == 0 ? a : a / b; }

        internal void OnChildrenChanged()
        {
            if (destroyed) return;
            UI.GridLayoutGroup grid = gameObject.GetComponent<UI.GridLayoutGroup>();
            if (grid != null) Engine.MarkLayout(grid);
        }

        public int GetSiblingIndex()
        {
            return m_Parent != null ? m_Parent.m_Children.IndexOf(this) : Engine.RootIndex(gameObject);
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> list = m_Parent != null ? m_Parent.m_Children : null;
            if (list == null)
            {
                Engine.SetRootIndex(gameObject, index);
                return;
            }
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.m_Children)
                {
                    if (c.name == part) { next = c; break; }
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.m_Parent)
            {
                if (ReferenceEquals(t, p)) return true;
            }
            return false;
        }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }

        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        private Vector3 TransformPoint(Vector3 p) { return position + Vector3.Scale(lossyScale, p); }

        private Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 d = p - position;
            return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
        }

        public Vector3 localEulerAngles { get { return m_LocalEuler; } set { m_LocalEuler = value; } }

        public Vector3 eulerAngles
        {
            // World angles are the plain sum of the chain's Euler angles, with no wrapping. Unity
            // composes rotations as quaternions and reports angles in the range 0–360.
            get { return m_Parent == null ? m_LocalEuler : m_Parent.eulerAngles + m_LocalEuler; }
            set { m_LocalEuler = m_Parent == null ? value : value - m_Parent.eulerAngles; }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            if (other is RectTransform r)
            {
                sizeDelta = r.sizeDelta;
                pivot = r.pivot;
                anchorMin = r.anchorMin;
                anchorMax = r.anchorMax;
            }
        }

        // The size follows the parent where the anchors stretch: anchorMin (0,0) and anchorMax (1,1) with a
        // zero sizeDelta fill the parent.
        public Vector2 size
        {
            get
            {
                Vector2 s = sizeDelta;
                if (anchorMin != anchorMax && m_Parent is RectTransform p)
                {
                    Vector2 ps = p.size;
                    s += new Vector2(ps.x * (anchorMax.x - anchorMin.x), ps.y * (anchorMax.y - anchorMin.y));
                }
                return s;
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 s = size;
                return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y);
            }
        }
    }
}
