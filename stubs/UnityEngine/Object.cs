// Stand-in for the UnityEngine engine API (Object): names, Instantiate, Destroy, Find; a destroyed object equals null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal string m_name = "";

		public string name
		{
			get { Component c = this as Component; return !ReferenceEquals(c, null) && !ReferenceEquals(c.m_go, null) ? c.m_go.m_name : m_name; }
			set { Component c = this as Component; if (!ReferenceEquals(c, null) && !ReferenceEquals(c.m_go, null)) c.m_go.m_name = value; else m_name = value; }
		}

		static int lastId;
		int id = ++lastId;
		public int GetInstanceID() { return id; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { Object ob = o as Object; if (ReferenceEquals(ob, null) && o != null) return false; return this == ob; }
		public override int GetHashCode() { return GetInstanceID(); }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.QueueDestroy(obj, Time.time + t);
		}
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.FindAll(type, true)) return o;
			return null;
		}
		public static Object[] FindObjectsOfType(Type type) { return Engine.FindAll(type, true).ToArray(); }

		// Unity's Object.Instantiate copies a non-scene object (material, texture...) as it is.
		internal Object ShallowCopy() { Object o = (Object)MemberwiseClone(); o.id = ++lastId; return o; }
	}

}
