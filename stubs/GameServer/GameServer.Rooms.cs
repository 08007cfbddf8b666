// Plain stand-in of the game's servers (HTTP text files, login server, game server) on 127.0.0.1.
// Replies of the room jobs: the team room (invite friends, leave, host start), the entertainment rooms
// 2v2/3v3 (seat, map, host start), the gold mode (1v1, diamonds per gold_cost) and the career chapters
// (chapter info, lineup, enter a level). Each ends with s2c_enterbattle (10012) on a map_info map.
using System;
using System.Collections.Generic;
using System.Text;
using ZalviTix;

public partial class GameServer
{
	const uint ErrRoomNoDiamond = 6;     // "not enough diamonds" prompt
	const int RoomMessageMembers = 3;   // s2c_roominfo carries 3 members (infos, SizeConst 3)

	public class GameRoom
	{
		public int id;
		public int mode;        // 0 team room (3 a team), 2/3 entertainment 2v2/3v3
		public int hostuserid;
		public int mapid;
		public List<PlayerRecord> members = new List<PlayerRecord>();
		public int Slots { get { return mode == 0 ? 3 : 2 * mode; } }
		public int Capacity { get { return Math.Min(Slots, RoomMessageMembers); } }
	}

	readonly Dictionary<int, GameRoom> rooms = new Dictionary<int, GameRoom>();
	readonly Dictionary<int, Conn> roomConns = new Dictionary<int, Conn>();
	int nextRoomId = 1;
	int nextBattleRoomId = 1;

	// The database as a test sets it up: two accounts that have played before (made if missing) are friends.
	public void AddFriends(string a, string b)
	{
		lock (byAccount) {
			PlayerRecord pa = Known(a), pb = Known(b);
			if (!pa.friends.Contains(pb.userid)) pa.friends.Add(pb.userid);
			if (!pb.friends.Contains(pa.userid)) pb.friends.Add(pa.userid);
		}
	}

	PlayerRecord Known(string account)
	{
		PlayerRecord p;
		if (!byAccount.TryGetValue(account, out p)) {
			p = AddPlayer(account);
			p.logins = 1;
		}
		return p;
	}

	// After the real login: the connection is kept for the room pushes; the gold-mode count and the
	// career lineup are pushed.
	[Request(1)]
	string AfterLoginRooms(Conn c, PlayerRecord p, byte[] body)
	{
		roomConns[p.userid] = c;
		Send(c, 10109, 0, new s2c_goldmode_count { count = p.goldModeCount });
		int[] l = p.Lineup();
		Send(c, 10078, 0, new s2c_copylevel_cars { car1 = l[0], car2 = l[1], car3 = l[2] });
		return ", 10109 s2c_goldmode_count " + p.goldModeCount + ", 10078 lineup";
	}

	bool Reachable(PlayerRecord r)
	{
		Conn c;
		return r.online && roomConns.TryGetValue(r.userid, out c) && c.player == r;
	}

	void PushTo(PlayerRecord r, uint msgId, object msg)
	{
		if (Reachable(r)) {
			try { Send(roomConns[r.userid], msgId, 0, msg); }
			catch (System.Net.Sockets.SocketException) { }
			catch (ObjectDisposedException) { }
		}
	}

	// ---- rooms ----

	s2c_roominfo RoomMessage(GameRoom room)
	{
		List<RoomInfo> infos = new List<RoomInfo>();
		foreach (PlayerRecord m in room.members) infos.Add(m.RoomMember());
		return new s2c_roominfo { roomid = room.id, mode = room.mode, hostuserid = room.hostuserid, mapid = room.mapid, count = (uint)infos.Count, infos = infos.ToArray() };
	}

	void PushRoom(GameRoom room)
	{
		s2c_roominfo msg = RoomMessage(room);
		foreach (PlayerRecord m in room.members) PushTo(m, 10034, msg);
	}

	int FreeSlot(GameRoom room)
	{
		for (int s = 0; s < room.Slots; s++) {
			if (room.members.Find(m => m.teamslot == s) == null) return s;
		}
		return -1;
	}

	GameRoom RoomOf(PlayerRecord p)
	{
		GameRoom room;
		return p.roomId != 0 && rooms.TryGetValue(p.roomId, out room) ? room : null;
	}

	// The player leaves the room; when the host leaves, the room is dissolved and the others get 10037.
	string Leave(PlayerRecord p)
	{
		GameRoom room = RoomOf(p);
		p.roomId = 0;
		if (room == null) return "not in a room";
		room.members.Remove(p);
		if (room.hostuserid == p.userid || room.members.Count == 0) {
			rooms.Remove(room.id);
			foreach (PlayerRecord m in room.members) {
				m.roomId = 0;
				PushTo(m, 10037, new s2c_exitroom { userid = p.userid });
			}
			return "room " + room.id + " dissolved, 10037 to " + room.members.Count;
		}
		PushRoom(room);
		return "left room " + room.id + ", 10034 to " + room.members.Count;
	}

	[Request(25)]
	string CreateRoom(Conn c, PlayerRecord p, byte[] body)
	{
		int mode = GenericParser.GenericsDecode<c2s_createroom>(body).roomtpye;
		int[] maps = SingletonTable<EntertainmentModeMapManager>.Instance.GetMapIds(mode);
		if (mode != 0 && maps.Length == 0) {
			Send(c, 25, ErrNotServed, null);
			return "err " + ErrNotServed + " (no maps for mode " + mode + ")";
		}
		if (p.roomId != 0) Leave(p);
		GameRoom room = new GameRoom { id = nextRoomId++, mode = mode, hostuserid = p.userid, mapid = mode != 0 ? maps[0] : 0 };
		rooms[room.id] = room;
		p.roomId = room.id;
		p.teamslot = 0;
		room.members.Add(p);
		Send(c, 10034, 0, RoomMessage(room));
		return "10034 s2c_roominfo room " + room.id + " mode " + mode + " map " + room.mapid;
	}

	[Request(26)]
	string LeaveRoom(Conn c, PlayerRecord p, byte[] body)
	{
		return "(none: " + Leave(p) + ")";
	}

	[Request(27)]
	string InviteFriend(Conn c, PlayerRecord p, byte[] body)
	{
		int userid = GenericParser.GenericsDecode<c2s_invitefriend>(body).userid;
		GameRoom room = RoomOf(p);
		PlayerRecord f;
		Send(c, 27, 0, null);   // header only: the request is answered (the client drops it)
		if (room == null || room.members.Count >= room.Capacity || !byId.TryGetValue(userid, out f) || !p.friends.Contains(userid) || !Reachable(f) || f.roomId != 0) {
			return "(no invitation: room full, not a friend, offline or in a room)";
		}
		PushTo(f, 10035, new s2c_beinvited { roomid = room.id, mode = room.mode, info = p.RoomMember() });
		return "10035 s2c_beinvited to " + f.name + " for room " + room.id;
	}

	[Request(28)]
	string InviteResponse(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_inviteresponse req = GenericParser.GenericsDecode<c2s_inviteresponse>(body);
		GameRoom room;
		PlayerRecord inviter;
		byId.TryGetValue(req.invitorid, out inviter);
		if (req.result != 1) {
			Send(c, 28, 0, null);
			if (inviter != null) PushTo(inviter, 10036, new s2c_inviteresponse { len = (uint)Encoding.UTF8.GetByteCount(p.name) + 1, name = p.name });
			return "refused: 10036 s2c_inviteresponse to " + (inviter != null ? inviter.name : "?");
		}
		if (!rooms.TryGetValue(req.roomid, out room) || room.members.Count >= room.Capacity || inviter == null || !room.members.Contains(inviter)) {
			Send(c, 28, 0, null);
			return "(room " + req.roomid + " gone or full)";
		}
		if (p.roomId != 0) Leave(p);
		p.roomId = room.id;
		p.teamslot = FreeSlot(room);
		room.members.Add(p);
		PushRoom(room);
		return "joined room " + room.id + " slot " + p.teamslot + ": 10034 to " + room.members.Count;
	}

	[Request(29)]
	string ChangeRoomPos(Conn c, PlayerRecord p, byte[] body)
	{
		int slot = GenericParser.GenericsDecode<c2s_changeroompos>(body).slot;
		GameRoom room = RoomOf(p);
		if (room == null) {
			Send(c, 29, 0, null);
			return "(not in a room)";
		}
		if (slot >= 0 && slot < room.Slots && room.members.Find(m => m.teamslot == slot) == null) p.teamslot = slot;
		PushRoom(room);
		return "slot " + p.teamslot + ": 10034 to " + room.members.Count;
	}

	[Request(30)]
	string ChangeRoomMap(Conn c, PlayerRecord p, byte[] body)
	{
		int mapid = GenericParser.GenericsDecode<c2s_changeroommap>(body).mapid;
		GameRoom room = RoomOf(p);
		if (room == null) {
			Send(c, 30, 0, null);
			return "(not in a room)";
		}
		if (room.hostuserid == p.userid && Array.IndexOf(SingletonTable<EntertainmentModeMapManager>.Instance.GetMapIds(room.mode), mapid) >= 0) room.mapid = mapid;
		PushRoom(room);
		return "map " + room.mapid + ": 10034 to " + room.members.Count;
	}

	// ---- battles: team room (1), entertainment room (2), gold mode (5) ----

	[Request(10)]
	string EnterBattle(Conn c, PlayerRecord p, byte[] body)
	{
		int type = GenericParser.GenericsDecode<c2s_enterbattle>(body).battletype;
		GameRoom room = RoomOf(p);
		if (type == (int)battletype.BATTLETYPE_TEAM || type == (int)battletype.BATTLETYPE_ENTERTAINMENT) {
			bool teamRoom = type == (int)battletype.BATTLETYPE_TEAM;
			if (room == null || room.hostuserid != p.userid || (room.mode == 0) != teamRoom) {
				Send(c, 10, 0, null);
				return "(not the host of a " + (teamRoom ? "team" : "entertainment") + " room)";
			}
			int half = room.Slots / 2;
			List<battledata> cars = new List<battledata>();
			foreach (PlayerRecord m in room.members) cars.Add(m.BattleEntry(m.carid, teamRoom ? 0 : m.teamslot < half ? 0 : 1));
			int mapid = room.mapid;
			if (teamRoom) {
				// The other team: the server's cars, as many as the room's members.
				for (int i = 0; i < room.members.Count; i++) cars.Add(PlayerRecord.CarEntry(-(i + 1), 1, p.userid, "电脑" + (i + 1), p.carid, 1, 1));
				mapid = MapOfType(type);
			}
			List<PlayerRecord> members = new List<PlayerRecord>(room.members);
			rooms.Remove(room.id);
			foreach (PlayerRecord m in members) m.roomId = 0;
			if (teamRoom) return MatchThenEnter(members, type, members.Count, mapid, cars);   // GameServer.Battle.cs: the wait screen first
			s2c_enterbattle enter = EnterMessage(type, mapid, 0, cars);
			foreach (PlayerRecord m in members) PushTo(m, 10012, enter);
			return "10012 s2c_enterbattle room " + enter.roomid + " type " + type + " map " + mapid + " to " + members.Count;
		}
		if (type == (int)battletype.BATTLETYPE_GOLDMODE) {
			GoldModeCostData[] rows = SingletonTable<GoldModeCostTabelMgr>.Instance.GetAllItem();
			GoldModeCostData row = SingletonTable<GoldModeCostTabelMgr>.Instance.GetItem(p.goldModeCount + 1) ?? (rows.Length > 0 ? rows[rows.Length - 1] : null);
			int cost = row != null ? row.cost : 0;
			if (p.diamond < cost) {
				Send(c, 10, ErrRoomNoDiamond, null);
				return "err " + ErrRoomNoDiamond + " (diamond " + p.diamond + " < " + cost + ")";
			}
			p.diamond -= cost;
			p.goldModeCount++;
			Send(c, 10014, 0, new s2c_player_token { gold = p.gold, diamond = p.diamond, badge = p.badge });
			Send(c, 10109, 0, new s2c_goldmode_count { count = p.goldModeCount });
			List<battledata> cars = new List<battledata> { p.BattleEntry(p.carid, 0), PlayerRecord.CarEntry(-1, 1, p.userid, "电脑1", p.carid, 1, 1) };
			return "diamond -" + cost + " = " + p.diamond + ", 10109 count " + p.goldModeCount + ", " + MatchThenEnter(new List<PlayerRecord> { p }, type, 1, MapOfType(type), cars);
		}
		if (type == (int)battletype.BATTLETYPE_LIMIT) return EnterRankedBattle(c, p);   // GameServer.Battle.cs
		Send(c, 10, ErrNotServed, null);
		return "err " + ErrNotServed + " (battle type " + type + " not served here)";
	}

	// The first map_info map of a battle type (map_info.roomtype).
	static int MapOfType(int type)
	{
		foreach (LeveldistrictinfoData m in SingletonTable<LeveldistrictinfoDataManager>.Instance.GetAllItem()) {
			if (m.roomtype == type) return m.ID;
		}
		return 0;
	}

	s2c_enterbattle EnterMessage(int type, int mapid, int levelid, List<battledata> cars)
	{
		return BattleOpened(new s2c_enterbattle { ip = 0x7F000001, port = GamePort, roomid = nextBattleRoomId++, roomtype = type, mapid = mapid, levelid = levelid, icount = (uint)cars.Count, lst = cars.ToArray() });   // GameServer.Battle.cs keeps the battle
	}

	// ---- career ----

	[Request(55)]
	string ChapterInfo(Conn c, PlayerRecord p, byte[] body)
	{
		int chapterId = GenericParser.GenericsDecode<c2s_chapter_info>(body).chapterID;
		ChapterInfo chapter = SingletonTable<ChapterInfoManager>.Instance.GetItem(chapterId);
		if (chapter == null) {
			Send(c, 55, ErrNotServed, null);
			return "err " + ErrNotServed + " (no chapter " + chapterId + ")";
		}
		List<cpylevel_info> levels = new List<cpylevel_info>();
		int stars = 0;
		foreach (string s in chapter.levels.Split(',')) {
			int id = int.Parse(s), state;
			p.levelStars.TryGetValue(id, out state);
			levels.Add(new cpylevel_info { levelID = id, starState = state });
			for (int b = state; b != 0; b &= b - 1) stars++;
		}
		int first = p.careerOpened ? 0 : 1;
		p.careerOpened = true;
		Send(c, 10077, 0, new s2c_chapter_info { bFrist = first, curlevelid = p.curlevelid, chapterId = chapterId, starPrize = 0, starNum = stars, levelNum = (uint)levels.Count, levelInfo = levels.ToArray() });
		return "10077 s2c_chapter_info chapter " + chapterId + ", " + levels.Count + " levels, " + stars + " stars, first " + first;
	}

	[Request(56)]
	string LineupCars(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_cpylevel_cars req = GenericParser.GenericsDecode<c2s_cpylevel_cars>(body);
		int[] want = { req.car1, req.car2, req.car3 };
		foreach (int car in want) {
			if (car != 0 && p.FindCar(car) == null) {
				Send(c, 56, ErrNotServed, null);
				return "err " + ErrNotServed + " (car " + car + " not owned)";
			}
		}
		p.lineup = want;
		Send(c, 10078, 0, new s2c_copylevel_cars { car1 = want[0], car2 = want[1], car3 = want[2] });
		return "10078 s2c_copylevel_cars " + string.Join(",", want);
	}

	[Request(57)]
	string EnterCpyLevel(Conn c, PlayerRecord p, byte[] body)
	{
		int levelId = GenericParser.GenericsDecode<c2s_enter_cpylevel>(body).levelID;
		CopylevelInfo level = SingletonTable<CopylevelInfoMabager>.Instance.GetItem(levelId);
		int car = Array.Find(p.Lineup(), k => k != 0);
		if (level == null || levelId > p.curlevelid || level.level > p.level || car == 0) {
			Send(c, 57, ErrNotServed, null);
			return "err " + ErrNotServed + " (level " + levelId + " not open or no car fielded)";
		}
		List<battledata> cars = new List<battledata> { p.BattleEntry(car, 0) };
		s2c_enterbattle enter = EnterMessage((int)battletype.BATTLETYPE_CareerMode, level.mapinfo, levelId, cars);
		Send(c, 10012, 0, enter);
		return "10012 s2c_enterbattle career level " + levelId + " map " + level.mapinfo + " car " + car;
	}
}
