/*
 * Turns screen touches into events for one 2D box area. Each Update converts touches to world
 * points with the camera and takes the first one inside the BoxCollider2D, recording its world
 * position and screen y. At the start of a press it also records the starting point. Three events
 * follow: a press-state change, a horizontal offset from the starting point every frame, and a
 * vertical direction that waits past a dead zone. Releasing resets the press-start flags so the
 * next touch sets a new start.
 */
using System;
using UnityEngine;

public class TouchZone : MonoBehaviour
{
    private Vector2 _lastWorldPos;
    [SerializeField]
    private Camera touchCamera;
    private BoxCollider2D TouchingArea;
    public delegate void TouchingCallback(Vector3 worldPos, bool touch);
    public delegate void TouchingUpdateCallback(int dir, float fix, bool touch);
    public event TouchingCallback OnTouchingEvent;
    public event TouchingUpdateCallback OnTouchingUpdateEvent;
    public event TouchingUpdateCallback OnTouchingUpdateUPDownEvent;

    private bool isTouch = false;

    private bool _bSetFirstPoint = false;
    /// <summary>
    /// 开始点击的点
    /// </summary>
    public Vector2 _firstPoint = Vector2.zero;

    private float _mouse_y;

    private bool lasttouch = false;

    private float _lastchangepoint_y;
    private float _maxmovenpoint_y = 0;
    private float _minmovenpoint_y = 0;
    private float offset = 120;
    private float _pressdelaytime = 0;
    private bool _bStartPoint = false;
    void Start()
    {
        _lastWorldPos = Vector2.one;
        TouchingArea = transform.GetComponent<BoxCollider2D>();
        // The serialized camera is replaced by the first Camera found on this object or a parent.
        // Without one, Update does nothing at all, including the release reset.
        touchCamera = transform.GetComponentInParent<Camera>();
    }

    #region UPdate对触摸区域的判定
    void Update()
    {
        if (touchCamera == null)
            return;
        bool istouch = (Input.touchCount > 0);
        if (istouch)
        {
            int TouChCount = Input.touchCount;
            // Reset every frame so that only this frame's touches count. The loop stops at the
            // first touch inside the area.
            isTouch = false;

            for (int i = 0; i < TouChCount; i++)
            {
                Touch oneTouch = Input.GetTouch(i);
                //利用摄像机把屏幕空间转换为世界空间里  
                Vector2 tp = (Vector2)touchCamera.ScreenToWorldPoint(oneTouch.position);
                if (JudgeTouching(tp, oneTouch.position))
                {
                    break;
                }
            }
            // When no touch is inside the area, the last inside position is still passed, with
            // touch false.
            OnTouching(_lastWorldPos, isTouch);
            OnUpdateTouching(_lastWorldPos,isTouch);
        }
        else
        {
            OnTouching(_lastWorldPos, false);
            OnUpdateTouching(_lastWorldPos, false);
        }
    }

    /// <summary>
    /// 判断是否触发事件
    /// </summary>
    /// <param name="tp"> 触摸点</param>
    /// <returns>触发事件返回true， 否则返回false</returns>
    private bool JudgeTouching(Vector2 tp, Vector3 mousetouch)
    {
        if (TouchingArea.OverlapPoint(tp))
        {
            _mouse_y = mousetouch.y;
            _lastWorldPos = tp;
            isTouch = true;
            if (!_bSetFirstPoint)
            {
                // A new press sets a 0.1 s delay before vertical movement is reported, and fixes
                // the anchor y used by the dead zone.
                _pressdelaytime = Time.time + 0.1f;
                _firstPoint = tp;
                _lastchangepoint_y = _mouse_y;
                _bSetFirstPoint = true;
                _bStartPoint = true;
            }
        }
        return isTouch;
    }
    #endregion
    #region 事件方法
    private void OnTouching(Vector3 worldPos, bool touch)
    {
        if (OnTouchingEvent != null)
        {
            try
            {
                // Raised only when the state differs from the previous frame. If a handler throws,
                // lasttouch is not updated, so the event is raised again on the next frame.
                if (touch != lasttouch)
                {
                    OnTouchingEvent(worldPos, touch);
                }
                lasttouch = touch;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    private void OnUpdateTouching(Vector2 movepoint, bool tounch)
    {
        if (OnTouchingUpdateEvent != null)
        {
            float Changenum = movepoint.x - _firstPoint.x;
            // A zero offset counts as direction -1. The magnitude is the absolute horizontal world
            // distance from the starting point.
            float dir = (Changenum > 0) ? 1 : -1;
            OnTouchingUpdateEvent((int)dir, Mathf.Abs(Changenum), tounch);
        }

        if (OnTouchingUpdateUPDownEvent != null)
        {
            if (tounch&&Time.time>_pressdelaytime)
            {
                // The dead zone is 20 % of the screen height, for example 200 px on a 1000 px
                // screen. This always replaces the initial field value before it is read.
                offset = Screen.height * 0.2f;
                float Changenum = _mouse_y - _lastchangepoint_y;
                // Until the finger first leaves the dead zone around the anchor, the change is
                // reported as 0, and the max and min follow the finger.
                if (Mathf.Abs(Changenum)<offset && _bStartPoint)
                {
                    Changenum = 0;
                    _maxmovenpoint_y = _mouse_y;
                    _minmovenpoint_y = _mouse_y;
                }
                else
                {
                    _bStartPoint = false;
                    if (Changenum > 0)
                    {
                        // After that, a reversal moves the anchor. For example, take offset 200,
                        // anchor 300 and a peak at 550. Dropping to 320 still reports +20 on that
                        // frame, but 320 + 200 < 550, so the anchor becomes 550 and the next frame
                        // reports -230.
                        if (_mouse_y +offset < _maxmovenpoint_y)
                        {
                            _lastchangepoint_y = _maxmovenpoint_y;
                            _minmovenpoint_y = _maxmovenpoint_y;
                        }
                    }
                    else if (Changenum < 0)
                    {
                        if (_mouse_y -offset> _minmovenpoint_y)
                        {
                            _lastchangepoint_y = _minmovenpoint_y;
                            _maxmovenpoint_y = _minmovenpoint_y;
                        }
                    }
                    if (_maxmovenpoint_y < _mouse_y)
                    {
                        _maxmovenpoint_y = _mouse_y;
                    }
                    if (_minmovenpoint_y > _mouse_y)
                    {
                        _minmovenpoint_y = _mouse_y;
                    }
                }
              
                // Changenum is in screen pixels and is positive upwards. A value of zero is
                // reported as direction -1.
                float dir = (Changenum > 0) ? 1 : -1;
                OnTouchingUpdateUPDownEvent((int)dir, Changenum, tounch);
            }
            else
            {
                // Before the delay has passed, or while not touching, the event reports -1, 0,
                // false.
                OnTouchingUpdateUPDownEvent(-1, 0, false);
            }
          
        }
        if (!tounch)
        {
            _bSetFirstPoint = false;
            _bStartPoint = false;
        }
    }
    #endregion

}
