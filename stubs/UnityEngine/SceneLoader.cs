// Stand-in engine core (not Unity API): the one reader of scene files (example/scenes/*.txt) and prefab files (data/Resources/*.txt), and level loading.
//
// The text form, one statement a line ('#' starts a comment line, indentation is free):
//   object Garage/Lifter 1        a new object; its path names its parent, declared earlier in the same file
//   layer 14 | tag Player | active false | position X Y Z | rotation X Y Z (local euler) | scale X Y Z
//                                 (each on its own line) set on the current object
//   component TypeName            adds a component (a type found by name in any loaded assembly) to the current object
//   name = value                  sets a field (or property) of the current component; 'a.b = v' and 'a[2] = v' reach inside
// Values: numbers, true/false, text (quotes optional, "" is empty, \n a new line), enum names, vectors/quaternions
//   (euler)/colours/rects as numbers split by spaces, arrays and lists as items split by ' | ', null,
//   @Path (an object of this file, else of the scene: the GameObject, its Transform or its component of the field's type),
//   res:Path (Resources.Load: a prefab, or a blank placeholder asset of the field's type named after the path).
// A file whose first statement is 'asset TypeName' is a blank asset of that type (for Resources.Load without a type).
// References are set after every object of the file exists; Awake/OnEnable come after that (never for prefabs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	internal static class SceneLoader
	{
		static IEnumerable<string> Statements(string file)
		{
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.Trim();
				if (line.Length > 0 && line[0] != '#') yield return line;
			}
		}

		internal static Type AssetType(string file)
		{
			foreach (string line in Statements(file))
				return line.StartsWith("asset ") ? Engine.FindType(line.Substring(6).Trim()) : null;
			return null;
		}

		/// <summary>Builds the objects of a file; as assets (prefab) or into the scene. Returns the roots.</summary>
		internal static List<GameObject> Load(string file, bool asAssets)
		{
			var byPath = new Dictionary<string, GameObject>();
			var roots = new List<GameObject>();
			var sets = new List<KeyValuePair<Component, string>>();
			bool oldAsset = Engine.assetMode;
			Engine.building++;
			Engine.assetMode = asAssets;
			try
			{
				GameObject go = null;
				Component comp = null;
				int n = 0;
				foreach (string line in Statements(file))
				{
					n++;
					int sp = line.IndexOf(' ');
					string word = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
					if (word == "object")
					{
						int slash = rest.LastIndexOf('/');
						go = new GameObject(rest.Substring(slash + 1));
						comp = null;
						GameObject parent;
						if (slash > 0 && byPath.TryGetValue(rest.Substring(0, slash), out parent))
						{
							go.m_transform.m_parent = parent.m_transform;
							parent.m_transform.children.Add(go.m_transform);
						}
						else
						{
							if (slash > 0) Debug.LogError(file + ": no parent '" + rest.Substring(0, slash) + "' declared before '" + rest + "'");
							roots.Add(go);
						}
						if (!byPath.ContainsKey(rest)) byPath[rest] = go;
					}
					else if (go == null) continue;
					else if (word == "layer") go.layer = int.Parse(rest);
					else if (word == "tag") go.tag = rest;
					else if (word == "active") go.m_active = rest == "true";
					else if (word == "position") go.m_transform.localPosition = (Vector3)Parse(typeof(Vector3), rest, null);
					else if (word == "rotation") go.m_transform.localRotation = (Quaternion)Parse(typeof(Quaternion), rest, null);
					else if (word == "scale") go.m_transform.localScale = (Vector3)Parse(typeof(Vector3), rest, null);
					else if (word == "component")
					{
						Type t = Engine.FindType(rest);
						comp = t == null ? null : Engine.AddComponent(go, t);
						if (comp == null) Debug.LogError(file + ": unknown component " + rest);
					}
					else if (line.Contains("=") && comp != null) sets.Add(new KeyValuePair<Component, string>(comp, line));
					else Debug.LogError(file + ": cannot read '" + line + "'");
				}
				foreach (KeyValuePair<Component, string> s in sets)
				{
					int eq = s.Value.IndexOf('=');
					try { SetPath(s.Key, s.Value.Substring(0, eq).Trim(), s.Value.Substring(eq + 1).Trim(), byPath); }
					catch (Exception e) { Debug.LogError(file + ": '" + s.Value + "': " + e.Message); }
				}
			}
			finally { Engine.assetMode = oldAsset; Engine.building--; }
			if (!asAssets) foreach (GameObject r in roots) Engine.Refresh(r);
			return roots;
		}

		// 'a.b[2].c' on target: fields or properties, arrays grown as needed.
		static object SetPath(object target, string path, string value, Dictionary<string, GameObject> byPath)
		{
			int dot = path.IndexOf('.');
			string head = dot < 0 ? path : path.Substring(0, dot), tail = dot < 0 ? null : path.Substring(dot + 1);
			int index = -1, br = head.IndexOf('[');
			if (br >= 0) { index = int.Parse(head.Substring(br + 1, head.Length - br - 2)); head = head.Substring(0, br); }
			if (head == "enabled" && target is Behaviour) { ((Behaviour)target).m_enabled = value == "true"; return target; }

			Type type; Func<object> get; Action<object> set;
			Member(target, head, out type, out get, out set);
			if (index >= 0)
			{
				Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				IList list = (IList)get();
				if (type.IsArray && (list == null || list.Count <= index))
				{
					Array grown = Array.CreateInstance(et, index + 1);
					if (list != null) ((Array)list).CopyTo(grown, 0);
					list = grown;
				}
				else if (list == null) list = (IList)Activator.CreateInstance(type);
				while (list.Count <= index) list.Add(et.IsValueType ? Activator.CreateInstance(et) : null);
				list[index] = tail == null ? Parse(et, value, byPath) : SetPath(list[index] ?? New(et), tail, value, byPath);
				set(list);
			}
			else set(tail == null ? Parse(type, value, byPath) : SetPath(get() ?? New(type), tail, value, byPath));
			return target;
		}

		static object New(Type t) { return Activator.CreateInstance(t, true); }

		static void Member(object target, string name, out Type type, out Func<object> get, out Action<object> set)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, all | BindingFlags.DeclaredOnly);
				if (f != null) { type = f.FieldType; get = () => f.GetValue(target); set = v => f.SetValue(target, v); return; }
				PropertyInfo p = t.GetProperty(name, all | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite) { type = p.PropertyType; get = () => p.CanRead ? p.GetValue(target) : null; set = v => p.SetValue(target, v); return; }
			}
			throw new MissingMemberException(target.GetType().Name, name);
		}

		static float[] Numbers(string s)
		{
			string[] p = s.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
			return Array.ConvertAll(p, x => float.Parse(x, CultureInfo.InvariantCulture));
		}

		internal static object Parse(Type t, string s, Dictionary<string, GameObject> byPath)
		{
			s = s.Trim();
			if (s == "null" && !t.IsValueType) return null;
			if (t == typeof(string))
			{
				if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"') s = s.Substring(1, s.Length - 2);
				return s.Replace("\\n", "\n");
			}
			if (t.IsEnum) return Enum.Parse(t, s, true);
			if (t == typeof(bool)) return s == "true" || s == "1";
			if (t.IsPrimitive) return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
			if (t == typeof(Vector3)) { float[] n = Numbers(s); return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f); }
			if (t == typeof(Vector2)) { float[] n = Numbers(s); return new Vector2(n[0], n[1]); }
			if (t == typeof(Vector4)) { float[] n = Numbers(s); return new Vector4(n[0], n[1], n[2], n[3]); }
			if (t == typeof(Quaternion)) { float[] n = Numbers(s); return n.Length == 4 ? new Quaternion(n[0], n[1], n[2], n[3]) : Quaternion.Euler(n[0], n[1], n[2]); }
			if (t == typeof(Color)) { float[] n = Numbers(s); return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f); }
			if (t == typeof(Rect)) { float[] n = Numbers(s); return new Rect(n[0], n[1], n[2], n[3]); }
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				string[] items = s.Length == 0 ? new string[0] : s.Split('|');
				IList list = t.IsArray ? (IList)Array.CreateInstance(et, items.Length) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < items.Length; i++)
				{
					object v = Parse(et, items[i], byPath);
					if (t.IsArray) list[i] = v; else list.Add(v);
				}
				return list;
			}
			if (typeof(Object).IsAssignableFrom(t))
			{
				Object o = null;
				if (s.StartsWith("@"))
				{
					GameObject go;
					string path = s.Substring(1);
					if (byPath == null || !byPath.TryGetValue(path, out go)) go = Engine.FindPath(path, true);
					o = go;
				}
				else if (s.StartsWith("res:"))
					o = Resources.Load(s.Substring(4), typeof(Component).IsAssignableFrom(t) ? typeof(GameObject) : t);
				else throw new FormatException("a reference is @Path, res:Path or null");
				GameObject g = o as GameObject;
				if (g != null && t == typeof(Transform)) return g.m_transform;
				if (g != null && typeof(Component).IsAssignableFrom(t)) return g.GetComponent(t);
				return o;
			}
			throw new FormatException("cannot read a " + t.Name);
		}
	}

	public static partial class Engine
	{
		internal static readonly List<KeyValuePair<string, string>> scenes = new List<KeyValuePair<string, string>>();
		internal static int pendingLevel = -1, loadedLevel = -1;
		internal static string loadedLevelName = "";
		internal static bool isLoading;
		static bool pendingAdditive;
		static AsyncOperation pendingOp;

		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		internal static AsyncOperation RequestLoad(int index, bool additive)
		{
			var op = new AsyncOperation();
			if (index < 0 || index >= scenes.Count) { Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings."); return op; }
			pendingLevel = index; pendingAdditive = additive; pendingOp = op;
			return op;
		}

		static void DoLoad()
		{
			int index = pendingLevel;
			AsyncOperation op = pendingOp;
			pendingLevel = -1; pendingOp = null;
			isLoading = true;
			if (!pendingAdditive)
				foreach (GameObject r in Roots()) if (!r.keepOnLoad && !r.destroyed) DestroyNow(r);
			SceneLoader.Load(scenes[index].Value, false);
			if (!pendingAdditive) { loadedLevel = index; loadedLevelName = scenes[index].Key; }
			isLoading = false;
			if (op != null) op.done = true;
		}
	}
}
