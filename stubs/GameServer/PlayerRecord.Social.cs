// Plain stand-in of the game's servers (HTTP text files, login server, game server) on 127.0.0.1.
// The record's social state (mail, friend requests, player card) and the replies built from it.
using System;
using System.Collections.Generic;
using System.Text;
using ZalviTix;

public partial class PlayerRecord
{
	static int nextMailId = 1;

	// The mailbox: a welcome mail with gold attached and a notice; state 0 unread, 1 read.
	public List<maildata> mails = new List<maildata> { NewMail("欢迎来到碰碰车大作战", "送上200金币，祝您游戏愉快！", new stReward { type = 1, itemid = 0, itemnum = 200 }), NewMail("系统公告", "本周末双倍金币活动开启。") };
	// Players who asked to become this player's friend.
	public List<int> applies = new List<int>();
	public DateTime lastLogout = DateTime.UtcNow;
	public int lastScore = 0;   // last season's final score

	public static maildata NewMail(string title, string content, params stReward[] rewards)
	{
		return new maildata {
			id = nextMailId++, time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), titlelen = Len(title), title = title,
			contentlen = Len(content), content = content, state = 0, rewardlen = (uint)rewards.Length, rewards = rewards,
		};
	}

	static uint Len(string s) { return (uint)Encoding.UTF8.GetByteCount(s) + 1; }

	public s2c_syn_mails Mails()
	{
		return new s2c_syn_mails { length = (uint)mails.Count, items = mails.ToArray() };
	}

	public stMiniPlayerInfo MiniInfo()
	{
		return new stMiniPlayerInfo {
			userid = userid, namelen = Len(name), playerName = name, headid = headid, sex = sex, carid = carid, level = level,
			thisSeasonScore = score, maxSeasonScore = score, onlineState = online ? 3 : 0,
		};
	}

	// A row of a friend list as `viewer` sees it: isFriends 1 friend, 2 asked already, 0 neither;
	// lastOnline is the seconds since this player left.
	public stFrindInfo FriendInfoFor(PlayerRecord viewer)
	{
		stFrindInfo f = FriendInfo();
		f.isFriends = viewer.friends.Contains(userid) ? 1 : applies.Contains(viewer.userid) ? 2 : 0;
		f.onlineState = online ? 3 : 0;
		f.lastOnline = online ? 0 : (int)(DateTime.UtcNow - lastLogout).TotalSeconds;
		return f;
	}

	// The rank tier of a score: the last Fractionposition row whose Fraction it reaches.
	public static int Duan(int score)
	{
		int duan = 0;
		foreach (Fractionposition f in SingletonTable<FractionpositionManager>.Instance.GetAllItem()) if (score >= f.Fraction) duan = f.ID;
		return duan;
	}

	public stChatUserInfo ChatUser()
	{
		return new stChatUserInfo { userid = userid, headid = headid, grade = duan, sex = sex, len = Len(name), name = name };
	}
}
