using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

// One test at a time: the server stand-ins of a test process share the engine stand-in's and the
// tables' static caches, which are not for threads that load at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// A job as a user runs it: the client program (stubs/Player) against the server stand-in on
// loopback, driven by typed lines and read off the text screen it prints.
public class GameSession : IDisposable
{
	public readonly GameServer server;
	readonly bool ownServer;
	readonly Process client;
	readonly StringBuilder screen = new StringBuilder();
	readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	public GameSession() : this(null) { }

	// A second client on the server of another session (a second player logs in there).
	public GameSession(GameServer shared)
	{
		ownServer = shared == null;
		server = shared ?? new GameServer { Log = TextWriter.Null };
		if (ownServer) server.Start(0, 0, 0);
		ProcessStartInfo psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Player.dll") + "\" http://127.0.0.1:" + server.HttpPort + "/Resources/") {
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
		};
		psi.Environment["GAME_DATA_DIR"] = dataDir;
		client = Process.Start(psi);
		client.OutputDataReceived += (s, e) => { lock (screen) screen.AppendLine(e.Data); };
		client.ErrorDataReceived += (s, e) => { };
		client.BeginOutputReadLine();
		client.BeginErrorReadLine();
	}

	public void Dispose()
	{
		if (!client.HasExited) client.Kill();
		if (ownServer) server.Stop();
		try { Directory.Delete(dataDir, true); } catch (IOException) { }
	}

	// Waits until the printed output after `from` holds the text; returns where it stands.
	public int WaitFor(string text, int from = 0)
	{
		for (DateTime end = DateTime.Now.AddSeconds(60); DateTime.Now < end; Thread.Sleep(50)) {
			lock (screen) {
				int at = screen.ToString().IndexOf(text, from, StringComparison.Ordinal);
				if (at >= 0) return at;
			}
		}
		lock (screen) throw new Exception("not shown: " + text + "\n" + screen);
	}

	// Whether the printed output after `from` holds the text now.
	public bool Shown(string text, int from) { lock (screen) return screen.ToString().IndexOf(text, from, StringComparison.Ordinal) >= 0; }

	// Whether the condition (on the server's record) holds within 60 s.
	public static bool Until(Func<bool> done)
	{
		for (DateTime end = DateTime.Now.AddSeconds(60); !done(); Thread.Sleep(50))
			if (DateTime.Now > end) return false;
		return true;
	}

	// Whether the client program ends by itself (it quits) within 20 s.
	public bool Exits() { return client.WaitForExit(20000); }

	public void Type(string line) { client.StandardInput.WriteLine(line); client.StandardInput.Flush(); }

	// Logs in with a known account and waits for the main menu; returns where it stands.
	public int LoginToMainMenu(string account = "demo", int from = 0)
	{
		int at = WaitFor("Accountnumber input=\"\"", from);
		Type("type Accountnumber " + account);
		Type("type Password secret");
		Type("click LoginBtn");
		return WaitFor("UIMainMenuView(Clone)", at);
	}
}
