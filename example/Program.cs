// The console host: starts scene 0 and runs the driver commands of a script (standard input without one).
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		Host.SetGameArgs(args.Length > 1 ? args[1..] : new string[0]);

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
