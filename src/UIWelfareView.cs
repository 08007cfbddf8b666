/*
 * Welfare window with no behavior of its own beyond the base window view.
 */
using UnityEngine;
using ZalviTix;

public class UIWelfareView : UIWindowViewBase {    
    protected override void OnGetBtnClick(GameObject go)
    {
        base.OnGetBtnClick(go);
    }

    protected override void OnOpen()
    {}
}
