/*
 * Week-card window that, from a server week-card message, shows one of three buttons: activate
 * with gems, receive, or already received. It fills its award items from a Weeklycard config row.
 * Button clicks are forwarded by name as UIDispatcher events, and when the view is destroyed it
 * calls OnDestroy on WeekCardCtrl.
 */
using UnityEngine;
using System;
using ZalviTix;

public class UIWeekCardView : UIWindowViewBase {
    [SerializeField]
    private GameObject ReceiveBtn;
    [SerializeField]
    private GameObject AreadyReceiveBtn;
    [SerializeField]
    private GameObject GemActiviteBtn;
    [SerializeField]
    private UILabel lblday;
    [SerializeField]
    private UILabel lblGemCount;
    [SerializeField]
    private WeekCardAwardItem[] awardItems;
    
    protected override void OnOpen()
    {}

    protected override void OnGetBtnClick(GameObject go)
    {
        base.OnGetBtnClick(go);

        // A null go is ignored. Each button is matched by ordinal name, and a null button
        // reference skips its branch.
        if (go != null)
        {
            if (ReceiveBtn != null && go.name.Equals(ReceiveBtn.name, StringComparison.Ordinal))
            {
                DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIWeekCardView_ReceiveBtn");
            }
            else if (AreadyReceiveBtn != null && go.name.Equals(AreadyReceiveBtn.name, StringComparison.Ordinal))
            {
                DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIWeekCardView_AreadyReceiveBtn");
            }
            else if (GemActiviteBtn != null && go.name.Equals(GemActiviteBtn.name, StringComparison.Ordinal))
            {
                DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIWeekCardView_GemActiviteBtn");
            }
        }
    }

    public void SetUI(s2c_week_card _week_card)
    {
        int ID = 0;
        // When state is 0, only the gem button shows, row 7 is used and only the gem label is
        // written.
        if (_week_card.state == 0)
        {
            GemActiviteBtn.SetActive(true);
            ReceiveBtn.SetActive(false);
            AreadyReceiveBtn.SetActive(false);
            ID = 7;

            lblGemCount.text = string.Format("{0}钻石立即激活", _week_card.needgem);
        }
        else
        {
            // gottoday 0 shows the receive button; any other value shows the already-received
            // button.
            if (_week_card.gottoday == 0)
            {
                GemActiviteBtn.SetActive(false);
                ReceiveBtn.SetActive(true);
                AreadyReceiveBtn.SetActive(false);
            }
            else
            {
                GemActiviteBtn.SetActive(false);
                ReceiveBtn.SetActive(false);
                AreadyReceiveBtn.SetActive(true);
            }

            // Example: state 3 gives row 5, and state 1 gives row 7.
            ID = 8 - _week_card.state;

            SetAwardItems(_week_card.state, _week_card.needgem);
        }

        Weeklycard item = SingletonTable<WeeklycardManager>.Instance.GetItem(ID);
        // With no row for ID, the buttons and labels stay as set, but the award items keep their
        // previous contents.
        if (item == null)
        {
            return;
        }

        string reward = item.reward;

        // reward is split on ';' and piece i goes to awardItems[i], so awardItems needs at least
        // as many entries as the row has pieces.
        string[] tempRewards = reward.Split(';');
        for (int i = 0; i < tempRewards.Length; i++)
        {
            awardItems[i].Init(tempRewards[i]);
        }
    }

    private void SetAwardItems(int day,int gem)
    {
        // Writes the state value into the day label and the gem count into the activate label. The
        // award items are filled in SetUI.
        lblday.text = string.Format("({0}天)", day);
        lblGemCount.text = string.Format("{0}钻石立即激活", gem);
    }

    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();
        UISingleton<WeekCardCtrl>.Instance.OnDestroy();
    }
}
