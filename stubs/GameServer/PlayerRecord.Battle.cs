// Plain stand-in of the game's servers (HTTP text files, login server, game server) on 127.0.0.1.
// The record's battle state: the battle the player is in;
// the first car a new account chooses after the tutorial.
using System;
using System.Net;
using ZalviTix;

public partial class PlayerRecord
{
	public int battleId;        // the battle room (s2c_enterbattle.roomid) the player is in, 0: none
	public IPEndPoint udp;      // where the client's position packets come from
	public int battles;         // battles finished

	// The car chosen (carid, roleid set from c2s_choose_car) joins the garage with its driver: the
	// fitting of that role (type 1, the driver) first among its fittings, as the client reads it.
	public stMyCar ChooseFirstCar()
	{
		stMyCar car = FindCar(carid) ?? AddCar(carid, regtime);
		FittingData driver = Array.Find(SingletonTable<FittingDataManager>.Instance.GetAllItem(), f => f.type == 1 && f.role == roleid);
		if (driver != null && Array.IndexOf(car.fittings, driver.id) < 0) {
			int[] fittings = new int[car.fittings.Length + 1];
			fittings[0] = driver.id;
			car.fittings.CopyTo(fittings, 1);
			car.fittings = fittings;
			car.count = (uint)fittings.Length;
		}
		return car;
	}
}
