/*
 * Builds one growupgooditem row per GrowData entry under a grid, plus the date, description and
 * title from activity table row 6. Rows are cached by GrowData level, so a later Init
 * reinitialises them with the new player level, while rowupgooditemList is rebuilt each time.
 * Destroy removes every listed row and empties both collections, so the next Init creates fresh
 * rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActigrowupgoodItem : MonoBehaviour {

	[SerializeField]
	private UIGrid growupgoodgrid;
	
	private UnityEngine.Object _growupgooditemItem;
	
	private string _growupgooditemName = "growupgooditem";

	public List<UnityEngine.GameObject> rowupgooditemList;

	[SerializeField]
	private UILabel  lblActivitycontent;
	
	[SerializeField]
	private UILabel  lblActivitydate;
	
	public Dictionary<int, growupgooditem> GameObjDic = new Dictionary<int, growupgooditem>();
	
	public void Init(int level)
	{
		GrowData[] growdatas = SingletonTable<GrowDataManager>.Instance.GetAllItem();
		
		if(rowupgooditemList != null)
		{
			rowupgooditemList.Clear();
		}
		
		else 
		{
			rowupgooditemList = new List<GameObject>();
		}
		
		for(int i = 0;  i < growdatas.Length ; i++)
		{
			LoadItemInfo(growdatas[i] , level);
		}
		
		SetUI();
	}
	
	
	private void SetUI()
	{
		ActivityData  activitydata = SingletonTable<ActivityDataManager>.Instance.GetItem(6);
		
		if(activitydata != null)
		{
			lblActivitydate.text    = string.Format ("{0}----{1}" , activitydata.begin, activitydata.end);
			lblActivitycontent.text = string.Format ("{0}" ,  activitydata.dscr);
			UISingleton<ActivityCtrl>.Instance.SetActiveTitle(activitydata.name);
		}
	}
	
	private void LoadItemInfo(GrowData _data , int level)
	{
		// A repeated level in the table reinitialises the same row and adds it to the list a
		// second time.
		if(GameObjDic.ContainsKey(_data.level))
		{
			GameObjDic[_data.level].Init(_data , level);
			
			rowupgooditemList.Add(GameObjDic[_data.level].gameObject);
		}
		
		else 
		{
			// If the prefab fails to load, this entry is skipped and gets no cache entry, so the
			// next Init tries again.
			GameObject  growupgooditemrefab = ResourceManager.LoadResource(ResourceManager.ResourceType.ResourceType_UI, _growupgooditemName) as GameObject;
			
			if(growupgooditemrefab != null)
			{
				GameObject   growupgooditemObj = Instantiate (growupgooditemrefab);
				// Local position, rotation and scale are reset after parenting so the clone starts
				// at the grid's origin before Reposition lays it out.
				growupgooditemObj.transform.parent = growupgoodgrid.transform;
				growupgooditemObj.transform.localPosition = Vector3.zero;
				growupgooditemObj.transform.localRotation = Quaternion.identity;
				growupgooditemObj.transform.localScale    = Vector3.one;
				
				growupgooditem      goodgrowitem = growupgooditemObj.GetComponent<growupgooditem>();
				goodgrowitem.Init(_data , level);
				GameObjDic.Add(_data.level , goodgrowitem);
				
				rowupgooditemList.Add(growupgooditemObj);
			}
		}
		growupgoodgrid.Reposition();
	}
	
	public void Destroy()
	{
		if(rowupgooditemList  != null){
			for(int  i = 0 ; i < rowupgooditemList.Count ; i++)
			{
				// This resolves to the one-argument UnityEngine.Object.Destroy, not to this
				// parameterless method.
				Destroy(rowupgooditemList[i]);
			}
			rowupgooditemList.Clear();
			rowupgooditemList = null;
		}
		
		GameObjDic.Clear();
		
		_growupgooditemItem = null;
	}
}
