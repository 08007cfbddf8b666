using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Seven-day sign-in window: one label a day (7day table: name), the days already signed
/// marked, and the sign button while today is unsigned.
/// </summary>
public class UISignView : UIWindowViewBase
{
    public List<UILabel> days;
    public List<GameObject> signedMarks;
    [SerializeField]
    private GameObject Btn_sign;

    private ZalviTix.s2c_activity_info m_Shown;

    protected override void OnOpen()
    {
    }

    // The server's answer to the sign request replaces the info: show it again.
    protected override void OnUpdate()
    {
        base.OnUpdate();
        if (m_Shown != UISingleton<MainMenuCtrl>.Instance._info)
        {
            SetData();
        }
    }

    protected override void OnGetBtnClick(GameObject go)
    {
        base.OnGetBtnClick(go);
        if (Btn_sign != null && go.name.Equals(Btn_sign.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UISignView_Btn_sign");
        }
    }

    public void SetData()
    {
        ZalviTix.s2c_activity_info info = UISingleton<MainMenuCtrl>.Instance._info;
        m_Shown = info;
        int signed = info != null ? info.signinDays : 0;
        SignData[] rows = SingletonTable<SignDataManager>.Instance.GetAllItem();
        for (int i = 0; i < days.Count; i++)
        {
            days[i].text = i < rows.Length ? rows[i].name : string.Empty;
            if (i < signedMarks.Count)
            {
                signedMarks[i].SetActive(i < signed);
            }
        }
        Btn_sign.SetActive(info != null && info.signinToday == 0 && signed < 7);
    }
}
