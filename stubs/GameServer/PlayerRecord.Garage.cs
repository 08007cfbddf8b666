// Plain stand-in of the game's servers (HTTP text files, login server, game server) on 127.0.0.1.
// The record's garage (cars with their level, skills and fittings; fittings owned) and the
// replies built from it. Stats come from the game's tables car_att/car_hp/car_mp/car_speed by level.
using System;
using System.Collections.Generic;
using ZalviTix;

public partial class PlayerRecord
{
	List<stMyCar> garage;
	public List<stMyFitting> fittingsOwned = new List<stMyFitting>();
	// When a fitting bought for some days runs out (unix seconds); fittings kept for ever are not here.
	public Dictionary<int, int> fittingEnds = new Dictionary<int, int>();

	// The cars owned; an account starts with the car of its record (carid).
	public List<stMyCar> Garage()
	{
		if (garage == null) {
			garage = new List<stMyCar>();
			AddCar(carid, regtime);
		}
		return garage;
	}

	public stMyCar FindCar(int id)
	{
		return Garage().Find(k => k.carid == id);
	}

	public stMyCar AddCar(int id, int buytime)
	{
		stMyCar car = new stMyCar { carid = id, level = 1, fittings = new int[0], buytime = buytime };
		BumperCarAttribute row = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(id);
		string[] skills = row != null ? row.skills.Split(',') : new string[0];
		if (skills.Length > 1) {
			car.skill1Level = int.Parse(skills[0]);
			car.skill2Level = int.Parse(skills[1]);
		}
		SetStats(car);
		Garage().Add(car);
		return car;
	}

	// The stats of the car's level, from the per-level tables (those of car_attribute when missing).
	public static void SetStats(stMyCar car)
	{
		BumperCarAttribute row = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(car.carid);
		car.baseHurt = Stat(SingletonTable<BumperCarAttManager>.Instance.GetItem(car.carid) != null ? SingletonTable<BumperCarAttManager>.Instance.getNum(car.carid, car.level) : -1, row != null ? row.playerbaseHurt : 0);
		car.baseHP = Stat(SingletonTable<BumperCarHpManager>.Instance.GetItem(car.carid) != null ? SingletonTable<BumperCarHpManager>.Instance.getNum(car.carid, car.level) : -1, row != null ? row.baseHP : 0);
		car.baseMP = Stat(SingletonTable<BumperCarMpManager>.Instance.GetItem(car.carid) != null ? SingletonTable<BumperCarMpManager>.Instance.getNum(car.carid, car.level) : -1, row != null ? row.baseMP : 0);
		car.baseSpeed = Stat(SingletonTable<BumperCarSpeedManager>.Instance.GetItem(car.carid) != null ? SingletonTable<BumperCarSpeedManager>.Instance.getNum(car.carid, car.level) : -1, row != null ? row.baseVel : 0);
	}

	static float Stat(int byLevel, float base_) { return byLevel >= 0 ? byLevel : base_; }

	public s2c_syn_my_car MyCars()
	{
		return new s2c_syn_my_car { cnt = (uint)Garage().Count, cars = Garage().ToArray() };
	}

	// deadline: the seconds left; a fitting whose time is over is gone (from its car too).
	public s2c_syn_my_fitting MyFittings()
	{
		int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		foreach (KeyValuePair<int, int> e in new List<KeyValuePair<int, int>>(fittingEnds)) {
			if (e.Value > now) continue;
			fittingsOwned.RemoveAll(f => f.id == e.Key);
			fittingEnds.Remove(e.Key);
		}
		foreach (stMyFitting f in fittingsOwned) if (fittingEnds.ContainsKey(f.id)) f.deadline = fittingEnds[f.id] - now;
		foreach (stMyCar car in Garage()) {
			car.fittings = Array.FindAll(car.fittings, id => fittingsOwned.Exists(f => f.id == id));
			car.count = (uint)car.fittings.Length;
		}
		return new s2c_syn_my_fitting { cnt = (uint)fittingsOwned.Count, fittings = fittingsOwned.ToArray() };
	}

	// Takes "id,count" cost entries (materialA/B/C cells) and gold when all are held; false otherwise.
	public bool PayMaterials(int goldCost, params string[] entries)
	{
		if (gold < goldCost) return false;
		foreach (string e in entries) {
			string[] f = e.Split(',');
			int have;
			materials.TryGetValue(int.Parse(f[0]), out have);
			if (have < int.Parse(f[1])) return false;
		}
		foreach (string e in entries) {
			string[] f = e.Split(',');
			int count = int.Parse(f[1]);
			if (count > 0) materials[int.Parse(f[0])] -= count;
		}
		gold -= goldCost;
		return true;
	}
}
