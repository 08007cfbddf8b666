/// <summary>
/// Defines one row of the "select_rolecar_info" table, keyed by ID, linking a car id and driver id
/// to a type name and four maximum stats; the manager only supplies the table name.
/// </summary>
public class SelectRolecarInfo : ITableItem
{
	public int ID;          //编号，唯一ID
	public int CarID;       //车ID
	public int PersonID;    //司机ID
	public string CarType;     //车的类型名字
	public int MaxBlood;    //血量
	public int MaxAttack;   //攻击
	public int MaxEnergy;   //能量
	public int MaxSpeed;    //速度

	public int Key() { return ID; }
}

public class SelectRolecarInfoManager : TableManager<SelectRolecarInfo, SelectRolecarInfoManager>
{
	public override string TableName() { return "select_rolecar_info"; }
}
