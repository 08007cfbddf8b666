/*
 * Routes clicks on the car park window's buttons to named UIDispatcher events, and shuts down
 * CarParkCtrl when the window is destroyed. A click is matched by GameObject name, ignoring case,
 * and the first match wins. Btn_shopno, Btn_meCatparkno and the grid, scroll and list fields are
 * not read in this class's own code.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 停车场界面视图
/// </summary>
public class UICarparkView : UIWindowViewBase
{
    public GameObject Btn_Carpark;
    public GameObject Btn_aureole;
    public GameObject Btn_shop;
    public GameObject Btn_meCatpark;
    public GameObject Btn_shopno;
    public GameObject Btn_meCatparkno;
    public UIGrid m_Grid;
    public UIScrollView m_ScrollVIew;
    public GameObject Btn_exit;
    public CarSkillinfo carinfo;
    public Animation CarinfoAnimation;
    public List<CarparkpanellItem> CarparkpanellItems;

    public UIWrapContent m_UIWrapContent;
    protected override void OnStart()
    {
        base.OnStart();

    }

    protected override void OnGetBtnClick(GameObject go)
    {
        // A null click target, or an object whose name matches none of the buttons, dispatches
        // nothing.
        if (go != null)
        {
            if (Btn_Carpark != null && go.name.Equals(Btn_Carpark.name, System.StringComparison.CurrentCultureIgnoreCase))
            {
                DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICarparkpanel_Btn_Carpark");
            }
            else if (Btn_aureole != null && go.name.Equals(Btn_aureole.name, System.StringComparison.CurrentCultureIgnoreCase))
            {
                DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICarparkpanel_Btn_aureole");
            }
            else if (Btn_shop != null && go.name.Equals(Btn_shop.name, System.StringComparison.CurrentCultureIgnoreCase))
            {
                DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICarparkpanel_Btn_shop");
            }
            else if (Btn_meCatpark != null && go.name.Equals(Btn_meCatpark.name, System.StringComparison.CurrentCultureIgnoreCase))
            {
                DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICarparkpanel_Btn_meCatpark");
            }
            else if (Btn_exit != null && go.name.Equals(Btn_exit.name, System.StringComparison.CurrentCultureIgnoreCase))
            {
                DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICarparkpanel_Btn_exit");
            }
        }
    }
    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();
        // Tears down the car park controller as the view goes away, after the base cleanup has
        // run.
        CarParkCtrl.Instance.Destroy();
    }
    protected override void OnOpen()
    {

    }
}
