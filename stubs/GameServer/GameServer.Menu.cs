// Plain stand-in of the game's servers (HTTP text files, login server, game server) on 127.0.0.1.
// Replies of the main-menu jobs: the forced update file (a server setting), sign-in info, online
// rewards, 7-day and holiday sign-in, achievements and daily tasks, feedback, and the GM console
// (level, rank score, gold, diamonds, materials, announcements, task progress). Rewards come from
// the game's own tables (online, 7day, 7dayguoqing, achive, task, userlevel, Fractionposition).
using System;
using System.Collections.Generic;
using System.Text;
using ZalviTix;

public partial class GameServer
{
	// Server setting: a client version above the client's own forces an update (0: none).
	public int ForceUpdateVersion = int.Parse(Environment.GetEnvironmentVariable("GAME_FORCE_UPDATE_VERSION") ?? "0");
	// The game connections, for the announcements sent to everybody online.
	readonly Dictionary<int, Conn> menuConns = new Dictionary<int, Conn>();

	// ForceUpdateClientVersion<channel>.txt: "version|package file|size MB|text"; the package itself.
	string MenuHttpFile(string name)
	{
		if (name.StartsWith("ForceUpdateClientVersion") && name.EndsWith(".txt")) {
			int ver = Math.Max(ForceUpdateVersion, CommonDefines.ClientVersion);
			// The size field is always 12.5 and the text is always the version appended to a fixed
			// word, whatever package is named, whereas a real update list would describe the
			// actual package.
			return ver + "|bumpercar" + ver + ".apk|12.5|新版本" + ver;
		}
		// The download returned here is a short text naming the version, not an installable
		// Android package, so a client that tries to install it gets no real update.
		if (ForceUpdateVersion > 0 && name == "bumpercar" + ForceUpdateVersion + ".apk") return "package " + ForceUpdateVersion;
		return null;
	}

	// Pushed after the real login: the sign-in states the main menu reads, and the daily login task.
	[Request(1)]
	string AfterLoginMenu(Conn c, PlayerRecord p, byte[] body)
	{
		menuConns[p.userid] = c;
		Send(c, 10070, 0, p.SignInfo());
		Send(c, 10107, 0, p.ZhongQiuInfo());
		p.Progress(1, 1);
		p.reddot = p.reddot & ~3 | p.QuestDots();
		if (p.SignInfo().signinToday == 0 && p.signinDays < 7) p.reddot |= 256;
		if (p.ZhongQiuInfo().signinToday == 0 && p.zhongqiuDays < 7) p.reddot |= 8192;
		return ", 10070 sign-in " + p.signinDays + " days, 10107 holiday " + p.zhongqiuDays + " days";
	}

	[Request(63)]
	string GetOnline(Conn c, PlayerRecord p, byte[] body)
	{
		s2c_online_time o = p.OnlineTime();
		if (p.onlineRewardsDone) o.showui = 0;
		Send(c, 10088, 0, o);
		return "10088 s2c_online_time totalsec " + o.totalsec + " nextsec " + o.nextsec + " showui " + o.showui;
	}

	[Request(60)]
	string GetOnlineReward(Conn c, PlayerRecord p, byte[] body)
	{
		OnLineData[] rows = SingletonTable<OnLineDataManager>.Instance.GetAllItem();
		int i = Array.FindIndex(rows, r => r.seconds == p.nextOnlineReward);
		if (p.onlineRewardsDone || i < 0 || p.OnlineTime().totalsec > 0) {
			Send(c, 60, ErrNotServed, null);
			return "err " + ErrNotServed + " (no online reward due)";
		}
		stReward r = p.GiveCell(rows[i].reward);
		if (i + 1 < rows.Length) p.nextOnlineReward = rows[i + 1].seconds;
		else p.onlineRewardsDone = true;
		Send(c, 10014, 0, p.Token());
		Send(c, 10092, 0, new s2c_general_reward { count = 1, rewards = new[] { r } });
		string online = GetOnline(c, p, body);
		return "10014 gold " + p.gold + " diamond " + p.diamond + ", 10092 reward " + r.type + "," + r.itemid + "," + r.itemnum + ", " + online;
	}

	[Request(53)]
	string SignIn(Conn c, PlayerRecord p, byte[] body)
	{
		SignData[] rows = SingletonTable<SignDataManager>.Instance.GetAllItem();
		if (p.SignInfo().signinToday == 1 || p.signinDays >= Math.Min(7, rows.Length)) {
			Send(c, 53, ErrNotServed, null);
			return "err " + ErrNotServed + " (signed already)";
		}
		List<stReward> got = GiveCells(p, rows[p.signinDays].reward);
		p.signinDays++;
		p.lastSignin = DateTime.Now;
		p.reddot &= ~256;
		Send(c, 10070, 0, p.SignInfo());
		Send(c, 10014, 0, p.Token());
		Send(c, 10092, 0, new s2c_general_reward { count = (uint)got.Count, rewards = got.ToArray() });
		Send(c, 11006, 0, new s2c_reddot { reddotcount = p.reddot });
		return "10070 day " + p.signinDays + " signed, 10014 gold " + p.gold + " diamond " + p.diamond + ", 10092, 11006";
	}

	[Request(77)]
	string HolidaySignIn(Conn c, PlayerRecord p, byte[] body)
	{
		ZhongQiuData[] rows = SingletonTable<ZhongQiuTabelManager>.Instance.GetAllItem();
		if (p.ZhongQiuInfo().signinToday == 1 || p.zhongqiuDays >= Math.Min(7, rows.Length)) {
			Send(c, 77, ErrNotServed, null);
			return "err " + ErrNotServed + " (taken already)";
		}
		List<stReward> got = GiveCells(p, rows[p.zhongqiuDays].reward);
		p.zhongqiuDays++;
		p.lastZhongqiu = DateTime.Now;
		p.reddot &= ~8192;
		Send(c, 10107, 0, p.ZhongQiuInfo());
		Send(c, 10014, 0, p.Token());
		Send(c, 10092, 0, new s2c_general_reward { count = (uint)got.Count, rewards = got.ToArray() });
		Send(c, 11006, 0, new s2c_reddot { reddotcount = p.reddot });
		return "10107 day " + p.zhongqiuDays + " taken, 10014 gold " + p.gold + " diamond " + p.diamond + ", 10092, 11006";
	}

	static List<stReward> GiveCells(PlayerRecord p, string cells)
	{
		List<stReward> got = new List<stReward>();
		foreach (string cell in cells.Split(';')) if (cell != "") got.Add(p.GiveCell(cell));
		return got;
	}

	[Request(17)]
	string UpdateTask(Conn c, PlayerRecord p, byte[] body)
	{
		s2c_updatetask t = p.TaskList();
		Send(c, 11010, 0, t);
		return "11010 s2c_updatetask " + t.length + " tasks";
	}

	[Request(13)]
	string UpdateAchievement(Conn c, PlayerRecord p, byte[] body)
	{
		s2c_updateachievement a = p.AchievementList();
		Send(c, 11005, 0, a);
		return "11005 s2c_updateachievement " + a.length + " achievements";
	}

	// Takes the reward of a finished achievement or daily task (c2s_syn_receiveachi).
	[Request(14)]
	string ReceiveAchievement(Conn c, PlayerRecord p, byte[] body)
	{
		int id = GenericParser.GenericsDecode<c2s_syn_receiveachi>(body).id;
		p.InitQuests();
		s2c_achievementdata q;
		bool task = p.tasks.TryGetValue(id, out q);
		AchiData row = SingletonTable<AchiDataManager>.Instance.GetItem(id);
		if ((q == null && !p.achievements.TryGetValue(id, out q)) || q.state != 1 || row == null) {
			Send(c, 14, ErrNotServed, null);
			return "err " + ErrNotServed + " (nothing to take for " + id + ")";
		}
		q.state = 2;
		p.gold += row.gold;
		p.diamond += row.diamond;
		p.reddot = p.reddot & ~3 | p.QuestDots();
		Send(c, 10014, 0, p.Token());
		if (task) Send(c, 11010, 0, p.TaskList());
		else Send(c, 11005, 0, p.AchievementList());
		Send(c, 11006, 0, new s2c_reddot { reddotcount = p.reddot });
		return "10014 gold " + p.gold + " diamond " + p.diamond + ", " + (task ? "11010" : "11005") + " " + id + " taken, 11006 " + p.reddot;
	}

	// Feedback from the settings window: kept, and answered with a thank-you mail.
	[Request(119)]
	string Feedback(Conn c, PlayerRecord p, byte[] body)
	{
		string text = GenericParser.GenericsDecode<c2s_send_mail>(body).content;
		p.feedback.Add(text);
		maildata m = PlayerRecord.NewMail("感谢您的反馈", "我们已收到您的意见：" + text);
		p.mails.Add(m);
		Send(c, 10043, 0, new s2c_syn_new_mail { item = m });
		return "10043 thank-you mail " + m.id + " (feedback " + p.feedback.Count + ")";
	}

	// The GM console of the main menu: "exp N", "score N", "online SECONDS", "announce TEXT", "task ID N",
	// "gold N", "diamond N", "material ID N".
	[Request(9999)]
	string GmCommand(Conn c, PlayerRecord p, byte[] body)
	{
		string cmd = (GenericParser.GenericsDecode<c2s_gm_commond>(body).cmd ?? "").Trim();
		string[] w = cmd.Split(new[] { ' ' }, 2);
		int n;
		if (w[0] == "exp" && w.Length > 1 && int.TryParse(w[1], out n)) {
			p.exp += n;
			string up = "";
			UserLevelData row;
			while ((row = SingletonTable<UserLevelConfigManager>.Instance.GetItem(p.level)) != null && p.exp >= row.exp
				&& SingletonTable<UserLevelConfigManager>.Instance.GetItem(p.level + 1) != null) {
				p.exp -= row.exp;
				p.level++;
				p.gold += SingletonTable<UserLevelConfigManager>.Instance.GetItem(p.level).addgold;
				up = ", level " + p.level;
			}
			Send(c, 10066, 0, new s2c_syn_user_levelup { level = p.level, exp = p.exp });
			Send(c, 10014, 0, p.Token());
			return "10066 level " + p.level + " exp " + p.exp + up + ", 10014";
		}
		if (w[0] == "score" && w.Length > 1 && int.TryParse(w[1], out n)) {
			p.score = Math.Max(0, p.score + n);
			p.duan = PlayerRecord.Duan(p.score);
			Send(c, 10032, 0, new s2c_syn_duan { duan = p.duan, score = p.score });
			return "10032 duan " + p.duan + " score " + p.score;
		}
		if ((w[0] == "gold" || w[0] == "diamond") && w.Length > 1 && int.TryParse(w[1], out n)) {
			p.Give(w[0] == "gold" ? 1 : 2, 0, n);
			Send(c, 10014, 0, p.Token());
			return "10014 gold " + p.gold + " diamond " + p.diamond;
		}
		if (w[0] == "online" && w.Length > 1 && int.TryParse(w[1], out n)) {
			p.onlineSeconds += n;
			return GetOnline(c, p, body);
		}
		if (w[0] == "announce" && w.Length > 1) {
			s2c_announce a = new s2c_announce { type = 1, len = (uint)Encoding.UTF8.GetByteCount(w[1]) + 1, info = w[1] };
			int sent = 0;
			foreach (KeyValuePair<int, Conn> o in menuConns) {
				PlayerRecord r;
				if (!byId.TryGetValue(o.Key, out r) || !r.online || o.Value.player != r) continue;
				try { Send(o.Value, 10075, 0, a); sent++; } catch (System.Net.Sockets.SocketException) { } catch (ObjectDisposedException) { }
			}
			if (!menuConns.ContainsKey(p.userid)) Send(c, 10075, 0, a);
			return "10075 announce to " + sent + " players";
		}
		string[] t = w.Length > 1 ? w[1].Split(' ') : new string[0];
		int id;
		p.InitQuests();
		if (w[0] == "material" && t.Length == 2 && int.TryParse(t[0], out id) && int.TryParse(t[1], out n) && SingletonTable<MaterialDataManager>.Instance.GetItem(id) != null) {
			p.Give(3, id, n);
			Send(c, 10058, 0, p.Materials());
			return "10058 material " + id + " x" + p.materials[id];
		}
		if (w[0] == "task" && t.Length == 2 && int.TryParse(t[0], out id) && int.TryParse(t[1], out n) && p.tasks.ContainsKey(id)) {
			s2c_achievementdata q = p.tasks[id];
			AchiData row = SingletonTable<AchiDataManager>.Instance.GetItem(id);
			if (q.state == 0) {
				q.count += n;
				if (row != null && q.count >= PlayerRecord.Target(row.finish)) q.state = 1;
			}
			p.reddot = p.reddot & ~3 | p.QuestDots();
			Send(c, 10101, 0, new s2c_update_task { task = q });
			Send(c, 11006, 0, new s2c_reddot { reddotcount = p.reddot });
			return "10101 task " + id + " " + q.count + " state " + q.state + ", 11006 " + p.reddot;
		}
		Send(c, 9999, ErrNotServed, null);
		return "err " + ErrNotServed + " (unknown GM command \"" + cmd + "\")";
	}
}
