// The host's entry points for the program and the tests: a fresh world at scene 0, one driver command at a time.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>The folder example/scenes, beside the data folder.</summary>
	public static string ScenesDir { get { return Path.Combine(Application.dataPath, "..", "example", "scenes"); } }

	/// <summary>A fresh world: Engine.Reset, the scenes of build.txt registered in order, scene 0 loaded, one frame run.</summary>
	public static void Start()
	{
		Engine.Reset();
		string dir = ScenesDir;
		foreach (string raw in File.ReadAllLines(Path.Combine(dir, "build.txt")))
		{
			string name = raw.Trim();
			if (name.Length > 0 && !name.StartsWith("#")) Engine.RegisterScene(name, Path.Combine(dir, name + ".txt"));
		}
		Application.LoadLevel(0);
		Engine.Step();
	}

	/// <summary>The game reads its command line with Environment.GetCommandLineArgs(): make it the program name and these arguments.</summary>
	public static void SetGameArgs(string[] gameArgs)
	{
		string[] all = new string[gameArgs.Length + 1];
		all[0] = Environment.GetCommandLineArgs()[0];
		gameArgs.CopyTo(all, 1);
		typeof(Environment).GetField("s_commandLineArgs", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, all);
	}

	/// <summary>Runs one driver command and returns what it prints.</summary>
	public static string Run(string commandLine) { return Driver.Run(commandLine); }

	/// <summary>What the 'screen' command prints.</summary>
	public static string Screen() { return NguiDriver.Run("screen", "") ?? ""; }
}
