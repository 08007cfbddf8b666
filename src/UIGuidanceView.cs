/*
 * Runs the tutorial overlay. UIGuidanceView owns the guide widgets, reveals dialog and explanation
 * text one character per step, and ticks UIGuidanceMgr every frame. UIGuidanceMonitorClick reports
 * clicks on a target object, coming either from the OnClick message or from a touch entering the
 * object's BoxCollider2D, and can pass its callback on to one child picked by index. The view's
 * Set methods only show, hide or fill widgets; text passed to SetlblDialog or SetlblExplain is
 * written out later by Update.
 */
using UnityEngine;

public class UIGuidanceMonitorClick : UnityEngine.MonoBehaviour {
	public System.Action<UnityEngine.GameObject> OnClickCallBack;
	public System.Action OnDestroyCallBack;
	/// <summary>
	/// A value of -1 means no child is watched; SetChildClick sets a real index.
	/// </summary>
	private int index = -1;
	private UnityEngine.GameObject childObj;
    void Start()
    {
		this.OnStart2D();
	}
	/// <summary>
	/// Receives the OnClick message that NGUI sends to a clicked collider, and reports it the same
	/// way as a touch.
	/// </summary>
	void OnClick()
	{
		if(OnClickCallBack != null)
		{
			OnClickCallBack(this.gameObject);
		}
	}
	public void SetChildClick(int _index)
	{
		index = _index;
	}
	void Update () {
		// Retries every frame until the child at index exists, then stops because childObj is no
		// longer null. For example, with index 2 and only two children, nothing happens until a
		// third child is added.
		if(this.childObj == null && index >= 0 && this.transform.childCount > index)
		{
			childObj = this.transform.GetChild(index).gameObject;
			UIGuidanceMonitorClick objmonitor = childObj.AddComponent<UIGuidanceMonitorClick>();
			// The child gets the delegate held at this moment; assigning OnClickCallBack here
			// later does not reach the child.
			objmonitor.OnClickCallBack = this.OnClickCallBack;
		}
		this.OnUpdate2D();
    }
	private Camera touchCamera = null;
    private UnityEngine.BoxCollider2D TouchingArea;
    private bool isTouch;
	private bool lasttouch;
    private void OnStart2D()
    {
        TouchingArea = this.transform.GetComponent<UnityEngine.BoxCollider2D>();
        // The camera is searched on this object and its parents, and is used to map screen touches
        // into the collider's world space.
        touchCamera = this.transform.GetComponentInParent<Camera>();
    }
	
	// Update is called once per frame
	private void  OnUpdate2D () 
    {
		if(touchCamera == null)
			return;
        if (TouchingArea == null)
            return;
		// Mouse input is not read here, so without touches the click state is reset to false.
		bool istouch = Input.touchCount > 0;
        if (istouch)
        {
            // Cleared before the scan so that only this frame's touches count.
            isTouch = false;
            for (int Fingeridx = 0, size = Input.touchCount; Fingeridx < size; Fingeridx++)
            {
                Touch touch = Input.GetTouch(Fingeridx);
                UnityEngine.Vector2 fTouchPos = touchCamera.ScreenToWorldPoint(touch.position);
                // The first finger inside the area ends the scan, since one hit is enough.
                if (JudgeTouching(fTouchPos, touch.position))
                    break;
            }
            OnTouching(isTouch);
        }
        else
            OnTouching(false);
	}
	
	//判断按钮是否被点击了
	private bool JudgeTouching(UnityEngine.Vector2 tp,UnityEngine.Vector3 mousetouch)
	{
        // isTouch is only ever set to true here, so after one finger hits, the later calls in the
        // same frame keep returning true.
        if (TouchingArea.OverlapPoint(tp))
        {
            isTouch = true;
        }
        return isTouch;
    }
    
    //按钮点击事件
    private void OnTouching(bool touch)
    {
		// Fires only on the frame a touch first lands inside the area. Holding the finger there
		// keeps lasttouch true and does not fire again until all touches leave.
		if(touch != lasttouch && touch)
		{
			this.OnClick2D(this.gameObject);
		}
		lasttouch = touch;
    }
    private void OnClick2D(UnityEngine.GameObject obj)
    {
		if(this.OnClickCallBack != null)
		{
			OnClickCallBack(this.gameObject);
		}
	}
	void OnDestroy()
	{
		if(this.OnDestroyCallBack != null)
		{
			this.OnDestroyCallBack();
		}
	}
}

public class UIGuidanceView : UnityEngine.MonoBehaviour {
	public System.Action<UnityEngine.GameObject> OnConfirmCallBack;
	public UIPanel UIRoot;
	public Transform GuidanceParent;
	[SerializeField] private UISprite ExplainImg;
	public GameObject ConfirmBtn;
	public GameObject OverConfirmBtn;
	[SerializeField] private GameObject DialogBox;
	[SerializeField] private GameObject dialog01;
	[SerializeField] private UILabel lblDialog1;
	[SerializeField] private GameObject dialog02;
	[SerializeField] private UISprite iconDialog2;
	[SerializeField] private UILabel lblDialog2;
	[SerializeField] private GameObject guideOverView;
	[SerializeField] private GameObject OperateExplain;
	[SerializeField] private UILabel lblExplain;
	[SerializeField] public GameObject PointTo;
	[SerializeField] private GameObject shade;
	[SerializeField] private GameObject RightOperate;
	[SerializeField] private GameObject LeftOperate;
	public GameObject passiveSkillWidget;
	private string[] dialogs;
	private string updatedialog;
	private bool bupdatedialog;
	private float _updatetime;
	private int index;
	void Start () 
	{
		bupdatedialog=false;
		// Confirm clicks from NGUI are routed to OnConfirmCallBack with a click sound.
		UIEventListener.Get(ConfirmBtn).onClick = OnConfirmBtn;
	}
	void Update()
	{
		UpdateDialog();
		// The guidance manager is ticked only while this view exists and is enabled.
		UIGuidanceMgr.Instance.Update();
	}
    public void OnConfirmBtn(GameObject obj)
    {	
        SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK, false, 1.0f);
		if(OnConfirmCallBack != null)
		{
			OnConfirmCallBack(obj);
		}
	}
	public void SetExplainImg(string spriteName)
	{
		ExplainImg.spriteName = spriteName;
	}
	public void SetlblDialog(string DialogContent)
	{
		index =0;
		updatedialog = string.Empty;
		// Each character becomes its own string so that UpdateDialog can append one per step.
		dialogs = new string[DialogContent.Length];
		char[] dialog = DialogContent.ToCharArray();
		for(int i =0;i< dialog.Length;i++)
		{
			dialogs[i] = dialog[i].ToString();
		}
		// Only the visible dialog label is cleared; a hidden one keeps its old text until it is
		// written again.
		if(dialog01.activeInHierarchy)
		{
			lblDialog1.text = string.Empty;
		}
		if(dialog02.activeInHierarchy)
		{
			lblDialog2.text = string.Empty;
		}
		bupdatedialog = true;
	}
	public void SetlblExplain(string ExplainContent)
	{
		index =0;
		updatedialog = string.Empty;
		dialogs = new string[ExplainContent.Length];
		char[] dialog = ExplainContent.ToCharArray();
		for(int i =0;i< dialog.Length;i++)
		{
			dialogs[i] = dialog[i].ToString();
		}
		bupdatedialog = true;
		lblExplain.text = string.Empty;
	}
	void UpdateDialog()
	{
		// Shows at most one character per frame, and only after 0.02 s have passed. At 60 fps,
		// with frames about 0.0167 s apart, every second frame passes this check, which gives
		// about 30 characters per second.
		if(bupdatedialog && Time.time > _updatetime)
		{
			// Runs one step after the last character has been shown, and stops the reveal.
			if(index >= dialogs.Length)
			{
				bupdatedialog = false;
				return;
			}
			updatedialog += dialogs[index];
			// The same growing text goes to every label that is active, so the dialog and the
			// explanation can share it.
			if(dialog01.activeInHierarchy)
			{
				lblDialog1.text = updatedialog;
			}
		
			if(dialog02.activeInHierarchy)
			{
				lblDialog2.text = updatedialog;
			}
		
			if(lblExplain.gameObject.activeInHierarchy)
			{
				lblExplain.text = updatedialog;
			}
			index++;
			_updatetime = Time.time + 0.02f;
		}
	}
	/// <summary>
	/// Index 1 and index 19 pick their own portraits; any other value sets the sprite name "0".
	/// </summary>
	public void SetIconDialog2(int index)
	{
		if(index == 1)
		{
			iconDialog2.spriteName = "guide_bullet_character"; 
		}
		else if(index == 19)
		{
			iconDialog2.spriteName = "guide_bullet_character1"; 
		}
		else
		{
			iconDialog2.spriteName = "0"; 
		}
	}
	public void SetPointToPosition(Vector3 position)
	{
		PointTo.transform.localPosition = position;
	}
	public void SetPointTo(bool show)
	{
		PointTo.SetActive(show);
	}
	/// <summary>
	/// Hiding the box leaves the active state of dialog01 and dialog02 as it was. An index other
	/// than 1 or 2 also leaves both of them unchanged.
	/// </summary>
	public void SetDialogBox(bool show,int index = 0)
	{
		DialogBox.SetActive(show);
		if(show)
		{
			if(index == 1)
			{
				dialog01.SetActive(true);
				dialog02.SetActive(false);
			}
			else if(index == 2)
			{
				dialog02.SetActive(true);
				dialog01.SetActive(false);
			}
		}
	}
	public void SetOperateExplain(bool show)
	{
		OperateExplain.SetActive(show);
	}
	public void Setshade(bool show)
	{
		shade.SetActive(show);
	}
	public void SetLeftOperate(bool active)
	{
		LeftOperate.SetActive(active);
	}
	public void SetRightOperate(bool active)
	{
		RightOperate.SetActive(active);
	}
	public void SetPassiveSkillWidget(bool active)
	{
		passiveSkillWidget.SetActive(active);
	}
	public void SetGuideOverView(bool active)
	{
		guideOverView.SetActive(active);
	}
	public void OnStopFlicker()
	{
		TweenAlpha leftAlpha = LeftOperate.GetComponent<TweenAlpha>();
		if(leftAlpha != null)
		{
			// Alpha is forced to fully opaque before the tween is removed, so the arrows don't
			// freeze at a half-faded value.
			leftAlpha.value = 1f;
			GameObject.Destroy(leftAlpha);
		}
		TweenAlpha rightAlpha = RightOperate.GetComponent<TweenAlpha>();
		if(rightAlpha != null)
		{
			rightAlpha.value = 1f;
			GameObject.Destroy(rightAlpha);
		}
	}
}
