/*
 * List row for one friend in a room invite list. OnSetItemData stores the index and user id from a
 * stFrindInfo, and SetUI fills the name, rank, head and sex icons, then picks which of four state
 * labels to show from onlineState. Only onlineState 3 offers the invite button. Pressing it sends
 * a friend request for the stored user id and swaps the button for the already-invited marker
 * until the row is filled again.
 */
using UnityEngine;

public class RoomFriendItem : BaseListItem
{
    [SerializeField]
    private GameObject invitationBtn;
    [SerializeField]
    private GameObject HasInvitedBtn;//已邀请 显示不可再点击
    [SerializeField]
    private GameObject lblState_00;
    [SerializeField]
    private GameObject lblState_01;
    [SerializeField]
    private GameObject lblState_02;
    [SerializeField]
    private GameObject lblState_03;
    [SerializeField]
    private UILabel lblPlayerName;
    [SerializeField]
    private UILabel lblDanGrading;
    [SerializeField]
    private UISprite iconDanGrading;
    [SerializeField]
    private UISprite HeadPortrait;
    [SerializeField]
    UISprite _spSex;

    /// <summary>
    /// Id of the friend shown; set on each fill and read by the invite click.
    /// </summary>
    int userid;

    void Start()
    {
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        UIEventListener.Get(invitationBtn).onClick = invitationBtnClick;
    }

    void invitationBtnClick(GameObject go)
    {
        SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK);
        ZalviTix.NetRequest.Send_RequstFriend(userid);
        // Swapping the buttons here stops repeat invites from this row until SetUI runs again,
        // which restores the invite button for state 3.
        invitationBtn.SetActive( false );
        HasInvitedBtn.SetActive( true );
    }

    public override void OnSetItemData(int index, object obj)
    {
        itemIndex = index;
        // The "as" cast gives null for anything that is not a stFrindInfo.
        stFrindInfo _stFrindInfo = obj as stFrindInfo;

        userid = _stFrindInfo.userid;

        SetUI(_stFrindInfo);
    }

    void SetUI(stFrindInfo _stFrindInfo)
    {
        HeadIconData _HeadIconData = SingletonTable<HeadIconManager>.Instance.GetItem(_stFrindInfo.headid);
        Fractionposition data;
        // duan 0 falls back to row 101 of the rank table.
        if (_stFrindInfo.duan == 0)
        {
            data = SingletonTable<FractionpositionManager>.Instance.GetItem(101);
        }
        else
        {
            data = SingletonTable<FractionpositionManager>.Instance.GetItem(_stFrindInfo.duan);
        }
        lblPlayerName.text = _stFrindInfo.name;
        lblDanGrading.text = data.position;
        iconDanGrading.spriteName = data.resname;
        HeadPortrait.spriteName = _HeadIconData.resource_name_middle;
        // Only sex 1 selects the first sprite; any other value, including 0, gets the second.
        if (_stFrindInfo.sex == 1)
        {
            _spSex.spriteName = "xingbei_nanxiao";
        }
        else
        {
            _spSex.spriteName = "xingbei_nvxiao";
        }
        // State 3 shows lblState_03 with the invite button. States 0, 1 and 2 each show their own
        // label with both buttons hidden. Any other value hides both buttons but leaves the state
        // labels as they were.
        if (_stFrindInfo.onlineState == 3)
        {
            invitationBtn.SetActive(true);
            HasInvitedBtn.SetActive(false);
            lblState_00.SetActive(false);
            lblState_01.SetActive(false);
            lblState_02.SetActive(false);
            lblState_03.SetActive(true);
        }
        else
        {
            invitationBtn.SetActive(false);
            HasInvitedBtn.SetActive(false);
            if (_stFrindInfo.onlineState == 2)
            {
                lblState_00.SetActive(false);
                lblState_01.SetActive(false);
                lblState_02.SetActive(true);
                lblState_03.SetActive(false);
            }
            else if (_stFrindInfo.onlineState == 0)
            {
                lblState_00.SetActive(true);
                lblState_01.SetActive(false);
                lblState_02.SetActive(false);
                lblState_03.SetActive(false);
            }
            else if (_stFrindInfo.onlineState == 1)
            {
                lblState_00.SetActive(false);
                lblState_01.SetActive(true);
                lblState_02.SetActive(false);
                lblState_03.SetActive(false);
            }
        }
    }
}
