// Stand-in for the UnityEngine engine API (Transform): hierarchy and positions, nothing rendered.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> children = new List<Transform>();

		Vector3 m_localPosition = Vector3.zero;
		Quaternion m_localRotation = Quaternion.identity;
		Vector3 m_localScale = Vector3.one;

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

		internal Transform() { }

		// Hierarchy
		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, null) && ReferenceEquals(m_parent, null)) return;
			Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
			if (!ReferenceEquals(m_parent, null)) m_parent.children.Remove(this);
			m_parent = ReferenceEquals(p, null) || p.destroyed ? null : p;
			if (!ReferenceEquals(m_parent, null)) m_parent.children.Add(this);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				Vector3 ps = ReferenceEquals(m_parent, null) ? Vector3.one : m_parent.lossyScale;
				localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			Engine.Refresh(m_go);
		}
		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		public Transform root { get { Transform t = this; while (!ReferenceEquals(t.m_parent, null)) t = t.m_parent; return t; } }
		public int childCount { get { return children.Count; } }
		/// <summary>
		/// A bad index throws the list's ArgumentOutOfRangeException here; Unity throws its own
		/// UnityException.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Walks a copy of the children, so reparenting inside the loop skips none here; Unity's
		/// enumerator reads the live children by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.m_go.m_name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }

		// World space
		public Vector3 position
		{
			get { return ReferenceEquals(m_parent, null) ? localPosition : m_parent.TransformPoint(localPosition); }
			set { localPosition = ReferenceEquals(m_parent, null) ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return ReferenceEquals(m_parent, null) ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = ReferenceEquals(m_parent, null) ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 lossyScale
		{
			get { return ReferenceEquals(m_parent, null) ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localRotation * Vector3.Scale(localScale, p) + localPosition;
			return ReferenceEquals(m_parent, null) ? v : m_parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (!ReferenceEquals(m_parent, null)) p = m_parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		// Movement
		public void Translate(Vector3 t) { Translate(t, Space.Self); }
		public void Translate(Vector3 t, Space relativeTo)
		{
			position += relativeTo == Space.World ? t : TransformDirection(t);
		}

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1E-10f) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}
}
