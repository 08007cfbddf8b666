/*
 * Combines the left and right TouchControl buttons into one steering state each frame. Holding
 * only right reports right, holding only left reports left, holding both reports back, and holding
 * neither reports none. An upward swipe on a side blocks that side's report until the swipe ends.
 * OnLeavePressRotate fires on leaving a rotate state, and the Z key acts like holding both
 * buttons.
 */
using UnityEngine;

/// <summary>
/// 
/// 实际控制
/// </summary>
public class TouchControlOperation : MonoBehaviour {

	public enum PressState
	{
		none,
		left,
		right,
		back,
	};

	
	[SerializeField]
	TouchControl leftTouchControl;
	
	
	[SerializeField]
	TouchControl rightTouchControl;
	
	public System.Action OnLeftTouchUpCallBack = null;
	
	public System.Action OnRightTouchUpCallBack = null;

    /// <summary>
    /// Called every frame with the current state, including none while nothing is held.
    /// </summary>
    public System.Action<PressState> OnPressCallBack = null;

	public System.Action OnLeavePressRotate = null;
	
	//体现当前阶段的操作状态
	PressState CurrPressState;
	
	//左右漂移按键状态
	private	bool bRightPress = false;
	
	private	bool bLeftPress = false;
	
	//左漂移，抬起手
	private	bool bLeftTouchUp = false;
	
	//右漂移，抬起手
	private	bool bRightTouchUp = false;
	

	//左漂移时间
	private float _leftTouchTime = 0;

	//右漂移时间
	private float _rightTouchTime = 0;
	
	//左漂移生效时间
	private float _leftTime = 1;
	
	//右漂移生效时间
	private float _rightTime = 1;

	void Start () {
		CurrPressState = PressState.none;
		leftTouchControl.OnPressCallBack = OnLeftPress;
		leftTouchControl.OnTouchUpCallBack = OnLeftTouchUp;
		leftTouchControl.OnTouchEndCallBack = OnLeftTouchEndCallBack;

		rightTouchControl.OnPressCallBack = OnRightPress;
		rightTouchControl.OnTouchUpCallBack = OnRightTouchUp;
		rightTouchControl.OnTouchEndCallBack = OnRightTouchEndCallBack;
	}
	
	void OnRightTouchEndCallBack()
	{
		bRightTouchUp = false;
	}

	void OnLeftTouchEndCallBack()
	{
		bLeftTouchUp = false;
	}
	
	void OnLeftTouchUp()
	{
		bLeftTouchUp = true;
	}
	
	void OnRightTouchUp()
	{
		bRightTouchUp = true;
	}
	

	void OnRightPress (bool obj)
	{
		bRightPress = obj;	
	}
	
	void OnLeftPress(bool obj)
	{
		bLeftPress = obj;
	}


	/// <summary>
	/// The touch-up flags only silence OnPressCallBack. They do not change the pressed flags, so a
	/// blocked side keeps CurrPressState at its last value.
	/// </summary>
	void Update()
	{
		//按键处于右方向时，
		if (bRightPress && !bLeftPress) {
			//触发按键右方向回调
			if(OnPressCallBack != null && !bRightTouchUp)
            {
                OnPressCallBack(PressState.right);
				CurrPressState = PressState.right;
            }
		}
		
		//按键处于左方向
		if (!bRightPress && bLeftPress) {
			////触发按键左方向回调
			if(OnPressCallBack != null && !bLeftTouchUp)
            {
                OnPressCallBack(PressState.left);
				CurrPressState = PressState.left;
            }
		}
		
		
		//按键处于左右方向
		if (bRightPress && bLeftPress) {
			
			// Fires every frame both buttons are held while the state is not back. If the back
			// report stays blocked by a touch-up flag, this repeats each frame.
			if(OnLeavePressRotate != null && CurrPressState != PressState.back)
			{
				OnLeavePressRotate();
			}
			
			////触发后退按键
			if(OnPressCallBack != null && !bLeftTouchUp && !bRightTouchUp)
            {
                OnPressCallBack(PressState.back);
				CurrPressState = PressState.back;
            }
		}
		
		// The Z key is read after the state checks, so holding it reports back from the next
		// frame. Releasing it clears both flags in time for the none check below in the same
		// frame.
		if (Input.GetKey(KeyCode.Z)) {
			bRightPress = true;
			
			bLeftPress = true;
		}
		
		
		if (Input.GetKeyUp(KeyCode.Z)) {
			bRightPress = false;
			
			bLeftPress = false;
		}
		
		//按键处于没有按下的情况下
		if (!bRightPress && !bLeftPress) {
			if(OnLeavePressRotate != null && CurrPressState != PressState.none)
			{
				OnLeavePressRotate();
			}
			
			if(OnPressCallBack != null)
			{
                OnPressCallBack(PressState.none);
				CurrPressState = PressState.none;
			}
		}
		
		
	}
	
	/// <summary>
	/// Clears both buttons and all flags and returns the state to none. OnLeavePressRotate always
	/// fires, even if nothing was pressed.
	/// </summary>
	public void ResetData()
    {
		leftTouchControl.ResetData ();
		rightTouchControl.ResetData ();
		_rightTouchTime = 0;
		_rightTime = 1;
		CurrPressState = PressState.none;
		bRightPress = false;
		bLeftPress = false;
		bLeftTouchUp = false;
		bRightTouchUp= false;
		
		if(OnLeavePressRotate != null)
		{
			OnLeavePressRotate();
		}
    }
    
    /// <summary>
    /// Runs on every enable, so re-enabling never carries over a held or swiped state.
    /// </summary>
    void OnEnable()
    {
        ResetData ();
    }
}
