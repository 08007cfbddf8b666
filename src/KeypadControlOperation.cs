/*
 * Turns touch-pad events into car-control callbacks. In Start it binds its handlers to five
 * TouchKeypadControl children. Each handler then forwards to the matching public Action, if one is
 * set. Upward swipes on the left and right pads go through a per-side cooldown, so each side fires
 * at most once per second.
 */
using UnityEngine;

/// <summary>
/// 
/// 键盘模式
/// </summary>
public class KeypadControlOperation : MonoBehaviour {

	[SerializeField]
	TouchKeypadControl leftTouchControl;
	
	[SerializeField]
	TouchKeypadControl rightTouchControl;
	
	[SerializeField]
	TouchKeypadControl leftRightKeypadControl;
	
	
	[SerializeField]
	TouchKeypadControl upKeypadControl;
	
	[SerializeField]
	TouchKeypadControl downKeypadControl;
	
	/// <summary>
	/// Called with the down pad's press state: true on press, false on release.
	/// </summary>
	public System.Action<bool> OnDownCallBack = null;
	
	public System.Action<bool> OnUpCallBack = null;
	
	public System.Action OnRightRotateCallBack = null;
	
	public System.Action OnLeftRotateCallBack = null;
	
	/// <summary>
	/// Fires when the left/right pad is released, so the listener can stop rotating.
	/// </summary>
	public System.Action OnRotateEndCallBack = null;
	
	public System.Action OnRightUpCallBack = null;
	
	public System.Action OnRightUpEndCallBack = null;
	
	public System.Action OnLeftUpCallBack = null;
	
	public System.Action OnLeftUpEndCallBack = null;
	
	//右漂移键CD
	private float _rightTouchTime = 0;

	//左漂移键CD
	private float _leftTouchTime = 0;

	
	//右漂移生效时长
	private float _rightTime = 1;
	
	//左漂移生效时长
	private float _leftTime = 1;
	
	
	/// <summary>
	/// Must run before any input arrives. Until it has run, the child controls have no handlers and
	/// their events are lost.
	/// </summary>
	void Start()
	{
		leftTouchControl.OnTouchUpCallBack = OnLeftTouchUp;
		leftTouchControl.OnTouchEndCallBack = OnLeftTouchEndCallBack;
		
		rightTouchControl.OnTouchUpCallBack = OnRightTouchUp;
		rightTouchControl.OnTouchEndCallBack = OnRightTouchEndCallBack;
		
		leftRightKeypadControl.OnLeftKeypadCallBack = OnLeftKeypadPress;
		leftRightKeypadControl.OnRightKeypadCallBack = OnRightKeypadPress;
		leftRightKeypadControl.OnPressEndKeypadCallBack = OnPressEndKeypadCallBack;
		
		upKeypadControl.OnKeypadPressCallBack = OnUpKeypadPress;
		
		downKeypadControl.OnKeypadPressCallBack = OnDownKeypadPress;
	}
	
	
	void OnPressEndKeypadCallBack()
	{
		if (OnRotateEndCallBack != null) {
			OnRotateEndCallBack();
		}
	}
	
	void OnDownKeypadPress(bool obj)
	{
		if (OnDownCallBack != null) {
			OnDownCallBack (obj);
		}
	}
	
	void OnUpKeypadPress(bool obj)
	{
		if (OnUpCallBack != null) {
			OnUpCallBack (obj);
		}
	}
	
	void OnRightKeypadPress ()
	{
		if (OnRightRotateCallBack != null) {
			OnRightRotateCallBack();
		}		
	}
	
	void OnLeftKeypadPress ()
	{
		if (OnLeftRotateCallBack != null) {
			OnLeftRotateCallBack();
		}	
	}
	
	void OnRightTouchEndCallBack()
	{
		if (OnRightUpEndCallBack != null) {
			OnRightUpEndCallBack();
		}
	}
	
	/// <summary>
	/// Handles an upward swipe on the right pad. While Time.time is before _rightTouchTime, the
	/// swipe is ignored. Otherwise the next allowed time is moved _rightTime seconds ahead. For
	/// example, a swipe at 3.0 s fires and blocks further swipes until 4.0 s.
	/// </summary>
	void OnRightTouchUp()
	{
		if (Time.time < _rightTouchTime) {
			return;
		}
		
		_rightTouchTime = Time.time + _rightTime;
		if (OnRightUpCallBack != null) {
			OnRightUpCallBack();
		}
	}
	
	/// <summary>
	/// The end of a touch is forwarded without the cooldown, so the end callback can fire even when
	/// the matching up callback was blocked.
	/// </summary>
	void OnLeftTouchEndCallBack()
	{
		if (OnLeftUpEndCallBack != null) {
			OnLeftUpEndCallBack();
		}
	}
	
	/// <summary>
	/// The left pad's cooldown, with its own timer, works the same way as the right pad's.
	/// </summary>
	void OnLeftTouchUp()
	{
		if (Time.time < _leftTouchTime) {
			return;
		}
		_leftTouchTime = Time.time + _leftTime;
		if (OnLeftUpCallBack != null) {
			OnLeftUpCallBack();
		}
	}
	
	
	void Update () {
	
	}
}
