/*
 * Represents one selectable avatar in the head-icon picker. InitData sets the sprite and stores
 * the icon id both in ID and as the GameObject's name. A click parses the name back to an id,
 * sends the change request and closes the picker through PlayerInfoCtrl, while UpdateSelectState
 * ticks the icon matching the view's current id.
 */
using UnityEngine;
using ZalviTix;

//设置玩家界面的头像更换界面每一个头像
public class ChangeHeadIconItem:MonoBehaviour
{
    [SerializeField]
    UIButton _btnSelectHeadIcon;

    [SerializeField]
    GameObject _objGou;
    [SerializeField]
    UISprite HeadIconItem;
    int _RoleHeadIconID;//头像ID
    int ID;
    void Start()
    {
        UIEventListener.Get(_btnSelectHeadIcon.gameObject).onClick = OnClickChangeHeadIconBtn;
    }
    void OnClickChangeHeadIconBtn(GameObject go)
    {
        // Relies on InitData having renamed the object to a number; otherwise int.Parse throws.
        int id = int.Parse(name);//头像ID
        _RoleHeadIconID = id;
        NetRequest.Send_ChangeHead(id);
        if (UISingleton<PlayerInfoCtrl>.Instance != null)
        UISingleton<PlayerInfoCtrl>.Instance.HideReIconobj();//修改的头像
        SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK, false, 1f);
    }
     //初始话数据
    public void InitData(int HeadIconId, string iconname, int selfid) 
    {
        if (null == HeadIconItem)
        {
            return;
        }
        LoadAllIcon(iconname);
        name = HeadIconId.ToString();
        ID= HeadIconId;
    }
    //选中打钩
    public void UpdateSelectState()
    {
        if (UISingleton<PlayerInfoCtrl>.Instance.m_UIPlayerInfoView._RoleHeadIconID == ID) 
        {
            _objGou.SetActive(true);
        }
        else
        {
            _objGou.SetActive(false);
        }

    }
    //加载头像图片
    void LoadAllIcon(string iconanme) 
    {
        HeadIconItem.spriteName = iconanme;
    }
    void LoadIconCallBack(UnityEngine.Object obj, ParamData param) 
    {

    }
}
