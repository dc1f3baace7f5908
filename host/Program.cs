// The start: plays Unity's part for the game. Builds the first scene, then runs frames and the typed commands
// read from standard input or from the file named as the first argument (README lists them).
using System;
using System.IO;
using UnityEngine.StandIn;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			if (Environment.GetEnvironmentVariable("HOST_TRACE") != null)
				UnityEngine.Application.logMessageReceived += (message, stack, type) =>
				{
					if (type == UnityEngine.LogType.Exception) Console.WriteLine(stack);
				};
			StandIns.GameServerStandIn.Start();
			Scene.Build();
			Engine.Frames(3);
			string line;
			while ((line = input.ReadLine()) != null)
			{
				Console.WriteLine("> " + line);
				if (!Commands.Run(line, Console.Out))
					break;
			}
			return 0;
		}
	}
}
