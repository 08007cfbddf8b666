/*
 * Shows the growth fund activity: the player's level, a live or grey buy button from the server's
 * bought flag, and one reward row per Growfound table entry, each given the server message and its
 * entry. The live button asks the prompt box to confirm purchase 102.
 */
using UnityEngine;
using ZalviTix;
public class ActigrowthfundItem : MonoBehaviour {

	[SerializeField]
	private UnityEngine.GameObject   gotobuyBtn;
	
	[SerializeField]
	private UnityEngine.GameObject   gotobuygrayBtn;

	[SerializeField]
	private UILabel                  lblplayerlevel;

	[SerializeField]
	private UIGrid                   rewardGrid;
	
	private Growfound[]    growfounds;

	// Use this for initialization
	void Start () 
	{
        UIEventListener.Get(this.gotobuyBtn).onClick = OnGotobuy;
	}
	
	private void OnGotobuy(UnityEngine.GameObject go)
	{
		UISingleton<PromptboxCtrl>.Instance.OnRMBSureBuy(102);
	}
	
	public void Init(s2c_grow_found _s2c_grow_found)
	{
		lblplayerlevel.text = string.Format("{0}" , CoreGame.Instance.ClientPlayerInstance.level);
		
		// A null message leaves everything but the level label as it was.
		if(_s2c_grow_found == null) return;
		
		growfounds = SingletonTable<GrowfoundManager>.Instance.GetAllItem();
		
		if(growfounds == null) return;
		
		SetRewardState(_s2c_grow_found);
		
		SetRewardList(_s2c_grow_found);
		
		ActivityData  activitydata = SingletonTable<ActivityDataManager>.Instance.GetItem(8);
		if(activitydata != null)
			UISingleton<ActivityCtrl>.Instance.SetActiveTitle(activitydata.name);
	}
	
	private void SetRewardList(s2c_grow_found _s2c_grow_found)
	{
		// Child 0 is the template, so the grid needs at least one child. Rows reuse children in
		// order and clone only when they run out; null entries use no child. Five entries with
		// index 2 null and three children: entries 0,1,3 use children 0,1,2 and entry 4 clones a
		// fourth.
		GameObject growthfundreward = rewardGrid.transform.GetChild(0).gameObject;
		
		int activeObjCount =0;
		for(int i = 0; i< growfounds.Length ; i++)
		{
			if(growfounds[i] == null) continue;
			
			GameObject obj = null;
			if(rewardGrid.transform.childCount > activeObjCount)
			{
				obj = rewardGrid.transform.GetChild(activeObjCount).gameObject;
			}
			
			else
			{
				obj = Instantiate(growthfundreward);
				obj.transform.SetMountPoint(rewardGrid.transform);
			}
			
			if(!obj.activeInHierarchy)
			{
				obj.SetActive(true);
			}

			growthfundrewardItem growthitem = obj.GetComponent<growthfundrewardItem>();
			
			growthitem.Init(_s2c_grow_found , growfounds[i]);
			
			activeObjCount++;
		}
		
		rewardGrid.Reposition();
	}
	
	private void SetRewardState(s2c_grow_found _s2c_grow_found )
	{
		// areadlybuy 0 shows the live button, any other value the grey one.
		gotobuyBtn.SetActive(_s2c_grow_found.areadlybuy == 0);
		gotobuygrayBtn.SetActive(!(_s2c_grow_found.areadlybuy == 0));
	}
}
