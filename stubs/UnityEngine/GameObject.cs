// Stand-in for the UnityEngine engine API (GameObject): components, active state, layer, tag, Find, messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's GameObject: a component list that starts with the object's Transform, an
	/// active state checked up the parent chain, and creation, lookups, messages and Find passed on
	/// to the host's Engine.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool m_active = true;
		internal bool isAsset;      // a prefab or placeholder: not in the world, gets no messages
		internal bool keepOnLoad;   // DontDestroyOnLoad
		internal Transform m_transform;

		/// <summary>
		/// Takes any int with no range check, while Unity accepts only layers 0 to 31.
		/// </summary>
		public int layer;
		string m_tag = "Untagged";
		/// <summary>
		/// Any tag is accepted here and null becomes "Untagged", unlike Unity, which throws when
		/// the tag is not defined in its tag list.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			m_name = name;
			isAsset = Engine.assetMode;
			m_transform = new Transform();
			m_transform.m_go = this;
			components.Add(m_transform);
			if (!isAsset) Engine.objects.Add(this);
		}
		public GameObject(string name, params Type[] types) : this(name)
		{
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy
		{
			get
			{
				if (!m_active || destroyed) return false;
				Transform p = m_transform.m_parent;
				return ReferenceEquals(p, null) || p.m_go.activeInHierarchy;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (m_active == value) return;
			m_active = value;
			Engine.Refresh(this);
		}

		public void SetActiveRecursively(bool state)
		{
			Engine.building++;
			SetAll(this, state);
			Engine.building--;
			Engine.Refresh(this);
		}
		static void SetAll(GameObject go, bool state)
		{
			go.m_active = state;
			foreach (Transform c in go.m_transform.children.ToArray()) SetAll(c.m_go, state);
		}


		public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }
		public T AddComponent<T>() where T : Component { return (T)Engine.AddComponent(this, typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type) { return Collect(type, false, false).ToArray(); }
		public T[] GetComponents<T>() { return Collect(typeof(T), false, false).ConvertAll(c => (T)(object)c).ToArray(); }

		public Component GetComponentInChildren(Type type)
		{
			List<Component> l = Collect(type, true, false);
			return l.Count > 0 ? l[0] : null;
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type) { return Collect(type, true, false).ToArray(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return Collect(type, true, includeInactive).ToArray(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect(typeof(T), true, includeInactive).ConvertAll(c => (T)(object)c).ToArray(); }

		internal List<Component> Collect(Type type, bool children, bool includeInactive)
		{
			var list = new List<Component>();
			CollectInto(list, type, children, includeInactive, true);
			return list;
		}
		void CollectInto(List<Component> list, Type type, bool children, bool includeInactive, bool top)
		{
			if (children && !includeInactive && !activeInHierarchy && !isAsset) return;
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
			if (children) foreach (Transform t in m_transform.children) t.m_go.CollectInto(list, type, true, includeInactive, false);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}



		public static GameObject Find(string name) { return Engine.FindPath(name, false); }

		// Unity 4 shortcut properties.
		public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }
		public Collider collider { get { return GetComponent(typeof(Collider)) as Collider; } }
		public Camera camera { get { return GetComponent(typeof(Camera)) as Camera; } }
		public Rigidbody rigidbody { get { return GetComponent(typeof(Rigidbody)) as Rigidbody; } }
		public AudioSource audio { get { return GetComponent(typeof(AudioSource)) as AudioSource; } }
		public GUIText guiText { get { return GetComponent(typeof(GUIText)) as GUIText; } }
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
