/*
 * Shows one rank tier of a reward table: the rank label and a fixed set of reward slots filled
 * from a reward string. The string holds ';'-separated entries, each "type,id,count". InitData
 * turns one entry into a slot's label and icon, looking up the car, material or fitting table by
 * type, or using a fixed sprite and text for gold and diamonds.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 排名奖励区域的ITEM
/// </summary>
public class RankrewardItem : MonoBehaviour 
{
	[SerializeField]
	UILabel rank;
	/// <summary>
	/// Reward slots in display order; each slot needs a "Label" child with a UILabel and an "icon"
	/// child with a UISprite.
	/// </summary>
	[SerializeField]
	List<GameObject> ListObj;
	
	public void Init(RankRewardsData _rankRewards)
	{
		rank.text = "第" + _rankRewards.rank + "名";
		string[] s = _rankRewards.rewards.Split(';');
		// With at least as many entries as slots, the extra entries are dropped; e.g. 4 entries
		// and 3 slots show the first 3. With fewer, e.g. 2 entries and 3 slots, slots 0–1 are
		// filled and slot 2 is hidden.
		if( s.Length >= ListObj.Count)
		{
			for (int i = 0; i < ListObj.Count; ++i)
			{
				ListObj[i].SetActive(true);
				InitData(s[i], ListObj[i]);
			}
		}
		else
		{
			for ( int i = 0; i < s.Length; ++i)
			{
				ListObj[i].SetActive(true);
				InitData(s[i], ListObj[i]);
			}

			for ( int i = s.Length; i < ListObj.Count; ++i)
			{
				ListObj[i].SetActive(false);
			}
		}



	}

	void InitData(string str, GameObject obj)
	{
		// Fields are type (cast to eRewardType), id, and count, which stays text and becomes the
		// "x" suffix.
		string[] getstate = str.Split(',');
        eRewardType eType = (eRewardType)int.Parse(getstate[0]);
        int rewardID = int.Parse(getstate[1]);
        string Namecount = getstate[2];

        if (eType == eRewardType.eRewardCar)
        {
            BumperCarAttribute bumpercarAttribute = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(rewardID);
            // If the lookup finds no row, the slot keeps whatever label and icon it already had.
            if (bumpercarAttribute != null)
            {
                obj.transform.Find("Label").GetComponent<UILabel>().text = bumpercarAttribute.name + "x" + Namecount;
                obj.transform.Find("icon").GetComponent<UISprite>().spriteName = bumpercarAttribute.UIItemIcon;
            }
        }
        else if (eType == eRewardType.eRewardGold)
        {
            obj.transform.Find("Label").GetComponent<UILabel>().text = "金币x" + Namecount;
            obj.transform.Find("icon").GetComponent<UISprite>().spriteName = "5";
        }
        else if (eType == eRewardType.eRewardDiamond)
        {
            obj.transform.Find("Label").GetComponent<UILabel>().text = "钻石x" + Namecount;
            obj.transform.Find("icon").GetComponent<UISprite>().spriteName = "4";
        }
        else if (eType == eRewardType.eRewardMaterial)
        {
            MaterialData bumpercarAttribute = SingletonTable<MaterialDataManager>.Instance.GetItem(rewardID);
            if (bumpercarAttribute != null)
            {
				obj.transform.Find("Label").GetComponent<UILabel>().text = bumpercarAttribute.name + "x" + Namecount;
				obj.transform.Find("icon").GetComponent<UISprite>().spriteName = bumpercarAttribute.icon;
            }
        }
		else if (eType == eRewardType.eRewardComponent)
		{

			// Component rewards read the same material table as material rewards.
			MaterialData bumpercarAttribute = SingletonTable<MaterialDataManager>.Instance.GetItem(rewardID);
			if (bumpercarAttribute != null)
			{
				obj.transform.Find("Label").GetComponent<UILabel>().text = bumpercarAttribute.name + "x" + Namecount;
				obj.transform.Find("icon").GetComponent<UISprite>().spriteName = bumpercarAttribute.icon;
			}
		}
		else if (eType == eRewardType.eRewardFitting)
		{
			FittingData bumpercarAttribute = SingletonTable<FittingDataManager>.Instance.GetItem(rewardID);
			if (bumpercarAttribute != null)
			{
				obj.transform.Find("Label").GetComponent<UILabel>().text = bumpercarAttribute.name + "x" + Namecount;
				obj.transform.Find("icon").GetComponent<UISprite>().spriteName = bumpercarAttribute.icon;
			}
		}

    }

}
