/*
 * Fills a fixed set of reward slots under awardroot with first-charge data, and dispatches events
 * for the go-now and claim-reward buttons.
 */
using ZalviTix;
using System;
using UnityEngine;

public class UIFirstChargeView : UIWindowViewBase
{
    [SerializeField] GameObject receiveawardbtn;       //领取奖励
    [SerializeField] GameObject promptlygobtn;       //立即前往
    [SerializeField]Transform awardroot;//奖励对象的父物体
    public UIFirstChargeView()
    {
        
    }
    protected override void OnOpen()
    {
      
    }
    protected override void OnGetBtnClick(GameObject go)
    {
        base.OnGetBtnClick(go);
        if (null != promptlygobtn && go.name.Equals(promptlygobtn.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIFirstChargeView_promptlygobtn");
        }
        // This is a separate if rather than else-if, so a name matching both buttons would
        // dispatch both events.
        if (null != receiveawardbtn && go.name.Equals(receiveawardbtn.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIFirstChargeView_receiveawardbtn");
        }
    }
    public void OnSetUI(FirstCharge[] m_FirstCharges)
    {
           // Reward i goes to awardroot's child i, and each child needs a FirstChargeAwardItem
           // component. Rewards beyond the child count are skipped, and extra children keep their
           // old content.
           for (int i = 0; i < m_FirstCharges.Length; i++)
        {
            if (i < awardroot.childCount)
            {
                GameObject m_object = awardroot.GetChild(i).gameObject;
                FirstChargeAwardItem m_FirstChargeAward = m_object.GetComponent<FirstChargeAwardItem>();
                m_FirstChargeAward.OnInit(m_FirstCharges[i]);
            }
        }
    }
 
}
