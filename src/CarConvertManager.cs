/// <summary>
/// Reads the "carconvert" table once in its constructor, keeping every row in Alldatas and each
/// row's id at the same index in AllCarIds. ContainCarId does a linear scan of AllCarIds and
/// returns true on the first match, false otherwise.
/// </summary>
public class CarConvertManager : TableManager<CarConvert, CarConvertManager>
{	
	public int[] AllCarIds;
	
	public CarConvert[] Alldatas;
	
	public CarConvertManager()
	{
		Alldatas = GetAllItem();
		AllCarIds = new int[Alldatas.Length];
		for(int i = 0;i < Alldatas.Length; i++)
		{
			AllCarIds[i] = Alldatas[i].id;
		}
		
	}
	
	
	
	public override string TableName()
	{
		return "carconvert";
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
