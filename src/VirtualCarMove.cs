/*
 * Moves a car by setting its transform directly each frame, without physics. Speeds become
 * per-frame world translations. Steering, joystick and scripted turns rotate the transform and
 * report the new rotation to the car's CarBehaviour. Init must run first to wire in the car logic,
 * behaviour and operation manager. After that, OnUpdate (which Unity does not call by itself) pins
 * height and tilt, sets the forward or reverse sign, and advances any pending rotate-to-target.
 * While accelerating, _GetAimDirection may lock onto a nearby car ahead or behind and turn toward
 * it.
 */
using System.Collections.Generic;
using UnityEngine;


public class VirtualCarMove : MonoBehaviour
{
    [HideInInspector]
    public syndata sendlastsyndata;
    [HideInInspector]
    public CarOperationMgr m_CarOperationMgr { get; private set; }
    [HideInInspector]
    public CarBehaviour m_CarBehaviour { get; private set; }
    /// <summary>
    /// Last velocity applied by SetTranslateMove, in world units per second.
    /// </summary>
    [HideInInspector]
    public Vector3 CarVelocity;

    /// <summary>
    /// Sign applied to motion and aiming: 1 normally and -1 while the operation manager reports
    /// reversing. It is refreshed in OnUpdate.
    /// </summary>
    [HideInInspector]
    public short direction = 1;
    Vector3 transformposition = Vector3.zero;
    Vector3 transformrotation = Vector3.zero;
    private float maxsmoothweight = 90f;
    private float smoothweight = 90f;
    private int accevalue = 2;
    /// <summary>
    /// Base turn rate, added to the player's CarRotateRate in steering and joystick turns.
    /// </summary>
    private float maxAnglesmoothweight = 1f;
    [HideInInspector]
    public int playerId { get; private set; }

    public void Init(CarEventLogic carLogic,CarOperationMgr carOperationMgr)
    {
        _carLogic = carLogic;
        m_CarBehaviour = carLogic.m_CarBehaviour;
        m_CarOperationMgr = carOperationMgr;
        playerId = m_CarBehaviour.playerId;
    }

    void Start()
    {
        bRotateTo = false;
    }

    CarEventLogic _carLogic;
    float _carposition_y;

    public void OnUpdate()
    {
        // Until the game logic reports that the game has begun, the car is neither moved nor
        // constrained. With no game logic instance at all, the update goes ahead.
        if (CoreGame.Instance.GameLogicInstance != null && !CoreGame.Instance.GameLogicInstance.bGameBegin)
        {
            return;
        }
        // Height is forced to the value from SetPosition_Y (0 until it is set), and pitch and roll
        // are cleared, so the car stays flat on that plane.
        transformposition.x = this.transform.position.x;
        transformposition.y = _carposition_y;
        transformposition.z = this.transform.position.z;
        this.transform.position = transformposition;
        transformrotation.x = 0;
        transformrotation.y = this.transform.eulerAngles.y;
        transformrotation.z = 0;
        this.transform.rotation = Quaternion.Euler(transformrotation);
        

        if (m_CarOperationMgr == null)
        {
            return;
        }
        if (m_CarOperationMgr.m_StartReverse)
        {
            direction = -1;
        }
        else
        {
            direction = 1;
        }

        // The scripted rotation only advances while the operation manager says an impact has not
        // ended.
        if(!m_CarOperationMgr.IsImpactEnd)
        {
            UpdateRotateToTarget();
        }

        
    }

    public void SetPosition_Y(float value = 0)
    {
        _carposition_y = value;
    }

    int _targetdir;
    float _targetfix;
    float _targetrate;
    float _targetAngleRate;

    /// <summary>
    /// Clears the steering input so that UpdateRotateCarOperation stops turning, and tells
    /// CarBehaviour the turn is zero.
    /// </summary>
    public void OnLeaveRotateCarOperation()
    {
        _targetdir = 0;
        _targetfix = 0;
        _targetrate = 0;
        _targetAngleRate = 0;
        m_CarBehaviour.GetRotationParma(_targetdir, _targetAngleRate);
    }

    public void OnUpdateRotateCarOperation(int dir,float fix, float rate)
    {
        _targetdir = dir;
        _targetfix = fix;
        _targetrate = rate;
        // The same rate drives both the zero check and the turn speed.
        _targetAngleRate = rate;
        UpdateRotateCarOperation();
    }

    private void UpdateRotateCarOperation()
    {
        if (m_CarBehaviour.bTornado)
        {
            return;
        }
        // Nothing turns when all three inputs are zero, and the tornado state blocks steering
        // entirely.
        if (_targetdir == 0 && _targetfix == 0 && _targetrate == 0)
            return;

        this.transform.eulerAngles = new Vector3(0, this.transform.eulerAngles.y, 0);
        // The turn in degrees is deltaTime * (1 + CarRotateRate) * rate, doubled in the high
        // camera angle, and the sign of dir picks the side. For example, deltaTime 0.02,
        // CarRotateRate 4 and rate 1 give 0.1 degrees, or 0.2 in the high view.
        if (CoreGame.Instance.ClientPlayerInstance.gCameraAngle == CameraAngle.high)
            this.transform.Rotate(this.transform.up * _targetdir, (Time.deltaTime * 2 * (maxAnglesmoothweight + CoreGame.Instance.ClientPlayerInstance.CarRotateRate) * _targetAngleRate), Space.World);
        else
            this.transform.Rotate(this.transform.up * _targetdir, (Time.deltaTime * (maxAnglesmoothweight + CoreGame.Instance.ClientPlayerInstance.CarRotateRate) * _targetAngleRate), Space.World);
        m_CarBehaviour.ReceiveLocalRotation(this.transform.rotation);
        m_CarBehaviour.GetRotationParma(_targetdir, _targetAngleRate);
    }

    public void OnJoystick(Quaternion target)
    {
        // The slerp factor is deltaTime * 2 * (1 + CarRotateRate). With deltaTime 0.02 and
        // CarRotateRate 4, each call covers 20% of the remaining turn, so higher rates converge
        // sooner.
        this.transform.rotation = Quaternion.Slerp(this.transform.rotation, target, Time.deltaTime * 2 * (maxAnglesmoothweight + CoreGame.Instance.ClientPlayerInstance.CarRotateRate));
        m_CarBehaviour.ReceiveLocalRotation(this.transform.rotation);
        m_CarBehaviour.GetRotationParma(_targetdir, _targetAngleRate);//獲得漂移的角度作為擺的參數
    }
    public void SetForwardMinDisTarget(Vector3 position, System.Action CallBack)
    //最小距離轉向快檔位置
    {

        Vector3 targetdir = position - this.transform.position;
        Quaternion newRotate = Quaternion.LookRotation(targetdir);
        // Each call covers the share deltaTime * 4 of the remaining turn toward the point.
        this.transform.rotation = Quaternion.Slerp(this.transform.rotation, newRotate, Time.deltaTime * 4);

    }
    public void SetForwardTarget(Vector3 position, System.Action CallBack)
    {
        Vector3 targetdir = position - this.transform.position;
        float diffAngle = Vector3.Angle(this.transform.forward, targetdir);
        // Arrival means within 4 units and a heading within 10 degrees of the point. Then CallBack
        // runs and no rotation is applied, so it runs again on every call while the car stays
        // there.
        if (Vector3.Distance(this.transform.position, position) < 4 && diffAngle < 10)
        {
            if (CallBack != null)
            {
                CallBack();
            }
        }
        else
        {
            Quaternion newRotate = Quaternion.LookRotation(targetdir);
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, newRotate, Time.deltaTime * 4);
        }
    }

    bool bRotateTo;
    Quaternion m_Target;
    System.Action OnToTargetCallBack;

    /// <summary>
    /// Arms a scripted turn that UpdateRotateToTarget advances from OnUpdate. A new call replaces
    /// any pending target and callback.
    /// </summary>
    public void SetRotateToTarget(Quaternion target, System.Action CallBack)
    {
        m_Target = target;
        OnToTargetCallBack = CallBack;
        bRotateTo = true;
    }

    private void UpdateRotateToTarget()
    {
        if (!bRotateTo)
            return;

        // Only cars with a nonzero ai field that are owned by the local player are turned here.
        // For other cars the request stays pending.
        if (_carLogic.CarData.ai != 0 && _carLogic.CarData.ownerid == CoreGame.Instance.ClientPlayerInstance.playerID)
        {
            if (Quaternion.Angle(this.transform.rotation, m_Target) > 10)
            {
                // Slerps at deltaTime * 8 until within 10 degrees. Then it runs the callback,
                // snaps exactly to the target and disarms.
                this.transform.rotation = Quaternion.Slerp(this.transform.rotation, m_Target, Time.deltaTime * 8);
            }
            else
            {
                if (OnToTargetCallBack != null)
                    OnToTargetCallBack();
                this.transform.rotation = m_Target;
                m_Target = Quaternion.identity;
                bRotateTo = false;
            }
        }
    }

    public void SetVelocity(float _velocity)
    {
        float velvalue = m_CarBehaviour.m_CarEventLogic.m_DealBuffLogic.Getbuffvelvalue();
        // Speed is scaled by one plus the buff value: speed 10 with buff 0.2 moves at 12 along
        // forward, negated while reversing.
        Vector3 value = _velocity * transform.forward * direction *(1+ velvalue);
        SetRigidbodyVelocity(value);
    }

    public void SetAccelerateVelocity(float _accelerateVelocity, float thrust)
    {
        // The direction comes from _GetAimDirection, which may first turn the car toward a locked
        // target and then returns its forward.
        Vector3 value = _accelerateVelocity * _GetAimDirection(direction, _accelerateVelocity);
        SetRigidbodyVelocity(value);
    }

    /// <summary>
    /// Drops the locked target, so the next accelerate call searches again.
    /// </summary>
    public void OnResetAimDirection()
    {
        target = null;
        dir = Vector3.zero;
    }

    /// <summary>
    /// Locked aim target and the direction to it. The direction is captured when the lock is made
    /// and reused on later calls until OnResetAimDirection.
    /// </summary>
    Transform target;
    Vector3 dir = Vector3.zero;
    private Vector3 _GetAimDirection(short direction, float velvalue)
    {
        if (_carLogic.CarData == null) return transform.forward * direction;

        if (_carLogic.CarData.entity == null) return transform.forward * direction;
        var carList = CoreGame.Instance.GameLogicInstance.GetCars();

        float nearDis = System.Single.MaxValue;
        float angle = 1;
        // A search only runs when no target is locked. A locked target is kept no matter how far
        // it later moves.
        if (target == null)
        {
            for (int i = 0; i < carList.Count; i++)
            {
                if (carList[i].CarData == null)
                {
                    continue;
                }
                else
                {
                    if (carList[i].CarData.entity == null)
                        continue;
                    if (carList[i].CarData.playerid == m_CarBehaviour.playerId) continue;

                    //计算obb 碰撞框
                    Vector3 dir_v = _carLogic.CarData.entity.transform.right;

                    Vector3 left;
                    Vector3 right;

                    // Ends of a 20-unit segment across this car's entity, along its right axis.
                    left = _carLogic.CarData.entity.transform.position - dir_v * 10;
                    right = _carLogic.CarData.entity.transform.position + dir_v * 10;

                    
                    // Forward aim accepts an angle from _getValidAngle of 0 to 45 or 315 to 360.
                    // Reverse aim accepts 135 to 225.
                    angle = GlobalFunc._getValidAngle(_carLogic.CarData.entity.transform, carList[i].CarData.entity.transform);

                    if (direction > 0)
                    {
                        if ((angle >= 0f && angle <= 45f) || (angle >= 315f && angle <= 360f))
                        {
                            var vectorLeft_0 = carList[i].CarData.entity.transform.position - left;
                            var vectorRight_0 = right - left;
                            float angle_0 = Vector3.Angle(vectorLeft_0, vectorRight_0);
                            var vectorLeft_1 = carList[i].CarData.entity.transform.position - right;
                            var vectorRight_1 = left - right;
                            float angle_1 = Vector3.Angle(vectorLeft_1, vectorRight_1);
                            // Both base angles under 90 degrees means the other car projects onto
                            // this car's right axis between left and right, so it lies within 10
                            // units sideways of the centre line.
                            if(angle_0 < 90 && angle_1 < 90)
                            {
                                float distance = Vector3.Distance(carList[i].CarData.entity.transform.position, transform.position);
                                // Among cars within 10 units of this transform, the nearest wins.
                                // Because of >=, a later car at equal distance replaces an earlier
                                // one.
                                if (nearDis >= distance && distance <= 10)
                                {
                                    target = carList[i].CarData.entity.transform;
                                    nearDis = distance;
                                }
                            }
                        }
                    }
                    else
                    {

                        if ((angle >= 135f && angle <= 180f) || (angle >= 180f && angle <= 225f))
                        {
                            //计算obb 碰撞框
                            var vectorLeft_0 = carList[i].CarData.entity.transform.position - left;
                            var vectorRight_0 = right - left;
                            float angle_0 = Vector3.Angle(vectorLeft_0, vectorRight_0);
                            var vectorLeft_1 = carList[i].CarData.entity.transform.position - right;
                            var vectorRight_1 = left - right;
                            float angle_1 = Vector3.Angle(vectorLeft_1, vectorRight_1);

                            if (angle_0 < 90 && angle_1 < 90)
                            {
                                float distance = Vector3.Distance(carList[i].CarData.entity.transform.position, transform.position);
                                if (nearDis >= distance && distance <= 10)
                                {
                                    target = carList[i].CarData.entity.transform;
                                    nearDis = distance;
                                }
                            }
                        }
                    }



                }

            }
            if(target != null)
            {
                dir = target.position - this.transform.position;
            }
        }
        if(target != null)
        {
            // Turns at most 10 degrees per call toward the captured direction, flipped when
            // reversing, and reports the rotation. The returned vector is the car's forward after
            // that turn.
            Quaternion newRotate = Quaternion.LookRotation(dir.normalized * direction);
            Quaternion newRotate2 = Quaternion.RotateTowards(this.transform.rotation, newRotate, 10);
            this.transform.rotation = newRotate2;
            m_CarBehaviour.ReceiveLocalRotation(this.transform.rotation);

            return this.transform.forward * direction;
        }
        else
        {
            return this.transform.forward * direction;
        }
    }

    private Vector3 _getDir(short dirrection)
    {
        Vector3 des = Vector3.zero;
        var carList = CoreGame.Instance.GameLogicInstance.GetCars();
        for (int i = 0; i < carList.Count; i++)
        {
            if (carList[i].CarData.playerid == m_CarBehaviour.playerId) continue;//如果是自己，跳過
            if (CoreGame.Instance.GameMode != battletype.BATTLETYPE_SINGLE && _carLogic.CarData.team == carList[i].CarData.team) continue;//如果是隊友，跳過
            Transform trans = FindNearCar();
            float angle = GlobalFunc._getValidAngle(this.transform, trans);
            if (dirrection > 0)
            {
                if ((angle >= 0f && angle <= 50f) || (angle >= 310f && angle <= 360f))
                {
                    des = trans.position - this.transform.position;
                    return des.normalized;
                }
            }
            else
            {
                if ((angle >= 130f && angle <= 180f) || (angle >= 180f && angle < 230f))
                {
                    des = trans.position - this.transform.position;
                    return des.normalized;
                }
            }


        }
        return this.transform.forward * dirrection;
    }

    private Transform FindNearCar()
    {
        List<CarEventLogic> l = CoreGame.Instance.GameLogicInstance.GetCars();
        for (int i = 0; i < l.Count; i++)
        {
            if (l[i].CarData.playerid == playerId) continue;//如果是自己，跳過
            if (CoreGame.Instance.GameMode != battletype.BATTLETYPE_SINGLE && _carLogic.CarData.team == l[i].CarData.team) continue;//如果是队友，跳過

            if (transform == null || l[i] == null || l[i].CarData == null || l[i].CarData.entity == null)
            {
                return null;
            }

            float d = Vector3.Distance(this.transform.position, l[i].CarData.entity.transform.position);
            if (d <= 8.0f)
            {
                return l[i].CarData.entity.transform;
            }
        }

        return null;

    }

    private void SetRigidbodyVelocity(Vector3 value)
    {
        SetTranslateMove(value);
    }

    /// <summary>
    /// Moves the transform by velocity * deltaTime in world space, so velocity is in units per
    /// second. SetRigidbodyVelocity forwards here, and no rigidbody is touched.
    /// </summary>
    private void SetTranslateMove(Vector3 velocity)
    {
        this.transform.Translate(Time.deltaTime * velocity,Space.World);
        CarVelocity = velocity;
    }
}
