using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

// The jobs as a user runs them: the client program (stubs/Player) against the server stand-in on
// loopback, driven by typed lines and read off the text screen it prints.
public class JobTests : IDisposable
{
	readonly GameServer server = new GameServer { Log = TextWriter.Null };
	readonly Process client;
	readonly StringBuilder screen = new StringBuilder();
	readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	public JobTests()
	{
		server.Start(0, 0, 0);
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
		server.Stop();
		try { Directory.Delete(dataDir, true); } catch (IOException) { }
	}

	// Waits until the printed output holds the text; returns where it stands.
	int WaitFor(string text, int from = 0)
	{
		for (DateTime end = DateTime.Now.AddSeconds(60); DateTime.Now < end; Thread.Sleep(50)) {
			lock (screen) {
				int at = screen.ToString().IndexOf(text, from, StringComparison.Ordinal);
				if (at >= 0) return at;
			}
		}
		lock (screen) throw new Exception("not shown: " + text + "\n" + screen);
	}

	void Type(string line) { client.StandardInput.WriteLine(line); client.StandardInput.Flush(); }

	[Fact]
	public void StartShowsTheLogoThenTheLoginWindow()
	{
		int logo = WaitFor("logotexture texture=logo");
		int login = WaitFor("UILoginUI(Clone)", logo);
		WaitFor("Accountnumber input=\"\"", login);
		WaitFor("Password input=\"\"", login);
		WaitFor("LoginBtn [button]", login);
		WaitFor("Btn_Loginnoacc [button]", login);
	}

	[Fact]
	public void LoginWithAnAccountReachesTheMainMenuWithTheServersValues()
	{
		int at = WaitFor("Accountnumber input=\"\"");
		// An empty account field: the check shows its message and nothing is sent.
		Type("click LoginBtn");
		at = WaitFor("请输入账号和密码。", at);

		Type("type Accountnumber demo");
		Type("type Password secret");
		Type("click LoginBtn");
		at = WaitFor("UIMainMenuView(Clone)", at);
		WaitFor("lblplayername \"demo\"", at);
		WaitFor("Lb_Gold \"1000\"", at);
		WaitFor("Lb_Diamond \"50\"", at);
	}
}
