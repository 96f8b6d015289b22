// Stand-in for the UnityEngine engine API (Application): paths, level loading, quit.
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class Application
	{
		/// <summary>env GAME_DATA, else the repo's data/ (found walking up from the program, the current folder or this source file).</summary>
		public static string dataPath
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("GAME_DATA");
				if (!string.IsNullOrEmpty(env)) return env;
				foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory(), SourceDir() })
					for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
						if (Directory.Exists(Path.Combine(d.FullName, "data")) && Directory.Exists(Path.Combine(d.FullName, "src")))
							return Path.Combine(d.FullName, "data");
				return Path.Combine(Directory.GetCurrentDirectory(), "data");
			}
		}

		// This file's folder when it was built: finds the repo when the program runs from a build folder elsewhere.
		static string SourceDir([System.Runtime.CompilerServices.CallerFilePath] string file = "") { return Path.GetDirectoryName(file) ?? "/"; }

		/// <summary>env GAME_SAVE, else a folder under the system temp folder.</summary>
		public static string persistentDataPath
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("GAME_SAVE");
				string p = !string.IsNullOrEmpty(env) ? env : Path.Combine(Path.GetTempPath(), "game-save");
				Directory.CreateDirectory(p);
				return p;
			}
		}

		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }

		public static void LoadLevel(int index) { Engine.RequestLoad(index, false); }
		public static void LoadLevel(string name) { Engine.RequestLoad(Engine.SceneIndex(name), false); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLoad(Engine.SceneIndex(name), true); }

		public static void Quit() { Engine.QuitRequested = true; }
	}
}
