using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;
using ZalviTix;

// What happens during a battle, as users play it, and the server's rules the battle rests on.
public class JobBattlePlayTests
{
	// In a ranked battle the map's gems lie on the road (map_info gemstones); the player drives
	// into the one ahead, and its score (map_stone Fraction 10) shows in the battle and in the rank panel.
	[Fact]
	public void PlayerPicksUpAGemAndSeesItsScore()
	{
		using (GameSession s = new GameSession()) {
			s.server.BattleSeconds = 60;
			s.server.RankedAICars = 0;   // no other car to take the gem first
			int at = s.LoginToMainMenu();
			s.Type("click timedmodebtn");
			at = s.WaitFor("Btn_personal [button]", at);
			s.Type("click Btn_personal");
			at = s.WaitFor("Lb_countdown \"00:5", at);
			s.Type("drag EasyTouchZone 0 100 40");
			at = s.WaitFor("Lb_CurScoreNum \"10\"", at);
			s.WaitFor("Lb_nameme \"demo\"\n            Lb_Score \"10\"", at);
		}
	}

	// A career level shows its first wave and its goals; the player fires its skill until the level ends
	// (its waves destroyed, or the lineup's car lost), and the evaluation shows; the server keeps the stars won.
	// A player who has saved no step of the lobby guide has its step 1 saved by the win, on the server as in the client.
	[Fact]
	public void CareerLevelPlaysToItsEvaluation()
	{
		using (GameSession s = new GameSession()) {
			s.server.AddFriends("demo", "rookie");   // made as an account that has played before: tutorial and car done
			int at = s.LoginToMainMenu("rookie");
			s.Type("click copybtn");
			at = s.WaitFor("levelItems[0] \"第一关 0/3\" [button]", at);
			s.Type("click levelItems[0]");
			at = s.WaitFor("UICheckpointInfoView(Clone)", at);
			s.Type("click Btn_StartCheckpoint");
			at = s.WaitFor("_lblWave \"第1/2波敌人\"", at);
			s.WaitFor("info \"击败3辆敌车\"\n            finish \"[0/3]\"", at);
			for (int i = 0; i < 30; i++) s.Type("press btnSpecialSkill2\nrelease btnSpecialSkill2\nwait 30");
			s.WaitFor("UIGameoverEvaluateView(Clone)", at);
			PlayerRecord p = s.server.Account("rookie");
			Assert.True(p.levelStars.ContainsKey(1));
			Assert.True(GameSession.Until(() => p.guide == 1001), "guide step " + p.guide);
		}
	}

	// A frame that comes in two pieces is one request; a request whose body is short is dropped and the
	// connection goes on (the next request, a ping, is answered).
	[Fact]
	public void FrameInTwoPiecesIsServedAndAShortRequestDoesNotEndTheConnection()
	{
		GameServer server = new GameServer { Log = TextWriter.Null };
		server.Start(0, 0, 0);
		using (Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)) {
			s.ReceiveTimeout = 30000;
			s.Connect(IPAddress.Loopback, server.GamePort);
			// The client's frame has the server's layout (the user id, 0 here, where the server puts its error code).
			byte[] login = GameServer.Frame(1, 0, GenericBuilder.GenericsEncode(new c2s_real_login { userid = server.Account("demo").userid }));
			s.Send(login, 0, 5, SocketFlags.None);
			s.Send(login, 5, login.Length - 5, SocketFlags.None);
			Assert.Equal((10024u, 0u), Reply(s).Item1);
			s.Send(GameServer.Frame(11, 0, null));   // c2s_attack without its body
			s.Send(GameServer.Frame(6, 0, null));    // ping
			while (Reply(s).Item1 != (6u, 8888u)) { }
		}
		server.Stop();
	}

	// A gem is eaten once: the first eater scores its map_stone Fraction (10005 to all, 10019, 10006); eating it
	// again changes nothing (no 10005 or 10019 before the ping's reply).
	[Fact]
	public void GemScoresItsFractionOnceForTheFirstEater()
	{
		GameServer server = new GameServer { Log = TextWriter.Null, MatchMilliseconds = 0 };
		server.Start(0, 0, 0);
		using (Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)) {
			s.ReceiveTimeout = 30000;
			s.Connect(IPAddress.Loopback, server.GamePort);
			int me = server.Account("demo").userid;
			s.Send(GameServer.Frame(1, 0, GenericBuilder.GenericsEncode(new c2s_real_login { userid = me })));
			s.Send(GameServer.Frame(10, 0, GenericBuilder.GenericsEncode(new c2s_enterbattle { battletype = (byte)battletype.BATTLETYPE_LIMIT })));
			Until<s2c_enterbattle>(s, 10012);
			s.Send(GameServer.Frame(110, 0, null));
			gemstonedata gem = Until<s2c_generategemstone>(s, 10004).lst[0];
			byte[] eat = GenericBuilder.GenericsEncode(new c2s_eatgemstone { userid = me, gemstoneid = gem.id });
			s.Send(GameServer.Frame(4, 0, eat));
			Assert.Equal(gem.id, Until<s2c_deletegemstone>(s, 10005).stoneid);
			Assert.Equal(10, Until<s2c_selfbattleinfo>(s, 10019).score);
			battlerankdata first = Until<s2c_updaterank>(s, 10006).lst[0];
			Assert.Equal((me, 10), (first.userid, first.score));
			s.Send(GameServer.Frame(4, 0, eat));
			s.Send(GameServer.Frame(6, 0, null));
			for (((uint, uint), byte[]) r; (r = Reply(s)).Item1 != (6u, 8888u); ) Assert.DoesNotContain(r.Item1.Item1, new[] { 10005u, 10019u });
		}
		server.Stop();
	}

	// The next frame with this msgid, decoded.
	static T Until<T>(Socket s, uint msgId)
	{
		for (((uint, uint), byte[]) r; ; ) if ((r = Reply(s)).Item1.Item1 == msgId) return GenericParser.GenericsDecode<T>(r.Item2);
	}

	// The msgid and error code of the next frame from the server, and its body.
	static ((uint, uint), byte[]) Reply(Socket s)
	{
		byte[] head = Read(s, 6);
		int n = head[4] | head[5] << 8;
		BuffParser bp = new BuffParser(Read(s, n));
		bp.PopUint16();
		bp.PopUint16();
		uint msgId = bp.PopUint32();
		bp.PopUint32();
		return ((msgId, bp.PopUint32()), bp.PopBytes(n - 16));
	}

	static byte[] Read(Socket s, int n)
	{
		byte[] buf = new byte[n];
		for (int got = 0, k; got < n; got += k) Assert.True((k = s.Receive(buf, got, n - got, SocketFlags.None)) > 0, "the server closed the connection");
		return buf;
	}
}
