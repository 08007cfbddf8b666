// Plain stand-in of the game's servers (HTTP text files, login server, game server) on 127.0.0.1.
// The record's shop state (materials, component stock, lucky wheel, gold shop, week card) and the
// replies built from it.
using System;
using System.Collections.Generic;
using ZalviTix;

public partial class PlayerRecord
{
	// Materials owned: material id -> count.
	public Dictionary<int, int> materials = new Dictionary<int, int>();
	// Lucky wheel: paid draws so far (roulette_cost row count+1 prices the next), next free draw.
	public int rouletteNum = 0;
	public DateTime rouletteFreeAt = DateTime.MinValue;
	// Diamond tiers bought once (s2c_first_charge.state bits); stays 0 here: nothing is ever paid.
	public int firstChargeState = 0;
	// Week card: 0 none, else days left (7..1); gottoday 1 once today's reward is taken.
	public int weekCardState = 0;
	public int weekCardGotToday = 0;
	public int weekCardPrice = 60;
	public int trades = 0;

	public s2c_player_token Token()
	{
		return new s2c_player_token { gold = gold, diamond = diamond, badge = badge };
	}

	public s2c_syn_my_material Materials()
	{
		List<stMaterial> list = new List<stMaterial>();
		foreach (KeyValuePair<int, int> m in materials) list.Add(new stMaterial { id = m.Key, num = m.Value });
		return new s2c_syn_my_material { cnt = (uint)list.Count, materials = list.ToArray() };
	}

	public s2c_syn_roulette_info RouletteInfo()
	{
		bool free = DateTime.UtcNow >= rouletteFreeAt;
		return new s2c_syn_roulette_info { isFree = free ? 1 : 0, freeTime = free ? 0 : (int)(rouletteFreeAt - DateTime.UtcNow).TotalSeconds, rouletteNum = rouletteNum };
	}

	public s2c_week_card WeekCard()
	{
		return new s2c_week_card { state = weekCardState, gottoday = weekCardGotToday, needgem = weekCardPrice };
	}

	// Pays `cost` in gold (token 0) or diamonds (else); false when short.
	public bool Pay(int token, int cost)
	{
		if (token == 0) {
			if (gold < cost) return false;
			gold -= cost;
		}
		else {
			if (diamond < cost) return false;
			diamond -= cost;
		}
		return true;
	}

	// A "type,id,count" reward entry: 1 gold, 2 diamonds, 3/4 a material (5 fittings, 6 cars not kept here).
	public void Give(int type, int id, int count)
	{
		if (type == 1) gold += count;
		else if (type == 2) diamond += count;
		else if (type == 3 || type == 4) {
			int n;
			materials.TryGetValue(id, out n);
			materials[id] = n + count;
		}
	}
}
