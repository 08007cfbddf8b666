/*
 * Drives the entertainment-mode lobby window. It shows either the mode picker or the joined-room
 * panel, along with the online-friend count and list, the gold-mode cost and the double-event
 * marker. Button clicks become named events on the UI dispatcher, and a controller singleton gets
 * the per-frame update and the teardown calls. Room messages go through SetBaseBox_02UI, then
 * GetReSort, which maps players to team slots and pads the empty ones. UpdateHeadPortraitItem then
 * splits the slots into an upper and a lower row, and SetHeadPortraitUI fills each portrait,
 * choosing the host marker from the stored host id.
 */
using ZalviTix;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIEntertainmentModeView : UIWindowViewBase
{
    [SerializeField] GameObject BaseBox_01;  //未多组队选择
    [SerializeField] GameObject BaseBox_02;  //已组队选择（多人）

    /// <summary>
    ///~~基础性房间选择按钮~~
    /// </summary>
    [SerializeField] public GameObject mode1v1Btn;
    [SerializeField] GameObject mode2v2Btn;
    [SerializeField] public GameObject mode3v3Btn;
    //已组队界面 
    [SerializeField] public GameObject switchoverBtn;//更换房间类型
    [SerializeField] public GameObject beganBtn;     //开始战斗（只有房主才能点）

    [SerializeField] GameObject LabelSele;        //模式选择


    [SerializeField] UILabel ModeType;           //模式选择类型与其他玩家显示

    [SerializeField] UILabel lblOnlineNumber;     //当前在线玩家数量

    [SerializeField] UILabel lblDescMap;    //当前地图 

    /// <summary>
    ///~~头像Prefab~~
    /// </summary>
    [SerializeField] GameObject HeadPortraitItem;

    [SerializeField] UIScrollView scrollView;
    [SerializeField] AdvenceListContent AdvenceList;

    [SerializeField] GameObject _objDimIcon;
    [SerializeField] UILabel _lblGoldModeCount;
    [SerializeField] GameObject _objDouble;

    public GameObject RightBox;

    public ParticleSystem _ParticleSystem;



    /// <summary>
    ///~~上排头像位置~~
    /// </summary>
    public List<GameObject> UpHead;
    /// <summary>
    ///~~下排头像位置~~
    /// </summary>
    public List<GameObject> BottomHead;

    string _modeTypeStr01 = "1v1组队";
    string _modeTypeStr02 = "2v2组队";
    string _modeTypeStr03 = "3v3组队";


    /// <summary>
    /// The host's user id from the latest room message. SetHeadPortraitUI compares each slot's
    /// userid with it to decide whether the host marker is shown.
    /// </summary>
    int hostuserid;

    public UIEntertainmentModeView()
    {
        
    }

    protected override void OnStart()
    {
        base.OnStart();
        // Registers this window with the guidance manager under its asset id once the view starts.
        UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UIEntertainmentModeView, this);
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        // Forwards each frame's update to the entertainment-mode controller, so the controller's
        // per-frame work runs only while this window updates.
        UISingleton<EntertainmentModeCtrl>.Instance.OnUpdate();
    }

    protected override void OnGetBtnClick(GameObject go)
    {
        base.OnGetBtnClick(go);
        // Buttons are matched by GameObject name, ignoring case, and a null button reference is
        // skipped. The checks form an else-if chain, so at most one event string is dispatched per
        // click.
        if (null != mode1v1Btn && go.name.Equals(mode1v1Btn.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIEntertainmentModeView_mode1v1Btn");
        }
        else if (null != mode2v2Btn && go.name.Equals(mode2v2Btn.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIEntertainmentModeView_mode2v2Btn");
        }
        else if (null != mode3v3Btn && go.name.Equals(mode3v3Btn.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIEntertainmentModeView_mode3v3Btn");
        }
        else if (null != switchoverBtn && go.name.Equals(switchoverBtn.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIEntertainmentModeView_switchoverBtn");
        }
        else if (null != beganBtn && go.name.Equals(beganBtn.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIEntertainmentModeView_beganBtn");
        }
    }

    public void SetBaseBox_01(bool active)
    {
        BaseBox_01.SetActive(active);
        // The mode-selection label is shown and hidden together with the first box.
        LabelSele.SetActive(active);
    }

    public void SetBaseBox_02(bool active)
    {
        BaseBox_02.SetActive(active);
        ModeType.gameObject.SetActive(active);
    }

    /// <summary>
    /// Shows or hides the switch button, the start button and the map label together, so callers
    /// toggle the host-only controls with one call.
    /// </summary>
    public void SetNotHostuser(bool active)
    {
        switchoverBtn.SetActive(active);
        beganBtn.SetActive(active);
        lblDescMap.gameObject.SetActive(active);
    }

    public void SetlblDescMap(string name)
    {
        lblDescMap.text = string.Format("{0}", name);
    }


    /// <summary>
    /// 更新好友在线列表
    /// </summary>
    /// <param name="msg"></param>
    public void UpdateFriends(s2c_syn_friends msg)
    {
        // With no friend data the count reads 0/0, and the list and scroll view keep whatever they
        // showed before.
        if (msg.infoss == null || msg.infoss.Length == 0)
        {
            lblOnlineNumber.text = "0/0";
            return;
        }

        int onlineNum = 0;
        List<object> friends = new List<object>();
        foreach (var item in msg.infoss)
        {
            friends.Add(item);
            // Any nonzero onlineState counts as online. For example, three friends with states 1,
            // 0 and 2 give the label 2/3.
            if (item.onlineState != 0)
            {
                onlineNum++;
            }
        }

        lblOnlineNumber.text = string.Format("{0}/{1}", onlineNum, msg.infoss.Length);

        AdvenceList.setData(friends);
        scrollView.ResetPosition();
        // The fixed clip offset and position are set after ResetPosition, so these values are the
        // ones that remain.
        scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, (-142));
        scrollView.transform.localPosition = new Vector3(59f, 65.4f, 0);
    }

    /// <summary>
    /// 已进入房间视图
    /// </summary>
    /// <param name="msg"></param>
    public void SetBaseBox_02UI(s2c_roominfo msg)
    {
        // The host id is stored before the grid is built because SetHeadPortraitUI reads it for
        // every occupied slot.
        hostuserid = msg.hostuserid;
        // Mode 1, 2 or 3 picks a grid of 2, 4 or 6 slots. Any other mode changes neither the label
        // nor the portraits.
        switch (msg.mode)
        {
            case 1:
                ModeType.text = _modeTypeStr01;
                Set1V1UIGrid(msg.infos);
                break;
            case 2:
                ModeType.text = _modeTypeStr02;
                Set2V2UIGrid(msg.infos);
                break;
            case 3:
                ModeType.text = _modeTypeStr03;
                Set3V3UIGrid(msg.infos);
                break;
        }
    }


    /// <summary>
    /// 1v1列表头像数量与位置；
    /// </summary>
    /// <param name="infos"></param>
    private void Set1V1UIGrid(RoomInfo[] infos)
    {
        RoomInfo[] roomInfos = GetReSort(2, infos);
        UpdateHeadPortraitItem(roomInfos);
    }
    /// <summary>
    ///  2v2列表头像数量与位置；
    /// </summary>
    /// <param name="infos"></param>
    private void Set2V2UIGrid(RoomInfo[] infos)
    {
        RoomInfo[] roomInfos = GetReSort(4, infos);
        UpdateHeadPortraitItem(roomInfos);
    }
    private void Set3V3UIGrid(RoomInfo[] infos)
    {
        RoomInfo[] roomInfos = GetReSort(6, infos);
        UpdateHeadPortraitItem(roomInfos);
    }

    /// <summary>
    /// 更新页面头像插槽
    /// </summary>
    /// <param name="roomInfos"></param>
    private void UpdateHeadPortraitItem(RoomInfo[] roomInfos)
    {
        // Half the slots go to the upper row and half to the lower. For a 2v2 room of 4 slots,
        // slots 0 and 1 fill UpHead[0] and UpHead[1], and slots 2 and 3 fill BottomHead[0] and
        // BottomHead[1].
        var onetNum = roomInfos.Length / 2;

        for (int i = 0; i < onetNum; i++)
        {
            SetHeadPortraitUI(UpHead[i].transform, roomInfos[i]);
        }

        for (int i = 0; i < onetNum; i++)
        {
            SetHeadPortraitUI(BottomHead[i].transform, roomInfos[i + onetNum]);
        }

        // Positions past the used half are shown as empty in both rows. This loop indexes
        // BottomHead by UpHead's count, so BottomHead needs at least as many entries as UpHead.
        for (int i = onetNum; i < UpHead.Count; i++)
        {
            SetHeadPortraitUI(UpHead[i].transform, null, true);
            SetHeadPortraitUI(BottomHead[i].transform, null, true);
        }
    }


    /// <summary>
    /// 重新排序RoomInfo 不然显示出来的界面下标会一样；
    /// </summary>
    /// <param name="index"></param>
    /// <param name="infos"></param>
    /// <returns></returns>
    private RoomInfo[] GetReSort(int index, RoomInfo[] infos)
    {
        // Builds an array of exactly index entries. Entry i is the first player whose teamslot
        // equals i, or else a placeholder with userid -1, an empty name and teamslot i. Players
        // whose slot lies outside 0 to index-1 are dropped. For example, index 4 with players in
        // slots 0 and 3 gives [player0, empty1, empty2, player3]. The input array is only read.
        var roomInfos = infos;
        RoomInfo[] roomInfos_re = new RoomInfo[index];
        bool bSort = false;

        for (int i = 0; i < index; i++)
        {
            // A new placeholder is made for each slot, so each empty portrait's click handler
            // captures its own teamslot.
            RoomInfo info = new RoomInfo();
            RoomInfo copyinfo = null;
            info.teamslot = i;
            info.userid = -1;
            info.name = string.Empty;

            bSort = false;

            for (int j = 0; j < roomInfos.Length; j++)
            {
                if (roomInfos[j].teamslot == i)
                {
                    bSort = true;
                    copyinfo = roomInfos[j];
                    break;
                }
            }

            if (bSort)
            {
                roomInfos_re[i] = copyinfo;
            }
            else
            {
                roomInfos_re[i] = info;
            }
        }
        return roomInfos_re;
    }


    /// <summary>
    /// 设置头像
    /// </summary>
    /// <param name="headPortraitItem"></param>
    /// <param name="info"></param>
    private void SetHeadPortraitUI(Transform headPortraitItem, RoomInfo info, bool bNone = false)
    {
        // When bNone is set the item shows its "none" child and info is never read, which is why
        // callers pass null there.
        if (bNone)
        {
            headPortraitItem.Find("none").gameObject.SetActive(true);
            headPortraitItem.Find("nonone").gameObject.SetActive(false);
        }
        else
        {
            headPortraitItem.Find("none").gameObject.SetActive(false);
            headPortraitItem.Find("nonone").gameObject.SetActive(true);

            // Turns the portrait object on whenever it is not active in the hierarchy.
            if (!headPortraitItem.gameObject.activeInHierarchy)
            {
                headPortraitItem.gameObject.SetActive(true);
            }

            UISprite roleIcon = headPortraitItem.Find("nonone/HeadPortrait").GetComponent<UISprite>();

            UILabel playerName = headPortraitItem.Find("nonone/lblPlayerName").GetComponent<UILabel>();

            GameObject householder = headPortraitItem.Find("nonone/householder").gameObject;

            GameObject sp_clickhead = headPortraitItem.Find("nonone/sp_clickhead").gameObject;

            // The host marker appears only for a real player whose id equals the stored host id.
            // The -1 check keeps placeholders from matching.
            if (hostuserid == info.userid && info.userid != -1)
            {
                householder.SetActive(true);//房主；
            }
            else
            {
                householder.SetActive(false);
            }

            if (info.userid != -1)
            {
                playerName.text = string.Format("{0}", info.name);
                playerName.gameObject.SetActive(true);
                sp_clickhead.gameObject.SetActive(false);
                HeadIconData headIconData = SingletonTable<HeadIconManager>.Instance.GetItem(info.headid);
                // If the head-icon table has no entry for headid, the sprite keeps the name it had
                // before.
                if (headIconData != null)
                {
                    roleIcon.spriteName = headIconData.resource_name_middle;
                }
            }
            else
            {
                // An empty slot hides the name, shows the click hint and uses the default portrait
                // sprite.
                playerName.gameObject.SetActive(false);
                sp_clickhead.gameObject.SetActive(true);
                roleIcon.spriteName = "touxiang_17";
            }
            // Assigning onClick replaces any earlier handler, so redrawing the grid does not stack
            // handlers. A click on an empty slot requests a move to that slot's teamslot, while a
            // click on an occupied slot does nothing.
            UIEventListener.Get(headPortraitItem.gameObject).onClick = (GameObject obj) =>
            {
                if(info.userid == -1)
                {
                    OnChangePos(info.teamslot);
                }
            };
        }
    }

    private void OnChangePos(int slot)
    {
        NetRequest.Send_ChangePos(slot);
    }


    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();
        // Clears the controller's state when the window is destroyed.
        UISingleton<EntertainmentModeCtrl>.Instance.ResetEmpty();
    }

    protected override void BeforeOnBack()
    {
        base.BeforeOnBack();
        UISingleton<EntertainmentModeCtrl>.Instance.OnBeforeOnBack();
    }
    protected override void OnOpen()
    {
        // The cost label and the double-event marker are both recomputed each time the window
        // opens.
        InitGoldModeCount();
        InitDouble();
    }

    void InitGoldModeCount()
    {
        // The next attempt number is the played count plus one, and it is also the key used to
        // look up that attempt's cost.
        int count = CoreGame.Instance.ClientPlayerInstance.GoldModeCount + 1;
        GoldModeCostData data = SingletonTable<GoldModeCostTabelMgr>.Instance.GetItem(count);
        // Once the next attempt reaches the table's entry count, the cost of the entry keyed by
        // that count is shown with the icon visible. For example, with 5 entries and 4 plays,
        // count is 5 and entry 5's cost is shown.
        if (count >= SingletonTable<GoldModeCostTabelMgr>.Instance.GetAllItem().Length)
        {
            _lblGoldModeCount.text = "消耗 " + SingletonTable<GoldModeCostTabelMgr>.Instance.GetItem(SingletonTable<GoldModeCostTabelMgr>.Instance.GetAllItem().Length).cost;
            _objDimIcon.SetActive(true);
            return;
        }
        // Below the table size, a cost of 0 shows the free text and hides the icon, and any other
        // cost is shown with the icon.
        if (data.cost == 0)
        {
            _lblGoldModeCount.text = "本次免费";
            _objDimIcon.SetActive(false);
        }
        else
        {
            _lblGoldModeCount.text = "消耗 " + data.cost.ToString();
            _objDimIcon.SetActive(true);
        }
    }

    /// <summary>
    /// 双倍活动开启
    /// </summary>
    void InitDouble()
    {
        bool bActive = GlobalFunc.bActiveOpen();
        // The double marker is visible exactly when the global check reports the event as open.
        _objDouble.SetActive(bActive);
    }
}
