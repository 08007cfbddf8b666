/*
 * Table manager for BuffData rows, naming its table buff through TableName.
 */
using UnityEngine;

public class BuffDataManager : TableManager<BuffData, BuffDataManager>
{
	public  BuffDataManager()
	{

	}

	public override string TableName()
	{
		return "buff";
	}
}
