/*
 * Shows a floating joystick where the player presses inside this zone and hides it on release, but
 * only when m_JoystickType is zone. NGUI drag events on the zone are passed on to
 * UpdateMoveJoystick, which does the steering.
 */
using UnityEngine;

/// <summary>
/// 
/// 触屏不动区域
/// </summary>
public class SetEasyTouchZone : MonoBehaviour {
	
	[SerializeField]
	UpdateMoveJoystick m_UpdateMoveJoystick;
	
	[SerializeField]
	Transform trans;

	[SerializeField]
	BoxCollider m_BoxCollider;
	
	float radius;
	
	[SerializeField]
	JoystickType m_JoystickType = JoystickType.none;
	
	enum JoystickType
	{
		none,
		zone
	}
	
	Vector3 _delta = Vector3.zero;
	
	void Start()
	{
		SetRadius ();    
	}
	
	/// <summary>
	/// radius is half the collider's longer side. For example, a 300×200 box gives 150.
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
	
	/// <summary>
	/// The else pairs with the inner if (isPressed). Both showing and hiding therefore happen only
	/// in zone mode.
	/// </summary>
	void OnPress(bool isPressed)
	{
		if (m_JoystickType == JoystickType.zone)
		if (isPressed) {
			if (!trans.gameObject.activeInHierarchy) {
				trans.gameObject.SetActive (true);
			}
			
			Vector3 whole = ScreenPos_to_NGUIPos(UICamera.currentTouch.pos);
			// The touch is made relative to the parent's local position, so it can be used as
			// trans.localPosition.
			whole = whole - transform.parent.localPosition;

			_delta = whole;
			//限定Joystick区域，仅在特定区域滑动
			if (_delta.x < -400) {
				_delta.x = -400;
			}
			trans.localPosition = _delta;
		}else{
			if(trans.gameObject.activeInHierarchy){
				trans.gameObject.SetActive(false);
			}
		}
	}
	

	/// <summary>
	/// Drag events are forwarded with no checks. UpdateMoveJoystick reads the touch position on its
	/// own.
	/// </summary>
	void OnDragStart()
	{
		m_UpdateMoveJoystick.OnDragBegin ();
	}
	
	void OnDrag(Vector2 delta)
	{
		m_UpdateMoveJoystick.OnDrag ();
	}
	
	void OnDragEnd() {
		
		m_UpdateMoveJoystick.OnDragMoveEnd ();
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
}
