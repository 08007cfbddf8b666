// The host's part of the engine (a stand-in of the engine's player): loads the boot scene, runs the
// frame loop, prints the screen when it changes and runs typed lines (click, type, show, wait, quit).
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static int Main(string[] args)
	{
		// The setting that points the game's web address at the server stand-in on this machine.
		string server = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:18888/Resources/";
		CommonDefines.WebadresstxtUrl = server;
		CommonDefines.WebAdress = server;

		var lines = new BlockingCollection<string>();
		new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); }) { IsBackground = true }.Start();

		EngineHost.Pace = true;
		SceneManager.LoadScene("Boot");
		string shown = null;
		while (!EngineHost.Quit)
		{
			EngineHost.Frame();
			if (Time.frameCount % 20 == 0)
			{
				string screen = EngineHost.Screen();
				if (screen != shown) Console.WriteLine("--- screen ---\n" + (shown = screen));
			}
			string line;
			if (!lines.TryTake(out line)) continue;
			if (line.Trim() == "quit") break;
			Console.Write(EngineHost.Execute(line));
		}
		return 0;
	}
}
