/*
 * Handles one on-screen pad. It reports press and release, vertical swipes, and, when bRotate is
 * set, which side of the pad's centre each finger is on while pressed. Swipe direction uses a
 * reference height that moves only after changes of more than 80 units. Rotation is checked in
 * LateUpdate.
 */
using UnityEngine;

public class TouchKeypadControl : MonoBehaviour {

	public System.Action OnTouchUpCallBack = null;

	public System.Action OnTouchDowmCallBack = null;

	public System.Action OnTouchEndCallBack = null;
	
	public System.Action<bool> OnKeypadPressCallBack = null;
	
	public System.Action OnPressEndKeypadCallBack = null;
	
	public System.Action OnRightKeypadCallBack = null;
	
	public System.Action OnLeftKeypadCallBack = null;
	

	private BoxCollider m_BoxCollider;
	
	[SerializeField]
	private	bool bRotate = false;
	
	private	bool bPressed = false;
	
	
	float radius;
	
	float pos_y;
	
	private Vector3 localoffset;


	/// <summary>
	/// radius is half the collider's width, the distance either side of centre that counts for
	/// rotation.
	/// </summary>
	void Start()
	{
		m_BoxCollider = transform.GetComponent<BoxCollider> ();
		radius = m_BoxCollider.size.x* 0.5f;

	}
	
	void Update()
	{

	}
	
	/// <summary>
	/// Rotation sides are polled every frame only while the pad is held and bRotate is set.
	/// </summary>
	void LateUpdate()
	{
		if (bPressed && bRotate) {
			
			OnContainPoint();	
		}
	}
	
	
	/// <summary>
	/// Every active touch is tested, not only the one that pressed the pad. A touch right of centre
	/// within radius fires the right callback; left of centre within radius fires the left one. For
	/// example, with localPosition.x=0 and radius=50, x=30 fires right, x=-60 fires nothing, and
	/// x=0 exactly fires neither. Two fingers can fire both in one frame.
	/// </summary>
	void OnContainPoint()
	{
		bool b = Input.touchCount > 0;
		if (b) {
			//循环出所有点
            for (int i = 0, imax = Input.touchCount; i < imax; ++i)
            {
                Touch touch = Input.GetTouch(i);
                Vector3 pos_01 = ScreenPos_to_NGUIPos(touch.position);
				   
					if(pos_01.x > transform.localPosition.x){
		                  if(pos_01.x <  transform.localPosition.x + radius){
		               		if(OnRightKeypadCallBack!=null){
		               			OnRightKeypadCallBack();
		               		}  	
		               	 	continue;  
		                  }
					}
		               
		            if(pos_01.x < transform.localPosition.x){
		               if(pos_01.x > transform.localPosition.x - radius){
		               		if(OnLeftKeypadCallBack!=null){
		               			OnLeftKeypadCallBack();
		               		}
		               }
		             }
		               
		               
            }
		}
	}
	
	/// <summary>
	/// The press callback gets both press and release. On release, the press-end callback follows
	/// it.
	/// </summary>
	void OnPress(bool isPressed)
	{
		bPressed = isPressed;
		if(OnKeypadPressCallBack!=null){
			OnKeypadPressCallBack(isPressed);
		}
		
		if(!isPressed){
			if(OnPressEndKeypadCallBack!=null){
				OnPressEndKeypadCallBack();
			}
		}
		
	}
	
	/// <summary>
	/// Reports up or down against pos_y, or end when the height is unchanged. The reference moves
	/// only on jumps larger than 80 units.
	/// </summary>
	void OnPressDrag()
	{
		
		Vector3 pos = ScreenPos_to_NGUIPos (UICamera.currentTouch.pos);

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
	
	/// <summary>
	/// Resets the reference to the sentinel, so the next drag starts fresh.
	/// </summary>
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
	Vector3 ScreenPos_to_NGUIPos (Vector2 screenPos)
	{
		return ScreenPos_to_NGUIPos (new Vector3 (screenPos.x, screenPos.y, 0));
	}
}
