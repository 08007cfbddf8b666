using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;
using ZalviTix;

// The wire codec (GenericBuilder/GenericParser) and TcpNet's frames, through the project's own
// message classes and TcpNet over loopback.
public class NetCodecTests
{
	[Fact]
	public void EachKindOfFieldRoundTrips()
	{
		// int, uint, ByValTStr string
		s2c_showplayerinfo info = new s2c_showplayerinfo { userid = 7, nameLength = 32, playerName = "Ann", headid = 1, roleid = 1, carid = 1001, gold = 500, diamond = 20, level = 3, badge = -2 };
		byte[] b = GenericBuilder.GenericsEncode(info);
		Assert.Equal(4 + 4 + 32 + 4 * 15, b.Length);
		s2c_showplayerinfo info2 = GenericParser.GenericsDecode<s2c_showplayerinfo>(b);
		Assert.Equal(("Ann", 7, 1001u, 500u, 20u, 3, -2), (info2.playerName, info2.userid, info2.carid, info2.gold, info2.diamond, info2.level, info2.badge));

		// long
		s2c_playerinfo pi = GenericParser.GenericsDecode<s2c_playerinfo>(GenericBuilder.GenericsEncode(new s2c_playerinfo { userid = 9, isnew = 1, timetick = 1L << 40 }));
		Assert.Equal((9u, 1u, 1L << 40), (pi.userid, pi.isnew, pi.timetick));

		// byte marked I2 (2 bytes), ByValArray of int: 2 + 4 + 10 * 4
		byte[] d = GenericBuilder.GenericsEncode(new s2c_delcollisiondestruction { type = 3, length = 2, id = new int[] { 5, 6 } });
		Assert.Equal(2 + 4 + 40, d.Length);
		s2c_delcollisiondestruction d2 = GenericParser.GenericsDecode<s2c_delcollisiondestruction>(d);
		Assert.Equal(new int[] { 5, 6 }, d2.id);   // the 10 on the wire, the 2 that length says are filled
		Assert.Equal((byte)3, d2.type);

		// int marked I2, counted array of nested class with floats
		s2c_generategemstone g = new s2c_generategemstone { type = -1, stoneCnt = 2, lst = new gemstonedata[] { new gemstonedata { id = 1, pos_x = 1.5f }, new gemstonedata { id = 2, pos_z = -3.25f } } };
		byte[] gb = GenericBuilder.GenericsEncode(g);
		Assert.Equal(2 + 4 + 2 * 20, gb.Length);
		s2c_generategemstone g2 = GenericParser.GenericsDecode<s2c_generategemstone>(gb);
		Assert.Equal((-1, 2, 1.5f, -3.25f), (g2.type, g2.lst.Length, g2.lst[0].pos_x, g2.lst[1].pos_z));

		// nested class inline, length-prefixed strings, byte
		s2c_chat c = GenericParser.GenericsDecode<s2c_chat>(GenericBuilder.GenericsEncode(new s2c_chat { channel = 2, user = new stChatUserInfo { userid = 4, len = 4, name = "Bob" }, textlen = 7, text = "héllo" }));
		Assert.Equal((2, 4, "Bob", "héllo"), (c.channel, c.user.userid, c.user.name, c.text));
		s2c_updateachievement a = GenericParser.GenericsDecode<s2c_updateachievement>(GenericBuilder.GenericsEncode(new s2c_updateachievement { length = 1, data = new s2c_achievementdata[] { new s2c_achievementdata { id = 8, count = 2, state = 1 } } }));
		Assert.Equal((8, 2, (byte)1), (a.data[0].id, a.data[0].count, a.data[0].state));

		// ByValArray of nested class holding a counted int array
		s2c_syn_my_car cars = GenericParser.GenericsDecode<s2c_syn_my_car>(GenericBuilder.GenericsEncode(new s2c_syn_my_car { cnt = 1, cars = new stMyCar[] { new stMyCar { carid = 1001, count = 2, fittings = new int[] { 11, 12 }, buytime = 5 } } }));
		Assert.Equal(1, cars.cars.Length);   // 50 on the wire, cnt filled
		Assert.Equal((1001, 11, 12, 5), (cars.cars[0].carid, cars.cars[0].fittings[0], cars.cars[0].fittings[1], cars.cars[0].buytime));
	}

	[Fact]
	public void RequestsEncodeHeadFreeAndLittleEndian()
	{
		// The IMessage head is not in the body; the token takes tokenlen bytes, NUL-terminated.
		c2s_login login = new c2s_login { version = 0x01020304, channel = 2, token = "ab" };
		login.tokenlen = (uint)(login.token.Length + 1);
		Assert.Equal(new byte[] { 4, 3, 2, 1, 2, 0, 0, 0, 3, 0, 0, 0, (byte)'a', (byte)'b', 0 }, GenericBuilder.GenericsEncode(login));

		// The name of c2s_choose_car comes before its length field: a fixed 32-byte buffer.
		byte[] cc = GenericBuilder.GenericsEncode(new c2s_choose_car { roleid = 1, carid = 1001, name = "Zed" });
		Assert.Equal(4 + 4 + 32 + 4, cc.Length);
		c2s_choose_car cc2 = GenericParser.GenericsDecode<c2s_choose_car>(cc);
		Assert.Equal((1, 1001, "Zed", 32u), (cc2.roleid, cc2.carid, cc2.name, cc2.namelen));
		Assert.Equal("CODE1", GenericParser.GenericsDecode<c2s_exchangecode>(GenericBuilder.GenericsEncode(new c2s_exchangecode { exchangecode = "CODE1" })).exchangecode);

		Assert.Empty(GenericBuilder.GenericsEncode(new c2s_ping()));
	}

	[Fact]
	public void TcpNetFramesOverLoopback()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		bool connected = false;
		TcpNet net = new TcpNet();
		net.OnConnectedEvent += () => connected = true;
		net.OnNetErrorEvent += () => { };
		System.Collections.Generic.List<(uint, uint, byte[])> got = new System.Collections.Generic.List<(uint, uint, byte[])>();
		net.OnRecvEvent += (id, err, body) => got.Add((id, err, body));
		net.Connect("127.0.0.1", port);
		Socket server = listener.AcceptSocket();
		for (int i = 0; i < 6000 && !connected; i++) { Thread.Sleep(10); net.CheckNetwork(); }
		Assert.True(connected);

		// Sent: real login (index 0), ping (index 1, not advanced), real login again (index 1).
		net.UserId = 77;
		c2s_real_login rl = new c2s_real_login { userid = 77 };
		net.Send(GenericBuilder.GenericsEncode(rl), rl.ProtoKind, rl.MSGID, false);
		c2s_ping ping = new c2s_ping();
		net.Send(GenericBuilder.GenericsEncode(ping), ping.ProtoKind, ping.MSGID, false);
		net.Send(GenericBuilder.GenericsEncode(rl), rl.ProtoKind, rl.MSGID, false);
		net.UpdateSend();
		byte[] sent = ReadExactly(server, 26 + 22 + 26);
		BuffParser p = new BuffParser(sent);
		Assert.Equal(((20 ^ 0xBBCC) & 0x8AAA, 0xAA55, 20), ((int)p.PopUint16(), (int)p.PopUint16(), (int)p.PopUint16()));
		Assert.Equal((4, (int)protocol.Kind, 1u, 0u, 77u), ((int)p.PopUint16(), (int)p.PopUint16(), p.PopUint32(), p.PopUint32(), p.PopUint32()));
		Assert.Equal(77, GenericParser.GenericsDecode<c2s_real_login>(p.PopBytes(4)).userid);
		p.PopBytes(10);
		Assert.Equal((6u, 1u), (p.PopUint32(), p.PopUint32()));
		p.PopBytes(4 + 10);
		Assert.Equal((1u, 1u), (p.PopUint32(), p.PopUint32()));

		// Received: a frame cut in two sends, then two frames in one send; one frame per UpdateRecv.
		byte[] f1 = GameServer.Frame(10014, 0, GenericBuilder.GenericsEncode(new s2c_player_token { gold = 500, diamond = 20, badge = 1 }));
		byte[] f2 = GameServer.Frame(0, 8888, null);
		server.Send(f1, 0, 10, SocketFlags.None);
		Thread.Sleep(50);
		server.Send(f1, 10, f1.Length - 10, SocketFlags.None);
		Thread.Sleep(50);
		byte[] both = new byte[f2.Length * 2];
		f2.CopyTo(both, 0);
		f2.CopyTo(both, f2.Length);
		server.Send(both);
		for (int i = 0; i < 6000 && got.Count < 3; i++) { Thread.Sleep(10); int n = got.Count; net.UpdateRecv(); Assert.True(got.Count - n <= 1); }
		Assert.Equal(3, got.Count);
		Assert.Equal((10014u, 0u), (got[0].Item1, got[0].Item2));
		Assert.Equal(500, GenericParser.GenericsDecode<s2c_player_token>(got[0].Item3).gold);
		Assert.Equal((8888u, 0), (got[1].Item2, got[1].Item3.Length));
		net.Close();
		server.Close();
		listener.Stop();
	}

	// A refused connect is reported as a network error (the process lives on), and a frame's tail
	// of under 6 bytes, arriving alone, completes its frame after the reconnect.
	[Fact]
	public void TcpNetReportsARefusedConnectAndKeepsAShortFrameTail()
	{
		TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		int closedPort = ((IPEndPoint)closed.LocalEndpoint).Port;
		closed.Stop();
		bool connected = false, failed = false;
		TcpNet net = new TcpNet();
		net.OnConnectedEvent += () => connected = true;
		net.OnNetErrorEvent += () => failed = true;
		System.Collections.Generic.List<(uint, uint, byte[])> got = new System.Collections.Generic.List<(uint, uint, byte[])>();
		net.OnRecvEvent += (id, err, body) => got.Add((id, err, body));
		net.Connect("127.0.0.1", closedPort);
		for (int i = 0; i < 6000 && !failed; i++) { Thread.Sleep(10); net.CheckNetwork(); }
		Assert.True(failed);

		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		net.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
		Socket server = listener.AcceptSocket();
		for (int i = 0; i < 6000 && !connected; i++) { Thread.Sleep(10); net.CheckNetwork(); }
		Assert.True(connected);

		// A whole frame with all but the last 3 bytes of the next; once the first is out, the 3 bytes.
		byte[] f1 = GameServer.Frame(0, 8888, null);
		byte[] body = GenericBuilder.GenericsEncode(new s2c_player_token { gold = 500, diamond = 20, badge = 1 });
		byte[] f2 = GameServer.Frame(10014, 0, body);
		byte[] head = new byte[f1.Length + f2.Length - 3];
		f1.CopyTo(head, 0);
		Array.Copy(f2, 0, head, f1.Length, f2.Length - 3);
		server.Send(head);
		for (int i = 0; i < 6000 && got.Count < 1; i++) { Thread.Sleep(10); net.UpdateRecv(); }
		Assert.Equal((0u, 8888u), (got[0].Item1, got[0].Item2));
		server.Send(f2, f2.Length - 3, 3, SocketFlags.None);
		for (int i = 0; i < 6000 && got.Count < 2; i++) { Thread.Sleep(10); net.UpdateRecv(); }
		Assert.Equal(2, got.Count);
		Assert.Equal((10014u, 0u), (got[1].Item1, got[1].Item2));
		Assert.Equal(body, got[1].Item3);
		net.Close();
		server.Close();
		listener.Stop();
	}

	[Fact]
	public void UdpLinkClosedWhileDatagramsArriveLeavesTheProcessRunningAndOpensAgain()
	{
		// Each battle opens the UDP link (Init) and closes it at its end (UnInit) while the server still sends.
		UdpClient server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
		server.Client.ReceiveTimeout = 5000;
		int port = ((IPEndPoint)server.Client.LocalEndPoint).Port;
		UdpNet net = new UdpNet { UserId = 5 };
		int got = 0;
		net.RegisteProtocol(2, body => body.Length, obj => got++);
		BuffBuilder bb = new BuffBuilder(64);
		bb.PushInt(16); bb.PushUint(5); bb.PushUint16(1); bb.PushUint16(2); bb.PushInt(9);
		byte[] datagram = bb.GetBuff();
		for (int round = 0; round < 200; round++) {
			net.Init("127.0.0.1", port);
			net.Send(new c2s_ping());
			IPEndPoint from = null;
			server.Receive(ref from);
			server.Send(datagram, datagram.Length, from);
			got = 0;
			for (int i = 0; i < 500 && got == 0; i++) { Thread.Sleep(10); net.UpdateRecv(); }
			Assert.True(got > 0);   // this battle receives, and closes while more arrive
			for (int i = 0; i < 50; i++) server.Send(datagram, datagram.Length, from);
			net.UnInit();
		}
		server.Close();
	}

	static byte[] ReadExactly(Socket s, int n)
	{
		byte[] buf = new byte[n];
		int got = 0;
		s.ReceiveTimeout = 5000;
		while (got < n) got += s.Receive(buf, got, n - got, SocketFlags.None);
		return buf;
	}
}
