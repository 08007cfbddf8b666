/*
 * Runs a two-tab achievement and task panel. OnStart registers the window with the guidance
 * manager, hooks both tab buttons and selects the task tab. Each tab click does the same work: it
 * shows one list and its drag view, scales the chosen button up, moves both red dots, swaps the
 * selection sprites and plays the click sound. The first achievement-tab click also sends an
 * update request, and _bFirstClickAchiBtn blocks later ones. Per-frame effects and teardown are
 * handed to the AchievementCtrl singleton.
 */
using UnityEngine;

public class UIAchievementView : UIWindowViewBase
{
    [SerializeField]
    public UIGrid _gridAchie = null;

    [SerializeField]
    public UIGrid _gridTask = null;

    [SerializeField]
    public GameObject _btnAchie = null;

    [SerializeField]
    public GameObject _btnTask = null;

    [SerializeField]
    public GameObject _objTaskLst = null;

    [SerializeField]
    public GameObject _objAchieLst = null;

    [SerializeField]
    public GameObject _objdragview_achie = null;

    [SerializeField]
    public GameObject _objdragview_task = null;

    [SerializeField]
    public UISprite _spSelectAchie = null;

    [SerializeField]
    public UISprite _spSelectTask = null;

    [SerializeField]
    public UISprite _spSelectAchieBG = null;

    [SerializeField]
    public UISprite _spSeleckTaskBG = null;

    [SerializeField]
    public GameObject _objAchieRedDot = null;

    [SerializeField]
    public GameObject _objTaskRedDot = null;
    public GameObject guideReceiveBtn;
	public GameObject guideAchieReceiveBtn;

	public bool _bFirtClickTaskBtn = false;
	public bool _bFirstClickAchiBtn = false;
	protected override void OnGetBtnClick(GameObject go)
	{
		base.OnGetBtnClick (go);
	}
    public void InitData(int type)
    {
       
    }

    protected override void OnStart()
    {
        base.OnStart();
        UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UIAchievement, this);
        // Assigning onClick replaces any earlier handler on these buttons, so each click runs one
        // handler.
        UIEventListener.Get(_btnAchie).onClick = OnClicktAchieBtn;
        UIEventListener.Get(_btnTask).onClick = OnClickTaskBtn;
        // InitSelectState then runs the task-tab handler, which resizes again, so the panel opens
        // on the task tab.
        SetAchieAndTaskBtnClickSize(true);
        InitSelectState();
    }

    /// <summary>
    /// Scales the chosen button to 1.1 and the other to 1.0, then moves the red dots. The chosen
    /// tab's dot goes to x -363.9 and the other to x -400, and each dot keeps its own y (66.4 for
    /// achievements, 167 for tasks).
    /// </summary>
    void SetAchieAndTaskBtnClickSize(bool bAchie)
    {
        if (bAchie)
        { 
            if (null != _btnAchie)
            {
                _btnAchie.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                _btnTask.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                deal_rot_pos_task_small();
                deal_rot_pos_achie_big();
            }
        }
        else
        {
            if (null != _btnTask)
            {
                _btnTask.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                _btnAchie.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                deal_rot_pos_achie_small();
                deal_rot_pos_task_big();
            }
        }
    }
    void OnClicktAchieBtn(GameObject go) 
    {
        SetTaskGridVisble(false);
        SetAchieGeidViseble(true);
        SetAchieAndTaskBtnClickSize(true);
		// Once the flag is set, later achievement-tab clicks switch the view without sending
		// another request.
		if (!_bFirstClickAchiBtn) 
		{
			ZalviTix.NetRequest.Send_UpdateAchievement();
			_bFirstClickAchiBtn = true;
		}
        
		// The selected tab shows its select sprite and hides its background, and the other tab
		// does the opposite.
		if (_spSelectAchie != null && _spSelectTask != null) 
		{
			_spSelectAchie.gameObject.SetActive (true);
			_spSelectTask.gameObject.SetActive (false);
			_spSelectAchieBG.gameObject.SetActive (false);
			_spSeleckTaskBG.gameObject.SetActive (true);
		}
        SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK, false, 1);
    }

    void OnClickTaskBtn(GameObject go) 
    {
        SetTaskGridVisble(true);
        SetAchieGeidViseble(false);
        SetAchieAndTaskBtnClickSize(false);
		if (_spSelectAchie != null && _spSelectTask != null) 
		{
			_spSelectAchie.gameObject.SetActive (false);
			_spSelectTask.gameObject.SetActive (true);
			_spSelectAchieBG.gameObject.SetActive (true);
			_spSeleckTaskBG.gameObject.SetActive (false);
		}
		SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK, false, 1);
    }
    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();
        // Closing this window also tears down the AchievementCtrl singleton.
        UISingleton<AchievementCtrl>.Instance.Destroy();
    }

    /// <summary>
    /// If the list object is missing, the method returns early and the drag view is left untouched.
    /// </summary>
    public void SetTaskGridVisble(bool b) 
    {
        if(null == _objTaskLst)
            return;

        _objTaskLst.SetActive(b);

        if (null == _objdragview_task)
            return;

        _objdragview_task.SetActive(b);
    }

    public void SetAchieGeidViseble(bool b)
    {
        if (null == _objAchieLst)
            return;

        _objAchieLst.SetActive(b);
        if (null == _objdragview_achie)
            return;

        _objdragview_achie.SetActive(b);
    }

    /// <summary>
    /// Passing null works because the click handler never reads its argument.
    /// </summary>
    public void InitSelectState() 
    {
        OnClickTaskBtn(null);
    }

    /// <summary>
    /// Shows or hides the achievement-tab red dot, and does nothing if it is unassigned.
    /// </summary>
    public void SetAchieRedDot(bool b) 
    {
        if(null==_objAchieRedDot)
            return;

        _objAchieRedDot.SetActive(b);
    }

    public void SetTaskRedDot(bool b) 
    {
        if (null == _objTaskRedDot)
            return;

        _objTaskRedDot.SetActive(b);
    }


    /// <summary>
    /// Calls AchievementCtrl every frame so its effects keep advancing while this view exists.
    /// </summary>
    void Update()
    {
        UISingleton<AchievementCtrl>.Instance.DealEffectUpdate();
    }

    protected override void OnOpen()
    {
    }

    void deal_rot_pos_achie_big() 
    {
        _objAchieRedDot.transform.localPosition = new Vector3(-363.9f, 66.4f, 0f);
    }
    void deal_rot_pos_achie_small() 
    {
        _objAchieRedDot.transform.localPosition = new Vector3(-400f, 66.4f, 0f);
    } 
    void deal_rot_pos_task_big() 
    {
        _objTaskRedDot.transform.localPosition = new Vector3(-363.9f, 167f, 0f);
    } 
    void deal_rot_pos_task_small() 
    {
        _objTaskRedDot.transform.localPosition = new Vector3(-400f, 167f, 0f);
    } 
}
