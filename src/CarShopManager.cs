/// <summary>
/// Loads all "carshop" rows in the constructor into Datas and copies each row's carid into
/// AllCarIds at the same index. Lookups go by carid rather than the id key: GetItemByCarId returns
/// the first matching row or null, and ContainCarId returns true on the first match.
/// </summary>
public class CarShopManager : TableManager<CarShop, CarShopManager>
{
	public int[] AllCarIds;
	
	public CarShop[] Datas;
	
	public CarShopManager()
	{
        CarShop[] arr = GetAllItem();
        Datas = arr;
		AllCarIds = new int[arr.Length];
		for(int i = 0;i<arr.Length;i++)
		{
			AllCarIds[i] = arr[i].carid;
		}
		
	}
	
	public override string TableName()
	{
		return "carshop";
	}
	
	public CarShop GetItemByCarId(int carId)
	{
		for(int i = 0;i<Datas.Length;i++)
		{
			if(Datas[i].carid == carId)
			{
				return Datas[i];
			}
		}
		return null;
	}

	
	public bool ContainCarId(int carId)
	{
		for(int i = 0;i < AllCarIds.Length; i++)
		{
			if(AllCarIds[i] == carId)
			{
				return true;
			}
		}
		return false;
	}
}
