/*
 * Shows one cumulative recharge tier: the amount needed, the player's progress toward it, its
 * rewards in a grid and a claim button. Init records the tier id and passes the tier and the
 * server's charge state to SetUI. SetUI sets the button state and labels and parses the reward
 * list from the tier's reward string. The claim button, wired in Start, sends currId to the
 * server, and OnSpritebox shows or closes a reward popup built from the same parsed rewards.
 */
using UnityEngine;
using ZalviTix;

public class ActiTotalrewardItem : MonoBehaviour
{

    [SerializeField]
    private GameObject agreebtn;
    [SerializeField]
    private GameObject received;
    [SerializeField]
    private GameObject noagree;
    [SerializeField]
    private UILabel lblInfo;
    [SerializeField]
    private UILabel lblSlider;
    [SerializeField]
    private UIGrid itemGrid;


    /// <summary>
    /// Parsed rewards from the last SetUI call, one slot per ';'-separated entry of the reward
    /// string.
    /// </summary>
    RewardlstCtrl.RewardContent[] rewardContents;
  

    /// <summary>
    /// Tier id sent by the claim button; it is also the bit index checked in the server's claimed
    /// mask.
    /// </summary>
    int currId = 0;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(agreebtn).onClick = OnReward;
    }

    /// <summary>
    /// A state of true shows the reward list anchored at the pressed object, and false closes it;
    /// it returns early when there are no parsed rewards.
    /// </summary>
    void OnSpritebox(GameObject go, bool state)
    {
        if (rewardContents.Length == 0)
            return;
        if (state)
            UISingleton<RewardlstCtrl>.Instance.OnShow(rewardContents, go.transform);
        else
            UISingleton<RewardlstCtrl>.Instance.Close();
    }

    void OnReward(GameObject go)
    {
        NetRequest.Send_daily_charge_reward(currId);
    }

    public void Init(Dailycharge dailycharge,ZalviTix.s2c_daily_charge _s2c_daily_charge)
    {
        currId = dailycharge.id;
       
        SetUI(dailycharge, _s2c_daily_charge);
    }


    void SetBtnState(Dailycharge dailycharge,ZalviTix.s2c_daily_charge _s2c_daily_charge)
    {
        // Exactly one of the three objects ends up active: reached and unclaimed, reached and
        // claimed, or not reached.
        if (_s2c_daily_charge.rmb >= dailycharge.need)
        {
            // Bit id of the state mask marks a claimed tier. For id 3 the test is state & 8, so a
            // state of 8 means claimed and 0 shows the claim button.
            if ((_s2c_daily_charge.state & (1 << dailycharge.id)) == 0)
            {
                //领取
                noagree.SetActive(false);
                agreebtn.SetActive(true);
                received.SetActive(false);
            }
            else
            {
                //已领取
                noagree.SetActive(false);
                agreebtn.SetActive(false);
                received.SetActive(true);
            }
        }
        else
        {
            //未满足
            noagree.SetActive(true);
            agreebtn.SetActive(false);
            received.SetActive(false);
        }
    }
    void SetUI(Dailycharge dailycharge, ZalviTix.s2c_daily_charge _s2c_daily_charge)
    {

        SetBtnState(dailycharge, _s2c_daily_charge);
        lblInfo.text = string.Format("累计充值满 {0}元", dailycharge.need);

        // The progress label caps at the target: 150 against 100 shows 100/100, and 40 against 100
        // shows 40/100.
        if (_s2c_daily_charge.rmb >= dailycharge.need)
        {
            lblSlider.text = string.Format("{0}/{1}", dailycharge.need,dailycharge.need);
        }
        else
        {
            lblSlider.text = string.Format("{0}/{1}", _s2c_daily_charge.rmb,dailycharge.need);
        }


        // The reward string is made of ';'-separated entries, each of the form type,id,amount.
        var datas = dailycharge.reward.Split(';');

      
        rewardContents = new RewardlstCtrl.RewardContent[datas.Length];
        for (int i = 0; i < datas.Length; i++)
        {
            var data = datas[i].Split(',');

            var content = new RewardlstCtrl.RewardContent();
           
            // An entry without exactly three fields, an unhandled type, or an id the table lookup
            // cannot find leaves the slot as a new RewardContent with nothing set.
            if (data.Length == 3)
            {
                int type = int.Parse(data[0]);
                int rewardid = int.Parse(data[1]);
                // Diamond and gold use a fixed icon and name and ignore the id field; the other
                // types take icon and name from their table row.
                if (type == (int)GiftItemType.GiftItemType_DIAMOND)
                {
                    content.icon = "4";
                    content.name = "钻石";
                    content.num = int.Parse(data[2]);
                }
                else if (type == (int)GiftItemType.GiftItemType_MATERIAL)
                {
                    MaterialData matdata = SingletonTable<MaterialDataManager>.Instance.GetItem(rewardid);
                    if (matdata != null)
                    {
                        content.icon = matdata.icon;
                        content.name = matdata.name;
                        content.num = int.Parse(data[2]);
                    }
                }
                else if (type == (int)GiftItemType.GiftItemType_BLUE_MATERIAL)
                {
                    MaterialData matdata = SingletonTable<MaterialDataManager>.Instance.GetItem(rewardid);
                    if (matdata != null)
                    {
                        content.icon = matdata.icon;
                        content.name = matdata.name;
                        content.num = int.Parse(data[2]);
                    }
                }
                else if (type == (int)GiftItemType.GiftItemType_GOLD)
                {
                    content.icon = "5";
                    content.name = "金币";
                    content.num = int.Parse(data[2]);
                }
                else if (type == (int)GiftItemType.GiftItemType_FITTING)
                {
                    FittingData fit = SingletonTable<FittingDataManager>.Instance.GetItem(rewardid);
                    if (fit != null)
                    {
                        content.icon = fit.icon;
                        content.name = fit.name;
                        content.num = int.Parse(data[2]);
                    }
                }
                else if (type == (int)GiftItemType.GiftItemType_CARIANT)
                {
                    BumperCarAttribute car = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(rewardid);
                    if (car != null)
                    {
                        content.icon = car.UIShowIcon;
                        content.name = car.name;
                        content.num = int.Parse(data[2]);
                    }
                }

            }
            rewardContents[i] = content;
            // UpdateContent runs once per parsed entry with the whole array, so the grid is filled
            // and laid out again each time a slot is set.
            UpdateContent(rewardContents);

        }

    }

    void UpdateContent(RewardlstCtrl.RewardContent[] _rewards)
    {
        // The grid must keep at least one child as the template for cloning. Existing children are
        // reused by index, and children beyond the array length are left as they are.
        GameObject target = itemGrid.transform.GetChild(0).gameObject;
        for (int i = 0; i < _rewards.Length; i++)
        {
            GameObject itemObj = null;
            if (itemGrid.transform.childCount > i)
            {
                itemObj = itemGrid.transform.GetChild(i).gameObject;
            }
            else
            {
                itemObj = UnityEngine.Object.Instantiate(target);
                itemObj.transform.SetMountPoint(itemGrid.transform);
            }
            if (!itemObj.activeInHierarchy)
                itemObj.SetActive(true);

            AwardItem item = itemObj.GetComponent<AwardItem>();
            item.SetUI(_rewards[i]);
        }
        itemGrid.Reposition();
    }
}
