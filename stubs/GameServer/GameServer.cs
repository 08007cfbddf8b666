// Plain stand-in of the game's servers (HTTP text files, login server, game server) on 127.0.0.1.
// HTTP serves the text files the client downloads at start; the login and game ports speak the
// client's TCP frames (TcpNet's head, the error code in the UserId place) with its own codec.
// Usage: GameServer [httpPort [loginPort [gamePort]]], or GAME_HTTP_PORT, GAME_LOGIN_PORT,
// GAME_SERVER_PORT; defaults 18888, 17777, 17778; 0 picks a free port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using ZalviTix;

public partial class GameServer
{
	const ushort LoginKind = 1007;
	const uint ErrPing = 8888;       // ping reply: header only
	const uint ErrRegister = 1024;   // a new account was registered
	const uint ErrUnknownUser = 1;   // also a wrong password: message 1
	const uint ErrNotServed = 9000;  // no reply of its own here: header only, the client drops it

	TcpListener http, login, game;
	readonly Dictionary<string, PlayerRecord> byAccount = new Dictionary<string, PlayerRecord>();
	readonly Dictionary<int, PlayerRecord> byId = new Dictionary<int, PlayerRecord>();
	readonly Dictionary<int, string> requestNames = new Dictionary<int, string>();
	readonly Dictionary<uint, MethodInfo> handlers = new Dictionary<uint, MethodInfo>();
	readonly List<MethodInfo> loginPushes = new List<MethodInfo>();   // every [Request(1)] method: pushes after the real login
	int nextUserId = 10001;

	public int HttpPort { get { return ((IPEndPoint)http.LocalEndpoint).Port; } }
	public int LoginPort { get { return ((IPEndPoint)login.LocalEndpoint).Port; } }
	public int GamePort { get { return ((IPEndPoint)game.LocalEndpoint).Port; } }
	public TextWriter Log = Console.Out;

	public static void Main(string[] args)
	{
		GameServer s = new GameServer();
		s.Start(Port(args, 0, "GAME_HTTP_PORT", 18888), Port(args, 1, "GAME_LOGIN_PORT", 17777), Port(args, 2, "GAME_SERVER_PORT", 17778));
		Thread.Sleep(Timeout.Infinite);
	}

	static int Port(string[] args, int i, string env, int def)
	{
		string v = args.Length > i ? args[i] : Environment.GetEnvironmentVariable(env);
		return string.IsNullOrEmpty(v) ? def : int.Parse(v);
	}

	public GameServer()
	{
		// One account that has played before, as the server's database would hold it.
		AddPlayer("demo").logins = 1;
		byAccount["demo"].guide = FinishedGuide();   // (GameServer.Guide.cs) and has finished the lobby guide
	}

	PlayerRecord AddPlayer(string account)
	{
		int id = nextUserId++;
		PlayerRecord p = new PlayerRecord { userid = id, account = account, name = account.StartsWith("device:") ? "Guest" + id : account, regtime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
		byAccount[account] = p;
		byId[p.userid] = p;
		return p;
	}

	public void Start(int httpPort, int loginPort, int gamePort)
	{
		// The replies of the other jobs: methods `string X(Conn c, PlayerRecord p, byte[] body)` marked [Request(msgid)].
		foreach (MethodInfo m in typeof(GameServer).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)) {
			foreach (RequestAttribute r in m.GetCustomAttributes(typeof(RequestAttribute), false)) {
				if (r.msgId == 1) loginPushes.Add(m);
				else handlers[r.msgId] = m;
			}
		}
		// Request names for the log, from the client's own request classes.
		foreach (Type t in typeof(IMessage).Assembly.GetTypes()) {
			if (t.IsSubclassOf(typeof(IMessage)) && t.GetConstructor(Type.EmptyTypes) != null) {
				IMessage m = (IMessage)Activator.CreateInstance(t);
				if (m.ProtoKind != 0 && !requestNames.ContainsKey(m.ProtoKind << 16 | m.MSGID)) {
					requestNames[m.ProtoKind << 16 | m.MSGID] = t.Name;
				}
			}
		}
		http = Listen(httpPort, ServeHttp);
		login = Listen(loginPort, c => ServeTcp(c, "login"));
		game = Listen(gamePort, c => ServeTcp(c, "game"));
		Print("listening on 127.0.0.1: http " + HttpPort + ", login " + LoginPort + ", game " + GamePort);
	}

	public void Stop()
	{
		http.Stop();
		login.Stop();
		game.Stop();
	}

	TcpListener Listen(int port, Action<Socket> serve)
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, port);
		l.Start();
		new Thread(() => {
			try {
				while (true) {
					Socket c = l.AcceptSocket();
					new Thread(() => serve(c)) { IsBackground = true }.Start();
				}
			}
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
		}) { IsBackground = true }.Start();
		return l;
	}

	void Print(string line)
	{
		lock (Log) {
			Log.WriteLine("[server] " + line);
			Log.Flush();
		}
	}

	// ---- HTTP: the text files of the start path ----

	void ServeHttp(Socket c)
	{
		using (NetworkStream ns = new NetworkStream(c, true)) {
			StreamReader r = new StreamReader(ns, Encoding.ASCII);
			string request = r.ReadLine() ?? "";
			while (!string.IsNullOrEmpty(r.ReadLine())) { }
			string[] parts = request.Split(' ');
			string path = parts.Length > 1 ? parts[1] : "/";
			string body = HttpFile(path.Substring(path.LastIndexOf('/') + 1));
			byte[] data = Encoding.UTF8.GetBytes(body ?? "not found");
			string head = "HTTP/1.1 " + (body != null ? "200 OK" : "404 Not Found") + "\r\nContent-Type: text/plain\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n";
			byte[] h = Encoding.ASCII.GetBytes(head);
			ns.Write(h, 0, h.Length);
			ns.Write(data, 0, data.Length);
			Print("http GET " + path + " -> " + (body != null ? "200 \"" + body + "\"" : "404"));
		}
	}

	string HttpFile(string name)
	{
		string ver = UnityEngine.Application.version;
		string self = "http://127.0.0.1:" + HttpPort + "/";
		if (name == "webadress.txt") {
			return ver + "," + self + ";" + ver + "," + self;
		}
		if (name == "gameversion.txt") {
			// Read: the first entry left of '|' and the second entry right of it.
			string entry = ver + ",127.0.0.1," + LoginPort;
			return entry + ";-|-;" + entry;
		}
		if (name == "allversiondata.txt") {
			return "";   // no asset files to unpack
		}
		if (name == "versiondata.txt") {
			return AssetUpdate();   // (GameServer.Battle.cs) the asset bundles the battles load
		}
		if (BundleFile(name)) return "blank bundle";
		if (MenuHttpFile(name) != null) return MenuHttpFile(name);   // (GameServer.Menu.cs) the forced update file and package
		return null;
	}

	// ---- TCP: login and game server ----

	class Conn
	{
		public Socket socket;
		public string role;
		public PlayerRecord player;
	}

	void ServeTcp(Socket s, string role)
	{
		Conn c = new Conn { socket = s, role = role };
		try {
			while (true) {
				byte[] head = ReadFully(s, 6);
				if (head == null) break;
				int dataLen = head[4] | head[5] << 8;
				byte[] rest = ReadFully(s, dataLen);
				if (rest == null || dataLen < 16) break;
				BuffParser bp = new BuffParser(rest);
				bp.PopUint16();
				ushort proto = bp.PopUint16();
				uint msgId = bp.PopUint32();
				uint syn = bp.PopUint32();
				uint userId = bp.PopUint32();
				byte[] body = bp.PopBytes(dataLen - 16);
				lock (byAccount) {
					// A request whose body does not decode is logged and dropped; the connection goes on.
					try { Handle(c, proto, msgId, syn, userId, body); }
					catch (Exception e) when (e is TargetInvocationException || e is EndOfStreamException) {
						Print(role + " <- bad request (msg " + msgId + ", " + body.Length + " bytes): " + (e.InnerException ?? e).Message);
					}
				}
			}
		}
		catch (SocketException) { }
		catch (IOException) { }
		finally {
			lock (byAccount) {
				if (c.player != null && c.role == "game") {
					c.player.onlineSeconds += (int)(DateTime.UtcNow - c.player.onlineSince).TotalSeconds;
					c.player.online = false;
					c.player.lastLogout = DateTime.UtcNow;
				}
			}
			s.Close();
		}
	}

	static byte[] ReadFully(Socket s, int n)
	{
		byte[] buf = new byte[n];
		int got = 0;
		while (got < n) {
			int k = s.Receive(buf, got, n - got, SocketFlags.None);
			if (k == 0) return null;
			got += k;
		}
		return buf;
	}

	void Handle(Conn c, ushort proto, uint msgId, uint syn, uint userId, byte[] body)
	{
		string name;
		if (!requestNames.TryGetValue(proto << 16 | (int)msgId, out name)) name = "?";
		string who = c.player != null ? c.player.account + "#" + c.player.userid : "user " + userId;
		string reply;
		PlayerRecord p = c.player;

		if (proto == LoginKind && msgId == 1) {
			c2s_login req = GenericParser.GenericsDecode<c2s_login>(body);
			// token = uid|deviceid|access_token; without an account ("0" or empty) the device is the account.
			string[] t = req.token.Split('|');
			string account = t[0] != "" && t[0] != "0" ? t[0] : "device:" + (t.Length > 1 ? t[1] : "");
			string password = t.Length > 2 ? t[2] : "";
			reply = "";
			if (!byAccount.TryGetValue(account, out p)) {
				p = AddPlayer(account);
				p.password = password;   // kept as the account is created with it
				Send(c, msgId, ErrRegister, null);
				reply = "err " + ErrRegister + " (new account), ";
			}
			if (p.password != password) {
				Send(c, msgId, ErrUnknownUser, null);
				reply = "err " + ErrUnknownUser + " (wrong password)";
			}
			else {
				Send(c, 1, 0, new l2c_user_login { ip = 0x7F000001, port = GamePort, userid = p.userid, regtime = p.regtime, uidlen = (uint)Encoding.UTF8.GetByteCount(account) + 1, uid = account });
				reply += "l2c_user_login userid " + p.userid + " -> 127.0.0.1:" + GamePort;
			}
			who = "account " + account;
		}
		else if (msgId == 1) {
			c2s_real_login req = GenericParser.GenericsDecode<c2s_real_login>(body);
			if (!byId.TryGetValue(req.userid, out p)) {
				Send(c, msgId, ErrUnknownUser, null);
				reply = "err " + ErrUnknownUser + " (unknown user " + req.userid + ")";
			}
			else {
				c.player = p;
				uint isnew = p.logins == 0 ? 1u : 0u;
				p.logins++;
				p.online = true;
				p.onlineSince = DateTime.UtcNow;
				Send(c, 10024, 0, p.ShowInfo());
				Send(c, 10001, 0, new s2c_playerinfo { userid = (uint)p.userid, isnew = isnew, timetick = DateTime.Now.Ticks });
				// The red-dot reply (11006) reads these two without a null check: push them first.
				Send(c, 10095, 0, new s2c_charge_egg { chargeEggNum = p.chargeEggNum });
				Send(c, 10102, 0, new s2c_grow_found { foundstate = p.growFoundState, areadlybuy = p.growFoundBought });
				reply = "10024 s2c_showplayerinfo (" + p.name + ", gold " + p.gold + ", diamond " + p.diamond + "), 10001 s2c_playerinfo isnew " + isnew + ", 10095 s2c_charge_egg, 10102 s2c_grow_found";
				// Further pushes of the other jobs: a method marked [Request(1)] (msgid 1 itself is answered here).
				foreach (MethodInfo m in loginPushes) reply += (string)m.Invoke(this, new object[] { c, p, body });
				who = p.account + "#" + p.userid;
			}
		}
		else if (p == null) {
			Send(c, msgId, ErrNotServed, null);
			reply = "err " + ErrNotServed + " (not logged in)";
		}
		else if (msgId == 6) {
			Send(c, msgId, ErrPing, null);
			reply = "err " + ErrPing + " (ping)";
		}
		else if (msgId == 63 && !handlers.ContainsKey(63)) {   // GameServer.Menu.cs answers it (online rewards all taken)
			s2c_online_time o = p.OnlineTime();
			Send(c, 10088, 0, o);
			reply = "10088 s2c_online_time totalsec " + o.totalsec + " nextsec " + o.nextsec;
		}
		else if (msgId == 15) {
			Send(c, 11006, 0, new s2c_reddot { reddotcount = p.reddot });
			reply = "11006 s2c_reddot " + p.reddot;
		}
		else if (msgId == 46) {
			Send(c, 10065, 0, p.MaterialShop());
			reply = "10065 s2c_syn_material_shop " + p.materialShop.Count + " items";
		}
		else if (msgId == 22 && !handlers.ContainsKey(22)) {   // GameServer.Social.cs answers the other lists too
			c2s_get_friendlist req = GenericParser.GenericsDecode<c2s_get_friendlist>(body);
			List<stFrindInfo> list = new List<stFrindInfo>();
			foreach (int id in p.friends) {
				PlayerRecord f;
				if (byId.TryGetValue(id, out f)) list.Add(f.FriendInfo());
			}
			Send(c, 10033, 0, new s2c_syn_friends { tag = req.tag, cnt = (uint)list.Count, infoss = list.ToArray() });
			reply = "10033 s2c_syn_friends tag " + req.tag + ", " + list.Count + " friends";
		}
		else if (msgId == 20) {
			c2s_choose_car req = GenericParser.GenericsDecode<c2s_choose_car>(body);
			p.roleid = req.roleid;
			p.carid = req.carid;
			if (req.name != "") p.name = req.name;
			Send(c, 11014, 0, new s2c_choose_car { car = p.ChooseFirstCar() });   // PlayerRecord.Battle.cs
			Send(c, 10024, 0, p.ShowInfo());   // the name chosen
			reply = "11014 s2c_choose_car car " + p.carid + " role " + p.roleid + " name " + p.name + ", 10024 s2c_showplayerinfo";
		}
		else if (msgId == 52) {
			p.guide = GenericParser.GenericsDecode<c2s_guide_step>(body).stepid;
			reply = "(none: guide step " + p.guide + " kept)";
		}
		else if (handlers.ContainsKey(msgId)) {
			reply = (string)handlers[msgId].Invoke(this, new object[] { c, p, body });
		}
		else {
			Send(c, msgId, ErrNotServed, null);
			reply = "err " + ErrNotServed + " (not served by the stand-in)";
		}
		Print(c.role + " <- " + who + ": " + name + " (kind " + proto + ", msg " + msgId + ", syn " + syn + ", " + body.Length + " bytes) -> " + reply);
	}

	// One frame per send: TcpNet drops any received chunk shorter than 6 bytes.
	static void Send(Conn c, uint msgId, uint err, object msg)
	{
		byte[] frame = Frame(msgId, err, msg == null ? null : GenericBuilder.GenericsEncode(msg));
		c.socket.Send(frame, frame.Length, SocketFlags.None);
	}

	// A server frame: TcpNet's head with the error code in the UserId place, then the body.
	public static byte[] Frame(uint msgId, uint err, byte[] body)
	{
		int len = body == null ? 0 : body.Length;
		ushort dataLen = (ushort)(16 + len);
		BuffBuilder bb = new BuffBuilder(22 + len);
		bb.PushUint16((ushort)((dataLen ^ 0xBBCC) & 0x8AAA));
		bb.PushUint16(0xAA55);
		bb.PushUint16(dataLen);
		bb.PushUint16((ushort)len);
		bb.PushUint16((ushort)protocol.Kind);
		bb.PushUint32(msgId);
		bb.PushUint32(0);
		bb.PushUint32(err);
		bb.PushBytes(body);
		return bb.GetBuff();
	}
}

// Marks a method of GameServer as the reply to the request with this msgid.
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class RequestAttribute : Attribute
{
	public readonly uint msgId;
	public RequestAttribute(uint msgId) { this.msgId = msgId; }
}
