// Stand-in for the UnityEngine engine API (Component): a part of a GameObject, with shortcuts to it.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_go;

		public GameObject gameObject { get { return m_go; } }
		public Transform transform { get { return ReferenceEquals(m_go, null) ? null : m_go.m_transform; } }
		/// <summary>Unity 4: whether the object is active; setting it sets the object's active state.</summary>
		public bool active { get { return m_go.activeInHierarchy; } set { m_go.SetActive(value); } }
		public string tag { get { return m_go.tag; } set { m_go.tag = value; } }

		public Component GetComponent(Type type) { return m_go.GetComponent(type); }
		public T GetComponent<T>() { return m_go.GetComponent<T>(); }
		public Component GetComponentInChildren(Type type) { return m_go.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() { return m_go.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return m_go.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return m_go.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_go.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { m_go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_go.SendMessage(methodName, value); }

		// Unity 4 shortcut properties.
		public Renderer renderer { get { return m_go.renderer; } }
		public Collider collider { get { return m_go.collider; } }
		public Camera camera { get { return m_go.camera; } }
		public Rigidbody rigidbody { get { return m_go.rigidbody; } }
		public AudioSource audio { get { return m_go.audio; } }
		public GUIText guiText { get { return m_go.guiText; } }
	}
}
