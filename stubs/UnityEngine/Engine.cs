// Stand-in engine core (not Unity API): the world, the frame loop, messages by reflection, destroy and instantiate; driven by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();        // live scene objects, creation order
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static int building;        // >0 while a tree is being built: no messages yet
		internal static bool assetMode;      // new GameObjects are assets (prefabs), not scene objects

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;
		/// <summary>Text of the OnGUI button to press in the next OnGUI pass; GUI.Button reads and clears it.</summary>
		internal static string pendingGuiButton;

		// ---------------------------------------------------------------- host API
		/// <summary>A fresh world: no objects, no scenes, time 0, seeded Random, Input cleared, PlayerPrefs re-read.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects)
			{
				foreach (Component c in g.components) c.destroyed = true;   // old references held anywhere now equal null
				g.destroyed = true;
			}
			objects.Clear(); behaviours.Clear(); startQueue.Clear(); destroyQueue.Clear();
			coroutines.Clear(); invokes.Clear(); scenes.Clear();
			building = 0; assetMode = false;
			QuitRequested = false; pendingGuiButton = null;
			pendingLevel = -1; pendingOp = null; loadedLevel = -1; loadedLevelName = ""; isLoading = false;
			Resources.ClearCache();
			Time.ResetClock();
			Screen.Reset();
			// A fixed seed gives the same random sequence after every Reset; Unity seeds its
			// generator differently on each run.
			Random.seed = 12345;
			Input.Clear();
			PlayerPrefs.Load();
		}

		/// <summary>Adds a scene in build order (index = order of calls).</summary>
		public static void RegisterScene(string name, string file) { scenes.Add(new KeyValuePair<string, string>(name, file)); }

		/// <summary>Live root objects, in creation order (inactive ones too).</summary>
		public static GameObject[] Roots() { return objects.FindAll(g => ReferenceEquals(g.m_transform.m_parent, null)).ToArray(); }

		/// <summary>Object by name or path (GameObject.Find semantics), optionally also inactive ones; the nth such object.</summary>
		public static GameObject FindPath(string path, bool includeInactive, int nth = 1)
		{
			bool rooted = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			string last = parts[parts.Length - 1];
			foreach (GameObject g in objects)
				if (g.m_name == last && (includeInactive || g.activeInHierarchy) && MatchUp(g.m_transform.m_parent, parts, parts.Length - 2, rooted) && --nth == 0)
					return g;
			return null;
		}
		static bool MatchUp(Transform t, string[] parts, int i, bool rooted)
		{
			if (i < 0) return !rooted || ReferenceEquals(t, null);
			if (ReferenceEquals(t, null) || t.m_go.m_name != parts[i]) return false;
			return MatchUp(t.m_parent, parts, i - 1, rooted);
		}

		/// <summary>During the next OnGUI pass, GUI.Button / GUILayout.Button with this text returns true once.</summary>
		public static void PressGuiButton(string text) { pendingGuiButton = text; }
		/// <summary>True while the pressed OnGUI button has not been taken by a GUI.Button yet.</summary>
		public static bool GuiButtonPending { get { return pendingGuiButton != null; } }

		/// <summary>One frame of 0.02 s.</summary>
		public static void Step()
		{
			if (pendingLevel >= 0) DoLoad();
			Time.BeginFrame();
			RunStarts();
			Time.RunFixedSteps(() =>
			{
				CallAll("FixedUpdate");
				Physics.StepTriggers();
				ResumeCoroutines(Phase.Fixed);
			});
			CallAll("Update");
			ResumeCoroutines(Phase.Update);
			RunInvokes();
			CallAll("LateUpdate");
			// OnGUI runs once a frame here; Unity calls it at least twice a frame, once for each
			// GUI event such as layout and repaint.
			CallAll("OnGUI");
			ResumeCoroutines(Phase.EndOfFrame);
			for (int i = 0; i < destroyQueue.Count; i++)
			{
				if (destroyQueue[i].Value > Time.time) continue;
				Object o = destroyQueue[i].Key;
				destroyQueue.RemoveAt(i--);
				if (!Object.IsNull(o)) DestroyNow(o);
			}
			if (pendingLevel >= 0) DoLoad();
			Input.EndFrame();
		}

		// ---------------------------------------------------------------- life cycle
		static void RunStarts()
		{
			while (startQueue.Count > 0)
			{
				MonoBehaviour[] q = startQueue.ToArray();
				startQueue.Clear();
				foreach (MonoBehaviour mb in q)
				{
					mb.startQueued = false;
					if (mb.destroyed || !mb.isOn || mb.started) continue;
					mb.started = true;
					Call(mb, "Start");
				}
			}
		}

		static void CallAll(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.isOn && mb.started && !mb.destroyed) Call(mb, message);
		}

		internal static void Refresh(GameObject go)
		{
			if (building > 0 || go.isAsset || go.destroyed) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) UpdateState(mb);
			}
			foreach (Transform t in go.m_transform.children.ToArray()) Refresh(t.m_go);
		}

		internal static void UpdateState(MonoBehaviour mb)
		{
			if (building > 0 || mb.destroyed || mb.m_go.isAsset) return;
			bool active = mb.m_go.activeInHierarchy;
			if (active && !mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
				if (mb.destroyed) return;
				active = mb.m_go.activeInHierarchy;
			}
			bool on = active && mb.m_enabled;
			if (on && !mb.isOn)
			{
				mb.isOn = true;
				Call(mb, "OnEnable");
				if (!mb.started && !mb.startQueued) { mb.startQueued = true; startQueue.Add(mb); }
			}
			else if (!on && mb.isOn)
			{
				mb.isOn = false;
				Call(mb, "OnDisable");
				if (!active) StopCoroutines(mb, null, null);
			}
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == null) { Debug.LogError("AddComponent: unknown type"); return null; }
			if (type == typeof(Transform)) return go.m_transform;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_go = go;
			go.components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !go.isAsset)
			{
				behaviours.Add(mb);
				UpdateState(mb);
			}
			return c;
		}

		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
		/// <summary>A type by its plain or full name in any loaded assembly.</summary>
		internal static Type FindType(string name)
		{
			Type found;
			if (typeCache.TryGetValue(name, out found)) return found;
			if (typeCache.Count == 0)
				try { Assembly.Load(new AssemblyName("Game")); } catch (Exception) { }   // the game's scripts, when no code of the host named them yet
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && (t.FullName == name || t.Name == name) && (found == null || typeof(Object).IsAssignableFrom(t))) found = t;
			}
			typeCache[name] = found;
			return found;
		}

		internal static List<Object> FindAll(Type type, bool activeOnly)
		{
			var list = new List<Object>();
			foreach (GameObject g in objects.ToArray())
			{
				if (g.destroyed || (activeOnly && !g.activeInHierarchy)) continue;
				if (type.IsInstanceOfType(g)) list.Add(g);
				foreach (Component c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
			}
			return list;
		}

		// ---------------------------------------------------------------- messages by reflection
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		static MethodInfo[] Methods(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!methodCache.TryGetValue(type, out byName)) methodCache[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] ms;
			if (byName.TryGetValue(name, out ms)) return ms;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
			return byName[name] = list.ToArray();
		}

		static void Call(MonoBehaviour mb, string name)
		{
			bool found;
			Invoke(mb, name, null, out found);
		}

		/// <summary>Calls a method by name with 0 or 1 argument; an IEnumerator result is started as a coroutine.</summary>
		internal static object Invoke(MonoBehaviour mb, string name, object arg, out bool found)
		{
			object r = CallMethod(mb, name, arg, false, out found);
			IEnumerator e = r as IEnumerator;
			if (e != null && !mb.destroyed) StartCoroutine(mb, e, name);
			return r;
		}

		internal static object CallMethod(MonoBehaviour mb, string name, object arg, bool _)
		{
			bool found;
			return CallMethod(mb, name, arg, false, out found);
		}

		static object CallMethod(MonoBehaviour mb, string name, object arg, bool unused, out bool found)
		{
			MethodInfo[] ms = Methods(mb.GetType(), name);
			found = ms.Length > 0;
			if (!found) return null;
			MethodInfo pick = null;
			foreach (MethodInfo m in ms)
				if ((m.GetParameters().Length == 1) == (arg != null)) { pick = m; break; }
			if (pick == null) pick = ms[0];
			object[] args = null;
			ParameterInfo[] ps = pick.GetParameters();
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				object a = arg;
				// A one-parameter method called with no argument gets the parameter type's default
				// (0, false or null), where Unity logs that the function needs a parameter and
				// does not call it.
				if (a == null) a = pt.IsValueType ? Activator.CreateInstance(pt) : null;
				else if (!pt.IsInstanceOfType(a) && a is IConvertible && typeof(IConvertible).IsAssignableFrom(pt)) a = Convert.ChangeType(a, pt);
				args = new object[] { a };
			}
			try
			{
				return pick.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}

		/// <summary>SendMessage on one object: every script that has the method. Returns whether one had it.</summary>
		internal static bool Send(GameObject go, string name, object arg)
		{
			if (go.destroyed || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				bool found;
				Invoke(mb, name, arg, out found);
				any |= found;
			}
			return any;
		}

		// ---------------------------------------------------------------- destroy
		internal static void QueueDestroy(Object o, float when) { destroyQueue.Add(new KeyValuePair<Object, float>(o, when)); }

		internal static void DestroyNow(Object o)
		{
			GameObject go = o as GameObject;
			Component comp = o as Component;
			if (go != null)
			{
				var all = new List<GameObject>();
				Subtree(go, all);
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.isOn) { mb.isOn = false; Call(mb, "OnDisable"); }
					}
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
					}
				foreach (GameObject g in all)
				{
					foreach (Component c in g.components) { c.destroyed = true; if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c); }
					g.destroyed = true;
					objects.Remove(g);
				}
				Transform p = go.m_transform.m_parent;
				if (!ReferenceEquals(p, null)) p.children.Remove(go.m_transform);
			}
			else if (comp != null)
			{
				if (comp is Transform) { Debug.LogError("Can't destroy Transform component"); return; }
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null)
				{
					if (mb.isOn) { mb.isOn = false; Call(mb, "OnDisable"); }
					if (mb.awoken) Call(mb, "OnDestroy");
					behaviours.Remove(mb);
				}
				comp.destroyed = true;
				if (!ReferenceEquals(comp.m_go, null)) comp.m_go.components.Remove(comp);
			}
			else o.destroyed = true;
		}

		static void Subtree(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform t in go.m_transform.children) Subtree(t.m_go, all);
		}

		// ---------------------------------------------------------------- instantiate
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			if (Object.IsNull(original)) { Debug.LogError("The Object you want to instantiate is null."); return null; }
			GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).m_go : null);
			if (srcGo == null)
			{
				Object copy = original.ShallowCopy();
				copy.m_name = original.m_name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool oldAsset = assetMode;
			building++;
			assetMode = false;
			GameObject root;
			try
			{
				root = CopyTree(srcGo, null, map);
				foreach (KeyValuePair<Object, Object> kv in map)
					if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
			}
			finally { assetMode = oldAsset; building--; }
			root.m_name = srcGo.m_name + "(Clone)";
			root.m_transform.localPosition = pos ?? srcGo.m_transform.position;
			root.m_transform.localRotation = rot ?? srcGo.m_transform.rotation;
			Refresh(root);
			return original is GameObject ? (Object)root : map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.m_name);
			g.layer = src.layer; g.tag = src.tag; g.m_active = src.m_active;
			map[src] = g; map[src.m_transform] = g.m_transform;
			Transform t = g.m_transform;
			t.localPosition = src.m_transform.localPosition; t.localRotation = src.m_transform.localRotation; t.localScale = src.m_transform.localScale;
			if (parent != null) { t.m_parent = parent; parent.children.Add(t); }
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = AddComponent(g, c.GetType());
				if (n is Behaviour) ((Behaviour)n).m_enabled = ((Behaviour)c).m_enabled;
				map[c] = n;
			}
			foreach (Transform child in src.m_transform.children) CopyTree(child.m_go, t, map);
			return g;
		}

		static readonly Type[] coreTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(GameObject) };

		/// <summary>Copies the fields Unity would serialize (engine types: all their fields), remapping references into the clone.</summary>
		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && Array.IndexOf(coreTypes, t) < 0 && t != typeof(object); t = t.BaseType)
			{
				bool engineType = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engineType && !Serialized(f)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
				}
			}
		}

		internal static bool Serialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			// A null field stays null in the clone, also one of a [Serializable] class, which
			// Unity's serializer does not keep null but fills with a new instance.
			if (v == null) return null;
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Type t = v.GetType();
			// Every struct is copied as is, also one without [Serializable] that Unity would not
			// serialize, and Object references inside a struct are not remapped to the clone as
			// Unity remaps them.
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
			Array arr = v as Array;
			if (arr != null)
			{
				Array copy = (Array)arr.Clone();
				if (arr.Rank == 1) for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map, depth), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList src = (IList)v, copy = (IList)Activator.CreateInstance(t);
				foreach (object e in src) copy.Add(CopyValue(e, map, depth));
				return copy;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && depth < 7 && t.Namespace == null)
			{
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
					foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(copy, Serialized(f) ? CopyValue(f.GetValue(v), map, depth + 1) : f.GetValue(v));
				return copy;
			}
			// A [Serializable] class declared in a namespace, or a serialized field of a type
			// Unity does not serialize such as a Dictionary, is shared by reference between
			// original and clone; Unity deep-copies the first and leaves the second at what the
			// clone's constructor set.
			return v;
		}
	}
}
