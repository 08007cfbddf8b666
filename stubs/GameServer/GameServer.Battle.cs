// Plain stand-in of the game's servers (HTTP text files, login server, game server) on 127.0.0.1.
// Battle group: the asset bundles the battles load (served as an asset update), the ranked match
// (matchmaking with the server's cars, the wait screen), the battle of every mode after s2c_enterbattle
// (ready, countdown, time limit, hits, kills, points and ranks, teams, result, reward, exit), respawn,
// the pick-ups and the incident of the map, and the UDP position relay.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ZalviTix;

public partial class GameServer
{
	// The bundle folders the client loads cars, drivers, effects, sounds and parts from (CommonDefines'
	// GetPathName / GetMainPathName / GetAssetBundleName): each a manifest file and one bundle.
	static readonly string[] BundleDirs = { "car", "role", "effect", "sound", "parts" };

	// versiondata.txt: "<version>;<file>;<file>...". One version above the client's own, so a fresh client
	// fetches the bundles once (AssetsDownLoad) and keeps them (its version is then the same).
	string AssetUpdate()
	{
		string files = string.Join(";", BundleDirs.Select(d => d + "/" + d + ";" + d + "/" + d + "obj.assetbundle"));
		return (int.Parse(CommonDefines.clientassetsversion) + 1) + ";" + files;
	}

	// A bundle file asked for by its name (the part after the last '/'): its contents are blank (the art is missing).
	static bool BundleFile(string name)
	{
		return BundleDirs.Any(d => name == d || name == d + "obj.assetbundle");
	}

	// ---- settings ----

	// The battle's length in seconds; 0: the map's own (map_info Gametime). GAME_BATTLE_SECONDS or a test shortens it.
	public int BattleSeconds = int.TryParse(Environment.GetEnvironmentVariable("GAME_BATTLE_SECONDS"), out int s) ? s : 0;
	// The server's cars a ranked match is filled with, after this wait for other players (none come).
	public int RankedAICars = 2;
	public int MatchMilliseconds = 2000;
	const int CountdownSteps = 3;          // s2c_go 3, 2, 1, then 0 starts the battle
	// Gold won by rank (1st, 2nd, 3rd and below; a team battle: won, lost), the s2c_battlereward type of gold.
	static readonly int[] RankGold = { 100, 60, 30 };
	const int RewardGold = 1;
	// Points of a kill and of a skill's hit (a gem's are its map_stone Fraction).
	const int KillScore = 10;
	const int HitScore = 2;

	public class GameBattle
	{
		public int id, type, mapid, seconds;
		public List<battledata> cars = new List<battledata>();
		public List<PlayerRecord> players = new List<PlayerRecord>();
		public HashSet<int> ready = new HashSet<int>();
		public Dictionary<int, int> hp = new Dictionary<int, int>();   // each car's hit points (0: dead until it respawns)
		public bool started, over;
		public Timer timer;
		public int elapsed;    // seconds since the start (s2c_go 0)
		public Dictionary<int, int> score = new Dictionary<int, int>(), kills = new Dictionary<int, int>();   // each car's
		// The pick-ups on the map by id: gems (and the second at which each gem spot of map_info gemstones
		// is filled again), treasure boxes, skill balls; the skill a car took from a box or a ball.
		public Dictionary<int, gemstonedata> gems = new Dictionary<int, gemstonedata>();
		public Dictionary<int, int> gemDue = new Dictionary<int, int>(), gemSpot = new Dictionary<int, int>();
		public Dictionary<int, treasureboxdata> boxes = new Dictionary<int, treasureboxdata>();
		public Dictionary<int, stDropSkill> balls = new Dictionary<int, stDropSkill>();
		public Dictionary<int, int> boxSkill = new Dictionary<int, int>();
		public int nextPick = 1;
		public LeveldistrictinfoData map;
		public int levelid, wave;    // a career level (GameServer.Rooms.cs): its copylevel id, the wave on the map
		public int[] carStates;      // and the lineup's cars (s2c_cpy_using_car)
	}

	static readonly Random random = new Random();

	readonly Dictionary<int, GameBattle> battles = new Dictionary<int, GameBattle>();
	UdpClient udp;

	// Every s2c_enterbattle the server sends opens a battle (GameServer.Rooms.cs EnterMessage calls this).
	s2c_enterbattle BattleOpened(s2c_enterbattle msg)
	{
		LeveldistrictinfoData map = SingletonTable<LeveldistrictinfoDataManager>.Instance.GetItem(msg.mapid);
		GameBattle b = new GameBattle { id = msg.roomid, type = msg.roomtype, mapid = msg.mapid, map = map, levelid = msg.levelid };
		string[] gemSpots = map != null && map.gemstones != "" ? map.gemstones.Split(';') : new string[0];
		for (int i = 0; i < gemSpots.Length; i++) b.gemDue[i] = 0;
		b.seconds = BattleSeconds > 0 ? BattleSeconds : map != null ? map.Gametime : 0;
		for (int i = 0; i < msg.lst.Length; i++) Join(b, msg.lst[i], 2 * Math.PI * i / msg.lst.Length);
		battles[b.id] = b;
		StartUdp();
		return msg;
	}

	// A car joins the battle, on a ring around the map's centre point (at angle a), facing it.
	void Join(GameBattle b, battledata car, double a)
	{
		string[] centre = b.map.centerpoint.Split(',');
		car.pos_x = float.Parse(centre[0]) + 10 * (float)Math.Sin(a);
		car.pos_z = float.Parse(centre[1]) + 10 * (float)Math.Cos(a);
		car.angle = (int)(a * 180 / Math.PI + 180) % 360;
		b.cars.Add(car);
		b.hp[car.playerid] = car.maxhp;
		b.score[car.playerid] = 0;
		b.kills[car.playerid] = 0;
		PlayerRecord p = null;
		bool player = car.ai == 0 && byId.TryGetValue(car.playerid, out p);
		if (car.cnt == 0) {
			// The car's skills: those of its car_attribute row, the first two at the levels the player raised them to.
			BumperCarAttribute row = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(car.carid);
			List<int> skills = row != null && row.skills != "" ? row.skills.Split(',').Select(int.Parse).ToList() : new List<int>();
			stMyCar mine = player ? p.FindCar(car.carid) : null;
			if (mine != null && skills.Count > 1) {
				skills[0] = mine.skill1Level;
				skills[1] = mine.skill2Level;
			}
			car.skills = skills.ToArray();
			car.cnt = (uint)skills.Count;
		}
		if (player && !b.players.Contains(p)) {
			b.players.Add(p);
			p.battleId = b.id;
		}
	}

	GameBattle BattleOf(PlayerRecord p)
	{
		GameBattle b;
		return p.battleId != 0 && battles.TryGetValue(p.battleId, out b) ? b : null;
	}

	// ---- the ranked match (c2s_enterbattle LIMIT; GameServer.Rooms.cs EnterBattle hands it here) ----

	string EnterRankedBattle(Conn c, PlayerRecord p)
	{
		LeveldistrictinfoData map = SingletonTable<LeveldistrictinfoDataManager>.Instance.GetItem(MapOfType((int)battletype.BATTLETYPE_LIMIT));
		if (map == null) {
			Send(c, 10, ErrNotServed, null);
			return "err " + ErrNotServed + " (no ranked map)";
		}
		// The player and the server's cars, each a side of its own; the player's client drives them (ownerid).
		List<battledata> cars = new List<battledata> { p.BattleEntry(p.carid, 0) };
		for (int i = 1; i <= RankedAICars; i++) cars.Add(PlayerRecord.CarEntry(-i, 1, p.userid, "电脑" + i, p.carid, p.roleid, i));
		matchdata[] waiting = { p.MatchData(0) };
		Send(c, 10026, 0, new s2c_match_players { type = (int)battletype.BATTLETYPE_LIMIT, model = 1, length = (uint)waiting.Length, dat = waiting });
		After(MatchMilliseconds, () => {
			if (Reachable(p)) Print("match of " + p.name + ": " + MatchThenEnter(new List<PlayerRecord> { p }, (int)battletype.BATTLETYPE_LIMIT, 1, map.ID, cars));
		});
		return "10026 s2c_match_players (1 player; the server's cars fill the match in " + MatchMilliseconds + " ms)";
	}

	void After(int milliseconds, Action then)
	{
		Timer t = null;
		t = new Timer(_ => {
			lock (byAccount) {
				t.Dispose();
				then();
			}
		}, null, milliseconds, Timeout.Infinite);
	}

	// The wait screen lists the matched cars (10026: free-for-all seats in entry order, team seats red
	// 0.. and blue from `model`, the team size); the battle starts (10012) MatchMilliseconds later.
	string MatchThenEnter(List<PlayerRecord> members, int type, int model, int mapid, List<battledata> cars)
	{
		bool teams = type != (int)battletype.BATTLETYPE_LIMIT && type != (int)battletype.BATTLETYPE_GOLDMODE;
		int red = 0, blue = 0;
		matchdata[] matched = new matchdata[cars.Count];
		for (int i = 0; i < cars.Count; i++) {
			battledata car = cars[i];
			PlayerRecord m = members.Find(x => x.userid == car.playerid);
			int slot = !teams ? i : car.team == 0 ? red++ : model + blue++;
			matched[i] = m != null ? m.MatchData(slot) : new matchdata { userid = car.playerid, slotid = slot, headid = 1, duan = 1, usernamelength = car.usernamelength, name = car.username, carid = car.carid, carRole = car.roleid };
		}
		foreach (PlayerRecord m in members) PushTo(m, 10026, new s2c_match_players { type = type, model = model, length = (uint)matched.Length, dat = matched });
		After(MatchMilliseconds, () => {
			s2c_enterbattle enter = EnterMessage(type, mapid, 0, cars);
			foreach (PlayerRecord m in members) PushTo(m, 10012, enter);
			Print("10012 s2c_enterbattle room " + enter.roomid + " type " + type + " map " + mapid + ", " + cars.Count + " cars, to " + members.Count);
		});
		return "10026 s2c_match_players " + matched.Length + " cars, 10012 in " + MatchMilliseconds + " ms";
	}

	// ---- the battle ----

	void ToBattle(GameBattle b, uint msgId, object msg)
	{
		foreach (PlayerRecord m in b.players) PushTo(m, msgId, msg);
	}

	// Loaded: when every player of the battle is, the start time and the countdown follow; the time limit ends it.
	[Request(110)]
	string ReadyBattle(Conn c, PlayerRecord p, byte[] body)
	{
		GameBattle b = BattleOf(p);
		if (b == null || b.over) {
			Send(c, 110, ErrNotServed, null);
			return "err " + ErrNotServed + " (not in a battle)";
		}
		b.ready.Add(p.userid);
		if (b.started || b.players.Any(m => !b.ready.Contains(m.userid))) return "(none: " + b.ready.Count + "/" + b.players.Count + " ready)";
		b.started = true;
		int seed = new Random().Next();
		ToBattle(b, 10013, new s2c_syn_starttime { randseed = (uint)seed, second = (uint)(b.seconds + CountdownSteps) });
		int step = CountdownSteps;
		ToBattle(b, 10074, new s2c_go { step = step });
		bool timed = b.type != (int)battletype.BATTLETYPE_CareerMode && b.seconds > 0;   // career battles end with their own goals
		b.timer = new Timer(_ => {
			lock (byAccount) {
				if (b.over) return;
				if (step > 0) {
					step--;
					ToBattle(b, 10074, new s2c_go { step = step });
					Print("battle " + b.id + ": 10074 s2c_go " + step + (step == 0 && b.levelid != 0 ? ", " + StartLevel(b) : ""));
					if (step == 0) GuideTips(b);   // GameServer.Guide.cs
				}
				else if (timed && ++b.elapsed >= b.seconds) {
					Print("battle " + b.id + ": time up, " + EndBattle(b));
					return;
				}
				else if (!timed) b.elapsed++;
				if (step == 0) Spawn(b);
			}
		}, null, 1000, 1000);
		return "10013 s2c_syn_starttime " + (b.seconds + CountdownSteps) + " s, 10074 s2c_go " + step + " to " + b.players.Count;
	}

	// The time is up: each player gets the result table (ranked by score, the server's cars included) and the reward of its
	// rank; in a team battle the rank is the team's (more kills, then more points, wins; a draw wins for no one) and the table its team's.
	string EndBattle(GameBattle b)
	{
		b.over = true;
		b.timer.Dispose();
		List<stPlayerResult> table = new List<stPlayerResult>();
		foreach (battledata car in b.cars) {
			PlayerRecord m = b.players.Find(x => x.userid == car.playerid);
			table.Add(new stPlayerResult {
				userid = car.playerid, headid = m != null ? m.headid : 1, sex = m != null ? m.sex : 0, level = m != null ? m.level : car.level,
				kill = b.kills[car.playerid], score = b.score[car.playerid],
			});
		}
		List<stPlayerResult> byScore = table.OrderByDescending(r => r.score).ToList();   // stable: ties keep the entry order
		for (int i = 0; i < byScore.Count; i++) byScore[i].rank = i + 1;
		string log = "";
		foreach (PlayerRecord m in b.players) {
			stPlayerResult mine = table.Find(r => r.userid == m.userid);
			int rank = mine.rank, kills = mine.kill, team = b.cars.Find(x => x.playerid == m.userid).team;
			stPlayerResult[] shown = byScore.Where(r => !Teams(b) || b.cars.Find(x => x.playerid == r.userid).team == team).Take(3).ToArray();
			if (Teams(b)) {
				stTeamPKData us = Team(b, team), them = Team(b, 1 - team);
				rank = us.teamkill > them.teamkill || us.teamkill == them.teamkill && us.teamscore > them.teamscore ? 1 : 2;
				kills = us.teamkill;
			}
			int gold = RankGold[Math.Min(rank, RankGold.Length) - 1];
			m.gold += gold;
			m.battles++;
			stReward[] rewards = { new stReward { type = RewardGold, itemid = 0, itemnum = gold } };
			PushTo(m, 10069, new s2c_battlereward { userid = m.userid, len = (uint)rewards.Length, rewards = rewards });
			PushTo(m, 10020, new s2c_battleresult { roomtype = b.type, teamRank = rank, teamKill = kills, length = (uint)shown.Length, playerinfo = shown });
			PushTo(m, 10014, new s2c_player_token { gold = m.gold, diamond = m.diamond, badge = m.badge });
			log += m.name + " rank " + rank + " score " + mine.score + " gold +" + gold + " = " + m.gold + "; ";
		}
		return "10069 s2c_battlereward, 10020 s2c_battleresult, 10014: " + log;
	}

	// Leaving: the battle is over for this player; the others are told who left (10017 to all, the leaver goes back to the menu).
	[Request(12)]
	string ExitBattle(Conn c, PlayerRecord p, byte[] body)
	{
		GameBattle b = BattleOf(p);
		p.battleId = 0;
		Send(c, 10017, 0, new s2c_exitbattle { userid = p.userid });
		if (b == null) return "10017 s2c_exitbattle (not in a battle)";
		b.players.Remove(p);
		ToBattle(b, 10017, new s2c_exitbattle { userid = p.userid });
		if (b.players.Count == 0) {
			b.over = true;
			if (b.timer != null) b.timer.Dispose();
			battles.Remove(b.id);
		}
		return "10017 s2c_exitbattle, battle " + b.id + " has " + b.players.Count + " players left";
	}

	// A car was destroyed (it fell into the water, says its client): everyone sees it die.
	[Request(109)]
	string CarDie(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_cardie req = GenericParser.GenericsDecode<c2s_cardie>(body);
		GameBattle b = BattleOf(p);
		if (b == null || b.over || !b.hp.ContainsKey(req.userid)) {
			Send(c, 109, ErrNotServed, null);
			return "err " + ErrNotServed + " (not in a battle)";
		}
		return Die(b, req.userid, req.attackerid);
	}

	// The car dies (10021 to all), loses a fifth of its points (as the resurrection window tells) and drops a skill
	// ball; the attacker, another car, scores a kill.
	string Die(GameBattle b, int userid, int attacker)
	{
		b.hp[userid] = 0;
		ToBattle(b, 10021, new s2c_player_die { userid = userid, attacker = attacker, state = 0 });
		string log = "10021 s2c_player_die " + userid + DropSkill(b, userid) + (b.score[userid] >= 5 ? Scored(b, userid, -b.score[userid] / 5) : "");
		if (attacker == userid || !b.kills.ContainsKey(attacker)) return b.levelid != 0 ? log + LevelProgress(b, userid) : log;
		b.kills[attacker]++;
		log += ", car " + attacker + " kills " + b.kills[attacker] + Scored(b, attacker, KillScore);
		if (b.levelid != 0) return log + LevelProgress(b, userid);
		// A team whose kills reach its target (params 6, the team room; 7, entertainment: the kill bar full) wins at once.
		int target = int.Parse(SingletonTable<ParamsDataManager>.Instance.GetItem(b.type == (int)battletype.BATTLETYPE_TEAM ? 6 : 7).value);
		if (Teams(b) && !b.over && Team(b, b.cars.Find(x => x.playerid == attacker).team).teamkill >= target) log += ", the kill target is reached: " + EndBattle(b);
		return log;
	}

	static bool Teams(GameBattle b)
	{
		return b.type == (int)battletype.BATTLETYPE_TEAM || b.type == (int)battletype.BATTLETYPE_ENTERTAINMENT;
	}

	// A team's points and kills (team 0 red, 1 blue).
	static stTeamPKData Team(GameBattle b, int team)
	{
		IEnumerable<int> cars = b.cars.Where(x => x.team == team).Select(x => x.playerid);
		return new stTeamPKData { teamid = team, teamscore = cars.Sum(id => b.score[id]), teamkill = cars.Sum(id => b.kills[id]) };
	}

	// The car's score changed: its player sees it (10019), everyone the battle's rank list (10006, by score).
	string Scored(GameBattle b, int userid, int points)
	{
		b.score[userid] += points;
		PlayerRecord m = b.players.Find(x => x.userid == userid);
		if (m != null) PushTo(m, 10019, new s2c_selfbattleinfo { score = b.score[userid], killcount = b.kills[userid] });
		battlerankdata[] rank = b.cars.Select(car => new battlerankdata { userid = car.playerid, score = b.score[car.playerid] }).OrderByDescending(r => r.score).ToArray();
		ToBattle(b, 10006, new s2c_updaterank { rankCnt = (uint)rank.Length, lst = rank });
		if (Teams(b)) ToBattle(b, 10027, new syn_teampk { redteam = Team(b, 0), blueteam = Team(b, 1) });
		return ", score " + b.score[userid] + (m != null ? " (10019, 10006)" : " (10006)");
	}

	// A skill hit its targets: each loses the skill's damage (10018 to all) and the attacker scores; at 0 it dies.
	[Request(11)]
	string Attack(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_attack req = GenericParser.GenericsDecode<c2s_attack>(body);
		GameBattle b = BattleOf(p);
		// The rotating skill reports its hits as its id times 10 (RotateSkillDetection): that is the skill's hit too.
		SkillConfig skill = SingletonTable<SkillConfigManager>.Instance.GetItem(req.skillid) ?? SingletonTable<SkillConfigManager>.Instance.GetItem(req.skillid / 10);
		if (b == null || b.over || !b.started || skill == null) {
			Send(c, 11, ErrNotServed, null);
			return "err " + ErrNotServed + " (not in a battle, or no skill " + req.skillid + ")";
		}
		string log = "";
		int own;
		// No hit by the dead (what a car left behind as it died).
		bool deadAttacker = b.hp.TryGetValue(req.userid, out own) && own <= 0;
		foreach (int t in req.target ?? new int[0]) {
			int left;
			// Nor on oneself, the dead, or a teammate where the battle has sides (team battles, a career level).
			if (deadAttacker || t == req.userid || !b.hp.TryGetValue(t, out left) || left <= 0 || (Teams(b) || b.levelid != 0) && b.cars.Find(x => x.playerid == t).team == b.cars.Find(x => x.playerid == req.userid)?.team) continue;
			left = Math.Max(0, left - (int)skill.damage);
			b.hp[t] = left;
			battledata car = b.cars.Find(x => x.playerid == t);
			ToBattle(b, 10018, new s2c_updateblood { taget_userid = t, vauleHp = left, valueMp = car.maxmp });
			log += ", car " + t + " hp " + left;
			if (b.score.ContainsKey(req.userid)) log += Scored(b, req.userid, HitScore);
			if (left == 0) log += ", " + Die(b, t, req.userid);
		}
		if (log == "") Send(c, 11, 0, null);   // no one hit: header only (the client drops it)
		return "skill " + req.skillid + " by " + req.userid + (log == "" ? ": no one hit" : ": 10018" + log);
	}

	// A skill is used: everyone in the battle sees it (the caster's client then sends the hits).
	[Request(21)]
	string ReleaseSkill(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_release_skill req = GenericParser.GenericsDecode<c2s_release_skill>(body);
		GameBattle b = BattleOf(p);
		if (b == null || b.over || !b.cars.Any(x => x.playerid == req.userid)) {
			Send(c, 21, ErrNotServed, null);
			return "err " + ErrNotServed + " (not in a battle)";
		}
		ToBattle(b, 10028, new s2c_syn_release_skill { userid = req.userid, skillid = req.skillid, slotid = req.slotid });
		return "10028 s2c_syn_release_skill car " + req.userid + " skill " + req.skillid + " slot " + req.slotid;
	}

	// Respawn where the car started.
	[Request(9)]
	string Resurrection(Conn c, PlayerRecord p, byte[] body)
	{
		GameBattle b = BattleOf(p);
		battledata car = b != null ? b.cars.Find(x => x.playerid == p.userid) : null;
		if (car == null || b.over) {
			Send(c, 9, ErrNotServed, null);
			return "err " + ErrNotServed + " (not in a battle)";
		}
		b.hp[p.userid] = car.maxhp;
		ToBattle(b, 10023, new syn_realive { userid = p.userid, pos_x = car.pos_x, pos_y = 0, pos_z = car.pos_z, angle = car.angle });
		return "10023 syn_realive at " + car.pos_x + "," + car.pos_z;
	}

	// ---- UDP: the position relay on the game port (UdpNet's head: length, userid, roomid, msgid; then the body) ----

	void StartUdp()
	{
		if (udp != null) return;
		udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, GamePort));
		UdpClient u = udp;
		new Thread(() => {
			IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
			try {
				while (true) {
					byte[] d = u.Receive(ref from);
					if (d.Length < 12) continue;
					BuffParser bp = new BuffParser(d);
					int length = bp.PopInt();
					int userid = bp.PopInt();
					int roomid = bp.PopUint16();
					int msgid = bp.PopUint16();
					if (length < 12 || length > d.Length || (msgid != 2 && msgid != 33)) continue;
					lock (byAccount) Relay(userid, roomid, msgid, d, length, from);
				}
			}
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
		}) { IsBackground = true }.Start();
	}

	// c2s_syn_pos (2) and c2s_syn_boom_ball_pos (33) have the bodies of their s2c twins: the same datagram
	// goes to every player of the battle, the sender included (its lastK tells the client the delay).
	void Relay(int userid, int roomid, int msgid, byte[] d, int length, IPEndPoint from)
	{
		PlayerRecord p;
		if (!byId.TryGetValue(userid, out p)) return;
		GameBattle b = BattleOf(p);
		if (b == null || (ushort)b.id != roomid) return;
		p.udp = new IPEndPoint(from.Address, from.Port);
		foreach (PlayerRecord m in b.players) {
			if (m.udp != null) udp.Send(d, length, m.udp);
		}
	}

	// ---- pick-ups: gems (map_info gemstones "stone,x,z;..." refilled Refresh seconds after one is eaten),
	// treasure boxes (boxpos "x,z;..." filled every boxtime seconds, a question_box row by weight) and the
	// skill balls a car drops when it dies ----

	// Once a second from the start: the gem spots that are due and the empty box spots are filled.
	void Spawn(GameBattle b)
	{
		List<gemstonedata> gems = new List<gemstonedata>();
		foreach (int spot in b.gemDue.Where(d => d.Value >= 0 && d.Value <= b.elapsed).Select(d => d.Key).ToList()) {
			string[] g = b.map.gemstones.Split(';')[spot].Split(',');
			gemstonedata gem = new gemstonedata { id = b.nextPick++, resourceid = int.Parse(g[0]), pos_x = float.Parse(g[1]), pos_z = float.Parse(g[2]) };
			b.gems[gem.id] = gem;
			b.gemSpot[gem.id] = spot;
			b.gemDue[spot] = -1;
			gems.Add(gem);
		}
		if (gems.Count > 0) {
			ToBattle(b, 10004, new s2c_generategemstone { type = 0, stoneCnt = (uint)gems.Count, lst = gems.ToArray() });
			Print("battle " + b.id + ": 10004 " + gems.Count + " gems");
		}
		if (b.map.IncidentID == "10048" && b.map.cycle > 0 && b.elapsed > 0 && b.elapsed % b.map.cycle == 0) Cyclone(b);
		if (b.map.boxpos == "" || b.map.boxtime <= 0 || b.elapsed % b.map.boxtime != 0) return;
		List<treasureboxdata> boxes = new List<treasureboxdata>();
		foreach (string spot in b.map.boxpos.Split(';')) {
			int x = int.Parse(spot.Split(',')[0]), z = int.Parse(spot.Split(',')[1]);
			if (b.boxes.Values.Any(o => o.pos_x == x && o.pos_z == z) || boxes.Count == 5) continue;   // 11015 carries 5
			treasureboxdata box = new treasureboxdata { valid = 1, id = b.nextPick++, resourceid = BoxRow().ID, pos_x = x, pos_z = z };
			b.boxes[box.id] = box;
			boxes.Add(box);
		}
		if (boxes.Count == 0) return;
		ToBattle(b, 11015, new s2c_updatetreasureboxlst { type = 0, count = (uint)boxes.Count, item = boxes.ToArray() });
		Print("battle " + b.id + ": 11015 " + boxes.Count + " boxes");
	}

	// The map's incident (map_info IncidentID, every `cycle` seconds): "10048", a cyclone that sweeps the road along a path
	// of 8 points (s2c_syn_cyclone), catching the cars it meets for a while.
	void Cyclone(GameBattle b)
	{
		string[] road = b.map.roadSize.Split(',');
		meteoritedata[] path = new meteoritedata[8];
		for (int i = 0; i < path.Length; i++) path[i] = new meteoritedata { x = random.Next(int.Parse(road[0]) + 5, int.Parse(road[2]) - 5), z = random.Next(int.Parse(road[1]) + 5, int.Parse(road[3]) - 5) };
		ToBattle(b, 10048, new s2c_syn_cyclone { cnt = (uint)path.Length, items = path });
		Print("battle " + b.id + ": 10048 cyclone from " + path[0].x + "," + path[0].z);
	}

	// A question_box row drawn by its weight.
	static TreasureBoxConfigData BoxRow()
	{
		TreasureBoxConfigData[] rows = SingletonTable<TreasureBoxConfigManager>.Instance.GetAllItem();
		int w = random.Next(rows.Sum(r => r.weight));
		return rows.First(r => (w -= r.weight) < 0);
	}

	// The car that died drops a ball of the skill it took (or of a box's skill); it lands at a point of the road.
	string DropSkill(GameBattle b, int userid)
	{
		int skill;
		if (!b.boxSkill.TryGetValue(userid, out skill)) skill = BoxRow().skillid;
		b.boxSkill.Remove(userid);
		string[] road = b.map.roadSize.Split(',');
		stDropSkill ball = new stDropSkill { id = b.nextPick++, skill = skill, posX = random.Next(int.Parse(road[0]) + 5, int.Parse(road[2]) - 5), posZ = random.Next(int.Parse(road[1]) + 5, int.Parse(road[3]) - 5) };
		b.balls[ball.id] = ball;
		ToBattle(b, 10090, new s2c_drop_skills { userid = userid, skill2 = ball });
		return ", 10090 ball " + ball.id + " of skill " + skill;
	}

	GameBattle PickingBattle(Conn c, PlayerRecord p, uint msgId, int userid)
	{
		GameBattle b = BattleOf(p);
		if (b != null && !b.over && b.started && b.score.ContainsKey(userid)) return b;
		Send(c, msgId, ErrNotServed, null);
		return null;
	}

	// A car ate a gem: it is gone for everyone (10005), the car scores its Fraction, the spot fills again later.
	[Request(4)]
	string EatGemstone(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_eatgemstone req = GenericParser.GenericsDecode<c2s_eatgemstone>(body);
		GameBattle b = PickingBattle(c, p, 4, req.userid);
		gemstonedata gem;
		if (b == null || !b.gems.TryGetValue(req.gemstoneid, out gem)) return "(none: no gem " + req.gemstoneid + " in the battle)";
		b.gems.Remove(gem.id);
		b.gemDue[b.gemSpot[gem.id]] = b.elapsed + Math.Max(1, (int)b.map.Refresh);
		ToBattle(b, 10005, new s2c_deletegemstone { stoneid = gem.id });
		GemstoneData row = SingletonTable<GemstoneDataManager>.Instance.GetItem(gem.resourceid);
		return "10005 gem " + gem.id + " eaten by car " + req.userid + Scored(b, req.userid, row.Fraction);
	}

	// A car opened a treasure box: it is gone for everyone (11019) and the car has its skill (10039, to all: each client takes its own).
	[Request(111)]
	string EatTreasureBox(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_eat_treasurebox req = GenericParser.GenericsDecode<c2s_eat_treasurebox>(body);
		GameBattle b = PickingBattle(c, p, 111, req.userid);
		treasureboxdata box;
		if (b == null || !b.boxes.TryGetValue(req.id, out box)) return "(none: no box " + req.id + " in the battle)";
		b.boxes.Remove(box.id);
		ToBattle(b, 11019, new s2c_deltreasurebox_enity { id = box.id });
		return "11019 box " + box.id + ", " + TakeSkill(b, req.userid, SingletonTable<TreasureBoxConfigManager>.Instance.GetItem(box.resourceid).skillid);
	}

	// A car ate a skill ball: it is gone for everyone (10091) and the car has its skill.
	[Request(62)]
	string EatSkillBall(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_eat_skill_ball req = GenericParser.GenericsDecode<c2s_eat_skill_ball>(body);
		GameBattle b = PickingBattle(c, p, 62, req.userid);
		stDropSkill ball;
		if (b == null || !b.balls.TryGetValue(req.id, out ball)) return "(none: no ball " + req.id + " in the battle)";
		b.balls.Remove(ball.id);
		ToBattle(b, 10091, new s2c_del_skill_pack { id = ball.id });
		return "10091 ball " + ball.id + ", " + TakeSkill(b, req.userid, ball.skill);
	}

	string TakeSkill(GameBattle b, int userid, int skill)
	{
		b.boxSkill[userid] = skill;
		ToBattle(b, 10039, new s2c_updateskill { userid = userid, skill = skill });
		return "10039 car " + userid + " takes skill " + skill;
	}
}
