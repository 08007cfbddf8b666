/*
 * Same queries as GoldShopDataManager, run over the "shop_convert_ios" table and its
 * GoldShopData_IOS rows, each building a new list in table order.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoldShopDataManager_IOS : TableManager<GoldShopData_IOS,GoldShopDataManager_IOS>
{
	public override string TableName()
	{
		return "shop_convert_ios";
	}
	
	public List<GoldShopData_IOS> GetTypeData(int _Type)
	{
       List<GoldShopData_IOS> result = new List<GoldShopData_IOS>();
       GoldShopData_IOS[] allItems = GetAllItem();
       for (int i=0; i<  allItems.Length ; i++)
       {
		    if (allItems[i].ItemType == _Type)
		    {
		        result.Add(allItems[i]);
		    }
       }
       return result;
	}
	
	public List<GoldShopData_IOS> GetDiamondData()
	{
       List<GoldShopData_IOS> result = new List<GoldShopData_IOS>();
       GoldShopData_IOS[] allItems = GetAllItem();
       int count = 0;
       for (int i = 0; i < allItems.Length; i++)
       {
           // Once seven ItemType 1 rows are added count is 7, the test passes and every later row
           // is skipped, so the list never exceeds seven entries.
           if (count > 6) continue;
           
		    if (allItems[i].ItemType == 1)
		    {
                count++;
                result.Add(allItems[i]);
            }
       }
       return result;
	}
}
