/*
 * Runs one car's animation state machine. The constructor builds one object for each of the six
 * RoleState values, and OnUpdate forwards to the current state. ChangeState calls OnLeave on the
 * old state and OnEnter on the new one, and a request for the state already current is ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleFSMMgr
{
    public CarEventLogic m_CarEventLogic { get; private set; }

    public RoleState CurrRoleStateEnum { get; private set; }

    private RoleStateAbstract m_CurrRoleState;

    private Dictionary<RoleState, RoleStateAbstract> m_RoleStateDic;
        
    public RoleFSMMgr(CarEventLogic _CarEventLogic)
    {
        this.m_CarEventLogic = _CarEventLogic;

        m_RoleStateDic = new Dictionary<RoleState, RoleStateAbstract>();
        m_RoleStateDic[RoleState.Initial] = new RoleStateInitial(this);
        m_RoleStateDic[RoleState.Forerake] = new RoleStateForerake(this);
        m_RoleStateDic[RoleState.Hypsokinesis] = new RoleStateHypsokinesis(this);
        m_RoleStateDic[RoleState.Left] = new RoleStateLeft(this);
        m_RoleStateDic[RoleState.Right] = new RoleStateRight(this);
        m_RoleStateDic[RoleState.Sloshing] = new RoleStateSloshing(this);

        // CurrRoleStateEnum starts at the default RoleState value. If that value is registered, it
        // becomes the current state without its OnEnter being called.
        if (m_RoleStateDic.ContainsKey(CurrRoleStateEnum))
        {
            m_CurrRoleState = m_RoleStateDic[CurrRoleStateEnum];
        }
    }

    public void OnUpdate()
    {
        if (m_CurrRoleState != null)
        {
            m_CurrRoleState.OnUpdate();
        }
    }

    public void ChangeState(RoleState newState)
    {
        if (CurrRoleStateEnum == newState)
        {
            return;
        }

        if (m_CurrRoleState != null)
        {
            m_CurrRoleState.OnLeave();
        }

        CurrRoleStateEnum = newState;
        // The dictionary indexer throws for a state not registered in the constructor, and by then
        // CurrRoleStateEnum has already been updated.
        m_CurrRoleState = m_RoleStateDic[newState];
        m_CurrRoleState.OnEnter();
    }
}
