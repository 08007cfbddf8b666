/*
 * Drives the matching screen. The server's player list is kept with SetData and the window is
 * opened through OpenView; once the view component arrives, RefreshView lays the list out. It uses
 * either a free-for-all layout, where each entry goes to the slot named by its slotid, or a
 * two-team layout, where slot ids are split into red and blue by team size. bMatching is raised on
 * each refresh and lowered in BeforeOnDestroy.
 */
using UnityEngine;
////
//// 匹配控制处理类
////

public class MatchingCtrl : UISingleton<MatchingCtrl>, ISystemCtrl
{
    public UIMatchingView m_UIMatchingView;

    ZalviTix.s2c_match_players dat;
    public bool bMatching;
    /// <summary>
    /// Fixed denominator of the joined counter, so 4 received entries show as "4/6".
    /// </summary>
    int IconNum = 6;

    public MatchingCtrl()
    {

    }

    public void MatchingFail()
    {
        // Message 2 gets only an OK button, and MatchFail runs when it is dismissed.
        UISingleton<MessageCtrl>.Instance.Show(2, MatchFail, UIMessageType.OKBtn);
    }

    void MatchFail(bool bOK)
    {
        // Runs the same for any bOK value, and does nothing if the view was never opened.
        if (null != m_UIMatchingView)
        {
            m_UIMatchingView.CloseSecondLevelUI();
        }

    }
    public void SetData(ZalviTix.s2c_match_players _dat)
    {
        dat = _dat;
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }
    private void GetUIWindowViewBase(GameObject obj)
    {
        // This callback runs when the window object exists and applies the data given earlier to
        // SetData. SetData must therefore come before OpenView for the window to fill on open.
        m_UIMatchingView = obj.GetComponent<UIMatchingView>();
        UISingleton<CurrencyResCtrl>.Instance.Hide();
        RefreshView(dat);
    }
    public void RefreshView(ZalviTix.s2c_match_players _dat)
    {
        dat = _dat;
        // Set before the null checks, so the flag is raised even when nothing can be drawn yet.
        bMatching = true;
        if (null == dat || null == m_UIMatchingView) {
            return;
        }
        if (dat.type == 0 || dat.type == 5)
        {
            ////乱斗单位摆放位置设置
            m_UIMatchingView.tuanzhan.SetActive(false);
            m_UIMatchingView.luandou.SetActive(true);
            for (int i = 0; i < dat.dat.Length; i++)
            {
                ////将参赛人员位置信息按照对应槽位号摆放
                m_UIMatchingView.personalList[dat.dat[i].slotid].Init(dat.dat[i],false);
            }
            m_UIMatchingView.Num.transform.localPosition = new Vector3(-388, 235f, 0);
            m_UIMatchingView.waitingtimeNumObj.transform.localPosition = new Vector3(388, 235f, 0);

        }
        else
        {
            ////多人团战单位摆放位置设置
            m_UIMatchingView.tuanzhan.SetActive(true);
            m_UIMatchingView.luandou.SetActive(false);
            int PlayerNum = 0;
            // model is the team size. Any value other than 1 to 3 falls back to 3.
            if (dat.model == 1)
            {
                PlayerNum = 1;
            }
            else if (dat.model == 2)
            {
                PlayerNum = 2;
            }
            else if (dat.model == 3)
            {
                PlayerNum = 3;
            }
            else////后台发送的模式有问题,当作3人模式开启
            {
                PlayerNum = 3;
            }
            ClientLog.Instance.LogError(dat.dat.Length);
            for (int i = 0; i < dat.dat.Length; i++)
            {
                if (dat.dat[i].slotid < PlayerNum)////红队按照槽位号0开始
                {

                    m_UIMatchingView.TeamredList[dat.dat[i].slotid].Init(dat.dat[i],true);
                }
                else////蓝队槽位号在匹配人数范围之外，重新计算index设置位置信息
                {
                    // Blue slot ids follow the red ones. With model 2, slotid 3 lands at blue
                    // index 3 - 2 = 1.
                    m_UIMatchingView.TeamblueList[dat.dat[i].slotid - PlayerNum].Init(dat.dat[i],true);
                }
            }
            m_UIMatchingView.Num.transform.localPosition = new Vector3(-388, 273f, 0);
            m_UIMatchingView.waitingtimeNumObj.transform.localPosition = new Vector3(388, 273f, 0);
        }
        m_UIMatchingView.SetMatchNum(dat.dat.Length + "/" + IconNum);
    }

    public void BeforeOnDestroy()
    {
        bMatching = false;
    }
}
