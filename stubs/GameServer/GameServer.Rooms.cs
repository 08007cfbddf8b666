// Plain stand-in of the game's servers (HTTP text files, login server, game server) on 127.0.0.1.
// Replies of the room jobs: the team room (invite friends, leave, host start), the entertainment rooms
// 2v2/3v3 (seat, map, host start), the gold mode (1v1, diamonds per gold_cost) and the career chapters
// (chapter info, lineup, enter a level, the level in battle, the star prize). Each ends with s2c_enterbattle
// (10012) on a map_info map.
using System;
using System.Collections.Generic;
using System.Linq;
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
		int stars = p.Stars(chapter);
		foreach (string s in chapter.levels.Split(',')) {
			int id = int.Parse(s), state;
			p.levelStars.TryGetValue(id, out state);
			levels.Add(new cpylevel_info { levelID = id, starState = state });
		}
		int first = p.careerOpened ? 0 : 1;
		p.careerOpened = true;
		Send(c, 10077, 0, new s2c_chapter_info { bFrist = first, curlevelid = p.curlevelid, chapterId = chapterId, starPrize = p.starPrizes.ContainsKey(chapterId) ? p.starPrizes[chapterId] : 0, starNum = stars, levelNum = (uint)levels.Count, levelInfo = levels.ToArray() });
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

	// ---- a career level in battle: the waves of copylevel enemys ("id,id;id,id": the monsters of each of its `wave`
	// waves; `boss`, a monster that joins the last wave), the lineup's cars (10081: 1 in use, 2 waiting, 3 lost), the
	// goals star1..3 ("kind[,n]": 1 win, 2 destroy n enemy cars, 3 win within n seconds; 10080), the evaluation (10082)
	// and, on a win, the level's reward (onceReward the first time: no star yet, as the level's window shows it) ----

	string StartLevel(GameBattle b)
	{
		int[] lineup = b.players[0].Lineup();
		int first = Array.FindIndex(lineup, k => k != 0);
		b.carStates = lineup.Select((k, i) => k == 0 ? 0 : i == first ? 1 : 2).ToArray();
		Goals(b, false);
		return UsingCars(b) + ", 10080, " + NextWave(b);
	}

	string UsingCars(GameBattle b)
	{
		PushTo(b.players[0], 10081, new s2c_cpy_using_car { carState1 = b.carStates[0], carState2 = b.carStates[1], carState3 = b.carStates[2] });
		return "10081 lineup " + string.Join(",", b.carStates);
	}

	string NextWave(GameBattle b)
	{
		CopylevelInfo level = SingletonTable<CopylevelInfoMabager>.Instance.GetItem(b.levelid);
		PlayerRecord p = b.players[0];
		b.wave++;
		List<int> ids = level.enemys.Split(';')[b.wave - 1].Split(',').Select(int.Parse).ToList();
		if (b.wave == level.wave && level.boss != 0) ids.Add(level.boss);
		List<battledata> cars = new List<battledata>();
		for (int i = 0; i < ids.Count; i++) {
			MonstersInfo m = SingletonTable<MonstersInfoManager>.Instance.GetItem(ids[i]);
			battledata car = PlayerRecord.CarEntry(-b.cars.Count, 1, p.userid, m.name, m.carid, 1, 1);
			car.maxhp = m.baseHP;
			car.maxmp = m.baseMP;
			car.speed = m.baseVel;
			Join(b, car, Math.PI + (i - (ids.Count - 1) / 2.0) * 0.6);   // across the centre from the player
			cars.Add(car);
		}
		int boss = b.wave == level.wave && level.boss != 0 ? cars[cars.Count - 1].playerid : 0;
		PushTo(p, 10079, new s2c_add_car { curwave = b.wave, titlewave = level.wave, bossid = boss, cnt = (uint)cars.Count, data = cars.ToArray() });
		return "10079 wave " + b.wave + "/" + level.wave + ", " + cars.Count + " cars";
	}

	// A car of the level died: the wave's last enemy brings the next wave or wins; the player's car makes way
	// for the lineup's next (10079 with it) or, the last, loses.
	string LevelProgress(GameBattle b, int dead)
	{
		CopylevelInfo level = SingletonTable<CopylevelInfoMabager>.Instance.GetItem(b.levelid);
		PlayerRecord p = b.players[0];
		if (dead != p.userid) {
			Goals(b, false);
			string log = ", 10080 kills " + b.kills[p.userid];
			if (b.cars.Any(x => x.team == 1 && b.hp[x.playerid] > 0)) return log;
			if (b.wave == level.wave) return log + ", " + EndLevel(b, true);
			After(MatchMilliseconds, () => { if (!b.over) Print("battle " + b.id + ": " + NextWave(b)); });
			return log + ", the next wave in " + MatchMilliseconds + " ms";
		}
		int lost = Array.IndexOf(b.carStates, 1), next = Array.IndexOf(b.carStates, 2);
		b.carStates[lost] = 3;
		if (next < 0) return ", " + UsingCars(b) + ", " + EndLevel(b, false);
		b.carStates[next] = 1;
		battledata car = p.BattleEntry(p.Lineup()[next], 0);
		Join(b, car, 0);
		PushTo(p, 10079, new s2c_add_car { curwave = b.wave, titlewave = level.wave, cnt = 1, data = new[] { car } });
		return ", " + UsingCars(b) + ", 10079 the next car " + car.carid;
	}

	// The level is over: the goals' last states, the stars won (kept with the level's best), the evaluation; a win pays
	// the level's reward and opens the next level.
	string EndLevel(GameBattle b, bool won)
	{
		b.over = true;
		b.timer.Dispose();
		PlayerRecord p = b.players[0];
		CopylevelInfo level = SingletonTable<CopylevelInfoMabager>.Instance.GetItem(b.levelid);
		int stars = Goals(b, true, won), old;
		p.levelStars.TryGetValue(b.levelid, out old);
		p.levelStars[b.levelid] = old | stars;
		string log = "10080, 10082 level " + b.levelid + (won ? " won" : " lost") + ", stars " + stars;
		if (won) {
			stReward[] rewards = p.Rewarded(old == 0 ? level.onceReward : level.reward);
			PushTo(p, 10069, new s2c_battlereward { userid = p.userid, len = (uint)rewards.Length, rewards = rewards });
			PushTo(p, 10014, new s2c_player_token { gold = p.gold, diamond = p.diamond, badge = p.badge });
			if (level.next != 0 && p.curlevelid < level.next) p.curlevelid = level.next;
			log += ", 10069 reward, 10014 gold " + p.gold;
		}
		PushTo(p, 10082, new s2c_cpylevel_evaluate { levelid = b.levelid, star = stars });
		return log;
	}

	// The chapter's star prize (star_reward: the boxes of 12, 18 and 24 stars), once each, when its levels hold the stars.
	[Request(58)]
	string StarPrize(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_get_star_prize req = GenericParser.GenericsDecode<c2s_get_star_prize>(body);
		ChapterInfo chapter = SingletonTable<ChapterInfoManager>.Instance.GetItem(req.chapterid);
		StarRewardData row = SingletonTable<StarRewardDataManager>.Instance.GetItem(req.chapterid);
		int stars = chapter != null ? p.Stars(chapter) : 0, taken;
		p.starPrizes.TryGetValue(req.chapterid, out taken);
		if (row == null || req.starIndex < 0 || req.starIndex > 2 || stars < 12 + 6 * req.starIndex || (taken & 1 << req.starIndex) != 0) {
			Send(c, 58, ErrNotServed, null);
			return "err " + ErrNotServed + " (" + stars + " stars, box " + req.starIndex + " not open or taken)";
		}
		p.starPrizes[req.chapterid] = taken | 1 << req.starIndex;
		stReward[] rewards = p.Rewarded(new[] { row.star12, row.star18, row.star24 }[req.starIndex]);
		Send(c, 10092, 0, new s2c_general_reward { count = (uint)rewards.Length, rewards = rewards });
		Send(c, 10014, 0, new s2c_player_token { gold = p.gold, diamond = p.diamond, badge = p.badge });
		return "10092 star prize " + req.starIndex + " of chapter " + req.chapterid + ", 10014 gold " + p.gold;
	}

	// The goals' states and values (10080): the bits of the stars won when over.
	int Goals(GameBattle b, bool over, bool won = false)
	{
		CopylevelInfo level = SingletonTable<CopylevelInfoMabager>.Instance.GetItem(b.levelid);
		int kills = b.kills[b.players[0].userid], stars = 0;
		int[] state = new int[3], value = new int[3];
		string[] goals = { level.star1, level.star2, level.star3 };
		for (int i = 0; i < 3; i++) {
			string[] g = goals[i].Split(',');
			int n = g.Length > 1 ? int.Parse(g[1]) : 1;
			bool done = g[0] == "2" ? kills >= n : won && (g[0] != "3" || b.elapsed <= n);
			value[i] = g[0] == "2" ? kills : g[0] == "3" ? b.elapsed : won ? 1 : 0;
			bool failed = !done && (over || g[0] == "3" && b.elapsed > n);
			state[i] = done ? (int)eCopyTask.eCopyTaskFinish : failed ? (int)eCopyTask.eCopyTaskFail : (int)eCopyTask.eCopyTaskAccept;
			if (done && won) stars |= 1 << i;
		}
		PushTo(b.players[0], 10080, new s2c_cpy_task { taskState1 = state[0], taskValue1 = value[0], taskState2 = state[1], taskValue2 = value[1], taskState3 = state[2], taskValue3 = value[2] });
		return stars;
	}
}
