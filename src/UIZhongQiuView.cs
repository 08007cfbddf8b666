using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mid-autumn sign-in window: one label a day (7dayguoqing table: name), the days already
/// signed marked, and the receive button while today is unsigned.
/// </summary>
public class UIZhongQiuView : UIWindowViewBase
{
    public List<UILabel> days;
    public List<GameObject> signedMarks;
    [SerializeField]
    private GameObject Btn_receive;

    private ZalviTix.s2c_zhongqiu_info m_Shown;

    protected override void OnOpen()
    {
    }

    // The server's answer to the sign request replaces the info: show it again.
    protected override void OnUpdate()
    {
        base.OnUpdate();
        if (m_Shown != UISingleton<MainMenuCtrl>.Instance._zhongqiu_info)
        {
            SetData();
        }
    }

    protected override void OnGetBtnClick(GameObject go)
    {
        base.OnGetBtnClick(go);
        if (Btn_receive != null && go.name.Equals(Btn_receive.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIZhongQiuView_Btn_receive");
        }
    }

    public void SetData()
    {
        ZalviTix.s2c_zhongqiu_info info = UISingleton<MainMenuCtrl>.Instance._zhongqiu_info;
        m_Shown = info;
        int signed = info != null ? info.signinDays : 0;
        ZhongQiuData[] rows = SingletonTable<ZhongQiuTabelManager>.Instance.GetAllItem();
        for (int i = 0; i < days.Count; i++)
        {
            days[i].text = i < rows.Length ? rows[i].name : string.Empty;
            if (i < signedMarks.Count)
            {
                signedMarks[i].SetActive(i < signed);
            }
        }
        Btn_receive.SetActive(info != null && info.signinToday == 0 && signed < 7);
    }
}
