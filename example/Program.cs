// The start: builds the scene "GamePlay" and runs the game from typed commands, read from standard
// input or from a file named as argument. PlayerPrefs are kept in a file (--prefs PATH, by default
// PlayerPrefs.prefs in the working folder).
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = "PlayerPrefs.prefs";
		TextReader input = Console.In;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs")
			{
				prefs = args[++i];
			}
			else
			{
				input = new StreamReader(args[i]);
			}
		}
		var host = new Host(prefs, Environment.TickCount);
		Console.WriteLine("GamePlay loaded. Commands: call METHOD, drag I J K..., tap I, key X, wait S, set TYPE FIELD VALUE, show, quit");
		string line;
		while ((line = input.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Console.Write(host.Execute(line));
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
		return 0;
	}
}
