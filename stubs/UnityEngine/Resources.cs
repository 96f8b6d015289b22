// Stand-in for the UnityEngine engine API (Resources): prefabs from data/Resources/<path>.txt, else blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public sealed class Resources
	{
		// A loaded asset stays the same object until Engine.Reset, as in Unity.
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		internal static void ClearCache()
		{
			foreach (Object o in cache.Values) Engine.DestroyNow(o);
			cache.Clear();
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		/// <summary>
		/// A prefab file data/Resources/PATH.txt (scene form, first root object; a file whose first line is
		/// "asset TYPE" gives a blank placeholder of that type); else a blank placeholder of the asked type:
		/// an empty GameObject named after the path, a 1x1 texture, a one-second audio clip...
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			bool wantsObject = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
			string key = (wantsObject ? "" : type.FullName + ":") + path;
			Object found;
			if (cache.TryGetValue(key, out found) && found != null) return Match(found, type);

			string name = path.Substring(path.LastIndexOf('/') + 1);
			string file = Path.Combine(Application.dataPath, "Resources", path + ".txt");
			Object asset = null;
			if (wantsObject && File.Exists(file))
			{
				Type assetType = SceneLoader.AssetType(file);
				if (assetType != null) asset = Placeholder(assetType, name);
				else
				{
					List<GameObject> roots = SceneLoader.Load(file, true);
					if (roots.Count > 0) asset = roots[0];
				}
			}
			if (asset == null) asset = Placeholder(wantsObject ? typeof(GameObject) : type, name);
			cache[key] = asset;
			return Match(asset, type);
		}

		static Object Match(Object asset, Type type)
		{
			GameObject go = asset as GameObject;
			if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		/// <summary>A blank asset of a type, named: an empty GameObject (not in the scene), or the type's plain instance.</summary>
		internal static Object Placeholder(Type type, string name)
		{
			Object o;
			if (type == typeof(GameObject) || type == typeof(Object))
			{
				bool old = Engine.assetMode;
				Engine.assetMode = true;
				o = new GameObject(name);
				Engine.assetMode = old;
				return o;
			}
			if (type.GetConstructor(new[] { typeof(int), typeof(int) }) != null)
				o = (Object)Activator.CreateInstance(type, 1, 1);   // a 1x1 texture
			else
				o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
	}
}
