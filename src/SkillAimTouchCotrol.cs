/*
 * Turns drags on an NGUI skill button into aim directions. NGUI's press and drag messages drive
 * it: a press fires the click callback, drag start enables tracking, and each drag records the
 * touch offset from the button, clamped to a radius. Every frame, an offset past a 20% dead zone
 * is passed to MoveKuai and becomes a clockwise angle from up for the owner's aim. Release clears
 * the aim, fires the use callback and hides the aim visuals.
 */
using UnityEngine;
using System;

public class SkillAimTouchCotrol : MonoBehaviour
{
    public Action OnUseSkillCallBack;   	//松开鼠标回调 (鼠标松开技能使用)
    public Action OnClickSkillCallBack; 	//按下鼠标回调

    public Action<Vector3> MoveKuai;		//移动快的回调
  

    private bool bCalculatePosition = false;    //是否计算轮询位置开始

    private Vector3 _delta = Vector3.zero;
    private float radius;

    BoxCollider m_BoxCollider;

    void Start()
    {
        m_BoxCollider = gameObject.GetComponent<BoxCollider>();
        SetRadius();
    }

    /// <summary>
    /// 设置轮询半径
    /// </summary>
    void SetRadius()
    {
        if (m_BoxCollider.size.x >= m_BoxCollider.size.y)
        {
            radius = m_BoxCollider.size.x * 0.5f;
        }
        if (m_BoxCollider.size.x < m_BoxCollider.size.y)
        {
            radius = m_BoxCollider.size.y * 0.5f;
        }
    }

    /// <summary>
    /// 屏幕坐标转为NGUI坐标
    /// </summary>
    /// <param name="screenPos"></param>
    /// <returns></returns>
    Vector3 ScreenPos_to_NGUIPos(Vector3 screenPos)
    {
        Vector3 worldPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);	//将屏幕坐标转为世界坐标
        worldPos = UICamera.currentCamera.transform.InverseTransformPoint(worldPos);//将世界坐标转为NGUI下的相对坐标位置
        return worldPos;
    }

    /// <summary>
    /// 计算摇杆轴
    /// </summary>
    void CalculateJoystickAxis()
    {
        Vector3 worldPos = ScreenPos_to_NGUIPos(UICamera.currentTouch.pos);	//将触摸坐标转为NGUI下的世界坐标
        worldPos -= transform.localPosition;                                //计算触摸坐标与摇杆坐标的距离

        // The offset is clamped to the radius. With radius 100, an offset of (300,400) becomes
        // (60,80).
        if (worldPos.magnitude > radius)                                //如果触摸坐标与摇杆坐标的距离大于摇杆轴最大半径
        {
            worldPos = worldPos.normalized * radius;                    //限制摇杆轴长度为最大半径
        }
        _delta = worldPos;  //保存当前摇杆轴坐标;
    }

    /// <summary>
    /// 判断触摸数据
    /// </summary>
    void CalculatePosition()
    {
        if (!bCalculatePosition)                                    //如果拖拽未开始
        {
            return;
        }

        float dis = Vector3.Distance(_delta, Vector3.zero);
        // With radius 100, offsets shorter than 20 are ignored.
        if (dis < radius * 0.2f)   //如果触摸位置<摇杆半径的20%
        {
            return;
        }

        if (null != MoveKuai)
        {
            MoveKuai(_delta);
        }

        // Vector3.Angle is 0 to 180, so a negative x is mapped to 180 to 360. For example, (50,0)
        // gives 90 and (-50,0) gives 270.
        float angle = _delta.x < 0 ? 360 - Vector3.Angle(_delta, new Vector2(0, 1)) : Vector3.Angle(_delta, new Vector2(0, 1));//计算x轴方向
        if (angle != 0) UpdateArrow(angle);
    }

    void UpdateArrow(float angle)
    {
        if (CoreGame.Instance.InBattle() && !CoreGame.Instance._bBattleFinish && CoreGame.Instance.GameLogicInstance.CarOwner != null)
        {
            SkillConfig skillConfig = SingletonTable<SkillConfigManager>.Instance.GetItem(CoreGame.Instance.GameLogicInstance.CarOwner._CurAimSkillID);
            if (skillConfig != null)
            {
                // Only skills with AIM 1, 2, 4 or 5 take the angle.
                if (skillConfig.AIM == 1 || skillConfig.AIM == 2 || skillConfig.AIM == 4 || skillConfig.AIM == 5)
                {
                    CoreGame.Instance.GameLogicInstance.CarOwner.UpdateSkillAim(angle);      //修改技能准星方向
                }
            }
        }
    }

    void OnPress(bool isPressed)
    {
        if (isPressed)                          //按下时候显示准星
        {
            if (OnClickSkillCallBack != null)
            {
                OnClickSkillCallBack();
            }
        }
        else                                    //松开设置为false
        {
            // On release, the aim skill ID is cleared first, then tracking is reset, and only then
            // is OnUseSkillCallBack invoked.
            if (CoreGame.Instance.GameLogicInstance.CarOwner != null)
            {
                CoreGame.Instance.GameLogicInstance.CarOwner._CurAimSkillID = 0;
            }
            _delta = Vector2.zero;                  //摇杆归位清理数据
            bCalculatePosition = false;
            if (OnUseSkillCallBack != null)
            {
                OnUseSkillCallBack();
            }

            if (CoreGame.Instance.GameLogicInstance.CarOwner != null)
            {
                CoreGame.Instance.GameLogicInstance.CarOwner.HideSkillAimAll();
            }
            UISingleton<BattleCtrl>.Instance.m_UIBattleView.SetLblSkillCancelColor(new Color(0.011764706f, 0.9882353f, 0.9764706f));
        }
    }

    void OnDragStart()
    {

        bCalculatePosition = true;
    }

    void OnDrag(Vector2 delta)
    {
        CalculateJoystickAxis();        //计算摇杆轴
    }

    void Update()
    {
        CalculatePosition();             //判断触摸数据
    }
}
