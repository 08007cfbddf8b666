/*
 * Steers an AI car by choosing a destination and handing it to CarOperationMgr every frame. An
 * explicit chase set through OnAIForwardTarget takes priority, because battacktarget blocks
 * nearest-enemy pursuit until the manager reports arrival through the callback. When no nearest
 * target is held, UpdateMinDisTarget picks the closest eligible enemy car, and
 * SetForwardMinDisTarget keeps steering toward it. AIReverse suspends the nearest-enemy search for
 * two seconds and turns the car around. Wall or crystal contact drops the explicit chase and also
 * reverses the car.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CarAIOperation
{
    private CarOperationMgr m_CarOperationMgr;
    private Transform m_CarTransform;
    private Transform m_ForwardTarget;
    private Action OnForwardTargetFinish = null;
    private bool battacktarget = false;
    /// <summary>
    /// The car list reference is fetched once in the constructor and reused on every search.
    /// </summary>
    private List<CarEventLogic> allCarLst;
    /// <summary>
    /// While set, no new nearest search runs; it is cleared only by OnAIForwardTarget or AIReverse.
    /// </summary>
    private Transform mindisTarget = null;
    /// <summary>
    /// Kept as a field, so the previous pick survives between searches.
    /// </summary>
    private Transform target = null;

    private float _AIreverseTime = 0.0f;

    public CarAIOperation(CarOperationMgr carOperationMgr, VirtualCarMove virtualCarMove)
    {
        allCarLst = CoreGame.Instance.GameLogicInstance.GetCars();
        m_CarOperationMgr = carOperationMgr;
        m_CarTransform = virtualCarMove.transform;
    }
    public void Update()
    {
        // An explicit chase is issued first, then nearest-target steering; a nearest target chosen
        // in this frame is steered to from the next frame.
        UpdateForwardTarget();
        SetForwardMinDisTarget();
        UpdateMinDisTarget();
    }

    /// <summary>
    /// 开始追一个目标
    /// </summary>
    public void OnAIForwardTarget(Transform target, Action CallBack)
    {
        m_CarOperationMgr.SetDecelerate(); //改变速度
        m_ForwardTarget = target;
        OnForwardTargetFinish = CallBack;
        // Blocks OnAIForwardMinDisTarget and SetForwardMinDisTarget until arrival, a wall or a
        // crystal clears it.
        battacktarget = true;
        mindisTarget = null;
    }
    /// <summary>
    /// 持续更新目标
    /// </summary>
    public void UpdateForwardTarget()
    {
        if (m_ForwardTarget != null)
        {
            // The callback is handed over every frame because the target's position is re-read
            // each time.
            m_CarOperationMgr.SetForwardTarget(m_ForwardTarget.position, OnUpdateForwardTarget);            
        }
    }

    void OnUpdateForwardTarget()
    {
        // State is reset only when a finish callback was supplied; with a null callback the chase
        // target stays set.
        if (OnForwardTargetFinish != null)
        {
            OnForwardTargetFinish();
            m_ForwardTarget = null;
            battacktarget = false;
        }
    }
    /// <summary>
    /// 更新最近单位的跟踪
    /// </summary>
    public void UpdateMinDisTarget()
    {
        //反向寻路
        if (Time.time < _AIreverseTime)
        {
            return;
        }
        if (allCarLst == null)
        {
            return;
        }
        // Starts at the largest float so the first eligible car always becomes the candidate.
        float dis = float.MaxValue;
        if (mindisTarget == null)
        {
            for (int i = 0; i < allCarLst.Count; i++)
            {
                if (m_CarOperationMgr.m_CarBehaviour.playerId == allCarLst[i].CarData.playerid)
                {
                    continue;
                }
                // Outside gold mode and BATTLETYPE_TWO, teammates are skipped.
                if (CoreGame.Instance.GameMode != battletype.BATTLETYPE_GOLDMODE && CoreGame.Instance.GameMode != battletype.BATTLETYPE_TWO)
                {
                    if (m_CarOperationMgr.m_CarBehaviour.m_CarEventLogic.CarData.team == allCarLst[i].CarData.team)
                    {
                        continue;
                    }
                }

                if (allCarLst[i] == null || allCarLst[i].CarData == null || allCarLst[i].CarData.entity == null)
                {
                    return;
                }
                Vector3 v = new Vector3(allCarLst[i].CarData.entity.transform.position.x, allCarLst[i].CarData.entity.transform.position.y, allCarLst[i].CarData.entity.transform.position.z);
                // The comparison uses <=, so when two cars are equally far the later one in the
                // list wins.
                if (Vector3.Distance(v, m_CarOperationMgr.m_CarBehaviour.CarGameObj.transform.position) <= dis)
                {
                    dis = Vector3.Distance(v, m_CarOperationMgr.m_CarBehaviour.CarGameObj.transform.position);
                    target = allCarLst[i].CarData.entity.transform;
                }
            }
            if (target != null)
            {
               OnAIForwardMinDisTarget(target);
            }
        }        
    }

    /// <summary>
    /// 保持着到达最近单位的位置
    /// </summary>
    public void OnAIForwardMinDisTarget(Transform target)
    {
        // Ignored while an explicit chase or a reverse is active.
        if (!battacktarget)
        {
            m_CarOperationMgr.SetDecelerate(); //改变速度;
            mindisTarget = target;            
        }
    }

    public void SetForwardMinDisTarget()
    {
        if (mindisTarget != null && !battacktarget)
        {
            m_CarOperationMgr.SetForwardMinDisTarget(mindisTarget.position, null);
        }
    }
    /// <summary>
    /// 反向
    /// </summary>
    public void AIReverse(Action CallBack)
    {
        // Setting this flag during a reverse also stops nearest-target steering; a wall or crystal
        // contact clears it.
        battacktarget = true;
        mindisTarget = null;
        m_ForwardTarget = null;
        // No new nearest target is searched for the next 2 seconds.
        _AIreverseTime = Time.time + 2;
        m_CarOperationMgr.SetDecelerate(); //改变速度
        m_CarOperationMgr.SetRotateToReverse(OnCallBackAIReverse);
    }
    void OnCallBackAIReverse()
    {
    }

    void OnForwardTargetCallBack()
    {
        m_CarOperationMgr.SetAccelerate();
    }
    /// <summary>
    /// 撞上墙
    /// </summary>
    public void OnCollisionEnter()
    {
        m_ForwardTarget = null;
        // mindisTarget is left as it was, so an already chosen nearest target is steered to again
        // once battacktarget is false.
        battacktarget = false;
        m_CarOperationMgr.SetDecelerate();//改变速度
        m_CarOperationMgr.SetRotateToReverse(null);
    }
    /// <summary>
    /// 撞上护体水晶
    /// </summary>
    public void OnTriggerEnterGemstone()
    {
        m_ForwardTarget = null;
        // Same reset as a wall contact: the explicit chase is dropped and the car turns around
        // without a completion callback.
        battacktarget = false;
        m_CarOperationMgr.SetDecelerate();//改变速度
        m_CarOperationMgr.SetRotateToReverse(null);
    }
}
