/*
 * Defines one row of the "wantstrong" table, keyed by id, holding an icon, text, a target UI id
 * and tab id, and lets the manager filter rows by type.
 */
using System.Collections.Generic;
public class WantstrongData : ITableItem
{
	public int id;  //编号
	public int type;  //类型
	public string icon;  //图标
	public string name;  //名称
	public string info;  //描述
	public int uiid;  //界面ID点击后打开
	public int toggleid;  //界面内的页签ID

	public int Key() { return id; }
}

public class WantstrongManager : TableManager<WantstrongData, WantstrongManager>
{

	public override string TableName() { return "wantstrong"; }
	
	/// <summary>
	/// Builds a new list on each call holding every row whose type matches, in GetAllItem order, so
	/// an unmatched type returns an empty list.
	/// </summary>
	public List<WantstrongData> GetListItem(int type)
	{
		List<WantstrongData> list = new List<WantstrongData>();
		WantstrongData[] item = GetAllItem();
		if (item == null && item.Length <=0)
		{
			return  null;
		}
		for (int i=0; i<item.Length; ++i)
		{
			if (item[i].type == type)
			{
				list.Add(item[i]);
			}
		}
		return  list;
	}
}
