/*
 * Table manager for ActivityData rows, naming its table activity through TableName.
 */
using UnityEngine;

public class ActivityDataManager : TableManager<ActivityData, ActivityDataManager>
{
	public  ActivityDataManager()
	{

	}

	public override string TableName()
	{
		return "activity";
	}
}
