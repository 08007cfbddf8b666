// Plain stand-in of the game's servers (HTTP text files, login server, game server) on 127.0.0.1.
// The record's room, gold-mode and career state, and the battle entries built from it.
using System;
using System.Collections.Generic;
using System.Text;
using ZalviTix;

public partial class PlayerRecord
{
	// The room the player is in (0: none) and the place in it (entertainment rooms: the first half
	// of the slots is one team, the second half the other).
	public int roomId;
	public int teamslot;
	// Gold-mode matches played: the gold_cost row count+1 prices the next.
	public int goldModeCount;
	// Career: the three cars fielded (0: empty; the record's car at first), the stars won per level
	// (a bit a star) and whether the chapters were opened before (bFrist).
	public int[] lineup;
	public Dictionary<int, int> levelStars = new Dictionary<int, int>();
	public Dictionary<int, int> starPrizes = new Dictionary<int, int>();   // the star prizes taken per chapter (a bit a box)
	public bool careerOpened;

	public int[] Lineup()
	{
		if (lineup == null) lineup = new int[] { carid, 0, 0 };
		return lineup;
	}

	// The stars held in a chapter's levels (the chapter window's count, the star boxes' condition).
	public int Stars(ChapterInfo chapter)
	{
		int stars = 0;
		foreach (string id in chapter.levels.Split(',')) {
			int state;
			levelStars.TryGetValue(int.Parse(id), out state);
			for (; state != 0; state &= state - 1) stars++;
		}
		return stars;
	}

	// A reward string of the tables ("type,itemid,num;..."): gold (1), diamonds (2) and exp (7) are credited.
	public stReward[] Rewarded(string reward)
	{
		List<stReward> list = new List<stReward>();
		foreach (string r in reward.Split(';')) {
			string[] f = r.Split(',');
			if (f.Length < 3) continue;
			stReward one = new stReward { type = int.Parse(f[0]), itemid = int.Parse(f[1]), itemnum = int.Parse(f[2]) };
			if (one.type == 1) gold += one.itemnum;
			if (one.type == 2) diamond += one.itemnum;
			if (one.type == 7) exp += one.itemnum;
			list.Add(one);
		}
		return list.ToArray();
	}

	public RoomInfo RoomMember()
	{
		return new RoomInfo { userid = userid, len = (uint)Encoding.UTF8.GetByteCount(name) + 1, name = name, headid = headid, sex = sex, duan = duan, teamslot = teamslot };
	}

	public matchdata MatchData(int slot)
	{
		return new matchdata { userid = userid, slotid = slot, headid = headid, sex = sex, duan = duan, usernamelength = (uint)Encoding.UTF8.GetByteCount(name) + 1, name = name, carid = carid, carRole = roleid };
	}

	// The player's entry in s2c_enterbattle, driving `car` for `team`.
	public battledata BattleEntry(int car, int team)
	{
		return CarEntry(userid, 0, userid, name, car, roleid, team);
	}

	// A car's entry: the stats are those of its car_attribute row.
	public static battledata CarEntry(int playerid, int ai, int ownerid, string name, int car, int role, int team)
	{
		BumperCarAttribute row = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(car);
		return new battledata {
			playerid = playerid, carid = car, ai = ai, usernamelength = (uint)Encoding.UTF8.GetByteCount(name) + 1, username = name,
			ownerid = ownerid, roleid = role, team = team, level = 1, cnt = 0, skills = new int[0],
			maxhp = row != null ? row.baseHP : 0, maxmp = row != null ? row.baseMP : 0, speed = row != null ? (int)row.baseVel : 0,
		};
	}
}
