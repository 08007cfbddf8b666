// Plain stand-in of the game's servers (HTTP text files, login server, game server) on 127.0.0.1.
// Replies of the garage jobs: car shop (buy a car), my cars (list, battle car), car and skill
// level-up, car exchange (assemble a car from parts, sell parts) and the parts shop (fittings).
// Prices and costs come from the game's own tables (carshop, carlevel, skill, carconvert, fitting).
using System;
using ZalviTix;

public partial class GameServer
{
	const uint GarageNoGold = 5;        // "not enough gold" prompt
	const uint GarageNoDiamond = 6;     // "not enough diamonds" prompt
	const uint GarageCarBought = 1001;  // purchase done (CarsShopCtrl.OnBuySucceed)
	const uint GaragePartsSold = 1006;  // CarExchangeCtrl.OnSellOutSucceed

	static int Now() { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }

	string Refuse(Conn c, uint msgId, uint err, string why)
	{
		Send(c, msgId, err, null);
		return "err " + err + " (" + why + ")";
	}

	// Pushed after the real login: the cars and fittings the garage windows read from the player.
	[Request(1)]
	string AfterLoginGarage(Conn c, PlayerRecord p, byte[] body)
	{
		Send(c, 11002, 0, p.MyCars());
		Send(c, 10057, 0, p.MyFittings());
		return ", 11002 " + p.Garage().Count + " cars, 10057 " + p.fittingsOwned.Count + " fittings";
	}

	[Request(106)]
	string GetMyCars(Conn c, PlayerRecord p, byte[] body)
	{
		Send(c, 10058, 0, p.Materials());
		Send(c, 11002, 0, p.MyCars());
		return "10058 materials, 11002 s2c_syn_my_car " + p.Garage().Count + " cars";
	}

	// A carshop row: tokenType 0 gold, else diamonds; price * discount / 100, truncated.
	[Request(101)]
	string BuyCar(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_buycar req = GenericParser.GenericsDecode<c2s_buycar>(body);
		CarShop row = SingletonTable<CarShopManager>.Instance.GetItemByCarId(req.carid);
		if (row == null || row.purchase != 1) return Refuse(c, 101, ErrNotServed, "car " + req.carid + " not on sale");
		if (p.FindCar(row.carid) != null) return Refuse(c, 101, ErrNotServed, "car " + row.carid + " already owned");
		int price = row.discount != 100 ? (int)(row.price * row.discount / 100f) : row.price;
		if (!p.Pay(row.tokenType == 0 ? 0 : 1, price)) {
			return Refuse(c, 101, row.tokenType == 0 ? GarageNoGold : GarageNoDiamond, price + (row.tokenType == 0 ? " gold" : " diamonds") + " needed");
		}
		p.AddCar(row.carid, Now());
		Send(c, 10014, 0, p.Token());
		Send(c, 11002, 0, p.MyCars());
		Send(c, 101, GarageCarBought, null);
		return "car " + row.carid + " for " + price + ": 10014 gold " + p.gold + " diamond " + p.diamond + ", 11002 " + p.Garage().Count + " cars, err " + GarageCarBought;
	}

	[Request(102)]
	string GoBattleCar(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_gobattler req = GenericParser.GenericsDecode<c2s_gobattler>(body);
		if (p.FindCar(req.carid) == null) return Refuse(c, 102, ErrNotServed, "car " + req.carid + " not owned");
		p.carid = req.carid;
		Send(c, 11004, 0, new syn_car_out { carid = req.carid });
		return "11004 syn_car_out " + req.carid;
	}

	// The carlevel row of the next level: materialA/B/C "id,count" and gold.
	[Request(117)]
	string CarLevelUp(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_car_levelup req = GenericParser.GenericsDecode<c2s_car_levelup>(body);
		stMyCar car = p.FindCar(req.carid);
		if (car == null) return Refuse(c, 117, ErrNotServed, "car " + req.carid + " not owned");
		CarlevelConfig next = SingletonTable<CarlevelDataManager>.Instance.GetItem(car.level + 1);
		if (next == null) return Refuse(c, 117, ErrNotServed, "car " + car.carid + " at the top level " + car.level);
		if (p.gold < next.gold) return Refuse(c, 117, GarageNoGold, next.gold + " gold needed");
		if (!p.PayMaterials(next.gold, next.materialA, next.materialB, next.materialC)) return Refuse(c, 117, ErrNotServed, "materials short");
		car.level++;
		PlayerRecord.SetStats(car);
		Send(c, 10014, 0, p.Token());
		Send(c, 10058, 0, p.Materials());
		Send(c, 10062, 0, new s2c_syn_car_levelup { car = car });
		return "car " + car.carid + " level " + car.level + ": 10014 gold " + p.gold + ", 10058, 10062";
	}

	// The skill row's nextlevel row: its materialA/B/C and gold; the car's slot takes the next id.
	[Request(118)]
	string CarSkillLevelUp(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_car_skill_levelup req = GenericParser.GenericsDecode<c2s_car_skill_levelup>(body);
		stMyCar car = p.FindCar(req.carid);
		if (car == null || (car.skill1Level != req.skillid && car.skill2Level != req.skillid)) return Refuse(c, 118, ErrNotServed, "no skill " + req.skillid + " on car " + req.carid);
		SkillConfig cur = SingletonTable<SkillConfigManager>.Instance.GetItem(req.skillid);
		SkillConfig next = cur != null ? SingletonTable<SkillConfigManager>.Instance.GetItem(cur.nextlevel) : null;
		if (next == null) return Refuse(c, 118, ErrNotServed, "skill " + req.skillid + " at the top level");
		if (p.gold < next.gold) return Refuse(c, 118, GarageNoGold, next.gold + " gold needed");
		if (!p.PayMaterials(next.gold, next.materialA, next.materialB, next.materialC)) return Refuse(c, 118, ErrNotServed, "materials short");
		if (car.skill1Level == req.skillid) car.skill1Level = next.ID;
		else car.skill2Level = next.ID;
		Send(c, 10014, 0, p.Token());
		Send(c, 10058, 0, p.Materials());
		Send(c, 10063, 0, new s2c_syn_car_skill_up { skillid = next.ID });
		return "car " + car.carid + " skill " + req.skillid + " -> " + next.ID + ": 10014 gold " + p.gold + ", 10058, 10063";
	}

	static string[] Parts(CarConvert row)
	{
		return new string[] { row.convertHead + ",1", row.convertBody + ",1", row.convertTail + ",1", row.convertChair + ",1", row.convertTire + ",1", row.convertLamp + ",1" };
	}

	// One of each of the six parts of the carconvert row and its convertGold make the car.
	[Request(48)]
	string ConvertCar(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_convert_car req = GenericParser.GenericsDecode<c2s_convert_car>(body);
		CarConvert row = SingletonTable<CarConvertManager>.Instance.GetItem(req.carid);
		if (row == null) return Refuse(c, 48, ErrNotServed, "no carconvert row " + req.carid);
		if (p.FindCar(req.carid) != null) return Refuse(c, 48, ErrNotServed, "car " + req.carid + " already owned");
		if (p.gold < row.convertGold) return Refuse(c, 48, GarageNoGold, row.convertGold + " gold needed");
		if (!p.PayMaterials(row.convertGold, Parts(row))) return Refuse(c, 48, ErrNotServed, "parts short");
		stMyCar car = p.AddCar(req.carid, Now());
		Send(c, 10014, 0, p.Token());
		Send(c, 10058, 0, p.Materials());
		Send(c, 11002, 0, p.MyCars());
		Send(c, 10064, 0, new s2c_syn_convert_car { car = car });
		return "car " + car.carid + " assembled: 10014 gold " + p.gold + ", 10058, 11002, 10064";
	}

	// One of each of the six parts sell for the row's saleGold.
	[Request(49)]
	string SellParts(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_convert_gold req = GenericParser.GenericsDecode<c2s_convert_gold>(body);
		CarConvert row = SingletonTable<CarConvertManager>.Instance.GetItem(req.carid);
		if (row == null) return Refuse(c, 49, ErrNotServed, "no carconvert row " + req.carid);
		if (!p.PayMaterials(0, Parts(row))) return Refuse(c, 49, ErrNotServed, "parts short");
		p.gold += row.saleGold;
		Send(c, 10014, 0, p.Token());
		Send(c, 10058, 0, p.Materials());
		Send(c, 49, GaragePartsSold, null);
		return "parts of " + req.carid + " sold for " + row.saleGold + ": 10014 gold " + p.gold + ", 10058, err " + GaragePartsSold;
	}

	[Request(112)]
	string GetFittings(Conn c, PlayerRecord p, byte[] body)
	{
		Send(c, 10057, 0, p.MyFittings());
		return "10057 s2c_syn_my_fitting " + p.fittingsOwned.Count;
	}

	// A fitting row on sale: token 0 gold, else diamonds; day 0 forever, else that many days.
	[Request(114)]
	string BuyFitting(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_buy_fitting req = GenericParser.GenericsDecode<c2s_buy_fitting>(body);
		FittingData row = SingletonTable<FittingDataManager>.Instance.GetItem(req.fittingid);
		if (row == null || row.insale != 1) return Refuse(c, 114, ErrNotServed, "fitting " + req.fittingid + " not on sale");
		if (p.fittingsOwned.Exists(f => f.id == row.id)) return Refuse(c, 114, ErrNotServed, "fitting " + row.id + " already owned");
		int price = row.discount != 100 ? (int)(row.price * row.discount / 100f) : row.price;
		if (!p.Pay(row.token == 0 ? 0 : 1, price)) return Refuse(c, 114, row.token == 0 ? GarageNoGold : GarageNoDiamond, price + (row.token == 0 ? " gold" : " diamonds") + " needed");
		stMyFitting fit = new stMyFitting { id = row.id, type = row.type, deadline = row.day * 86400, carid = 0 };
		p.fittingsOwned.Add(fit);
		if (row.day > 0) p.fittingEnds[row.id] = Now() + fit.deadline;
		Send(c, 10014, 0, p.Token());
		Send(c, 10059, 0, new s2c_syn_buy_fitting { fit = fit });
		return "fitting " + row.id + " for " + price + ": 10014 gold " + p.gold + " diamond " + p.diamond + ", 10059";
	}

	static void Unfit(PlayerRecord p, stMyFitting fit)
	{
		stMyCar on = fit.carid != 0 ? p.FindCar(fit.carid) : null;
		if (on != null) {
			on.fittings = Array.FindAll(on.fittings, id => id != fit.id);
			on.count = (uint)on.fittings.Length;
		}
		fit.carid = 0;
	}

	// A car carries one fitting a type: the one it had of that type comes off.
	[Request(115)]
	string LoadFitting(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_load_fitting req = GenericParser.GenericsDecode<c2s_load_fitting>(body);
		stMyCar car = p.FindCar(req.carid);
		stMyFitting fit = p.fittingsOwned.Find(f => f.id == req.fittingid);
		if (car == null || fit == null) return Refuse(c, 115, ErrNotServed, "car " + req.carid + " or fitting " + req.fittingid + " not owned");
		Unfit(p, fit);
		foreach (stMyFitting other in p.fittingsOwned.FindAll(f => f.carid == car.carid && f.type == fit.type)) Unfit(p, other);
		fit.carid = car.carid;
		int[] ids = new int[car.fittings.Length + 1];
		car.fittings.CopyTo(ids, 0);
		ids[ids.Length - 1] = fit.id;
		car.fittings = ids;
		car.count = (uint)ids.Length;
		Send(c, 10057, 0, p.MyFittings());
		Send(c, 10060, 0, new s2c_syn_load_fit { car = car, fit = fit });
		return "fitting " + fit.id + " on car " + car.carid + ": 10057, 10060";
	}

	[Request(116)]
	string UnloadFitting(Conn c, PlayerRecord p, byte[] body)
	{
		c2s_unload_fitting req = GenericParser.GenericsDecode<c2s_unload_fitting>(body);
		stMyCar car = p.FindCar(req.carid);
		stMyFitting fit = p.fittingsOwned.Find(f => f.id == req.fittingid && f.carid == req.carid);
		if (car == null || fit == null) return Refuse(c, 116, ErrNotServed, "fitting " + req.fittingid + " not on car " + req.carid);
		Unfit(p, fit);
		Send(c, 10061, 0, new s2c_syn_unload_fit { car = car, fit = fit });
		return "fitting " + fit.id + " off car " + car.carid + ": 10061";
	}
}
