/*
 * Drives the loading screen's progress bar and closes the screen once the bar is full. OpenView
 * fetches every prompt ID and opens the window, and the window callback resets progress and shows
 * the next prompt in rotation. Progress comes either from Update, which adds one step per frame
 * when bRealLoad is false, or from OnUpdateSchedule with counts supplied by the caller. Both go
 * through SetSliderValue, which arms the close at 100 percent. Update then closes the view after
 * the view's closeViewTime, or, in a battle scene with guidance stopped, once the game logic
 * reports ready.
 */
using UnityEngine;
public class LoadingCtrl : UISingleton<LoadingCtrl>, ISystemCtrl
{
    /// <summary>
    /// Step total for the per-frame progress; with 100, the bar fills after 100 frames of Update.
    /// </summary>
    private int filetilenum = 100;
    private UILoadingView m_UILoadingView;
    int curfilenum;

    private int[] m_PromptIDs;
    /// <summary>
    /// Rotating position in m_PromptIDs that persists across openings, so each opening shows the
    /// next prompt.
    /// </summary>
    private int promptIndex;
    private int promptLength;
    public void SetbRealLoad(bool realLoad = false)
    {
        bRealLoad = realLoad;
    }

    public void SetShowWaiting(bool _showWaiting)
    {
        if (m_UILoadingView == null)
        {
            return;
        }
        m_UILoadingView.SetWaitingroot(_showWaiting);
    }


    public void OpenView(UIASSETS_ID type)
    {
        //从表格中获取一个;显示;
        m_PromptIDs = SingletonTable<PromptDataManager>.Instance.GetAllID();
        promptLength = m_PromptIDs.Length;
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }
    void GetUIWindowViewBase(GameObject obj)
    {
        curfilenum = 0;
        bClose = false;
        m_UILoadingView = obj.GetComponent<UILoadingView>();

        // Example: with 3 IDs and promptIndex 2, the third prompt is shown and the index wraps to
        // 0 below.
        int key = m_PromptIDs[promptIndex];
        PromptData pd = SingletonTable<PromptDataManager>.Instance.GetItem(key);

        if (pd != null)
        {            
            m_UILoadingView.SetPrompt(pd.prompt);
        }

        //防止溢出
        promptIndex++;
        if (promptIndex >= m_PromptIDs.Length)
        {
            promptIndex = 0;
        }
    }

    bool bRealLoad = false;
    int index;
    public void Update()
    {
        if (bClose)
        {
            if (SceneMgr.Instance.CurrentSceneType == SceneType.BattleScene && UIGuidanceMgr.StopGuidance)
            {
                //大厅强引导在战斗加载后现实控制权;
                if (CoreGame.Instance.GameLogicInstance.bReady)
                {                    
                    OnCloseUI();
                    bClose = false;
                }
            }
            else
            {
                // Returning here skips the per-frame step in the frame the view closes.
                if (Time.time > _closetime)
                {
                    //关闭界面
                    OnCloseUI();
                    bClose = false;

                    return;
                }
            }
        }

        // With real loading, only OnUpdateSchedule moves the bar.
        if (bRealLoad) return;

        curfilenum++;
        SetSliderValue(curfilenum, filetilenum);
    }

    public void OnUpdateSchedule(int _curfilenum, int _filetilnum)
    {
        SetSliderValue(_curfilenum, _filetilnum);
    }

    float _closetime;
    bool bClose = false;
    private void SetSliderValue(int _curfilenum, int _filetilnum)
    {
        // The percentage is truncated: 3 of 8 gives 37.5, stored as 37.
        index = (int)(((float)_curfilenum / (float)_filetilnum) * 100f);

        m_UILoadingView.SetSlider(index);

        if (index >= 100)
        {
            index = 100;

            // Only the first call that reaches 100 sets the close time, so later calls cannot push
            // it back.
            if (!bClose)
            {
                _closetime = Time.time + m_UILoadingView.closeViewTime;
            }

            bClose = true;
        }
    }
    /// <summary>
    /// 加载界面关闭后对SceneControl的控制;
    /// </summary>
    void OnCloseUI()
    {
        m_UILoadingView.Close();
        // A pending special exit is consumed here and skips loading the UI system view.
        if(CoreGame.Instance._bSpecialExit)
        {
            CoreGame.Instance._bSpecialExit = false;
            bRealLoad = false;
            return;
        }
        SceneMgr.Instance.LoadUISystemView();
    }
    public override void Dispose()
    {
        base.Dispose();
    }
}
