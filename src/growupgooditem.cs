/*
 * One row of a level-reward list. Init fills up to as many reward slots as the reward string has
 * entries, and chooses among three button states: claim, received or locked. Each entry's type
 * code decides where its label and icon come from: fixed text and sprite for some types, the
 * material, fitting or bumper-car tables for others. Start hooks the claim button, whose click
 * sends a reward request for the stored level and reports the row text to analytics. Init must run
 * before a click, because the click handler reads the data it stores.
 */
using UnityEngine;
using System.Collections.Generic;

public class growupgooditem : MonoBehaviour
{
    [SerializeField]
    private UILabel info;
    /// <summary>
    /// Reward slots, filled by index in entry order. The list needs at least as many entries as the
    /// reward string has, and slots past that count are not hidden here.
    /// </summary>
    [SerializeField]
    private List<GameObject> _Items;
    /// <summary>
    /// Exactly one of these three objects is shown after InitType is called with 0, 1 or 2.
    /// </summary>
    [SerializeField]
    private GameObject agreebtn;
    [SerializeField]
    private GameObject received;
    [SerializeField]
    private GameObject noagree;

    /// <summary>
    /// Row data kept by Init for AgreeClick.
    /// </summary>
    GrowData data;
    void Start()
    {
        UIEventListener.Get(agreebtn).onClick = AgreeClick;
    }

    /// <summary>
    /// Sends the reward request for this row's level, then logs participation with the row's label
    /// text.
    /// </summary>
    private void AgreeClick(GameObject go)
    {
        ZalviTix.NetRequest.Send_Get_Level_Reward(data.level);
        ReYunAnalytics.SetActivityParticipation("活动", info.text, "1");
    }

    /// <summary>
    /// The reward string holds entries separated by ';' and fields separated by ','. Each entry is
    /// type, id, count. For example, "1,0,500;3,12,2" fills slot 0 as type 1 with count 500, and
    /// slot 1 from material 12 with count 2. A field that isn't an integer makes int.Parse throw.
    /// level is a bitmask of rows already received.
    /// </summary>
    public void Init(GrowData _data, int level)
    {
        data = _data;
        info.text = "等级达到" + data.level + "级";

        string[] rewarddata = _data.reward.Split(';');
        for (int j = 0; j < rewarddata.Length; j++)
        {
            string[] rewarddata1 = rewarddata[j].Split(',');
            int type = int.Parse(rewarddata1[0]);
            int material_id = int.Parse(rewarddata1[1]);
            int num = int.Parse(rewarddata1[2]);

            _Items[j].SetActive(true);
            // Types 2, 8 and 1 use a fixed label prefix and sprite name. Types 3/4, 5 and 6 read
            // name and icon from their table. If the lookup returns null, the slot is shown but
            // its label and icon are left as they were. Other types also leave the slot's contents
            // unchanged.
            if (type == 2)
            {
                _Items[j].transform.FindChild("num").GetComponent<UILabel>().text = "钻石x" + num;
                _Items[j].transform.FindChild("icon").GetComponent<UISprite>().spriteName = "4";
            }
            else if (type == 3 || type == 4)
            {
                MaterialData mdata = SingletonTable<MaterialDataManager>.Instance.GetItem(material_id);
                if (mdata != null)
                {
                    _Items[j].transform.FindChild("num").GetComponent<UILabel>().text = mdata.name + "x" + num;
                    _Items[j].transform.FindChild("icon").GetComponent<UISprite>().spriteName = mdata.icon;
                }
            }
            else if (type == 8)
            {
                _Items[j].transform.FindChild("num").GetComponent<UILabel>().text = "徽章x" + num;
                _Items[j].transform.FindChild("icon").GetComponent<UISprite>().spriteName = "6";
            }           
            else if (type == 1)
            { 
                _Items[j].transform.FindChild("num").GetComponent<UILabel>().text = "金币x" + num;
                _Items[j].transform.FindChild("icon").GetComponent<UISprite>().spriteName = "5";
            }
            else if (type == 5)
            {
                FittingData fdata = SingletonTable<FittingDataManager>.Instance.GetItem(material_id);
                if (fdata != null)
                {
                    _Items[j].transform.FindChild("num").GetComponent<UILabel>().text = fdata.name + "x" + num;
                    _Items[j].transform.FindChild("icon").GetComponent<UISprite>().spriteName = fdata.icon;
                }
            }
            else if (type == 6)
            {
                BumperCarAttribute badata = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(material_id);
                if (badata != null)
                {
                    _Items[j].transform.FindChild("num").GetComponent<UILabel>().text =badata.name + "x" + num;
                    _Items[j].transform.FindChild("icon").GetComponent<UISprite>().spriteName =badata.UIItemIcon;
                }
            }
        }
        // Once the player's level reaches the row's level, the bit for that row decides the state:
        // level 5 uses bit 1, 10 uses 2, 15 uses 4, and so on up to 35 with 64. For example, with
        // mask 5 the level-15 row shows received (5 & 4 = 4), and the level-10 row shows claim (5
        // & 2 = 0). A reached row level outside 5–35 in steps of 5 leaves the buttons as they
        // were.
        if (CoreGame.Instance.ClientPlayerInstance.level >= _data.level)
        {
                if (_data.level == 5)
                {
                    if ((level & 1) != 0)
                    {
                        InitType(1);
                    }
                    else
                    {
                        InitType(0);
                    }
                }
                if (_data.level == 10)
                {
                    if ((level & 2) != 0)
                    {
                        InitType(1);
                    }
                    else
                    {
                        InitType(0);
                    }
                }
                if (_data.level == 15)
                {
                    if ((level & 4) != 0)
                    {
                        InitType(1);
                    }
                    else
                    {
                        InitType(0);
                    }
                }
                if (_data.level == 20)
                {
                    if ((level & 8) != 0)
                    {
                        InitType(1);
                    }
                    else
                    {
                        InitType(0);
                    }
                }
                if (_data.level == 25)
                {
                    if ((level & 16) != 0)
                    {
                        InitType(1);
                    }
                    else
                    {
                        InitType(0);
                    }
                }
                if (_data.level == 30)
                {
                    if ((level & 32) != 0)
                    {
                        InitType(1);
                    }
                    else
                    {
                        InitType(0);
                    }
                }
                if (_data.level == 35)
                {
                    if ((level & 64) != 0)
                    {
                        InitType(1);
                    }
                    else
                    {
                        InitType(0);
                    }
                }
            
        }
        else
        {
            InitType(2);
        }
    }

    /// <summary>
    /// 0 shows the claim button, 1 the received mark, 2 the not-reached mark. Any other value
    /// changes nothing.
    /// </summary>
    void InitType(int _type)
    {
        if (_type == 0) {
            agreebtn.SetActive(true);
            received.SetActive(false);
            noagree.SetActive (false);
        } else if(_type == 1){
            agreebtn.SetActive(false);
            received.SetActive(true);
            noagree.SetActive (false);
        }
        else if (_type == 2)
        {
            agreebtn.SetActive(false);
            received.SetActive(false);
            noagree.SetActive(true);
        }
    }
}
