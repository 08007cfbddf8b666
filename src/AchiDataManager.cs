/*
 * Table manager for AchiData rows, naming its table achive through TableName.
 */
using UnityEngine;

public class AchiDataManager : TableManager<AchiData, AchiDataManager>
{
	public  AchiDataManager()
	{

	}

	public override string TableName()
	{
		return "achive";
	}
}
