// The console host: starts scene 0 and runs the driver commands of a script (standard input without one).
using System;
using System.IO;
using System.Reflection;

public static class Program
{
	public static int Main(string[] args)
	{
		// The game reads its own command line with Environment.GetCommandLineArgs(): give it
		// the program name and the arguments after SCRIPT.
		string[] all = Environment.GetCommandLineArgs();
		string[] game = new string[Math.Max(1, args.Length)];
		game[0] = all[0];
		Array.Copy(args, Math.Min(1, args.Length), game, 1, Math.Max(0, args.Length - 1));
		FieldInfo f = typeof(Environment).GetField("s_commandLineArgs", BindingFlags.Static | BindingFlags.NonPublic);
		if (f != null) f.SetValue(null, game);

		TextReader script = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		Host.Start();
		string line;
		while (!UnityEngine.Engine.QuitRequested && (line = script.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			string output = Host.Run(line);
			if (output.Length > 0) Console.WriteLine(output.TrimEnd('\n'));
		}
		if (UnityEngine.Engine.QuitRequested) Console.WriteLine("quit");
		return 0;
	}
}
