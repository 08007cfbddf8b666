/*
 * Shows a floating text tip beside a clicked object. OpenTipsView stores the clicked object, looks
 * up the message by index, turns literal "\n" pairs into line breaks and asks UIViewUtil to open
 * the tips window. When the window is ready, GetUIWindowViewBase fills the label, works out the
 * tip height and positions the tip. SettipPos first moves the tip onto the object, then lets
 * GetTipType choose a direction and show the matching arrow, then keeps the tip inside the screen
 * horizontally. currObj and content must be set before the window callback runs.
 */
using UnityEngine;

public class TipsCtrl : UISingleton<TipsCtrl> , ISystemCtrl
{

   
	/// <summary>
	/// UItips
	/// </summary>
	public UITipsView m_UITipsView;

	/// <summary>
	/// Tip height used for the direction test and the upward shift: label height plus 50 (22+28).
	/// For example, a label 60 high gives 110.
	/// </summary>
	private float spheight;


	/// <summary>
	/// 当前点击对象
	/// </summary>
	private GameObject currObj;

	/// <summary>
	/// 点击后下发的字符
	/// </summary>
	private string content;

    /// <summary>
    /// Hooks the exit button event dispatched by UITipsView; Dispose removes the same handler, so
    /// the two calls must stay paired.
    /// </summary>
    public TipsCtrl()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UITipsView_Btn_exit", TipsViewExitClick);
    }

 

    private void TipsViewExitClick(object[] p)
    {
		m_UITipsView.CloseSecondLevelUI ();
    }



    public void OpenView(UIASSETS_ID type)
    {

        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    public override void Dispose()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UITipsView_Btn_exit", TipsViewExitClick);

    }

    /// <summary>
    /// Window-open callback; it reads the content and currObj that OpenTipsView set before opening.
    /// </summary>
    private void GetUIWindowViewBase(GameObject obj)
    {

        m_UITipsView = obj.GetComponent<UITipsView>();


		m_UITipsView.lb_content.text = content;
		spheight = m_UITipsView.lb_content.height+22+28;
		// If currObj is null, the tip keeps its prefab position and the arrows keep their prefab
		// state; the code only logs.
		if (currObj != null) {
			SettipPos (currObj);
		} else {
			ClientLog.Instance.Log ("Tips CurObj is null");
		}
    }


	/// <summary>
	/// index is a MessageInfo table key. currObj is stored even when the lookup fails, but then no
	/// window opens.
	/// </summary>
	public void OpenTipsView(GameObject _currObj, int index)
	{
		currObj = _currObj;
		MessageInfo item = SingletonTable<MessageInfoManager>.Instance.GetItem (index);
		if (item != null) {
			content = item.Message;
			// Table text stores line breaks as the two characters backslash and n; this turns them
			// into real newlines before the label shows them.
			content = content.Replace ("\\n", "\n");
			OpenView (UIASSETS_ID.UITipsView);
		} else {
			ClientLog.Instance.Log ("MessageInfo is null");
		}
	}

	/// <summary>
	/// 根据四个方向，自动设置Tip的位置.
	/// </summary>
	private void SettipPos(GameObject curObj)
	{
		//最初tip的位置跟随点击对象的位置
		m_UITipsView.tips.transform.position = new Vector3(curObj.transform.position.x, curObj.transform.position.y, m_UITipsView.tips.transform.position.z);
		//根据tips的位置，给出tips显示的方向
		tipType _type = GetTipType(curObj);
		// Left and Right leave the tip where it is; only the arrow visibility set by GetTipType
		// applies to them.
		switch (_type)
		{
		case tipType.Down:
			// Clamp limit is half the screen width minus half the background width, both using
			// integer division. For example, with width 1280 and a background 300 wide the limit
			// is 640-150 = 490, so x = 600 is pulled back to 490.
			if (m_UITipsView.tips.transform.localPosition.x > Screen.width / 2 - m_UITipsView.sp_bg.width / 2) 
			{
				// The Down case also raises the tip by spheight. The arrow is set back to the
				// clicked object's world x so it still points at the object after clamping.
				m_UITipsView.tips.transform.localPosition = new Vector3(Screen.width / 2 - m_UITipsView.sp_bg.width / 2, m_UITipsView.tips.transform.localPosition.y+spheight, m_UITipsView.tips.transform.localPosition.z);
				m_UITipsView.triangledown.transform.position = new Vector3(curObj.transform.position.x, m_UITipsView.triangledown.transform.position.y, m_UITipsView.triangleup.transform.position.z);
			}
			else if (m_UITipsView.tips.transform.localPosition.x < -(Screen.width / 2 - m_UITipsView.sp_bg.width / 2))
			{
				// This branch also sets the local z to 0, unlike the other branches.
				m_UITipsView.tips.transform.localPosition = new Vector3(-(Screen.width / 2) + m_UITipsView.sp_bg.width / 2, m_UITipsView.tips.transform.localPosition.y+spheight, 0);
				m_UITipsView.triangledown.transform.position = new Vector3(curObj.transform.position.x, m_UITipsView.triangledown.transform.position.y, m_UITipsView.triangledown.transform.position.z);
			}
			else
			{
				m_UITipsView.tips.transform.localPosition = new Vector3(m_UITipsView.tips.transform.localPosition.x, m_UITipsView.tips.transform.localPosition.y+spheight, m_UITipsView.tips.transform.localPosition.z);
				m_UITipsView.triangledown.transform.position = new Vector3(curObj.transform.position.x, m_UITipsView.triangledown.transform.position.y, m_UITipsView.triangleup.transform.position.z);
			}
			break;
		// The Up case clamps x like Down but keeps the tip's y.
		case tipType.Up:
			if (m_UITipsView.tips.transform.localPosition.x > Screen.width / 2 - m_UITipsView.sp_bg.width / 2) 
			{
				m_UITipsView.tips.transform.localPosition = new Vector3(Screen.width / 2 - m_UITipsView.sp_bg.width / 2, m_UITipsView.tips.transform.localPosition.y, m_UITipsView.tips.transform.localPosition.z);
				m_UITipsView.triangleup.transform.position = new Vector3(curObj.transform.position.x, m_UITipsView.triangleup.transform.position.y, m_UITipsView.triangleup.transform.position.z);
			}
			else if (m_UITipsView.tips.transform.localPosition.x < -(Screen.width / 2 - m_UITipsView.sp_bg.width / 2))
			{
				m_UITipsView.tips.transform.localPosition = new Vector3(-(Screen.width / 2) + m_UITipsView.sp_bg.width / 2, m_UITipsView.tips.transform.localPosition.y, m_UITipsView.tips.transform.localPosition.z);
				m_UITipsView.triangleup.transform.position = new Vector3(curObj.transform.position.x, m_UITipsView.triangleup.transform.position.y, m_UITipsView.triangleup.transform.position.z);
			}
			else
			{
				m_UITipsView.triangleup.transform.position = new Vector3(curObj.transform.position.x, m_UITipsView.triangleup.transform.position.y, m_UITipsView.triangleup.transform.position.z);
			}
			break;
		case tipType.Left:
			break;
		case tipType.Right:
			break;
		}


	}

	/// <summary>
	/// 判断tips的位置，确定方向.
	/// </summary>
	/// <returns> 方向type</returns>
	/// <param name="curObj">点击浮动窗体的对象</param>
	private tipType GetTipType(GameObject curObj)
	{
		
		// Up wins whenever there is room below (y - spheight above the bottom edge); Down is used
		// only when there is room above instead. For example, with height 720 (half 360) and
		// spheight 110: y = -200 gives -310 > -360, so Up; y = -300 gives -410, which fails, but
		// -190 < 360, so Down. Left/Right is reached only when neither test passes.
		if (m_UITipsView.tips.transform.localPosition.y - spheight > -(Screen.height / 2) || m_UITipsView.tips.transform.localPosition.y +spheight < Screen.height / 2)
		{
			if (m_UITipsView.tips.transform.localPosition.y - spheight > -(Screen.height / 2)) 
			{	//tips显示在对象上方
				m_UITipsView.triangledown.SetActive(false);
				m_UITipsView.triangleup.SetActive(true);
				m_UITipsView.triangleleft.SetActive(false);
				m_UITipsView.triangleright.SetActive(false);
				return tipType.Up;
			}
			else 
			{	//tips显示在对象下方
				m_UITipsView.triangledown.SetActive(true);
				m_UITipsView.triangleup.SetActive(false);
				m_UITipsView.triangleleft.SetActive(false);
				m_UITipsView.triangleright.SetActive(false);
				return tipType.Down;
			}
		}
		else
		{
			// Left is chosen when the tip, widened by the background width to its left, would pass
			// the screen's left edge.
			if (m_UITipsView.tips.transform.localPosition.x - m_UITipsView.sp_bg.width < -(Screen.width / 2))
			{	//tips显示在对象右方
				m_UITipsView.triangledown.SetActive(false);
				m_UITipsView.triangleup.SetActive(false);
				m_UITipsView.triangleleft.SetActive(true);
				m_UITipsView.triangleright.SetActive(false);
				return tipType.Left;
			}
			else
			{	//tips显示在对象左方
				m_UITipsView.triangledown.SetActive(false);
				m_UITipsView.triangleup.SetActive(false);
				m_UITipsView.triangleleft.SetActive(false);
				m_UITipsView.triangleright.SetActive(true);
				return tipType.Right;
			}
		}
	}
}
