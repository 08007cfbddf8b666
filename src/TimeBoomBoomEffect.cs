/*
 * Collects the player ids of cars inside this trigger and reports them as one attack. Enter and
 * stay add each car found through the collider parent's CarEvent, skipping TimeBombLogic's
 * selfplayerId, and exit removes it. Update sends the collected ids, clears the list and waits 0.3
 * seconds before it may send again. Each step runs only on a client where bSelfPlayer holds for
 * TimeBombLogic's shared selfplayerId or owneridId.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimeBoomBoomEffect : MonoBehaviour
{
    //攻击频率
    private float attackratetime;
    //攻击计数 达到上限就停止检测和攻击  不能持续攻击
    private int attackcount;
    //本次攻击的目标列表
    private List<int> attacktargets = new List<int>();

    void Start()
    {
        attackcount = 0;
        attackratetime = 0;
    }


    void OnTriggerEnter(Collider col)
    {
        if (!CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(TimeBombLogic.Instance.selfplayerId)
            && !(CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(TimeBombLogic.Instance.owneridId)))
            return;

        if (col.transform != null && col.transform.parent != null)
        {
            CarEvent carEvent = col.transform.parent.GetComponent<CarEvent>();
            if (carEvent == null) return;
            OnAttackTarget(carEvent);
        }
    }

    /// <summary>
    /// Stay repeats the enter logic on each physics step, so a car whose id was cleared by a send
    /// is collected again while it stays inside.
    /// </summary>
    void OnTriggerStay(Collider col)
    {
        if (!CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(TimeBombLogic.Instance.selfplayerId)
            && !(CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(TimeBombLogic.Instance.owneridId)))
            return;

        if (col.transform != null && col.transform.parent != null)
        {
            CarEvent carEvent = col.transform.parent.GetComponent<CarEvent>();
            if (carEvent == null) return;
            OnAttackTarget(carEvent);
        }
    }

    //收集攻击目标信息
    private void OnAttackTarget(CarEvent carEvent)
    {
        if (carEvent.m_CarBehaviour == null)
            return;
        if (TimeBombLogic.Instance.selfplayerId == carEvent.m_CarBehaviour.playerId)
        {
            return;
        }

        // Contains keeps each id at most once per send, even though stay runs repeatedly.
        if (!attacktargets.Contains(carEvent.m_CarBehaviour.playerId))
            attacktargets.Add(carEvent.m_CarBehaviour.playerId);
    }

    void OnTriggerExit(Collider other)
    {
        if (!CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(TimeBombLogic.Instance.selfplayerId)
            && !(CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(TimeBombLogic.Instance.owneridId)))
            return;

        if (other.transform != null && other.transform.parent != null)
        {
            CarEvent carEvent = other.transform.parent.GetComponent<CarEvent>();
            if (carEvent != null && carEvent.m_CarBehaviour != null)
            {
                if (attacktargets.Contains(carEvent.m_CarBehaviour.playerId))
                    attacktargets.Remove(carEvent.m_CarBehaviour.playerId);
            }
        }
    }
    //攻击率
    private void UpdateAttackrate()
    {
        // attackcount reaches 2 after the second send, and from then on this returns at once, so
        // the effect sends at most two attack messages.
        if (attackcount > 1)
        {
            return;
        }

        if (!CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(TimeBombLogic.Instance.selfplayerId)
            && !(CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(TimeBombLogic.Instance.owneridId)))
            return;
        // For example, a target collected at time 1.0 is sent at once, because attackratetime
        // starts at 0. The next allowed time becomes 1.3, and a second send follows after that if
        // any target is collected again.
        if (Time.time > attackratetime && attacktargets.Count > 0)
        {
            ZalviTix.NetRequest.Send_Attack_Msg(0, 307, attacktargets.ToArray(), false);
            attacktargets.Clear();

            attackratetime = Time.time + 300 * 0.001f;
            attackcount++;
        }
    }

    void Update()
    {
        UpdateAttackrate();
    }
}
