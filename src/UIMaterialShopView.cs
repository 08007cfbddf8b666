/*
 * Presents the material shop window, which switches between material, component and lucky-draw
 * modes. Clicks on named buttons become UIDispatcher events for another handler to act on, while
 * the list buttons open the reward tips window unless MaterialShopCtrl reports a draw in progress.
 * The other methods are setters the controller calls for labels, red dots, mode tabs and the draw
 * cost, and two coroutines refresh the refresh-time and free-draw countdowns once a second.
 * OnUpdate also drives MaterialShopCtrl.Update, so that controller's per-frame work runs through
 * this view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIMaterialShopView : UIWindowViewBase
{
    public MaterialBatchBuyItem m_MaterialBatchBuyItem;

    [SerializeField]
    public GameObject Btn_Refresh;

    [SerializeField] public GameObject Btn_Exit;
    [SerializeField] public GameObject Btn_startluck;
    [SerializeField] public GameObject btn_list;
    [SerializeField] public GameObject btn_listleft;
    [SerializeField] public GameObject btn_listright;

    [SerializeField]
    private GameObject Btn_Component;

    [SerializeField]
    private GameObject Btn_Material;

    [SerializeField] public  GameObject Btn_Lucky;
    [SerializeField]
    private UILabel lb_time;
    [SerializeField]
    private UILabel ls_refreshprice;
    [SerializeField]
    private UILabel lb_Free;
    [SerializeField]
    private UISprite sp_refreshsprite;
    [SerializeField]
    private UILabel title_lb;
    public List<MaterialShopItem> MaterialShopItemList;
    public UIGrid Grid;

    [HideInInspector]
    public GameObject guidebtn_buy_lv;
    [HideInInspector]
    public GameObject guideplusBtn;
    [HideInInspector]
    public GameObject guideconfirmBtn;
    [HideInInspector]
    public GameObject guidebtn_Buy_h;

    public GameObject ComponentLock;
    public GameObject LuckyLock;
    public GameObject Lucky;
    public GameObject shop;
    public GameObject StartLuckEffect;
    public GameObject SpreadEffect;
    public FrameUpdate matleft;
    public FrameUpdate matRight;
    [SerializeField] public GameObject _objComponentRedDot;//组件红点
    [SerializeField] public GameObject _objLuckyRedDot;//幸运红点
    public GameObject guideDefaultObj;

    /// <summary>
    /// optimize:设置组件开红点
    /// </summary>
    public void SetComponentRedDot(bool b)
    {
        // Returns quietly when no red dot object is assigned, so a prefab without one still works.
        if (_objComponentRedDot == null)
        {
            return;
        }
        _objComponentRedDot.SetActive(b);
    }

    /// <summary>
    /// optimize:设置幸运开红点
    /// </summary>
    public void SetLuckyRedDot(bool b)
    {
        if (_objLuckyRedDot == null)
        {
            return;
        }
        _objLuckyRedDot.SetActive(b);
    }

    protected override void OnStart()
    {
        base.OnStart();
        // Registers this window with the guidance system, then points all three list buttons at
        // the same handler.
        UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UIMaterialShopView, this);

        UIEventListener.Get(btn_list).onClick = BtnListClick;
        UIEventListener.Get(btn_listleft).onClick = BtnListClick;
        UIEventListener.Get(btn_listright).onClick = BtnListClick;
    }

    public void OnDeblocking()
    {
    }

    void BtnListClick(GameObject go)
    {
        // While a draw is running the click is only logged and no window opens.
        if (UISingleton<MaterialShopCtrl>.Instance.bLuck == true)
        {
            ClientLog.Instance.Log("正在抽奖");
            return;
        }
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIRewardTips);
    }

    protected override void OnGetBtnClick(GameObject go)
    {
        // Buttons are matched by GameObject name, ignoring case, and the first matching branch
        // wins, so of two buttons sharing a name only the earlier one dispatches; unassigned
        // button fields are skipped.
        if (go != null)
        {
            if (Btn_Component != null && go.name.Equals(Btn_Component.name, StringComparison.OrdinalIgnoreCase))
            {
                DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMaterialShopView_Btn_Component");
            }
            else if (Btn_Exit != null && go.name.Equals(Btn_Exit.name, StringComparison.OrdinalIgnoreCase))
            {
                DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMaterialShopView_Btn_Exit");
            }
            else if (Btn_Material != null && go.name.Equals(Btn_Material.name, StringComparison.OrdinalIgnoreCase))
            {
                DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMaterialShopView_Btn_Material");
            }
            else if (Btn_Refresh != null && go.name.Equals(Btn_Refresh.name, StringComparison.OrdinalIgnoreCase))
            {
                DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMaterialShopView_Btn_Refresh");
            }
            else if (Btn_Lucky != null && go.name.Equals(Btn_Lucky.name, StringComparison.OrdinalIgnoreCase))
            {
                DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMaterialShopView_Btn_Lucky");
            }
            else if (Btn_startluck != null && go.name.Equals(Btn_startluck.name, StringComparison.OrdinalIgnoreCase))
            {
                DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMaterialShopView_Btn_startluck");
            }
        }
    }

    /// <summary>
    /// Shows or hides the free label; unlike the red dot setters there is no null check, so lb_Free
    /// must be assigned.
    /// </summary>
    public void Setlb_Free(bool boo)
    {
        lb_Free.gameObject.SetActive(boo);
    }
    public void Setsp_refreshsprite(string str)
    {
        // null hides the sprite; any other string shows it and becomes its sprite name.
        if (str == null)
        {
            sp_refreshsprite.gameObject.SetActive(false);
        }
        else
        {
            sp_refreshsprite.gameObject.SetActive(true);
            sp_refreshsprite.spriteName = str;
        }
    }
    public void Setls_refreshprice(string str)
    {
        // null hides the price label; any other string shows it as the text.
        if (str == null)
        {
            ls_refreshprice.gameObject.SetActive(false);
        }
        else
        {
            ls_refreshprice.gameObject.SetActive(true);
            ls_refreshprice.text = str;
        }

    }

    DateTime TargetTime;
    DateTime LuckTargetTime;
    /// <summary>
    /// The loop started here reads TargetTime on every tick, so a later call also changes what an
    /// already running loop shows.
    /// </summary>
    public void StartTime(DateTime _TargetTime)
    {
        TargetTime = _TargetTime;
        StartCoroutine(OnCountDown());
    }
    IEnumerator OnCountDown()
    {
        // Never ends by itself; it redraws the gap between TargetTime and the current time once a
        // second until the coroutine is stopped or the object goes away.
        while (true)
        {
            Setlb_time(GlobalFunc.TimeDateDiff(TargetTime, System.DateTime.Now));
            yield return new WaitForSeconds(1);
        }
    }
    public void Setlb_time(string str)
    {
        lb_time.text = str;
    }

    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();
        StopCoroutine(OnCountDown());
    }

    [SerializeField]
    private GameObject Componentnextsp;
    [SerializeField]
    private GameObject Componentcurrsp;
    [SerializeField]
    private GameObject Luckynextsp;
    [SerializeField]
    private GameObject Luckycurrsp;
    [SerializeField]
    private GameObject Materialnextsp;
    [SerializeField]
    private GameObject Materialcurrsp;
    /// <summary>
    /// For the chosen mode its nextsp object is shown and its currsp object hidden, the other two
    /// tabs get the reverse, and the refresh button appears only in component mode; any other
    /// MaterialType changes nothing.
    /// </summary>
    public void SetMaterial(MaterialType _type)
    {

        if (_type == MaterialType.Material)
        {
            title_lb.text = "材料商城";
            Componentnextsp.SetActive(false);
            Luckynextsp.SetActive(false);
            Materialnextsp.SetActive(true);
            Componentcurrsp.SetActive(true);
            Luckycurrsp.SetActive(true);
            Materialcurrsp.SetActive(false);
            Btn_Refresh.SetActive(false);
        }
        else if (_type == MaterialType.Component)
        {
            title_lb.text = "组件商城";
            Componentnextsp.SetActive(true);
            Luckynextsp.SetActive(false);
            Materialnextsp.SetActive(false);
            Componentcurrsp.SetActive(false);
            Luckycurrsp.SetActive(true);
            Materialcurrsp.SetActive(true);
            Btn_Refresh.SetActive(true);
        }
        else if (_type == MaterialType.Lucky)
        {
            title_lb.text = "幸运抽奖";
            Componentnextsp.SetActive(false);
            Luckynextsp.SetActive(true);
            Materialnextsp.SetActive(false);
            Componentcurrsp.SetActive(true);
            Luckycurrsp.SetActive(false);
            Materialcurrsp.SetActive(true);
            Btn_Refresh.SetActive(false);
        }
    }
    [SerializeField]
    private UILabel lb_num;
    [SerializeField]
    private UILabel lb_free;
    [SerializeField]
    private UISprite sp_icon;
    [SerializeField]
    private UILabel lb_Lucktime;
    public void SetButton(ZalviTix.s2c_syn_roulette_info _cSyn = null)
    {
        // No sync data is treated as the free state: the countdown and cost are hidden and the
        // free label shown.
        if (_cSyn == null)
        {
            lb_Lucktime.gameObject.SetActive(false);
            lb_num.gameObject.SetActive(false);
            lb_free.gameObject.SetActive(true);
            StopCoroutine(OnLuckCountDown());
        }
        else
        {
            // The cost row is looked up for the next draw, rouletteNum + 1; when that key is
            // missing it falls back to key Length - 1 of the whole table, for example key 4 for a
            // 5-row table.
            RouletteCostData rouletteCostData = SingletonTable<RouletteCostDataManager>.Instance.GetItem(_cSyn.rouletteNum + 1);
            if (rouletteCostData == null)
            {
                RouletteCostData[] rouletteCostDatas = SingletonTable<RouletteCostDataManager>.Instance.GetAllItem();
                rouletteCostData = SingletonTable<RouletteCostDataManager>.Instance.GetItem(rouletteCostDatas.Length - 1);

            }
            lb_num.text = rouletteCostData.cost.ToString();
            // A cost type of 0 selects the jinbi01 icon; every other type uses zhuangshi01.
            if (rouletteCostData.type == 0)
            {
                sp_icon.spriteName = "jinbi01";
            }
            else
            {
                sp_icon.spriteName = "zhuangshi01";
            }
            lb_Lucktime.gameObject.SetActive(true);
            lb_num.gameObject.SetActive(true);
            lb_free.gameObject.SetActive(false);

            // freeTime is taken as seconds from now. For example, 90 puts LuckTargetTime 1 min 30 s
            // ahead.
            LuckTargetTime = DateTime.Now.AddSeconds(_cSyn.freeTime);
            // Like StartTime, this starts a loop that reads the shared LuckTargetTime field on
            // each tick.
            StartCoroutine(OnLuckCountDown());
        }
    }

    IEnumerator OnLuckCountDown()
    {
        while (true)
        {
            // Shows the time left until the next free draw, using the same diff helper as the
            // refresh countdown.
            SetLucklb_time(GlobalFunc.TimeDateDiff(LuckTargetTime, System.DateTime.Now));
            yield return new WaitForSeconds(1);
        }
    }
    public void SetLucklb_time(string str)
    {
        lb_Lucktime.text = str;
    }

    protected override void OnOpen()
    {

    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        // The controller's Update runs from here, so it advances only while this window is
        // updating.
        UISingleton<MaterialShopCtrl>.Instance.Update();
    }
}
