// Plain stand-in of the game's servers (HTTP text files, login server, game server) on 127.0.0.1.
// Replies of the activity centre: lucky chests (unlock, free or diamond opening), level rewards,
// gift codes, painted eggs, and the rewards of the real-money activities. Chest times and discounts
// come from the game's chest_cost table, the diamond price per started ten minutes from params row 9,
// level rewards from the grow table, egg prizes from recharge_egg, the paid activities' rewards from
// 6YuanPack, 1YuanPack, dailycharge, dailyfirstcharge and growfound. Real-money activities are never
// paid here: their rewards are given only when the record shows a completed charge, and nothing here
// completes one.
using System;
using System.Collections.Generic;
using ZalviTix;

public partial class GameServer
{
	const uint ErrBadGiftCode = 1008;   // message 1008: the code is unknown or used
	// Server setting: the gift codes on offer and their rewards ("type,id,count;..."), one use per account.
	public Dictionary<string, string> GiftCodes = new Dictionary<string, string> { { "BUMPER2017", "1,0,1000;2,0,20" } };
	readonly Random activityRandom = new Random();

	[Request(71)]
	string GetChest(Conn c, PlayerRecord p, byte[] body)
	{
		s2c_chest_info info = p.ChestInfo();
		Send(c, 10099, 0, info);
		return "10099 s2c_chest_info component " + Describe(info.componentChest) + ", fitting " + Describe(info.fittingChest);
	}

	static string Describe(stChestInfo ch) { return ch.chestid + (ch.isactive == 1 ? " unlocking " + ch.leftsec + " s" : " locked"); }

	// operation 1 unlock (starts the chest's time), 2 open when the time is over, 3 open now for diamonds.
	[Request(70)]
	string ChestOperation(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_chest_operation req = GenericParser.GenericsDecode<c2s_chest_operation>(body);
		bool component = req.chestid == p.componentChestId;
		if (!component && req.chestid != p.fittingChestId) return RefuseChest(c, p, "no chest " + req.chestid);
		stChestInfo ch = component ? p.ChestInfo().componentChest : p.ChestInfo().fittingChest;
		stChestInfo other = component ? p.ChestInfo().fittingChest : p.ChestInfo().componentChest;
		ChestCost row = SingletonTable<ChestCostManager>.Instance.GetItem(ch.chestid);
		if (row == null) return RefuseChest(c, p, "no chest_cost row " + ch.chestid);
		if (req.operation == 1) {
			if (ch.isactive == 1 || (other.isactive == 1 && other.leftsec > 0)) return RefuseChest(c, p, "a chest is unlocking already");
			DateTime end = DateTime.UtcNow.AddSeconds(row.time);
			if (component) p.componentChestOpenAt = end; else p.fittingChestOpenAt = end;
			return GetChest(c, p, body);
		}
		if (req.operation == 2 && (ch.isactive == 0 || ch.leftsec > 0)) return RefuseChest(c, p, "chest " + ch.chestid + " not ready");
		string paid = "free";
		if (req.operation == 3) {
			// The client's price: one unit per started ten minutes left, times the discount percent.
			ParamsData unit = SingletonTable<ParamsDataManager>.Instance.GetItem(9);
			int blocks = ch.leftsec / 600 + 1;
			int cost = row.discount != 100 ? (int)(blocks * int.Parse(unit.value) * row.discount / 100.0f) : blocks * int.Parse(unit.value);
			if (!p.Pay(1, cost)) {
				Send(c, 70, ErrNoDiamond, null);
				return "err " + ErrNoDiamond + " (" + cost + " diamonds needed)";
			}
			paid = cost + " diamonds";
		}
		else if (req.operation != 2) return RefuseChest(c, p, "operation " + req.operation);
		// Opened: the slot moves on to the row's next chest, locked.
		int next = row.next != 0 ? row.next : row.id;
		if (component) { p.componentChestId = next; p.componentChestOpenAt = DateTime.MinValue; }
		else { p.fittingChestId = next; p.fittingChestOpenAt = DateTime.MinValue; }
		stReward r = component ? ComponentPrize(p) : FittingPrize(p);
		Send(c, 10014, 0, p.Token());
		if (r.type == 5) Send(c, 10057, 0, p.MyFittings());
		else Send(c, 10058, 0, p.Materials());
		string chests = GetChest(c, p, body);
		Send(c, 10092, 0, new s2c_general_reward { count = 1, rewards = new[] { r } });
		return "chest " + row.id + " opened (" + paid + "): 10014 gold " + p.gold + " diamond " + p.diamond + ", prize " + r.type + "," + r.itemid + "," + r.itemnum + ", " + chests + ", 10092";
	}

	string RefuseChest(Conn c, PlayerRecord p, string why)
	{
		GetChest(c, p, null);
		return "10099 (refused: " + why + ")";
	}

	// A component chest holds one of the component materials (material type other than 0).
	stReward ComponentPrize(PlayerRecord p)
	{
		List<MaterialData> rows = new List<MaterialData>();
		foreach (MaterialData m in SingletonTable<MaterialDataManager>.Instance.GetAllItem()) if (m.type != 0) rows.Add(m);
		return p.GiveCell("3," + rows[activityRandom.Next(rows.Count)].id + ",1");
	}

	// A fitting chest holds a fitting not owned yet (kept for ever); once all are owned, the price of one
	// (its row's token and price).
	stReward FittingPrize(PlayerRecord p)
	{
		FittingData[] all = SingletonTable<FittingDataManager>.Instance.GetAllItem();
		List<FittingData> rows = new List<FittingData>(Array.FindAll(all, f => !p.fittingsOwned.Exists(o => o.id == f.id)));
		FittingData paid = all[activityRandom.Next(all.Length)];
		if (rows.Count == 0) return p.GiveCell((paid.token == 0 ? 1 : 2) + ",0," + paid.price);
		FittingData row = rows[activityRandom.Next(rows.Count)];
		p.fittingsOwned.Add(new stMyFitting { id = row.id, type = row.type, deadline = 0, carid = 0 });
		return new stReward { type = 5, itemid = row.id, itemnum = 1 };
	}

	[Request(64)]
	string LevelRewardState(Conn c, PlayerRecord p, byte[] body)
	{
		Send(c, 10089, 0, new s2c_level_reward { levelstate = p.levelRewardState });
		return "10089 s2c_level_reward " + p.levelRewardState;
	}

	// The grow row of that level, once the player has reached it and not taken it yet.
	[Request(61)]
	string LevelReward(Conn c, PlayerRecord p, byte[] body)
	{
		int level = GenericParser.GenericsDecode<c2s_get_level_reward>(body).level;
		GrowData row = SingletonTable<GrowDataManager>.Instance.GetItem(level);
		int bit = level % 5 == 0 ? 1 << (level / 5 - 1) : 0;
		if (row == null || bit == 0 || p.level < level || (p.levelRewardState & bit) != 0) {
			Send(c, 10089, 0, new s2c_level_reward { levelstate = p.levelRewardState });
			return "10089 (refused: level " + level + " reward not due)";
		}
		List<stReward> got = GiveCells(p, row.reward);
		p.levelRewardState |= bit;
		Send(c, 10014, 0, p.Token());
		Send(c, 10058, 0, p.Materials());
		Send(c, 10089, 0, new s2c_level_reward { levelstate = p.levelRewardState });
		Send(c, 10092, 0, new s2c_general_reward { count = (uint)got.Count, rewards = got.ToArray() });
		return "level " + level + " reward: 10014 gold " + p.gold + " diamond " + p.diamond + ", 10058, 10089 " + p.levelRewardState + ", 10092";
	}

	[Request(54)]
	string ExchangeCode(Conn c, PlayerRecord p, byte[] body)
	{
		string code = (GenericParser.GenericsDecode<c2s_exchangecode>(body).exchangecode ?? "").Trim();
		string cells;
		if (!GiftCodes.TryGetValue(code, out cells) || p.giftCodesUsed.Contains(code)) {
			Send(c, 54, ErrBadGiftCode, null);
			return "err " + ErrBadGiftCode + " (code \"" + code + "\" unknown or used)";
		}
		p.giftCodesUsed.Add(code);
		List<stReward> got = GiveCells(p, cells);
		Send(c, 10014, 0, p.Token());
		Send(c, 10058, 0, p.Materials());
		Send(c, 10076, 0, new s2c_exchangereward { len = (uint)got.Count, rewards = got.ToArray() });
		return "code " + code + ": 10014 gold " + p.gold + " diamond " + p.diamond + ", 10076 " + got.Count + " rewards";
	}

	// Pushed after the real login: the state the activity pages read when they open.
	[Request(1)]
	string AfterLoginActivity(Conn c, PlayerRecord p, byte[] body)
	{
		Send(c, 10094, 0, new s2c_1yuan_info { chargeRmb = p.packChargeRmb, awardIndex = p.packAwardIndex });
		Send(c, 10104, 0, new s2c_1yuan_charge { charged = p.oneYuanCharged });
		Send(c, 10105, 0, new s2c_daily_charge { rmb = p.dailyChargeRmb, state = p.dailyChargeState });
		Send(c, 10110, 0, new s2c_daily_first_charge { state = p.dailyFirstChargeState });
		return ", 10094 s2c_1yuan_info " + p.packChargeRmb + " rmb, 10104 charged " + p.oneYuanCharged + ", 10105 rmb " + p.dailyChargeRmb + ", 10110 state " + p.dailyFirstChargeState;
	}

	// One egg (given per charge) smashed: a recharge_egg row by its weight.
	[Request(66)]
	string SmashEgg(Conn c, PlayerRecord p, byte[] body)
	{
		Rechargeeggdata[] rows = SingletonTable<RechargeeggdataManager>.Instance.GetAllItem();
		int total = 0;
		foreach (Rechargeeggdata r in rows) total += r.weight;
		if (p.chargeEggNum <= 0 || total <= 0) {
			Send(c, 10095, 0, new s2c_charge_egg { chargeEggNum = p.chargeEggNum });
			return "10095 (refused: " + p.chargeEggNum + " eggs)";
		}
		int pick = activityRandom.Next(total);
		Rechargeeggdata row = rows[0];
		foreach (Rechargeeggdata r in rows) {
			if (pick < r.weight) { row = r; break; }
			pick -= r.weight;
		}
		p.chargeEggNum--;
		List<stReward> got = GiveCells(p, row.reward);
		Send(c, 10014, 0, p.Token());
		Send(c, 10058, 0, p.Materials());
		Send(c, 10095, 0, new s2c_charge_egg { chargeEggNum = p.chargeEggNum });
		Send(c, 10092, 0, new s2c_general_reward { count = (uint)got.Count, rewards = got.ToArray() });
		return "egg " + row.id + " smashed: 10014 gold " + p.gold + " diamond " + p.diamond + ", 10058, 10095 " + p.chargeEggNum + " left, 10092";
	}

	// The next 6YuanPack tier, once the money charged reaches its need.
	[Request(67)]
	string GetPackTier(Conn c, PlayerRecord p, byte[] body)
	{
		OneYuanPackData row = SingletonTable<OneYuanPackDataManager>.Instance.GetItem(p.packAwardIndex + 1);
		if (row == null || p.packChargeRmb < row.need) {
			Send(c, 10094, 0, new s2c_1yuan_info { chargeRmb = p.packChargeRmb, awardIndex = p.packAwardIndex });
			return "10094 (refused: " + p.packChargeRmb + " rmb charged, tier " + (p.packAwardIndex + 1) + ")";
		}
		List<stReward> got = GiveCells(p, row.give);
		p.packAwardIndex++;
		return "tier " + row.id + ": " + SendRewards(c, p, got) + ", 10094 " + SendPackInfo(c, p);
	}

	string SendPackInfo(Conn c, PlayerRecord p)
	{
		Send(c, 10094, 0, new s2c_1yuan_info { chargeRmb = p.packChargeRmb, awardIndex = p.packAwardIndex });
		return "awardIndex " + p.packAwardIndex;
	}

	string SendRewards(Conn c, PlayerRecord p, List<stReward> got)
	{
		Send(c, 10014, 0, p.Token());
		Send(c, 10058, 0, p.Materials());
		Send(c, 10092, 0, new s2c_general_reward { count = (uint)got.Count, rewards = got.ToArray() });
		return "10014 gold " + p.gold + " diamond " + p.diamond + ", 10058, 10092";
	}

	// The 1-yuan pack (1YuanPack row 1), once it is paid (charged 1) and not yet taken (then 2).
	[Request(75)]
	string GetOneYuanPack(Conn c, PlayerRecord p, byte[] body)
	{
		OneYuanPack1 row = SingletonTable<OneYuanPack1Manager>.Instance.GetItem(1);
		if (row == null || p.oneYuanCharged != 1) {
			Send(c, 10104, 0, new s2c_1yuan_charge { charged = p.oneYuanCharged });
			return "10104 (refused: charged " + p.oneYuanCharged + ")";
		}
		List<stReward> got = GiveCells(p, row.give);
		p.oneYuanCharged = 2;
		string sent = SendRewards(c, p, got);
		Send(c, 10104, 0, new s2c_1yuan_charge { charged = p.oneYuanCharged });
		return "1-yuan pack: " + sent + ", 10104 charged 2";
	}

	// A dailycharge tier, once the money charged reaches its need; bit id of the state marks it taken.
	[Request(76)]
	string GetDailyChargeReward(Conn c, PlayerRecord p, byte[] body)
	{
		int id = GenericParser.GenericsDecode<c2s_get_daily_charge_reward>(body).id;
		Dailycharge row = SingletonTable<DailychargeManager>.Instance.GetItem(id);
		if (row == null || id < 0 || id > 30 || p.dailyChargeRmb < row.need || (p.dailyChargeState & (1 << id)) != 0) {
			Send(c, 10105, 0, new s2c_daily_charge { rmb = p.dailyChargeRmb, state = p.dailyChargeState });
			return "10105 (refused: tier " + id + ", " + p.dailyChargeRmb + " rmb charged)";
		}
		List<stReward> got = GiveCells(p, row.reward);
		p.dailyChargeState |= 1 << id;
		string sent = SendRewards(c, p, got);
		Send(c, 10105, 0, new s2c_daily_charge { rmb = p.dailyChargeRmb, state = p.dailyChargeState });
		return "tier " + id + ": " + sent + ", 10105 state " + p.dailyChargeState;
	}

	// The daily first-charge reward (dailyfirstcharge row 1), once today's charge is done (state 1; then 2).
	[Request(79)]
	string GetDailyFirstCharge(Conn c, PlayerRecord p, byte[] body)
	{
		Dailyfirstcharge row = SingletonTable<DailyfirstchargeManager>.Instance.GetItem(1);
		if (row == null || p.dailyFirstChargeState != 1) {
			Send(c, 10110, 0, new s2c_daily_first_charge { state = p.dailyFirstChargeState });
			return "10110 (refused: state " + p.dailyFirstChargeState + ")";
		}
		List<stReward> got = GiveCells(p, row.reward);
		p.dailyFirstChargeState = 2;
		string sent = SendRewards(c, p, got);
		Send(c, 10110, 0, new s2c_daily_first_charge { state = p.dailyFirstChargeState });
		return "daily first charge: " + sent + ", 10110 state 2";
	}

	// The growfound row of that level: its diamonds, once the fund is bought and the level reached.
	[Request(74)]
	string GetGrowFound(Conn c, PlayerRecord p, byte[] body)
	{
		int level = GenericParser.GenericsDecode<c2s_get_grow_found>(body).level;
		Growfound row = SingletonTable<GrowfoundManager>.Instance.GetItem(level);
		int bit = level % 5 == 0 && level > 0 ? 1 << (level / 5 - 1) : 0;
		if (row == null || bit == 0 || p.growFoundBought == 0 || p.level < level || (p.growFoundState & bit) != 0) {
			Send(c, 10102, 0, new s2c_grow_found { foundstate = p.growFoundState, areadlybuy = p.growFoundBought });
			return "10102 (refused: level " + level + ", bought " + p.growFoundBought + ")";
		}
		List<stReward> got = GiveCells(p, "2,0," + row.diamond);
		p.growFoundState |= bit;
		string sent = SendRewards(c, p, got);
		Send(c, 10102, 0, new s2c_grow_found { foundstate = p.growFoundState, areadlybuy = p.growFoundBought });
		return "fund level " + level + ": " + sent + ", 10102 state " + p.growFoundState;
	}
}
