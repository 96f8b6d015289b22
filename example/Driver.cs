// The host's input driver: frames, wait, key, hold, mouse, axis, look, gui, tree; other commands go to NguiDriver.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Driver
{
	public static string Run(string commandLine)
	{
		string line = commandLine.Trim();
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp);
		string arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
		string[] a = arg.Length == 0 ? new string[0] : arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (cmd)
			{
				case "frames": return "ran " + Frames(int.Parse(arg)) + " frames, time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture);
				case "wait": return "ran " + Frames(FramesFor(arg)) + " frames, time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture);
				case "key": return Key(arg, "0");
				case "hold": return Key(a[0], a[1]);
				case "mouse":
					Input.SetMouseButton(0, true);
					Frames(Math.Max(1, FramesFor(arg)));
					Input.SetMouseButton(0, false);
					Frames(1);
					return "mouse " + arg;
				case "axis":
				{
					string name = string.Join(" ", a, 0, a.Length - 2);
					Input.SetAxis(name, float.Parse(a[a.Length - 2], CultureInfo.InvariantCulture));
					Frames(Math.Max(1, FramesFor(a[a.Length - 1])));
					Input.SetAxis(name, 0f);
					return "axis " + name + " " + a[a.Length - 2];
				}
				case "look": return Look(arg);
				case "gui":
					Engine.PressGuiButton(arg);
					Frames(1);
					bool pressed = !Engine.GuiButtonPending;
					Engine.PressGuiButton(null);
					return pressed ? "gui " + arg + ": pressed" : "refused: no OnGUI button '" + arg + "'";
				case "tree": return Tree(arg);
			}
			return NguiDriver.Run(cmd, arg) ?? "refused: unknown command '" + cmd + "'";
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			return "refused: bad arguments for " + cmd;
		}
	}

	static int FramesFor(string seconds)
	{
		return (int)Math.Round(float.Parse(seconds, CultureInfo.InvariantCulture) / 0.02f);
	}

	/// <summary>Runs up to n frames, fewer when the game asked to quit.</summary>
	public static int Frames(int n)
	{
		int i = 0;
		for (; i < n && !Engine.QuitRequested; i++) Engine.Step();
		return i;
	}

	static string Key(string name, string seconds)
	{
		KeyCode k;
		if (!Enum.TryParse(name, true, out k) || !Enum.IsDefined(typeof(KeyCode), k) || k == KeyCode.None) return "refused: unknown key '" + name + "'";
		Input.SetKey(k, true);
		Frames(Math.Max(1, FramesFor(seconds)));
		Input.SetKey(k, false);
		Frames(1);
		return (seconds == "0" ? "key " : "hold ") + k + (seconds == "0" ? "" : " " + seconds);
	}

	static string Look(string path)
	{
		GameObject go = NguiDriver.Find(path);
		if (go == null) return "refused: no object '" + path + "'";
		if (!go.activeInHierarchy) return "refused: inactive '" + path + "'";
		Camera cam = Camera.main;
		if (cam == null) return "refused: no main camera";
		// A free cursor (not locked to the centre) is moved onto the object; a locked one turns the camera.
		if (!UnityEngine.Screen.lockCursor) Input.SetMousePosition(cam.WorldToScreenPoint(go.transform.position));
		else
		{
			// One frame first lets a walk settle (the head bob puts the camera back to its height), so the aim holds.
			Frames(1);
			cam.transform.LookAt(go.transform.position);
			Input.SetMousePosition(new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0f));
		}
		Frames(1);
		return "look " + path;
	}

	/// <summary>The object tree: one object a line, indented, with its components (Transform left out).</summary>
	public static string Tree(string path)
	{
		var sb = new StringBuilder();
		if (path.Length > 0)
		{
			GameObject go = NguiDriver.Find(path);
			if (go == null) return "refused: no object '" + path + "'";
			Write(sb, go, 0);
		}
		else foreach (GameObject r in Engine.Roots()) Write(sb, r, 0);
		return sb.ToString();
	}

	static void Write(StringBuilder sb, GameObject go, int depth)
	{
		sb.Append(' ', depth * 2).Append(go.name);
		var parts = new StringBuilder();
		foreach (Component c in go.GetComponents(typeof(Component)))
		{
			if (c is Transform) continue;
			if (parts.Length > 0) parts.Append(", ");
			parts.Append(c.GetType().Name);
			if (c is Behaviour && !((Behaviour)c).enabled) parts.Append(" (off)");
		}
		if (parts.Length > 0) sb.Append(" [").Append(parts).Append(']');
		if (!go.activeSelf) sb.Append(" (inactive)");
		sb.Append('\n');
		foreach (Transform t in go.transform) Write(sb, t.gameObject, depth + 1);
	}
}
