using System;
using UnityEngine;

namespace Player
{
	/// <summary>The start: `player [--data DIR]` loads build scene 0 and reads commands from standard input, one a line.</summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			string data = "Data";
			for (int i = 0; i + 1 < args.Length; i++)
				if (args[i] == "--data") data = args[i + 1];
			Shell.Boot(data);
			string line;
			while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
				Shell.Run(line);
		}
	}
}
