// Plain stand-in of the game's servers (HTTP text files, login server, game server) on 127.0.0.1.
// The in-memory record of one account, and the replies built from it.
using System;
using System.Collections.Generic;
using System.Text;
using ZalviTix;

public partial class PlayerRecord
{
	public int userid;
	public string account;
	public string name;
	public string password = "secret";   // the seeded accounts' (demo, lily); a new one keeps the one it is created with
	public int regtime;
	public int logins;
	public bool online;
	public DateTime onlineSince;

	public int headid = 1;
	public int sex = 0;
	public int roleid = 1;
	public int carid = 1001;
	public int gold = 1000;
	public int diamond = 50;
	public int badge = 0;
	public int level = 1;
	public int exp = 0;
	public int guide = 0;
	public int duan = 1;
	public int score = 0;
	public int curlevelid = 1;
	public int changenamecount = 0;
	public int gradeReward = 0;
	public int reddot = 0;
	// Seconds played before this session, and the online time at which the next online reward falls.
	public int onlineSeconds = 0;
	public int nextOnlineReward = 300;
	// Activity state that the main menu's red dots read (nothing is ever paid here).
	public int chargeEggNum = 0;
	public int growFoundState = 0;
	public int growFoundBought = 0;
	public int materialRefreshNum = 0;
	public DateTime materialRefreshDay = DateTime.Now.Date;
	public List<stMaterialItem> materialShop = new List<stMaterialItem>();
	public List<int> friends = new List<int>();

	public s2c_showplayerinfo ShowInfo()
	{
		return new s2c_showplayerinfo {
			userid = userid, nameLength = (uint)Encoding.UTF8.GetByteCount(name) + 1, playerName = name,
			headid = headid, sex = sex, roleid = (uint)roleid, carid = (uint)carid, gold = (uint)gold, diamond = (uint)diamond,
			level = level, exp = exp, guide = guide, duan = duan, score = score, curlevelid = curlevelid,
			changenamecount = changenamecount, gradeReward = gradeReward, badge = badge,
		};
	}

	public s2c_online_time OnlineTime()
	{
		int played = onlineSeconds + (online ? (int)(DateTime.UtcNow - onlineSince).TotalSeconds : 0);
		return new s2c_online_time { totalsec = Math.Max(0, nextOnlineReward - played), nextsec = nextOnlineReward, showui = 1 };
	}

	// The paid refreshes of the component stock count a day: the count starts over at midnight, the time the countdown shows.
	public s2c_syn_material_shop MaterialShop()
	{
		if (materialRefreshDay != DateTime.Now.Date) {
			materialRefreshNum = 0;
			materialRefreshDay = DateTime.Now.Date;
		}
		int left = (int)(DateTime.Now.Date.AddDays(1) - DateTime.Now).TotalSeconds;
		return new s2c_syn_material_shop { refreshNum = materialRefreshNum, refreshTime = left, cnt = (uint)materialShop.Count, items = materialShop.ToArray() };
	}

	public stFrindInfo FriendInfo()
	{
		return new stFrindInfo {
			userid = userid, len = (uint)Encoding.UTF8.GetByteCount(name) + 1, name = name, headid = headid, sex = sex, duan = duan,
			lastOnline = regtime, onlineState = online ? 1 : 0, isFriends = 1,
		};
	}

	public stMyCar Car()
	{
		return new stMyCar { carid = carid, level = 1, count = 0, fittings = new int[0] };
	}
}
