/*
 * Reads the "shop_convert" table and filters its rows by ItemType into new lists; both queries
 * keep table order and rescan GetAllItem on each call.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoldShopDataManager : TableManager<GoldShopData,GoldShopDataManager>
{
	public override string TableName()
	{
		return "shop_convert";
	}
	
	public List<GoldShopData> GetTypeData(int _Type)
	{
       List<GoldShopData> result = new List<GoldShopData>();
       GoldShopData[] allItems = GetAllItem();
       for (int i=0; i<  allItems.Length ; i++)
       {
		    if (allItems[i].ItemType == _Type)
		    {
		        result.Add(allItems[i]);
		    }
       }
       return result;
	}
	
	public List<GoldShopData> GetDiamondData()
	{
       List<GoldShopData> result = new List<GoldShopData>();
       GoldShopData[] allItems = GetAllItem();
       int count = 0;
       for (int i = 0; i < allItems.Length; i++)
       {
           // count reaches 7 after the seventh ItemType 1 row, after which every remaining row is
           // skipped, so at most seven rows are returned.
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
