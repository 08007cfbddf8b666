/*
 * Reports one on-screen button's press and vertical-swipe state through callbacks. NGUI calls
 * OnPress and the drag handlers. Update turns the press into a press callback after a 0.1 s delay
 * and repeats a stay-press callback every frame while the button is held. Swipe direction is
 * measured against a reference height that moves only in steps larger than 80 units.
 */
using UnityEngine;

/// <summary>
/// 
/// 触屏屏按键类
/// </summary>
public class TouchControl : MonoBehaviour {
	//drag上拉动
	public System.Action OnTouchUpCallBack = null;

	public System.Action OnTouchDowmCallBack = null;
	
	public System.Action<bool> OnPressCallBack = null;

	public System.Action OnTouchEndCallBack = null;
	
	public System.Action<bool> OnStayPressCallBack = null;
	
	private	bool bstaypress = false;
	
	private float _waitTime = 0;
	
	private	bool bPressed = false;
	
	float pos_y;

	/// <summary>
	/// A press is reported as true only if it has not been released within 0.1 s. A shorter tap
	/// clears bPressed first, so listeners see only the false from OnPressEnd.
	/// </summary>
	void Update()
	{
		if (bPressed) {
			if (Time.time > _waitTime) {
				if(OnPressCallBack != null){
					OnPressCallBack(bPressed);
				}
				
				bPressed = false;
			}
		}

		if (OnStayPressCallBack != null && bstaypress) {
			OnStayPressCallBack(bstaypress);	
		}
	}
	
	/// <summary>
	/// Each press or release restarts the 0.1 s wait.
	/// </summary>
	void OnPress(bool isPressed)
	{
		bPressed = isPressed;
		bstaypress = isPressed;
		_waitTime = Time.time + 0.1f;
		  
		if (!isPressed) {
			OnPressEnd();
			
			if(OnStayPressCallBack != null){
				OnStayPressCallBack(false);
			}	
		}
		
	}
	
	void OnPressEnd()
	{
		if(OnPressCallBack != null) {
			OnPressCallBack(false);
		}
	}

	void OnPressDrag()
	{
		Vector3 pos = ScreenPos_to_NGUIPos (UICamera.currentTouch.pos);
		
		// pos_y is float.MaxValue right after a drag starts. The first drag event only records a
		// reference and fires no direction.
		if (pos_y < float.MaxValue) {
			if (pos.y > pos_y) {
				if(OnTouchUpCallBack != null)
					OnTouchUpCallBack();
			}else if(pos.y < pos_y){
				if(OnTouchDowmCallBack != null)
					OnTouchDowmCallBack();
			}else{
				if(OnTouchEndCallBack != null)
					OnTouchEndCallBack();
			}
		}
		
		// The reference moves only on a jump of more than 80 units. For example, with pos_y=100,
		// y=150 fires up and keeps 100; y=190 fires up again and sets pos_y to 190.
		if (Mathf.Abs(pos.y - pos_y) > 80) {
			pos_y = pos.y;
		}
	}
	
	
	void OnDragStart()
	{
		pos_y = float.MaxValue;
	}
	
	void OnDrag(Vector2 delta)
	{
		OnPressDrag ();
	}
	
	void OnDragEnd()
	{
		pos_y = float.MaxValue;
		if (OnTouchEndCallBack != null) {
			OnTouchEndCallBack();
		}
	}
	
	Vector3 ScreenPos_to_NGUIPos (Vector3 screenPos)
	{
		Vector3 _whole = UICamera.currentCamera.ScreenToWorldPoint (screenPos);
		_whole = UICamera.currentCamera.transform.InverseTransformPoint (_whole);
		return _whole;
	}
	
	/// <summary>
	/// pos_y becomes 0 here, not the float.MaxValue sentinel. Until the next OnDragStart, drag
	/// events compare against 0.
	/// </summary>
	public void ResetData()
	{
		bPressed = false;
		bstaypress = false;
		pos_y = 0;
		_waitTime = 0;
	}
	
	void OnEnable()
	{
		bstaypress = false;
	}
	
	Vector3 ScreenPos_to_NGUIPos (Vector2 screenPos)
	{
		return ScreenPos_to_NGUIPos (new Vector3 (screenPos.x, screenPos.y, 0));
	}
}
