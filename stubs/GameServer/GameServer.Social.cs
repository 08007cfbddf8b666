// Plain stand-in of the game's servers (HTTP text files, login server, game server) on 127.0.0.1.
// Replies of the social jobs: player card (view, rename, head, sex), mail, friends, chat, rank list
// and badge shop, computed from the records of the known accounts. The rename price is params row 15,
// the badge shop's rows shop_badage, the season reward rank_rewards, rank tiers Fractionposition.
using System;
using System.Collections.Generic;
using System.Text;
using ZalviTix;

public partial class GameServer
{
	const uint ErrNameTaken = 8;        // message box 8
	const uint ErrNotAllowed = 4;       // message box 4
	const uint ErrBadgeBought = 1001;   // purchase done

	readonly Dictionary<int, Conn> socialConns = new Dictionary<int, Conn>();

	// After the real login: the connection is kept for chat; the tokens (10014: the badges seeded here) and
	// the mailbox are pushed. The database also holds a second account ("lily", who has played
	// before), and "demo" has won badges in past seasons.
	[Request(1)]
	string AfterLoginSocial(Conn c, PlayerRecord p, byte[] body)
	{
		if (!byAccount.ContainsKey("lily")) {
			PlayerRecord lily = AddPlayer("lily");
			lily.logins = 1;
			lily.sex = 1;
			lily.score = 120;
			lily.lastScore = 150;
			lily.duan = PlayerRecord.Duan(lily.score);
			lily.lastLogout = DateTime.UtcNow.AddHours(-2);
			PlayerRecord demo;
			if (byAccount.TryGetValue("demo", out demo)) {
				demo.badge = 30;
				demo.lastScore = 90;
			}
		}
		socialConns[p.userid] = c;
		Send(c, 10014, 0, new s2c_player_token { gold = p.gold, diamond = p.diamond, badge = p.badge });
		Send(c, 10042, 0, p.Mails());
		return ", 10014 badge " + p.badge + ", 10042 s2c_syn_mails " + p.mails.Count + " mails";
	}

	PlayerRecord Online(int userid)
	{
		PlayerRecord r;
		Conn c;
		if (byId.TryGetValue(userid, out r) && r.online && socialConns.TryGetValue(userid, out c) && c.player == r) return r;
		return null;
	}

	void Push(int userid, uint msgId, object msg)
	{
		if (Online(userid) != null) Send(socialConns[userid], msgId, 0, msg);
	}

	// ---- player card ----

	[Request(16)]
	string ShowPlayer(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_playerinfo req = GenericParser.GenericsDecode<c2s_playerinfo>(body);
		PlayerRecord r;
		if (!byId.TryGetValue(req.userid, out r)) {
			Send(c, 16, ErrNotAllowed, null);
			return "err " + ErrNotAllowed + " (no user " + req.userid + ")";
		}
		Send(c, 10072, 0, new s2c_minPlayerInfo { info = r.MiniInfo() });
		return "10072 s2c_minPlayerInfo " + r.name;
	}

	[Request(7)]
	string Rename(Conn c, PlayerRecord p, byte[] body)
	{
		string name = GenericParser.GenericsDecode<c2s_rename>(body).name.Trim();
		foreach (PlayerRecord r in byId.Values) {
			if (name == "" || (r != p && r.name == name)) {
				Send(c, 7, ErrNameTaken, null);
				return "err " + ErrNameTaken + " (name \"" + name + "\" taken)";
			}
		}
		string paid = "";
		int price = int.Parse(SingletonTable<ParamsDataManager>.Instance.GetItem(15).value);   // a rename after the first
		if (p.changenamecount > 0) {
			if (p.diamond < price) {
				Send(c, 7, 6, null);
				return "err 6 (diamonds " + p.diamond + " < " + price + ")";
			}
			p.diamond -= price;
			Send(c, 10014, 0, new s2c_player_token { gold = p.gold, diamond = p.diamond, badge = p.badge });
			paid = ", 10014 diamond " + p.diamond;
		}
		p.name = name;
		p.changenamecount++;
		Send(c, 10015, 0, new s2c_rename { namelen = (uint)Encoding.UTF8.GetByteCount(name) + 1, name = name, changenamecount = p.changenamecount });
		return "10015 s2c_rename " + name + " count " + p.changenamecount + paid;
	}

	[Request(8)]
	string ChangeHead(Conn c, PlayerRecord p, byte[] body)
	{
		p.headid = GenericParser.GenericsDecode<c2s_changehead>(body).id;
		Send(c, 10025, 0, new s2c_changehead { id = p.headid });
		return "10025 s2c_changehead " + p.headid;
	}

	[Request(59)]
	string ChangeSex(Conn c, PlayerRecord p, byte[] body)
	{
		p.sex = GenericParser.GenericsDecode<c2s_change_sex>(body).sex == 1 ? 1 : 0;
		Send(c, 10087, 0, new s2c_change_sex { sex = p.sex });
		return "10087 s2c_change_sex " + p.sex;
	}

	// ---- mail: operation 0 read, 1 collect the attachment (the mail goes), 2 delete ----

	[Request(32)]
	string MailOperation(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_mail_operation req = GenericParser.GenericsDecode<c2s_mail_operation>(body);
		maildata m = p.mails.Find(x => x.id == req.mailID);
		bool attached = m != null && m.rewards != null && m.rewards.Length > 0;
		if (m == null || (req.operation == 2 && attached) || (req.operation == 1 && !attached)) {
			Send(c, 32, ErrNotAllowed, null);
			return "err " + ErrNotAllowed + " (mail " + req.mailID + ", operation " + req.operation + ")";
		}
		if (req.operation == 0) {
			m.state = 1;
			Send(c, 10045, 0, new s2c_syn_mail_state { mailID = m.id, state = m.state });
			return "10045 mail " + m.id + " read";
		}
		string got = "";
		if (req.operation == 1) {
			foreach (stReward r in m.rewards) {
				if (r.type == (int)eMailType.eMail_Type_Gold) p.gold += r.itemnum;
				else if (r.type == (int)eMailType.eMail_Type_Diamond) p.diamond += r.itemnum;
			}
			Send(c, 10014, 0, new s2c_player_token { gold = p.gold, diamond = p.diamond, badge = p.badge });
			got = "10014 gold " + p.gold + " diamond " + p.diamond + ", ";
		}
		p.mails.Remove(m);
		Send(c, 10044, 0, new s2c_syn_del_mail { id = m.id });
		return got + "10044 mail " + m.id + " gone";
	}

	// ---- friends: lists by tag (0 friends, 2 requests, 3 recommended), options, search ----

	s2c_syn_friends FriendList(PlayerRecord p, int tag, Predicate<PlayerRecord> which)
	{
		List<stFrindInfo> list = new List<stFrindInfo>();
		foreach (PlayerRecord r in byId.Values) {
			if (r != p && which(r) && list.Count < 40) list.Add(r.FriendInfoFor(p));
		}
		return new s2c_syn_friends { tag = tag, cnt = (uint)list.Count, infoss = list.ToArray() };
	}

	s2c_syn_friends FriendList(PlayerRecord p, int tag)
	{
		if (tag == (int)eFriendsTag.ApplyList) return FriendList(p, tag, r => p.applies.Contains(r.userid));
		if (tag == (int)eFriendsTag.RecommandList) return FriendList(p, tag, r => !p.friends.Contains(r.userid));
		return FriendList(p, tag, r => p.friends.Contains(r.userid));
	}

	[Request(22)]
	string GetFriendList(Conn c, PlayerRecord p, byte[] body)
	{
		int tag = GenericParser.GenericsDecode<c2s_get_friendlist>(body).tag;
		s2c_syn_friends l = FriendList(p, tag);
		Send(c, 10033, 0, l);
		return "10033 s2c_syn_friends tag " + tag + ", " + l.cnt + " players";
	}

	[Request(24)]
	string SearchFriend(Conn c, PlayerRecord p, byte[] body)
	{
		string name = GenericParser.GenericsDecode<c2s_search_friend>(body).name.Trim();
		s2c_syn_friends l = FriendList(p, (int)eFriendsTag.SearchList, r => name != "" && r.name.Contains(name));
		Send(c, 10033, 0, l);
		return "10033 s2c_syn_friends search \"" + name + "\", " + l.cnt + " players";
	}

	[Request(23)]
	string FriendOption(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_friend_option req = GenericParser.GenericsDecode<c2s_friend_option>(body);
		PlayerRecord r;
		if (!byId.TryGetValue(req.userid, out r) || r == p) {
			Send(c, 23, ErrNotAllowed, null);
			return "err " + ErrNotAllowed + " (user " + req.userid + ")";
		}
		int tag;
		if (req.option == (int)eFriendsOpt.ApplyFriend) {
			if (!p.friends.Contains(r.userid) && !r.applies.Contains(p.userid)) r.applies.Add(p.userid);
			tag = (int)eFriendsTag.RecommandList;
		}
		else if (req.option == (int)eFriendsOpt.AgreeApply && p.applies.Contains(r.userid)) {
			p.applies.Remove(r.userid);
			if (!p.friends.Contains(r.userid)) p.friends.Add(r.userid);
			if (!r.friends.Contains(p.userid)) r.friends.Add(p.userid);
			Push(r.userid, 10033, FriendList(r, (int)eFriendsTag.FriendList));
			tag = (int)eFriendsTag.ApplyList;
		}
		else if (req.option == (int)eFriendsOpt.RejectApply) {
			p.applies.Remove(r.userid);
			tag = (int)eFriendsTag.ApplyList;
		}
		else if (req.option == (int)eFriendsOpt.DeleteFriend) {
			p.friends.Remove(r.userid);
			r.friends.Remove(p.userid);
			tag = (int)eFriendsTag.FriendList;
		}
		else {
			Send(c, 23, ErrNotAllowed, null);
			return "err " + ErrNotAllowed + " (option " + req.option + ")";
		}
		s2c_syn_friends l = FriendList(p, tag);
		Send(c, 10033, 0, l);
		return "option " + req.option + " on " + r.name + ": 10033 tag " + tag + ", " + l.cnt + " players";
	}

	// ---- chat: channel 0 world to everybody online, 1 private to the friend and back ----

	[Request(78)]
	string Chat(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_chat req = GenericParser.GenericsDecode<c2s_chat>(body);
		s2c_chat msg = new s2c_chat { channel = req.channel, user = p.ChatUser(), textlen = (uint)Encoding.UTF8.GetByteCount(req.text) + 1, text = req.text };
		List<int> to = new List<int>();
		if (req.channel == 0) {
			foreach (int id in socialConns.Keys) if (Online(id) != null) to.Add(id);
		}
		else {
			if (Online(req.userid) != null) to.Add(req.userid);
			to.Add(p.userid);
		}
		foreach (int id in to) Send(socialConns[id], 10108, 0, msg);
		return "10108 s2c_chat channel " + req.channel + " to " + to.Count + " players";
	}

	// ---- rank list (type 1 this season's score, 0 last season's; type 2, the endless mode's, is empty:
	// no endless scores are kept), season reward, badge shop ----

	// The players of a rank type's board, best first: everybody this season, who scored last season.
	List<PlayerRecord> Board(int type)
	{
		List<PlayerRecord> all = new List<PlayerRecord>(byId.Values);
		all.RemoveAll(r => type != 1 && (type != 0 || r.lastScore == 0));
		Func<PlayerRecord, int> score = r => type == 1 ? r.score : r.lastScore;
		all.Sort((a, b) => score(b) != score(a) ? score(b).CompareTo(score(a)) : a.userid.CompareTo(b.userid));
		return all;
	}

	[Request(103)]
	string RankList(Conn c, PlayerRecord p, byte[] body)
	{
		int type = GenericParser.GenericsDecode<c2s_RankList>(body).rankType;
		List<PlayerRecord> all = Board(type);
		List<rankdata> rows = new List<rankdata>();
		foreach (PlayerRecord r in all) {
			int mark = type == 1 ? r.score : r.lastScore;
			if (rows.Count < 50) rows.Add(new rankdata { uid = r.userid, head = r.headid, sex = r.sex, dan = PlayerRecord.Duan(mark), mark = mark, usernamelength = (uint)Encoding.UTF8.GetByteCount(r.name) + 1, username = r.name, recv_award = r.gradeReward });
		}
		DateTime now = DateTime.Now;
		int leftDays = (new DateTime(now.Year, now.Month, 1).AddMonths(1) - now.Date).Days;   // the season ends with the month
		Send(c, 11007, 0, new s2c_ranklistdata { ranktype = type, myrank = all.IndexOf(p) + 1, seasonLeftDay = leftDays, length = (uint)rows.Count, datas = rows.ToArray() });
		return "11007 s2c_ranklistdata type " + type + ", " + rows.Count + " rows, my rank " + (all.IndexOf(p) + 1);
	}

	// The last season's reward: of the rank_rewards rows, the last whose rank the player's place on
	// last season's board reaches (a row stands for its place and those down to the next row's); past
	// place 100 none, as the client shows it.
	[Request(107)]
	string RankReward(Conn c, PlayerRecord p, byte[] body)
	{
		int place = Board(0).IndexOf(p) + 1;
		RankRewardsData row = null;
		foreach (RankRewardsData r in SingletonTable<RankRewardsManager>.Instance.GetAllItem()) if (r.rank <= place) row = r;
		if (p.gradeReward != 0 || row == null || place > 100) {
			Send(c, 107, ErrNotAllowed, null);
			return "err " + ErrNotAllowed + " (season reward taken or none for place " + place + ")";
		}
		p.gradeReward = 1;
		s2c_rank_last_receiveaward got = new s2c_rank_last_receiveaward();
		foreach (stReward r in GiveCells(p, row.rewards)) {
			if (r.type == 1) got.gold += r.itemnum;
			else if (r.type == 2) got.diamond += r.itemnum;
		}
		Send(c, 10014, 0, p.Token());
		Send(c, 11011, 0, got);
		return "place " + place + ": 10014 gold " + p.gold + " diamond " + p.diamond + ", 11011 s2c_rank_last_receiveaward gold " + got.gold + " diamond " + got.diamond;
	}

	// A shop_badage row (slot id = row id): its item for its price in badges.
	[Request(68)]
	string BuyBadgeItem(Conn c, PlayerRecord p, byte[] body)
	{
		int slot = GenericParser.GenericsDecode<buy_badge_shop_item>(body).slotid;
		ShopBadage item = SingletonTable<ShopBadageManager>.Instance.GetItem(slot);
		if (item == null || p.badge < item.price) {
			Send(c, 68, ErrNotAllowed, null);
			return "err " + ErrNotAllowed + " (slot " + slot + ", badges " + p.badge + ")";
		}
		p.badge -= item.price;
		p.Give(item.itemtype, item.itemid, 1);
		Send(c, 10014, 0, p.Token());
		Send(c, 10058, 0, p.Materials());
		Send(c, 68, ErrBadgeBought, null);
		return "10014 badge " + p.badge + ", 10058 item " + item.itemtype + "," + item.itemid + ", err " + ErrBadgeBought;
	}
}
