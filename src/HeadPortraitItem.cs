/*
 * Shows one player's head icon, name and dan grade in a room slot, or a placeholder when the slot
 * is empty.
 */
using UnityEngine;
using DG.Tweening;


public class HeadPortraitItem : MonoBehaviour {
    [SerializeField]
    private UISprite HeadPortrait;
    [SerializeField]
    private UILabel lblPlayerName;
    [SerializeField]
    private UISprite iconDanGrading;
    [SerializeField]
    private GameObject room;
    [SerializeField]
    private UILabel lblDanGrading;
    /// <summary>
    /// 头像初始化
    /// </summary>
    /// <param name="_roomInfo"></param>
    /// <param name="boo"></param>
    public void Init(RoomInfo _roomInfo, bool boo)
    {
        // A null room info hides the room marker and both grade widgets, and shows the default
        // head sprite and a placeholder name.
        if (_roomInfo == null)
        {
            room.gameObject.SetActive(false);
            HeadPortrait.spriteName = "touxiang_17";
            lblPlayerName.text = "… …";
            iconDanGrading.gameObject.SetActive(false);
            lblDanGrading.gameObject.SetActive(false);
        }
        else
        {
            // boo only decides whether the room marker is visible.
            room.gameObject.SetActive(boo);
            iconDanGrading.gameObject.SetActive(true);
            lblDanGrading.gameObject.SetActive(true);
            HeadIconData item = SingletonTable<HeadIconManager>.Instance.GetItem(_roomInfo.headid);
            Fractionposition _item;
            // Duan 0 is read as row 1 of the grade table, so an ungraded player shows the first
            // grade.
            if (_roomInfo.duan == 0)
            {
                _item = SingletonTable<FractionpositionManager>.Instance.GetItem(1);
            }
            else
            {
                _item = SingletonTable<FractionpositionManager>.Instance.GetItem(_roomInfo.duan);
            }
            HeadPortrait.spriteName = item.resource_name_middle;
            lblPlayerName.text = _roomInfo.name;
            iconDanGrading.spriteName = _item.resname;
            lblDanGrading.text = _item.position;
        }
    }
}
