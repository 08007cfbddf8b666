/*
 * Turns a virtual joystick drag into car commands for CarOperationMgr. OnDrag stores the finger's
 * offset, clamped to the joystick radius. Each frame, Update turns that offset into an angle
 * measured clockwise from straight up (0 up, 90 right, 180 down, 270 left). It then drives the car
 * in a third-person or first-person style, chosen from the client player's flag. Init must supply
 * the manager before drags have any effect. ResetDrag recentres the thumb and releases the
 * controls.
 */
using UnityEngine;

/// <summary>
/// 
/// ui摇杆操作
/// </summary>
public class UpdateMoveJoystick : MonoBehaviour {

	private CarOperationMgr m_CarOperationMgr = null;

	[SerializeField]
	Transform Thumb;

	[SerializeField]
    BoxCollider m_BoxCollider;
	
	private Quaternion _rotation;

	public System.Action<Quaternion> OnMoveJoystick = null;

	Vector3 _delta = Vector3.zero;

	private bool bFirstPerson = false;
	
	float radius;
    
    [HideInInspector]
    public bool bStartJoystick = false;
    
	private bool bCalculatePosition = false;
	
	private bool bDragEnd = false;
	
	private bool bOnStartETC = false;
	
	private float maxvalue = 110;
	
	private float minvalue = 10;
	
	private float maxlimitvalue = 90;
	
	void Start()
	{
		SetRadius ();    
	}
    
	/// <summary>
	/// Nothing moves the car until this has run, because OnDrag checks both bStartJoystick and the
	/// manager.
	/// </summary>
	public void Init(CarOperationMgr _CarOperationMgr)
	{	
		m_CarOperationMgr = _CarOperationMgr;
        bStartJoystick = true;
	}
	
	
	/// <summary>
	/// radius is half the collider's longer side.
	/// </summary>
	void SetRadius()
	{
        if (m_BoxCollider.size.x >= m_BoxCollider.size.y) {
			radius = m_BoxCollider.size.x * 0.5f;
		}
         if (m_BoxCollider.size.x < m_BoxCollider.size.y) {
        		radius = m_BoxCollider.size.y * 0.5f;	
        }
        
	}
    
    void OnEnable()
    {
		ResetDrag ();
    }
    
    
    void Update()
    {
    	CalculatePosition ();
    }
    
    public void OnDragBegin()
    {
		bCalculatePosition = true;
		
    }
    
    public void OnDrag()
    {
		if (bStartJoystick && m_CarOperationMgr != null) {
			CalculateJoystickAxis();
		}
    }
    
    public void OnDragMoveEnd()
    {
    	ResetDrag ();
    }
    
    /// <summary>
    /// Runs from OnEnable, possibly before Init, which is why the manager is checked for null. It
    /// marks bDragEnd and bOnStartETC so the next drag counts as a fresh start.
    /// </summary>
    public void ResetDrag()
    {
    	bDragEnd = true;    
		_delta = Vector2.zero;    
		Thumb.localPosition = _delta;
		bCalculatePosition = false;
		bOnStartETC = true;
		if (m_CarOperationMgr != null){ 
			m_CarOperationMgr.SetInitVelValue(false);
			m_CarOperationMgr.OnLeaveRotateCarOperation ();
		}
	
    }
   
     
    /// <summary>
    /// Offsets are measured from the joystick's own local position and capped at radius. For
    /// example, with radius 100, an offset of (120,160), length 200, becomes (60,80).
    /// </summary>
    void CalculateJoystickAxis()
    {
		Vector3 currpos = ScreenPos_to_NGUIPos( UICamera.currentTouch.pos);

		currpos = currpos - transform.localPosition;
	
        if (currpos.magnitude > radius) { //控制范围
				currpos = currpos.normalized * radius;
			}
		
        _delta = currpos;

    }
    
    
    void CalculatePosition()
    {
		
		if(!bCalculatePosition) return;
		
		float distance = Vector3.Distance(_delta, Vector3.zero);
		
		// Dead zone of 2% of radius. With radius 100, offsets shorter than 2 units leave the car
		// alone.
		if(distance < radius * 0.02f) return;
   		
		Thumb.localPosition = _delta;
		// Vector3.Angle gives only 0–180, so left-side offsets are mirrored into 180–360. For
		// example, (-1,0) gives 90, which becomes 270.
		float angle = _delta.x >= 0 ? Vector3.Angle(_delta, new Vector2(0, 1)) : 360 - Vector3.Angle(_delta, new Vector2(0, 1));
		m_CarOperationMgr.SetInitVelValue (true);
		if (CoreGame.Instance.ClientPlayerInstance.bFistPerson) {
			OnFirstPersonView(angle);
		}else{
			OnThirdPersonView(angle);
		}
    }
    
    //转变成第一人称视角
	public void SetFirstPersonView(bool _FirstPerson)
	{
		CoreGame.Instance.ClientPlayerInstance.SetbFistPerson (_FirstPerson);
	}
    
    private void OnThirdPersonView(float angle)
    {
		// bDragEnd is true only on the first frame after a reset, then it is cleared.
		m_CarOperationMgr.OnJoystick (angle,bDragEnd);
		bDragEnd = false;
    }
    
    
    private void OnFirstPersonView(float angle)
    {
    	//在第一人称视角下，无法开始转向操作，因此需要等车行走起来才能转向
    
    	if (bOnStartETC) {
			// The first command after a reset accepts a wider forward range (0–115 and 245–360)
			// and a back range of 165–195 exclusive. After that the forward range narrows to 0–90
			// and above 270. Angles outside both ranges keep the last reverse setting.
			if (angle >= 0 && angle <= 115 || angle >= 245 && angle <= 360) {
				OnForward();
				bOnStartETC= false;
			}else if(angle > 165 && angle < 195){
				OnBack();
				bOnStartETC= false;
			}
			
		}else{
				
			if (angle >= 0 && angle <= 90 || angle > 270 && angle <= 360) {
				OnForward();
			}else if(angle > 165 && angle <= 195){
				OnBack();
			}
		}
		
		// Steering applies away from straight up and straight down, so angles within 5° of 0 or
		// 180 only drive and do not turn.
		if (angle > 5 && angle <= 175) {
			OnRight(angle, 5, 175, 90);
		} 
	
		if (angle > 185 && angle <= 355) {
			OnLeft(angle, 185, 355, 270);
		} 
		
    } 
    
    /// <summary>
    /// When reversing, the angle is mirrored about 180 and the car turns left instead. For example,
    /// 150 becomes 30. Going forward at 45, GetValue gives 55, and 50 is sent.
    /// </summary>
    private void OnRight(float value, float from, float to, float middle){
		if(m_CarOperationMgr.m_IsReverse)
		{
			value = 180 - value;
			value = GetValue(value);
			m_CarOperationMgr.OnRotateCarOperation(DirectionType.Left,1, value - 5);	
		}else{
			value = GetValue(value);
			m_CarOperationMgr.OnRotateCarOperation(DirectionType.Right,1, value - 5);	

		}
	
    }
    
    
    /// <summary>
    /// Going forward, the angle is measured from 360. For example, 300 becomes 60, GetValue gives
    /// about 73.3, and about 68.3 is sent. When reversing, 200 becomes 20, giving about 24.4, so
    /// about 19.4 is sent.
    /// </summary>
    private void OnLeft(float value, float from, float to, float middle){
		if(m_CarOperationMgr.m_IsReverse)
		{
			value = value - 180;
			value = GetValue(value);
			m_CarOperationMgr.OnRotateCarOperation(DirectionType.Right,1, value  - 5);
		}else{
			value = 360 - value;
			value = GetValue(value);
			m_CarOperationMgr.OnRotateCarOperation(DirectionType.Left,1, value - 5);
		}
	
    }
    
    
    /// <summary>
    /// Values under minvalue pass through unchanged. Others are capped at maxlimitvalue and scaled
    /// by 110/90. So 45 becomes 55, and 90 or anything above it becomes 110.
    /// </summary>
    float GetValue(float value)
    {
		if(value < minvalue) return value;
		float _t = value;
		if(_t > maxlimitvalue) _t = maxlimitvalue;
		float _vlaue = _t * (maxvalue / maxlimitvalue) ;
		return _vlaue;
	}
	
	Vector3 ScreenPos_to_NGUIPos (Vector3 screenPos)
	{
		Vector3 _whole = UICamera.currentCamera.ScreenToWorldPoint (screenPos);
		_whole = UICamera.currentCamera.transform.InverseTransformPoint (_whole);
		return _whole;
	}
	Vector3 ScreenPos_to_NGUIPos (Vector2 screenPos)
	{
		return ScreenPos_to_NGUIPos (new Vector3 (screenPos.x, screenPos.y, 0));
	}
	
    private void OnForward()
    {
		m_CarOperationMgr.SetBackCarReverse (false);
    }
    
    private void OnBack()
    {
		m_CarOperationMgr.SetBackCarReverse (true);
    }
    
}
