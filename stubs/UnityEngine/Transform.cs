// Stand-in for the Unity engine's Transform and RectTransform (UnityEngine): the hierarchy and local/world placement; written for this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition = new Vector3(0f, 0f, 0f);
        internal Quaternion m_LocalRotation = new Quaternion(0f, 0f, 0f, 1f);
        internal Vector3 m_LocalScale = new Vector3(1f, 1f, 1f);

        // When a GameObject's Transform is swapped for a RectTransform, a reference kept to the old
        // one goes on working on the new one.
        private Transform m_ReplacedBy;

        internal Transform() { }

        internal Transform Self
        {
            get
            {
                Transform t = this;
                while (t.m_ReplacedBy != null) t = t.m_ReplacedBy;
                return t;
            }
        }

        // ----- hierarchy -----

        public Transform parent
        {
            get { return Self.m_Parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Transform self = Self;
            Transform newParent = ReferenceEquals(p, null) ? null : p.Self;
            if (newParent == self.m_Parent) return;
            Vector3 pos = worldPositionStays ? self.position : default(Vector3);
            Quaternion rot = worldPositionStays ? self.rotation : default(Quaternion);
            Vector3 scale = worldPositionStays ? self.lossyScale : default(Vector3);

            Transform oldRoot = self.root;
            self.DetachRaw();
            if (newParent == null) self.m_GameObject.m_DontDestroyOnLoad = oldRoot.m_GameObject.m_DontDestroyOnLoad;
            else self.AttachToParentRaw(newParent);

            if (worldPositionStays)
            {
                self.position = pos;
                self.rotation = rot;
                Vector3 ps = newParent == null ? new Vector3(1f, 1f, 1f) : newParent.lossyScale;
                self.m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            self.m_GameObject.UpdateHierarchyActive();
        }

        internal void DetachRaw()
        {
            if (m_Parent != null) EngineLoop.RemoveRef(m_Parent.m_Children, this);
            m_Parent = null;
        }

        internal void AttachToParentRaw(Transform p)
        {
            m_Parent = p;
            p.m_Children.Add(this);
        }

        internal Transform[] ChildrenSnapshot()
        {
            return m_Children.ToArray();
        }

        internal void CopyLocalValues(Transform source)
        {
            Transform s = source.Self;
            m_LocalPosition = s.m_LocalPosition;
            m_LocalRotation = s.m_LocalRotation;
            m_LocalScale = s.m_LocalScale;
            RectTransform rs = s as RectTransform;
            RectTransform rd = this as RectTransform;
            if (rs != null && rd != null) rd.CopyRectValues(rs);
        }

        /// <summary>Hands this transform's place in the hierarchy to its replacement.</summary>
        internal void MoveInto(Transform replacement)
        {
            replacement.CopyLocalValues(this);
            replacement.m_Parent = m_Parent;
            if (m_Parent != null)
            {
                int i = m_Parent.m_Children.IndexOf(this);
                m_Parent.m_Children[i] = replacement;
            }
            replacement.m_Children = m_Children;
            foreach (Transform child in m_Children) child.m_Parent = replacement;
            m_Children = new List<Transform>();
            m_Parent = null;
            m_ReplacedBy = replacement;
        }

        internal Transform root
        {
            get
            {
                Transform t = Self;
                while (t.m_Parent != null) t = t.m_Parent;
                return t;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return Self.m_Children.ToArray().GetEnumerator();
        }

        public void SetAsLastSibling()
        {
            Transform self = Self;
            if (self.m_Parent == null) return;
            EngineLoop.RemoveRef(self.m_Parent.m_Children, self);
            self.m_Parent.m_Children.Add(self);
        }

        // ----- placement -----

        public Vector3 localPosition
        {
            get { return Self.m_LocalPosition; }
            set { Self.m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return Self.m_LocalRotation; }
            set { Self.m_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return Self.m_LocalScale; }
            set { Self.m_LocalScale = value; }
        }

        public Vector3 position
        {
            get
            {
                Transform self = Self;
                Vector3 p = self.m_LocalPosition;
                for (Transform t = self.m_Parent; t != null; t = t.m_Parent) p = t.LocalToParent(p);
                return p;
            }
            set
            {
                Transform self = Self;
                self.m_LocalPosition = self.m_Parent == null ? value : self.m_Parent.InverseTransformPointInternal(value);
            }
        }

        public Quaternion rotation
        {
            get
            {
                Transform self = Self;
                Quaternion r = self.m_LocalRotation;
                for (Transform t = self.m_Parent; t != null; t = t.m_Parent) r = QMul(t.m_LocalRotation, r);
                return r;
            }
            set
            {
                Transform self = Self;
                self.m_LocalRotation = self.m_Parent == null ? value : QMul(QInverse(self.m_Parent.rotation), value);
            }
        }

        /// <summary>
        /// Multiplies the local scales axis by axis and ignores every parent rotation, so under a
        /// rotated, unevenly scaled parent it can differ from Unity's lossyScale, which is taken
        /// from the full world matrix; SetParent and the position setter divide by this value, so
        /// they inherit the difference.
        /// </summary>
        internal Vector3 lossyScale
        {
            get
            {
                Transform self = Self;
                Vector3 s = self.m_LocalScale;
                for (Transform t = self.m_Parent; t != null; t = t.m_Parent)
                {
                    s = new Vector3(s.x * t.m_LocalScale.x, s.y * t.m_LocalScale.y, s.z * t.m_LocalScale.z);
                }
                return s;
            }
        }

        /// <summary>Rotates by angle degrees around axis, in local space.</summary>
        public void Rotate(Vector3 axis, float angle)
        {
            Transform self = Self;
            self.m_LocalRotation = QMul(self.m_LocalRotation, AngleAxis(angle, axis));
        }

        private Vector3 LocalToParent(Vector3 p)
        {
            Vector3 scaled = new Vector3(p.x * m_LocalScale.x, p.y * m_LocalScale.y, p.z * m_LocalScale.z);
            Vector3 r = QRotate(m_LocalRotation, scaled);
            return new Vector3(r.x + m_LocalPosition.x, r.y + m_LocalPosition.y, r.z + m_LocalPosition.z);
        }

        private Vector3 InverseTransformPointInternal(Vector3 world)
        {
            Vector3 pos = position;
            Vector3 d = new Vector3(world.x - pos.x, world.y - pos.y, world.z - pos.z);
            Vector3 r = QRotate(QInverse(rotation), d);
            Vector3 s = lossyScale;
            return new Vector3(Div(r.x, s.x), Div(r.y, s.y), Div(r.z, s.z));
        }

        // ----- quaternion arithmetic used by the placement -----

        private static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        internal static Quaternion QMul(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        internal static Quaternion QInverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n == 0f) return new Quaternion(0f, 0f, 0f, 1f);
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        internal static Vector3 QRotate(Quaternion q, Vector3 v)
        {
            // v + 2w(u x v) + 2u x (u x v), u = (x, y, z)
            float cx = q.y * v.z - q.z * v.y;
            float cy = q.z * v.x - q.x * v.z;
            float cz = q.x * v.y - q.y * v.x;
            float ccx = q.y * cz - q.z * cy;
            float ccy = q.z * cx - q.x * cz;
            float ccz = q.x * cy - q.y * cx;
            return new Vector3(v.x + 2f * (q.w * cx + ccx), v.y + 2f * (q.w * cy + ccy), v.z + 2f * (q.w * cz + ccz));
        }

        internal static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float len = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            if (len == 0f) return new Quaternion(0f, 0f, 0f, 1f);
            double half = angle * Math.PI / 360.0;
            float s = (float)Math.Sin(half) / len;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }
    }

    /// <summary>
    /// The placement of a UI element, with anchors and pivot at the centre: anchoredPosition is the
    /// local position's x and y, the size is sizeDelta (not stretched against a parent size).
    /// </summary>
    public sealed class RectTransform : Transform
    {
        internal Vector2 m_SizeDelta = new Vector2(100f, 100f);

        internal RectTransform() { }

        internal void CopyRectValues(RectTransform s)
        {
            m_SizeDelta = s.m_SizeDelta;
        }

        public Vector2 anchoredPosition
        {
            get { Vector3 p = localPosition; return new Vector2(p.x, p.y); }
            set { Vector3 p = localPosition; localPosition = new Vector3(value.x, value.y, p.z); }
        }

        public Vector2 sizeDelta
        {
            get { return ((RectTransform)Self).m_SizeDelta; }
            set { ((RectTransform)Self).m_SizeDelta = value; }
        }

        /// <summary>Lower left corner relative to the anchors; setting it moves that corner only.</summary>
        public Vector2 offsetMin
        {
            get
            {
                Vector2 a = anchoredPosition, s = sizeDelta;
                return new Vector2(a.x - s.x * 0.5f, a.y - s.y * 0.5f);
            }
            set
            {
                Vector2 a = anchoredPosition, s = sizeDelta;
                float dx = value.x - (a.x - s.x * 0.5f), dy = value.y - (a.y - s.y * 0.5f);
                sizeDelta = new Vector2(s.x - dx, s.y - dy);
                anchoredPosition = new Vector2(a.x + dx * 0.5f, a.y + dy * 0.5f);
            }
        }
    }
}
