/*
 * Turns per-car attributes and driving input into velocities for a VirtualCarMove proxy and, after
 * collisions, into knockback moves sent through CarBehaviour. OnUpdate is the per-frame entry.
 * While IsImpactEnd is false it runs SetInitVelocity, which blends a cruise speed with
 * maxVelocityValue through a 0–1 ramp, _value, that thrust drives. While IsImpactEnd is true it
 * clears input with ResetMove and decays the knockback speed instead. Sprints started by
 * SetMomentMove hold thrust for a frame count and then let _value run down.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class CarOperationMgr
{
    public CarOperationMgr() { }
    /// <summary>
    /// SetOperationParam must run after both references are stored, because SetOperatingMode reads
    /// m_CarBehaviour.playerId.
    /// </summary>
    public CarOperationMgr(CarBehaviour carBehaviour, BattleCarData _data, VirtualCarMove virtualCarMove)
    {
        m_CarBehaviour = carBehaviour;
        m_VirtualCarMove = virtualCarMove;
        SetOperationParam(_data);
    }
    public CarBehaviour m_CarBehaviour { get; private set; }
    private VirtualCarMove m_VirtualCarMove;
    public float thrust { get; private set; }
    public float speed { get; private set; }
    public float maxspeed { get; private set; }
    public bool bNormalAttack { get; private set; }
    public bool bMotionless = false;
    private float AccelerateValue = 10.0f;
    private float DecelerateValue = 4.0f;
    private float maxVelocityValue;
    private float initVelocity;
    public float _InitVelocity = 0;
    private float _value = 0;
    private float _initvalue = 0;
    private float _velrate = 1.0f;
    public bool m_IsReverse { get; private set; }
    public bool m_StartReverse { get; private set; }
    private bool _lastreverse = false;
    private bool bsprint = false;

    private float _durationMomentMove = 20;
    private int _MomentMoveCount = 0;
    private float _accelweight = 1.0f;
    private bool _bResetvalue = false;
    private bool _bResetWeight = false;

    private float _SpeedRate = 1.0f;

    private bool bCanOperation = true;
    private bool bCanRotate = true;

    public bool bCarCanOperation
    {
        get { return bCanOperation; }
    }

    public bool bCarCanRotate
    {
        get { return bCanRotate; }
    }

    /// <summary>
    /// Multiplies the rotation direction and, when -1, inverts the reverse flag; any other value
    /// makes SetBackCarReverse leave m_IsReverse unchanged.
    /// </summary>
    private short _OppositeOperation = 1;//反向 1 正常 -1

    public void SetOperationParam(BattleCarData data)
    {
        // If the attribute table has no row for data.carid, every field keeps its earlier value,
        // such as the 10 and 4 ramp rates on a fresh instance, and the reverse flags are not
        // reset.
        BumperCarAttribute m_bumberCarAttributeObj = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(data.carid);
        if (m_bumberCarAttributeObj == null)
            return;
        AccelerateValue = m_bumberCarAttributeObj.accelerateValue;
        DecelerateValue = m_bumberCarAttributeObj.decelerateValue;
        maxVelocityValue = m_bumberCarAttributeObj.maxVelocity;
        // initVelocity and maxVelocityValue are the working cruise and top speeds that
        // SetGuidanceVelocity may override; speed and maxspeed keep the base values so
        // SetRecoverNormalData can restore them.
        initVelocity = data.basespeed;

        speed = data.basespeed;
        maxspeed = m_bumberCarAttributeObj.maxVelocity;
        _durationMomentMove = data.SprintRange;

        // SetOperatingMode zeroes _InitVelocity for the local player's own car; the AI check below
        // then gives an AI car owned by the local player its cruise speed.
        SetOperatingMode();

        m_IsReverse = false;
        m_StartReverse = false;

        if (OnOneselfAI(data))
        {
            _InitVelocity = initVelocity * _velrate;
        }
    }

    public void SetDurationMomentMove(int _duration)
    {
        _durationMomentMove = _duration;
    }

    /// <summary>
    /// True only when the car has an AI type other than invalid and its owner is the local player;
    /// such cars cruise at initVelocity * _velrate without any thrust.
    /// </summary>
    bool OnOneselfAI(BattleCarData data)
    {
        if (data.ai != FightEnum.ECarAIType.eCarAiType_Invalid && data.ownerid == CoreGame.Instance.ClientPlayerInstance.playerID)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when the car's player is the local player; null data counts as not own.
    /// </summary>
    bool OnOneselfCar(BattleCarData data)
    {
        if (data == null)
        {
            return false;
        }
        if (data.playerid == CoreGame.Instance.ClientPlayerInstance.playerID)
        {
            return true;
        }
        return false;
    }

    public void OnOperationParam(BattleCarData data, VirtualCarMove virtualCarMove)
    {
        m_VirtualCarMove = virtualCarMove;
        SetOperationParam(data);
    }

    /// <summary>
    /// Only the local player's own car gets _velrate reset to 1 and _InitVelocity cleared, so it
    /// stands still until thrust is applied; other cars are left unchanged.
    /// </summary>
    public void SetOperatingMode()
    {
        if (OnOneselfCar(CoreGame.Instance.GameLogicInstance.GetCar(m_CarBehaviour.playerId).CarData) == false)
        {
            return;
        }
        _velrate = 1.0f;
        _InitVelocity = 0;
    }

    public void SetGuidanceVelocity(float initvalue, float maxvalue)
    {
        initVelocity = initvalue;
        maxVelocityValue = maxvalue;
    }

    public void SetRecoverNormalData()
    {
        initVelocity = speed;
        maxVelocityValue = maxspeed;
    }

    /// <summary>
    /// _virtualcarstop only gates the driving branch; a knockback keeps decaying even while the
    /// virtual car is stopped.
    /// </summary>
    public void OnUpdate(bool _virtualcarstop)
    {
        if (!_virtualcarstop)
        {
            if (!IsImpactEnd)
            {
                SetInitVelocity();
            }
            else
            {
                // During a knockback input is cleared every frame, so thrust pressed during the
                // impact does not build up _value.
                ResetMove();
            }
        }
        if (IsImpactEnd)
        {
            BaseCarMoveImpactLater();
        }
    }

    /// <summary>
    /// Advances the knockback one frame and snaps the virtual car onto the real car's pose, so
    /// driving resumes from where the knockback left the car.
    /// </summary>
    private void BaseCarMoveImpactLater()
    {
        SetImpactLaterVelocity();
        if (m_VirtualCarMove != null)
        {
            m_VirtualCarMove.transform.position = m_CarBehaviour.CarGameObj.transform.position;
            m_VirtualCarMove.transform.rotation = m_CarBehaviour.CarGameObj.transform.rotation;
        }
    }

    public void SetForwardTarget(Vector3 position, Action CallBack)
    {
        m_VirtualCarMove.SetForwardTarget(position, CallBack);
    }

    public void SetForwardMinDisTarget(Vector3 position, Action CallBack)
    {
        m_VirtualCarMove.SetForwardMinDisTarget(position, CallBack);
    }

    public void SetRotateToReverse(Action CallBack)
    {
        // Keeps pitch and roll and adds 180 degrees of yaw; for example a yaw of 30 targets 210.
        var visualCarVector3 = new Vector3(m_VirtualCarMove.transform.eulerAngles.x, m_VirtualCarMove.transform.eulerAngles.y + 180, m_VirtualCarMove.transform.eulerAngles.z);
        var target = Quaternion.Euler(visualCarVector3);
        m_VirtualCarMove.SetRotateToTarget(target, CallBack);
    }



    /// <summary>
    /// The AI check runs after the own-car check, so a car that passes both ends with the AI cruise
    /// speed.
    /// </summary>
    public void ResetData()
    {
        _value = 0;
        thrust = 0;
        _initvalue = 0;
        _SpeedRate = 1.0f;
        _MomentMoveCount = 0;
        _accelweight = 1.0f;
        m_IsReverse = false;
        m_StartReverse = false;
        _bResetWeight = false;
        bNormalAttack = false;
        IsImpactEnd = false;
        bsprint = false;
        SetOperatingMode();
        if (OnOneselfCar(CoreGame.Instance.GameLogicInstance.GetCar(m_CarBehaviour.playerId).CarData) == true)
        {
            _InitVelocity = 0;
        }
        if (OnOneselfAI(CoreGame.Instance.GameLogicInstance.GetCar(m_CarBehaviour.playerId).CarData) == true)
        {
            _InitVelocity = initVelocity * _velrate;
        }
    }

    /// <summary>
    /// Clears only the thrust ramp and coasting, leaving the sprint counter and reverse flags; it
    /// runs every frame while a knockback is active.
    /// </summary>
    public void ResetMove()
    {
        _value = 0;
        thrust = 0;
        bsprint = false;
        if (OnOneselfCar(CoreGame.Instance.GameLogicInstance.GetCar(m_CarBehaviour.playerId).CarData) == true)
        {
            _InitVelocity = 0;
        }
        if (OnOneselfAI(CoreGame.Instance.GameLogicInstance.GetCar(m_CarBehaviour.playerId).CarData) == true)
        {
            _InitVelocity = initVelocity * _velrate;
        }
        if(m_VirtualCarMove != null)
        {
            m_VirtualCarMove.OnResetAimDirection();
        }
    }



    /// <summary>
    /// Adds AccelerateValue * _accelweight per second, clamped to 1; with AccelerateValue 10 and
    /// 0.02 s frames it gains 0.2 per frame and saturates after five frames, while the sprint
    /// weight of 100 saturates it in one.
    /// </summary>
    private float OnAccelerating()
    {
        _value += Time.deltaTime * AccelerateValue * _accelweight;
        if (_value >= 1.0f)
        {
            _value = 1.0f;
        }
        return _value;
    }

    /// <summary>
    /// Lowers _value by DecelerateValue per second and clamps at 0; with 4 and 0.02 s frames a full
    /// ramp empties in about 12.5 frames.
    /// </summary>
    private float OnDecelerating()
    {
        if (_value > 0)
        {
            _value -= Time.deltaTime * DecelerateValue;
        }
        if (_value <= 0)
        {
            _value = 0;
        }
        return _value;
    }

    /// <summary>
    /// Moves _SpeedRate back toward 1 after SetVelocityToTarget lowered it; a step can pass 1 for
    /// one call before the next call clamps it.
    /// </summary>
    public void OnSpeedRate()
    {
        if(_SpeedRate >= 1.0f)
        {
            _SpeedRate = 1.0f;
        }
        else
        {
            _SpeedRate += Time.deltaTime * AccelerateValue * _accelweight;
        }
    }

    public void SetVelocityToTarget(float rate)
    {
        _SpeedRate = rate;
    }

    /// <summary>
    /// Each frame takes one of three cases: thrust held, coasting after thrust ends while bsprint
    /// is set, or idle cruising at _InitVelocity.
    /// </summary>
    public void SetInitVelocity()
    {
        if (m_VirtualCarMove == null)
        {
            return;
        }
        if (!bCanOperation)
        {
            return;
        }
        if (thrust > 0)
        {
            bsprint = true;
            _initvalue = 1.0f;
            float acceleratevalue = 0;
            // When the requested direction differs from the one last driven, the ramp is run down
            // first; the new direction is copied into _lastreverse and m_StartReverse only once
            // _value reaches zero, so the car turns around only from an empty ramp.
            if (_lastreverse != m_IsReverse)
            {
                if (OnDecelerating() == 0)
                {
                    _lastreverse = m_IsReverse;
                    m_StartReverse = m_IsReverse;
                }
                acceleratevalue = OnDecelerating();
            }
            else
            {
                acceleratevalue = OnAccelerating();
            }
            //速度的线性插值
            //当前速度
            var Velocity = (_InitVelocity + 2.0f) * (1 - acceleratevalue) * _SpeedRate + maxVelocityValue * acceleratevalue;
            // Blends the cruise speed plus 2 with maxVelocityValue: with _InitVelocity 0,
            // _SpeedRate 1 and maxVelocityValue 10, a ramp of 0.5 gives 2 * 0.5 + 10 * 0.5 = 6, a
            // ramp of 0 gives 2 and a ramp of 1 gives 10.
            m_VirtualCarMove.SetAccelerateVelocity(Velocity, thrust);
            bMotionless = false;
        }
        else if (bsprint)
        {
            // After thrust is released the same blend decays as _value runs down; bsprint clears
            // once the ramp reaches zero, handing over to idle cruising on the next frame.
            m_StartReverse = m_IsReverse;
            var acceleratevalue = OnDecelerating();
            //当前速度
            var msprintvelocity = (_InitVelocity + 2.0f) * (1 - acceleratevalue) * _SpeedRate + maxVelocityValue * acceleratevalue;
            m_VirtualCarMove.SetAccelerateVelocity(msprintvelocity, thrust);
            bMotionless = false;
            if (acceleratevalue == 0)
            {
                bsprint = false;
            }
        }
        else
        {
            // Idle cruising ramps _initvalue up at ten times AccelerateValue per second after
            // OnCarStop set it to 0; it can exceed 1 for one frame before it is clamped.
            if (_initvalue < 1.0f)
            {
                _initvalue += Time.deltaTime * AccelerateValue * 10.0f;
            }
            else
            {
                _initvalue = 1.0f;
            }
            m_StartReverse = m_IsReverse;
            //当前速度
            var Velocity = _InitVelocity * _initvalue * _SpeedRate;
            // For example _InitVelocity 5 with _initvalue 0.5 and _SpeedRate 1 gives 2.5; the
            // local player's own car has _InitVelocity 0, so it stands still without thrust.
            m_VirtualCarMove.SetVelocity(Velocity);
        }

        // Runs on every driving frame, so the sprint frame counter advances whether or not thrust
        // is held.
        UpdateMomentMove();
    }

    public void SetAccelerate()
    {
        thrust = 1.0f;
    }

    public void SetDecelerate()
    {
        thrust = 0.0f;
    }

    public void OnCarStop()
    {
        bMotionless = true;
        // Setting _initvalue back to 0 makes the idle cruise ramp restart from standstill.
        _initvalue = 0;
    }

    /// <summary>
    /// Starts a sprint: full thrust with a weight of 100 fills the ramp almost at once, and the
    /// counter restart allows _durationMomentMove driving frames before UpdateMomentMove releases
    /// thrust. A car with no cruise speed gets its reverse flag from SetBackCarReverse(false) and
    /// committed at once, so the sprint does not wait for a turn-around.
    /// </summary>
    public void SetMomentMove()
    {
        IsImpactEnd = false;
        m_CarBehaviour.OnSprintStart();
        if (_InitVelocity == 0)
        {
            SetBackCarReverse(false);
            m_StartReverse = m_IsReverse;
        }
        bNormalAttack = true;
        _MomentMoveCount = 0;
        SetAccelerate();
        _accelweight = 100.0f;
        _bResetvalue = true;
        _bResetWeight = true;
    }

    /// <summary>
    /// Counts frames, not seconds. After _durationMomentMove calls, thrust is dropped once. When
    /// the ramp later reaches 0, the sprint weight is restored and OnSprintFinish fires once. With
    /// a SprintRange of 20 that is 20 driving frames of thrust.
    /// </summary>
    private void UpdateMomentMove()
    {
        if (_MomentMoveCount >= _durationMomentMove)
        {
            if (_bResetvalue)
            {
                SetDecelerate();
                _bResetvalue = false;
            }
            if (_value == 0 && _bResetWeight)
            {
                ResetMomentParma();
                m_CarBehaviour.OnSprintFinish();
            }
            
        }
        else
        {
            _MomentMoveCount++;
        }
    }

    private void ResetMomentParma()
    {
        _accelweight = 1f;
        _bResetWeight = false;
        bNormalAttack = false;
    }

    public void OnJoystick(float angle, bool bDragEnd)
    {
        if (!CoreGame.Instance.GameLogicInstance.bGameBegin)
        {
            return;
        }
        m_CarBehaviour.OnJoystick(angle,bDragEnd);
    }

    /// <summary>
    /// Has no effect while rotation is blocked. With bHaveInitVel the car gets its cruise speed;
    /// otherwise only the local player's own car is set to 0, and the call returns if the game
    /// logic has no car for this player.
    /// </summary>
    public void SetInitVelValue(bool bHaveInitVel)
    {
        if (!bCarCanRotate)
        {
            return;
        }
        if (bHaveInitVel && m_CarBehaviour != null)//自己控制
        {
            _InitVelocity = initVelocity * _velrate;
        }
        else
        {
            var data = CoreGame.Instance.GameLogicInstance.GetCar(m_CarBehaviour.playerId);
            if (data == null)
            {
                return;
            }
            if (OnOneselfCar(data.CarData) == true)
            {
                _InitVelocity = 0;
            }
        }
    }

    public void SetCanOperation(bool canOperation)
    {
        bCanOperation = canOperation;
    }

    public void SetCanCarRotate(bool canRotate)
    {
        // Blocking rotation also zeroes the cruise speed, so an idle car stops; enabling rotation
        // again does not restore it, while SetInitVelValue does.
        if(canRotate == false)
        {
            _InitVelocity = 0;
        }
        bCanRotate = canRotate;
    }

    public void SetOppositeOperation(short _Opposite)
    {
        _OppositeOperation = _Opposite;
        if(m_CarBehaviour.m_CarOwner != null)
        {
            // The owner learns whether controls are normal, meaning a value of 1.
            m_CarBehaviour.m_CarOwner.SetBOpposite(_Opposite == 1);
        }
    }

    public void SetBackCarReverse(bool isreverse)
    {
        if(_OppositeOperation == 1)
        {
            m_IsReverse = isreverse;
        }
        else if(_OppositeOperation == -1)
        {
            m_IsReverse = !isreverse;
        }
    }

    public void SetGuideStartReverse(bool isreverse)
    {
        m_StartReverse = isreverse;
    }

    /// <summary>
    /// Ignored before the game begins; while operation is disabled any ongoing rotation is ended
    /// instead. The direction is multiplied by _OppositeOperation, so -1 mirrors steering.
    /// </summary>
    public void OnRotateCarOperation(int dir, float fix, float rate = 1.0f)
    {
        if (!CoreGame.Instance.GameLogicInstance.bGameBegin)
        {
            return;
        }
        if (!bCanOperation)
        {
            if (m_VirtualCarMove != null)
            {
                m_VirtualCarMove.OnLeaveRotateCarOperation();
            }
            return;
        }
        if (!bCarCanRotate)
        {
            return;
        }
        if (m_VirtualCarMove != null)
        {
            m_VirtualCarMove.OnUpdateRotateCarOperation(dir * _OppositeOperation, fix, rate);
        }
    }

    public void OnLeaveRotateCarOperation()
    {
        if (m_VirtualCarMove != null)
        {
            m_VirtualCarMove.OnLeaveRotateCarOperation();
        }
    }

    /// <summary>
    /// Car-to-car impact: marks the impact, clears driving input and computes the knockback at
    /// once.
    /// </summary>
    public void SetImpactForceMove(int targetuserId, Vector3 selfVelocity, Vector3 selfDirection, Vector3 enemyVelocity, Vector3 enemyDirection, Vector3 samevelflick, short place = 0, short sideface = 0)
    {
        IsImpactEnd = true;
        ResetMove();
        CalculateImpactLater(targetuserId, selfVelocity, selfDirection, enemyVelocity, enemyDirection, samevelflick, place, sideface);
    }

    /// <summary>
    /// Walls (-1) and other objects (-2) are throttled: after one is accepted, more are ignored for
    /// ten times the current deltaTime, for example 0.2 s at 0.02 s frames. Any other id only marks
    /// the impact and clears input.
    /// </summary>
    public void SetImpactForceMove(int targetuserId, Vector3 selfVelocity, Vector3 selfDirection)
    {
        if(targetuserId == -1 || targetuserId == -2)
        {
            if (Time.time < impacttime)
            {
                return;
            }
            else
            {
                impacttime = Time.time + Time.deltaTime * 10.0f;
            }
        }
        IsImpactEnd = true;
        ResetMove();

        if (targetuserId == -1)
        {
            ImpactWallLater(selfVelocity, selfDirection);
        }
        else if (targetuserId == -2)
        {
            ImpactOtherGameObjectLater(selfVelocity, selfDirection);
        }
    }

    /// <summary>
    /// Bounces straight back at the car's own speed clamped to minvelocity and maxvelocity, 8 to 16
    /// by default; a speed of 20 becomes 16 and a speed of 3 becomes 8.
    /// </summary>
    void ImpactWallLater(Vector3 selfVelocity, Vector3 selfDirection)
    {
        var selfvel = selfVelocity.magnitude;
        if (selfvel < minvelocity)
        {
            selfvel = minvelocity;
        }
        else if (selfvel >= maxvelocity)
        {
            selfvel = maxvelocity;
        }
        velocityvalue = selfvel;

        // Floor of 84 per second of frame time, for example 1.68 at 0.02 s; it matters only if
        // minvelocity is set lower.
        if (velocityvalue < Time.deltaTime * 84f)
        {
            velocityvalue = Time.deltaTime * 84f;
        }

        impactdirection = -selfDirection;
        impactdirection.Normalize();

        m_CarBehaviour.UpdateReceiveImpact(selfVelocity, selfDirection);
        SetImpactLaterVelocity();
    }

    //撞到其他物体
    void ImpactOtherGameObjectLater(Vector3 selfVelocity, Vector3 selfDirection)
    {
        // Other objects always give the minimum knockback, opposite the car's heading.
        velocityvalue = minvelocity;

        impactdirection = -selfDirection;
        impactdirection.Normalize();
        SetImpactLaterVelocity();
    }

    //碰撞后结算
    void CalculateImpactLater(int targetuserId, Vector3 selfVelocity, Vector3 selfDirection, Vector3 enemyVelocity, Vector3 enemyDirection, Vector3 samevelflick, short place, short sideface)
    {
        curve = 0;
        var selfvel = selfVelocity.magnitude;
        var enemyvel = enemyVelocity.magnitude;
        var IncludedAngle = Vector3.Angle(selfDirection, enemyDirection);

        Vector3 dir = selfDirection;
        dir.Normalize();

        // With place 2 the combined speed is used; headings 90 degrees or more apart push this car
        // along the other car's heading.
        if (place == 2)
        {
            velocityvalue = enemyvel + selfvel;

            if(velocityvalue < minvelocity)
            {
                velocityvalue = minvelocity;
            }
            if (velocityvalue > maxvelocity)
            {
                velocityvalue = maxvelocity;
            }
            if (IncludedAngle >= 90)
            {
                impactdirection = enemyDirection;
                impactdirection.Normalize();
            }
            else
            {
                // Closer headings push sideways plus forward: sideface 1 pushes toward the car's
                // left and -1 toward its right, while any other value keeps the previous
                // impactdirection.
                if (sideface == 1)
                {
                    impactdirection = -m_CarBehaviour.CarGameObj.transform.right + dir;
                    impactdirection.Normalize();
                }
                else if (sideface == -1)
                {
                    impactdirection = m_CarBehaviour.CarGameObj.transform.right + dir;
                    impactdirection.Normalize();
                }
            }
        }
        else if (selfvel > enemyvel)
        {
            // The faster car rebounds backwards at 84 per second of frame time, and
            // _ImpactDeadTime keeps the impact active for at least ten frames, because
            // SetImpactLaterVelocity ends it only after that time.
            _ImpactDeadTime = Time.time + Time.deltaTime * 10.0f;
            velocityvalue = Time.deltaTime * 84f;
            impactdirection = -selfDirection;
            impactdirection.Normalize();
        }
        else
        {
            // Head-on, over 150 degrees, bounces back; 30 to 150 sends the car along the sum of
            // both headings; 30 or less uses the horizontal part of samevelflick if it points
            // within 90 degrees of the car's heading, else bounces back.
            if (IncludedAngle > 150)
            {
                impactdirection = -selfDirection;
                impactdirection.Normalize();
                velocityvalue = enemyvel + selfvel;
            }
            else if (IncludedAngle > 30 && IncludedAngle <= 150)
            {
                impactdirection = selfDirection + enemyDirection;
                impactdirection.Normalize();
                velocityvalue = enemyvel + selfvel;
            }
            else
            {
                Vector3 samevel = new Vector3(samevelflick.x, selfDirection.y, samevelflick.z);
                var includedangle = Vector3.Angle(samevel, dir);
                if (includedangle < 90)
                {               
                    impactdirection = samevel;
                    velocityvalue = enemyvel + selfvel;
                }
                else
                {
                    impactdirection = -selfDirection;
                    velocityvalue = enemyvel + selfvel;
                }
                impactdirection.Normalize();
            }

            // For example speeds 5 and 6 sum to 11 and stay; 12 and 9 sum to 21 and are cut to 16.
            if (velocityvalue < minvelocity)
            {
                velocityvalue = minvelocity;
            }
            if (velocityvalue > maxvelocity)
            {
                velocityvalue = maxvelocity;
            }
        }
        m_CarBehaviour.UpdateReceiveImpact(selfVelocity, selfDirection);
        SetImpactLaterVelocity();
    }

    /// <summary>
    /// Each frame curve grows by ten times deltaTime up to 1.2, and the speed drops by
    /// deceleratevalue * deltaTime * curve squared; at 0.02 s frames curve caps after six frames,
    /// and the speed then drops 30 * 0.02 * 1.44 = 0.864 per frame. Once the speed is at most
    /// deltaTime and _ImpactDeadTime has passed, the impact ends.
    /// </summary>
    void SetImpactLaterVelocity()
    {
        if (velocityvalue > Time.deltaTime)
        {
            curve += Time.deltaTime * 10;
            if (curve >= 1.2f)
            {
                curve = 1.2f;
            }
            velocityvalue -= deceleratevalue * Time.deltaTime * curve * curve;
        }
        else
        {
            if(Time.time > _ImpactDeadTime)
            {
                IsImpactEnd = false;
                velocityvalue = 0;
                curve = 0;
            }
        }
        // The y component is replaced with the fixed car height before scaling and is not
        // normalized again; the move sent is direction * speed * 1.2.
        impactdirection = new Vector3(impactdirection.x, CommonDefines._carposition_y, impactdirection.z);
        impactvelocity = impactdirection * velocityvalue * 1.2f;
        m_CarBehaviour.SetTranslateMove(impactvelocity, impactdirection);
    }

    /// <summary>
    /// True while a knockback is applied; driving is suspended until SetImpactLaterVelocity sets it
    /// back to false.
    /// </summary>
    public bool IsImpactEnd = false;
    private float impacttime;

    private float _ImpactDeadTime = 0;
    /// <summary>
    /// Knockback speed bounds and the decay per second shared by every impact path.
    /// </summary>
    public float minvelocity = 8;
    float maxvelocity = 16;
    float deceleratevalue = 30;

    bool bCarTumble = false;
    Vector3 TumbleDir = Vector3.zero;

    Vector3 impactvelocity;
    Vector3 impactdirection;
    float velocityvalue;
    float curve = 0;
}
