/*
 * Table manager for BattlehonorData rows, naming its table battlehonor through TableName.
 */
using UnityEngine;

public class BattlehonorDataManager : TableManager<BattlehonorData, BattlehonorDataManager>
{
	public  BattlehonorDataManager()
	{

	}

	public override string TableName()
	{
		return "battlehonor";
	}
}
