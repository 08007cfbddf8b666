/// <summary>
/// Defines one row of the "userlevel" table, keyed by the level itself, with its exp value, gold
/// bonus and reward string; the manager only supplies the table name.
/// </summary>
public class UserLevelData : ITableItem
{
	public int level;  //等级
	public int exp;  //最大经验
	public int addgold;  //加金币
	public string reward;  //道具经验
	
	public int Key() { return level; }
}

public class UserLevelConfigManager : TableManager<UserLevelData, UserLevelConfigManager>
{
	public override string TableName() { return "userlevel"; }
}
