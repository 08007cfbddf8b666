/*
 * Shows a player's profile panel and lets the local player edit their own name, head icon and sex.
 * InitData fills the labels from a stMiniPlayerInfo record and checks whether the shown userid
 * belongs to the local player; that check decides whether the sex, rename and head-change controls
 * or the add-friend button are visible. Clicks on the serialized buttons are matched by name in
 * OnGetBtnClick and forwarded as UIDispatcher events. The public setters (SetPlayerName,
 * SetRandomNameLbl, DealSex, SetReNameObjActive, SetChangeHeadObjActive) let other code update the
 * panel afterwards. userid and bfriend, set by InitData, drive the add-friend request, and
 * _RoleName keeps the last known name so the rename box can be reset to it.
 */
using System;
using UnityEngine;

public class UIPlayerInfoView : UIWindowViewBase
{
    [SerializeField]
    UILabel _lblThisSeasonScore;
    [SerializeField]
    UILabel _lblHighSeasonScore;
    [SerializeField]
    UILabel _lblTopOneCount;
    [SerializeField]
    UILabel _lblSingleLevelKillCount;
    [SerializeField]
    UILabel _lblTitleKillCount;
    [SerializeField]
    UILabel _lblJoinBattleCount;
    [SerializeField]
    public UITexture _spIcon;
    [SerializeField]
    public UISprite tex_touxiang;
    [SerializeField]
    UILabel _lblPlayerName;
    [SerializeField]
    public GameObject _objIconLst;
    [SerializeField]
    public UIGrid _iconGrid;
    [SerializeField]
    public UIScrollView _HeadScrollView;
    [SerializeField]
    UILabel _lblrename;
    [SerializeField]
    GameObject _objReName;
    [SerializeField]
    UIButton _btnReNameOK;
    [SerializeField]
    UIButton _btnOpenRename;
    [SerializeField]
    UIButton _btnChangHead;
    [SerializeField]
    UIButton _btnRandonName;
    [SerializeField]
    GameObject _objRenameClick;
    [SerializeField]
    GameObject _objReIconClick;
    [SerializeField]
    GameObject _btnCannelReName;
    [SerializeField]
    GameObject _btnCannelReIcon;
    [SerializeField]
    GameObject _btnaddfriend;

    [SerializeField]
    GameObject btn_left;
    [SerializeField]
    GameObject btn_right;
    [SerializeField]
    UILabel _lblLevel;
    [SerializeField]
    UILabel _lblAddCount;
    [SerializeField]
    UILabel _lblAccount;

    [SerializeField]
    UILabel _renameprice;
    [SerializeField]
    GameObject _renamesprite;

    public Animation renameanimation;
    public Animation reheadanimation;
    /// <summary>
    /// Last name written by InitData or SetPlayerName; SetReNameObjActive copies it into the rename
    /// edit label.
    /// </summary>
    String _RoleName;
    public int _RoleHeadIconID;

    [SerializeField]
    GameObject allCheShenJiangLin;
    [SerializeField]
    GameObject allTianXiaWuShuang;
    [SerializeField]
    GameObject all5Kill;
    [SerializeField]
    GameObject all4Kill;
    [SerializeField]
    GameObject all3Kill;
    [SerializeField]
    GameObject allMVP;
    [SerializeField]
    GameObject allZNK;
    [SerializeField]
    GameObject allZGL;

    [SerializeField]
    GameObject _btnChangSex;
    [SerializeField]
    UISprite _spSex;

    /// <summary>
    /// Set by InitData; used by the add-friend click and the friend check.
    /// </summary>
    int userid;
    bool bfriend;
    public UIPlayerInfoView()
    {
    }

    /// <summary>
    /// Wires the direct click handlers. The rename-area click and its cancel button share one
    /// handler that only hides the rename box, and the same holds for the icon list. The remaining
    /// buttons are handled by name in OnGetBtnClick.
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();
        UIEventListener.Get(_objRenameClick.gameObject).onClick = OnClickRenameClick;
        UIEventListener.Get(_objReIconClick.gameObject).onClick = OnClickReIconClick;
        UIEventListener.Get(_btnChangSex.gameObject).onClick = OnClickChangeSexBtn;
        UIEventListener.Get(_btnCannelReName.gameObject).onClick = OnClickRenameClick;
        UIEventListener.Get(_btnCannelReIcon.gameObject).onClick = OnClickReIconClick;
        UIEventListener.Get(_btnaddfriend.gameObject).onClick = OnClickaddfriendClick;
    }

    //添加好友
    void OnClickaddfriendClick(GameObject go)
    {
        // bfriend and userid both come from the most recent InitData call, so this reflects
        // friendship as it stood when the panel was filled.
        if (!bfriend)
        {
            ZalviTix.NetRequest.Send_friend_option(eFriendsOpt.ApplyFriend, userid);
        }
    }
    void OnClickChangeSexBtn(GameObject go)
    {
        // Flips between 0 and 1: a current Sex of 0 requests 1, and any other value requests 0.
        // The sprite is not touched here; DealSex redraws it from ClientPlayerInstance.Sex.
        int sex;
        if (CoreGame.Instance.ClientPlayerInstance.Sex == 0)
        {
            sex = 1;
        }
        else
        {
            sex = 0;
        }
        ZalviTix.NetRequest.Send_Change_Sex(sex);
    }
    protected override void OnStart()
    {
        base.OnStart();
        // Registers this view with the guidance manager under its asset id, once the view has
        // started.
        UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UIPlayerInfoView, this);
    }
    void OnClickRenameClick(GameObject go)
    {
        SetReNameObjActive(false);
    }
    void OnClickReIconClick(GameObject go)
    {
        SetChangeHeadObjActive(false);
    }
    protected override void OnGetBtnClick(UnityEngine.GameObject go)
    {
        base.OnGetBtnClick(go);
        // Buttons are matched by GameObject name, case-insensitively, and not by reference. The
        // first matching branch wins, and serialized buttons left null are skipped.
        if (_btnReNameOK != null && go.name.Equals(_btnReNameOK.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPlayerInfoView_renamebtn");
        }
        else if (_btnOpenRename != null && go.name.Equals(_btnOpenRename.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPlayerInfoView_changename");
        }
        else if (_btnChangHead != null && go.name.Equals(_btnChangHead.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPlayerInfoView_changehead");
        }
        else if (_btnRandonName != null && go.name.Equals(_btnRandonName.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPlayerInfoView_reheadbtn");
        }
        else if (btn_left != null && go.name.Equals(btn_left.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPlayerInfoView_btn_left");
        }
        else if (btn_right != null && go.name.Equals(btn_right.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPlayerInfoView_btn_right");
        }
    }

    public void DealReName()
    {
        // Without the edit label there is no name to send, so nothing happens.
        if (null == _lblrename)
        {
            return;
        }
        // A changenamecount of 0 means the rename is sent at once, with no price or balance check.
        if (CoreGame.Instance.ClientPlayerInstance.changenamecount == 0)
        {
            ZalviTix.NetRequest.Send_ReName_Msg(_lblrename.text);
            SetReNameObjActive(false);
        }
        else
        {

            // 500 is only the fallback when params row 15 is missing; otherwise that row's value
            // string is parsed. Example: the row holds "300" and the player has 250 diamonds, so
            // the shortage prompt opens and no rename is sent.
            int price = 500;
            ParamsData data = SingletonTable<ParamsDataManager>.Instance.GetItem(15);
            if (null != data)
            {
                price = int.Parse(data.value);
            }
            if (CoreGame.Instance.ClientPlayerInstance.diamond < price)
            {
                // Sets the prompt controller to PromptboxType.diamond before opening the prompt
                // window.
                UISingleton<PromptboxCtrl>.Instance.SetData((int)PromptboxType.diamond, 0);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            }
            else
            {
                //统计代码
                ReYunAnalytics.Game_SetEconomy("改名卡", 1, price);
                // Sends whatever the edit label currently shows. SetReNameObjActive seeds that
                // label with _RoleName, and SetRandomNameLbl may replace it.
                ZalviTix.NetRequest.Send_ReName_Msg(_lblrename.text);
                SetReNameObjActive(false);
            }
        }
    }

    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();
        // Clears the controller's data so a later open does not show this player's stale record.
        UISingleton<PlayerInfoCtrl>.Instance.ResetDataEmpty();
    }


    //************ Public Functions ***********************
    public void InitData(stMiniPlayerInfo data)
    {
        // A null record leaves the view as it was, including userid and bfriend from any earlier
        // call.
        if (data == null)
        {
            return;
        }
        userid = data.userid;
        _RoleHeadIconID = data.headid;
        if (null != _lblPlayerName)
        {
            _lblPlayerName.text = data.playerName;
            // _RoleName is only updated when the name label exists.
            _RoleName = data.playerName;
        }

        if (null != _lblThisSeasonScore)
        {
            _lblThisSeasonScore.text = data.thisSeasonScore.ToString();
        }
        if (null != _lblHighSeasonScore)
        {
            _lblHighSeasonScore.text = data.maxSeasonScore.ToString();
        }
        if (null != _lblTopOneCount)
        {
            _lblTopOneCount.text = data.firstNum.ToString();
        }
        if (null != _lblSingleLevelKillCount)
        {
            _lblSingleLevelKillCount.text = data.maxKillNum.ToString();
        }
        if (null != _lblTitleKillCount)
        {
            _lblTitleKillCount.text = data.allKillNum.ToString();
        }
        if (null != _lblJoinBattleCount)
        {
            _lblJoinBattleCount.text = data.allPlayNum.ToString();
        }

        //头像
        if (null != tex_touxiang)
        {
            // If the head id has no table entry, the previous sprite stays.
            HeadIconData subData = SingletonTable<HeadIconManager>.Instance.GetItem(data.headid);
            if (subData != null)
            {
                tex_touxiang.spriteName = subData.resource_name_max;
            }
        }

        //账号
        if (null != _lblAccount)
        {
            // The account label shows the value returned by GlobalFunc.ChangeUserId, not the raw
            // userid.
            int show_userid = GlobalFunc.ChangeUserId(data.userid);
            _lblAccount.text = show_userid.ToString();
        }

        // The branch for another player's profile: the sex, head and rename controls are hidden,
        // and the add-friend button shows whether that player is already a friend.
        if (!CoreGame.Instance.ClientPlayerInstance.bUser(data.userid))
        {
            _btnChangSex.SetActive(false);
            if (null != _btnaddfriend)
            {
                _btnaddfriend.gameObject.SetActive(true);
                if (UISingleton<FriendDataCtrl>.Instance.bMyFriend(userid))
                {
                    bfriend = true;
                    // The label is looked up as a child named "name" under the add-friend object.
                    _btnaddfriend.transform.Find("name").GetComponent<UILabel>().text = "好友 ";
                }
                else
                {
                    bfriend = false;
                    _btnaddfriend.transform.Find("name").GetComponent<UILabel>().text = "添加好友";
                }
            }
            if (null != _btnChangHead)
            {
                _btnChangHead.gameObject.SetActive(false);
            }
            if (null != _btnOpenRename)
            {
                _btnOpenRename.gameObject.SetActive(false);
            }
        }
        else
        {
            // The branch for the local player's own profile: the edit controls are shown and the
            // add-friend button is hidden.
            _btnChangSex.SetActive(true);
            _btnaddfriend.SetActive(false);
            if (null != _btnChangHead)
            {
                _btnChangHead.gameObject.SetActive(true);
            }
            if (null != _btnOpenRename)
            {
                _btnOpenRename.gameObject.SetActive(true);
            }
            //改名价格
            if (CoreGame.Instance.ClientPlayerInstance.changenamecount == 0)
            {
                // With a count of 0 the price icon is hidden. Otherwise the text shows the raw
                // value of params row 15, the same row DealReName charges from.
                _renameprice.text = "首次改名免费";
                _renamesprite.SetActive(false);
            }
            else
            {
                ParamsData data1 = SingletonTable<ParamsDataManager>.Instance.GetItem(15);
                _renameprice.text = "本次改名" + data1.value;
                _renamesprite.SetActive(true);
            }
        }

        //等级
        if (null != _lblLevel)
        {
            _lblLevel.text = data.level.ToString();
        }
        //添加对局获得的金币百分比
        if (null != _lblAddCount)
        {
            int lv = data.level;
            // The bonus is read from the level table; with no row for this level the label keeps
            // its earlier text.
            UserLevelData tbData = SingletonTable<UserLevelConfigManager>.Instance.GetItem(lv);
            if (tbData != null)
            {
                _lblAddCount.text = "+" + tbData.addgold.ToString() + "%";
            }
        }

        if (null != allCheShenJiangLin)
        {
            // Each stat object is expected to have a child label named "num" that holds the count.
            allCheShenJiangLin.transform.Find("num").GetComponent<UILabel>().text = data.allCheShenJiangLin.ToString();
        }
        if (null != allTianXiaWuShuang)
        {
            allTianXiaWuShuang.transform.Find("num").GetComponent<UILabel>().text = data.allTianXiaWuShuang.ToString();
        }
        if (null != all5Kill)
        {
            all5Kill.transform.Find("num").GetComponent<UILabel>().text = data.all5Kill.ToString();
        }
        if (null != all4Kill)
        {
            all4Kill.transform.Find("num").GetComponent<UILabel>().text = data.all4Kill.ToString();
        }
        if (null != all3Kill)
        {
            all3Kill.transform.Find("num").GetComponent<UILabel>().text = data.all3Kill.ToString();
        }
        if (null != allMVP)
        {
            allMVP.transform.Find("num").GetComponent<UILabel>().text = data.allMVP.ToString();
        }
        if (null != allZNK)
        {
            allZNK.transform.Find("num").GetComponent<UILabel>().text = data.allZNK.ToString();
        }
        if (null != allZGL)
        {
            allZGL.transform.Find("num").GetComponent<UILabel>().text = data.allZGL.ToString();
        }
        // Sex 1 selects one sprite, and every other value selects the other. DealSex uses the same
        // mapping.
        if (data.sex == 1)
        {
            _spSex.spriteName = "xingbei_nanxiao";
        }
        else
        {
            _spSex.spriteName = "xingbei_nvxiao";
        }
    }

    public void DealSex()
    {
        // Reads the local player's sex, not the shown record's, so it fits only the player's own
        // profile.
        if (CoreGame.Instance.ClientPlayerInstance.Sex == 1)
        {
            _spSex.spriteName = "xingbei_nanxiao";
        }
        else
        {
            _spSex.spriteName = "xingbei_nvxiao";
        }
    }

    /// <summary>
    /// Updates the displayed and cached name. It then reapplies the price-text rule from InitData
    /// using the current changenamecount.
    /// </summary>
    public void SetPlayerName(string name)
    {
        if (null == _lblPlayerName)
        {
            return;
        }
        _lblPlayerName.text = name;
        _RoleName = name;

        //改名价格
        if (CoreGame.Instance.ClientPlayerInstance.changenamecount == 0)
        {
            _renameprice.text = "首次改名免费";
            _renamesprite.SetActive(false);
        }
        else
        {
            ParamsData data1 = SingletonTable<ParamsDataManager>.Instance.GetItem(15);
            _renameprice.text = "本次改名" + data1.value;
            _renamesprite.SetActive(true);
        }
    }
    /// <summary>
    /// The edit label is reset to _RoleName whether the box is shown or hidden, which discards any
    /// random name that was not sent.
    /// </summary>
    public void SetReNameObjActive(bool b)
    {
        if (null == this._objReName)
        {
            return;
        }
        this._objReName.SetActive(b);
        if (null == _lblrename)
        {
            return;
        }
        _lblrename.text = _RoleName;
    }
    public void SetChangeHeadObjActive(bool b)
    {
        if (null == this._objIconLst)
        {
            return;
        }
        this._objIconLst.SetActive(b);
    }
    /// <summary>
    /// Writes only to the edit label; _RoleName and the displayed name stay unchanged until
    /// SetPlayerName runs.
    /// </summary>
    public void SetRandomNameLbl(string name)
    {
        if (null == _lblrename)
        {
            return;
        }
        _lblrename.text = name;
    }
    private void LoadRoleIconCallBack(UnityEngine.Object Assets, ParamData param)
    {
        // Because of the "as" cast, an asset that is not a Texture2D sets mainTexture to null.
        _spIcon.mainTexture = Assets as Texture2D;
    }
	protected override void OnOpen()
	{

	}

}
