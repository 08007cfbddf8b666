/*
 * One row of the list. Init stores the data and shows its icon, name and info; Start hooks gotoBtn
 * to GotoClick. A toggleid of 999 marks a special row, where uiid 30 sends a task update request
 * and any other uiid opens that window. Otherwise uiid selects one of three windows, and toggleid
 * is cast to that window's sub-type and passed to its controller before opening. Other uiids do
 * nothing.
 */
using UnityEngine;

public class WantstrongItem : MonoBehaviour {
    
    public UISprite icon;
    public UILabel lb_title;
    public UILabel lb_info;
    public GameObject gotoBtn;
    private WantstrongData data;
    void Start () {
        UIEventListener.Get(gotoBtn).onClick = GotoClick;
	}
    void GotoClick(GameObject go)
    {
        //区分是任务单还是链接
         if (data.toggleid == 999)
        {
            if (data.uiid == 30)
            {
                ZalviTix.NetRequest.Send_UpdateTask();
            }
            else
            {
                UISingleton<UIViewMgr>.Instance.OpenWindow((UIASSETS_ID)data.uiid);
            }
            
        }
        else
        {
            //跳转界面
            switch ((UIASSETS_ID)data.uiid)
            {
                case UIASSETS_ID.UICarsShopView:
                    // The sub-type must be set before OpenWindow so that the shop opens on the tab
                    // given by toggleid.
                    UISingleton<CarsShopCtrl>.Instance.SetShopType((shoptype)data.toggleid);
                    UISingleton<UIViewMgr>.Instance.OpenWindow((UIASSETS_ID)data.uiid);
                    break;
                case UIASSETS_ID.UIActivityView:
                    UISingleton<ActivityCtrl>.Instance.SetActivitytype((Activitytype)data.toggleid);
                    UISingleton<UIViewMgr>.Instance.OpenWindow((UIASSETS_ID)data.uiid);
                    break;
                case UIASSETS_ID.UIRanklistView:
                    UISingleton<RanklistCtrl>.Instance.SetRanklisttype((Ranklisttype)data.toggleid);
                    UISingleton<UIViewMgr>.Instance.OpenWindow((UIASSETS_ID)data.uiid);
                    break;
            }
            }
       
            }
    public void Init( WantstrongData _data)
    {
        // Null data leaves the row's previous data and display unchanged, so a click still acts on
        // the old entry.
        if (_data == null)
        {
            return;
        }
        data = _data;
        icon.spriteName = _data.icon;
        lb_title.text = _data.name;
        lb_info.text = _data.info;
    }
}
