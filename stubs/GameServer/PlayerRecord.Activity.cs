// Plain stand-in of the game's servers (HTTP text files, login server, game server) on 127.0.0.1.
// The record's activity-centre state (lucky chests, level rewards, gift codes used, what the
// real-money activities were charged and taken; only a completed charge sets those) and the
// replies built from it. Chest ids and times come from the game's chest_cost table.
using System;
using System.Collections.Generic;
using ZalviTix;

public partial class PlayerRecord
{
	// Lucky chests: the chest_cost row of each slot, and when its unlocking ends (MinValue: locked).
	public int componentChestId = 1;
	public int fittingChestId = 6;
	public DateTime componentChestOpenAt = DateTime.MinValue;
	public DateTime fittingChestOpenAt = DateTime.MinValue;
	// Level rewards (grow table) taken: bit k for the row of level 5*(k+1).
	public int levelRewardState = 0;
	public List<string> giftCodesUsed = new List<string>();
	// Real-money activities (set only by a completed charge, which never happens here): money charged
	// towards the 6YuanPack tiers and the next tier to take; the 1-yuan pack (0 not bought, 1 bought,
	// 2 taken); money charged for the dailycharge tiers and the tiers taken (bit id); today's first
	// charge (0 none, 1 charged, 2 taken).
	public int packChargeRmb = 0;
	public int packAwardIndex = 0;
	public int oneYuanCharged = 0;
	public int dailyChargeRmb = 0;
	public int dailyChargeState = 0;
	public int dailyFirstChargeState = 0;

	public s2c_chest_info ChestInfo()
	{
		return new s2c_chest_info { componentChest = Chest(componentChestId, componentChestOpenAt), fittingChest = Chest(fittingChestId, fittingChestOpenAt) };
	}

	// leftsec: the time left, or all the chest's chest_cost time while it is locked (the client prices
	// opening it now by it).
	static stChestInfo Chest(int id, DateTime openAt)
	{
		bool active = openAt != DateTime.MinValue;
		return new stChestInfo { chestid = id, isactive = active ? 1 : 0, leftsec = active ? Math.Max(0, (int)Math.Ceiling((openAt - DateTime.UtcNow).TotalSeconds)) : SingletonTable<ChestCostManager>.Instance.GetItem(id).time };
	}
}
