// Plain stand-in of the game's servers (HTTP text files, login server, game server) on 127.0.0.1.
// Replies of the shop jobs: material and component shop, lucky wheel, gold shop (gold for diamonds;
// real-money diamonds answer unpaid), first charge and week card. Prices and prizes come from the
// game's own tables (material, refresh_cost, roulette, roulette_cost, shop_convert_ios, weeklycard).
using System;
using System.Collections.Generic;
using ZalviTix;

public partial class GameServer
{
	const uint ErrNoGold = 5;      // "not enough gold" prompt
	const uint ErrNoDiamond = 6;   // "not enough diamonds" prompt
	const uint ErrBought = 1001;   // purchase done
	readonly Random shopRandom = new Random();

	// The record of an account (tests set up its state before logging in).
	public PlayerRecord Account(string account)
	{
		lock (byAccount) return byAccount[account];
	}

	// Pushed after the real login (with 10024/10001): the state the shop windows read on opening.
	[Request(1)]
	string AfterLoginShops(Conn c, PlayerRecord p, byte[] body)
	{
		Send(c, 10096, 0, new s2c_first_charge { state = p.firstChargeState });
		Send(c, 10098, 0, p.WeekCard());
		Send(c, 10058, 0, p.Materials());
		return ", 10096 s2c_first_charge " + p.firstChargeState + ", 10098 s2c_week_card state " + p.weekCardState + ", 10058 materials";
	}

	[Request(45)]
	string BuyMaterial(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_buy_material req = GenericParser.GenericsDecode<c2s_buy_material>(body);
		int materialId = req.itemid;
		stMaterialItem slot = null;
		if (req.isComponent == 1) {
			slot = p.materialShop.Find(s => s.itemid == req.itemid);
			if (slot == null || slot.purchased != 0) {
				Send(c, 45, ErrNotServed, null);
				return "err " + ErrNotServed + " (no such component on sale)";
			}
			materialId = slot.materialid;
		}
		MaterialData row = SingletonTable<MaterialDataManager>.Instance.GetItem(materialId);
		int num = Math.Max(1, req.num);
		if (row == null) {
			Send(c, 45, ErrNotServed, null);
			return "err " + ErrNotServed + " (no material " + materialId + ")";
		}
		int cost = row.price * row.discount / 100 * num;
		if (!p.Pay(row.token, cost)) {
			uint err = row.token == 0 ? ErrNoGold : ErrNoDiamond;
			Send(c, 45, err, null);
			return "err " + err + " (" + cost + " " + (row.token == 0 ? "gold" : "diamonds") + " needed)";
		}
		p.Give(3, materialId, num);
		if (slot != null) slot.purchased = 1;
		Send(c, 10014, 0, p.Token());
		Send(c, 10058, 0, p.Materials());
		if (slot != null) Send(c, 10065, 0, p.MaterialShop());
		Send(c, 45, ErrBought, null);
		return "10014 gold " + p.gold + " diamond " + p.diamond + ", 10058 material " + materialId + " x" + p.materials[materialId] + (slot != null ? ", 10065" : "") + ", err " + ErrBought;
	}

	[Request(47)]
	string RefreshMaterialShop(Conn c, PlayerRecord p, byte[] body)
	{
		RefreshCostData cost = SingletonTable<RefreshCostDataManager>.Instance.GetItem(p.materialRefreshNum + 1)
			?? SingletonTable<RefreshCostDataManager>.Instance.GetItem(SingletonTable<RefreshCostDataManager>.Instance.GetAllItem().Length);
		int price = cost != null ? cost.cost : 0;
		if (!p.Pay(1, price)) {
			Send(c, 47, ErrNoDiamond, null);
			return "err " + ErrNoDiamond + " (" + price + " diamonds needed)";
		}
		p.materialRefreshNum++;
		// New stock: the component rows (material type other than 0) in a random order, at most 6.
		List<MaterialData> rows = new List<MaterialData>();
		foreach (MaterialData m in SingletonTable<MaterialDataManager>.Instance.GetAllItem()) if (m.type != 0) rows.Add(m);
		p.materialShop.Clear();
		while (rows.Count > 0 && p.materialShop.Count < 6) {
			int i = shopRandom.Next(rows.Count);
			p.materialShop.Add(new stMaterialItem { itemid = p.materialShop.Count + 1, materialid = rows[i].id, purchased = 0 });
			rows.RemoveAt(i);
		}
		Send(c, 10014, 0, p.Token());
		Send(c, 10065, 0, p.MaterialShop());
		return "10014 diamond " + p.diamond + ", 10065 refresh " + p.materialRefreshNum + ", " + p.materialShop.Count + " items";
	}

	[Request(51)]
	string RouletteInfo(Conn c, PlayerRecord p, byte[] body)
	{
		s2c_syn_roulette_info info = p.RouletteInfo();
		Send(c, 10068, 0, info);
		return "10068 s2c_syn_roulette_info free " + info.isFree + " num " + info.rouletteNum;
	}

	[Request(50)]
	string RouletteDraw(Conn c, PlayerRecord p, byte[] body)
	{
		bool free = p.RouletteInfo().isFree == 1;
		RouletteCostData cost = null;
		if (!free) {
			// The row the client shows: paid draws + 1, past the table the row keyed Length - 1.
			cost = SingletonTable<RouletteCostDataManager>.Instance.GetItem(p.rouletteNum + 1)
				?? SingletonTable<RouletteCostDataManager>.Instance.GetItem(SingletonTable<RouletteCostDataManager>.Instance.GetAllItem().Length - 1);
			if (cost == null || !p.Pay(cost.type == 0 ? 0 : 1, cost.cost)) {
				uint err = cost != null && cost.type == 0 ? ErrNoGold : ErrNoDiamond;
				Send(c, 50, err, null);
				return "err " + err + " (draw not paid)";
			}
			p.rouletteNum++;
		}
		else {
			p.rouletteFreeAt = DateTime.UtcNow.Date.AddDays(1);   // one free draw a day
		}
		// A prize by the weights of the draw's currency (a free draw counts as gold).
		bool byDiamond = cost != null && cost.type != 0;
		RouletteData[] rows = SingletonTable<RouletteDataManager>.Instance.GetAllItem();
		int total = 0;
		foreach (RouletteData r in rows) total += byDiamond ? r.diamondweight : r.goldweight;
		RouletteData prize = null;
		int pick = total > 0 ? shopRandom.Next(total) : 0;
		foreach (RouletteData r in rows) {
			pick -= byDiamond ? r.diamondweight : r.goldweight;
			if (pick < 0) { prize = r; break; }
		}
		if (prize == null) {
			Send(c, 10014, 0, p.Token());
			Send(c, 10067, 0, new s2c_syn_roulette_item { cnt = 0, itemids = new int[0] });
			return "10014, 10067 no prize (empty roulette table)";
		}
		if (prize.type == 1) p.Give(1, 0, prize.itemcount);
		else p.Give(3, prize.itemid, prize.itemcount);
		Send(c, 10014, 0, p.Token());
		if (prize.type != 1) Send(c, 10058, 0, p.Materials());
		Send(c, 10067, 0, new s2c_syn_roulette_item { cnt = 1, itemids = new int[] { prize.id } });
		return (free ? "free" : "paid " + cost.cost) + " draw: 10014 gold " + p.gold + " diamond " + p.diamond + ", 10067 prize " + prize.id + " " + prize.name + " x" + prize.itemcount;
	}

	// Gold for diamonds: a shop_convert_ios row of ItemType 0 costs needNum diamonds for convertNum gold.
	[Request(19)]
	string BuyGold(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_recharge req = GenericParser.GenericsDecode<c2s_recharge>(body);
		GoldShopData_IOS row = SingletonTable<GoldShopDataManager_IOS>.Instance.GetItem(req.rechargeId);
		if (row == null || row.ItemType != 0) {
			Send(c, 19, ErrNotServed, null);
			return "err " + ErrNotServed + " (no gold row " + req.rechargeId + ")";
		}
		if (!p.Pay(1, row.needNum)) {
			Send(c, 19, ErrNoDiamond, null);
			return "err " + ErrNoDiamond + " (" + row.needNum + " diamonds needed, " + p.diamond + " held)";
		}
		p.gold += row.convertNum + row.giveNum;
		Send(c, 10014, 0, p.Token());
		return "10014 s2c_player_token gold " + p.gold + " diamond " + p.diamond;
	}

	// Real-money diamonds: the trade is opened and handed to the channel's billing, which never
	// reports it paid here; no diamonds are added.
	[Request(65)]
	string ApplyCharge(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_apply_charge req = GenericParser.GenericsDecode<c2s_apply_charge>(body);
		GoldShopData_IOS row = SingletonTable<GoldShopDataManager_IOS>.Instance.GetItem(req.rechargeId);
		if (row == null || row.ItemType != 1) {
			Send(c, 65, ErrNotServed, null);
			return "err " + ErrNotServed + " (no diamond row " + req.rechargeId + ")";
		}
		string trade = "T" + p.userid + "-" + (++p.trades);
		string info = "unpaid";
		Send(c, 10093, 0, new s2c_trade_no { buyid = row.id, transactionIdlen = (uint)trade.Length + 1, transactionId = trade, len = (uint)info.Length + 1, tradeInfo = info });
		return "10093 s2c_trade_no " + trade + " (unpaid: diamonds stay " + p.diamond + ")";
	}

	[Request(72)]
	string ActivateWeekCard(Conn c, PlayerRecord p, byte[] body)
	{
		if (p.weekCardState != 0) {
			Send(c, 10098, 0, p.WeekCard());
			return "10098 (already active, " + p.weekCardState + " days)";
		}
		if (!p.Pay(1, p.weekCardPrice)) {
			Send(c, 72, ErrNoDiamond, null);
			return "err " + ErrNoDiamond + " (" + p.weekCardPrice + " diamonds needed)";
		}
		p.weekCardState = 7;
		p.weekCardGotToday = 0;
		Send(c, 10014, 0, p.Token());
		Send(c, 10098, 0, p.WeekCard());
		return "10014 diamond " + p.diamond + ", 10098 week card 7 days";
	}

	// Today's reward: the weeklycard row of the card's day (8 - days left), entries "type,id,count;...".
	[Request(73)]
	string RewardWeekCard(Conn c, PlayerRecord p, byte[] body)
	{
		if (p.weekCardState == 0 || p.weekCardGotToday != 0) {
			Send(c, 10098, 0, p.WeekCard());
			return "10098 (nothing to take)";
		}
		Weeklycard row = SingletonTable<WeeklycardManager>.Instance.GetItem(8 - p.weekCardState);
		if (row != null) {
			foreach (string entry in row.reward.Split(';')) {
				string[] f = entry.Split(',');
				if (f.Length >= 3) p.Give(int.Parse(f[0]), int.Parse(f[1]), int.Parse(f[2]));
			}
		}
		p.weekCardGotToday = 1;
		Send(c, 10014, 0, p.Token());
		Send(c, 10058, 0, p.Materials());
		Send(c, 10098, 0, p.WeekCard());
		return "day " + (8 - p.weekCardState) + " reward: 10014 gold " + p.gold + " diamond " + p.diamond + ", 10058, 10098 gottoday 1";
	}
}
