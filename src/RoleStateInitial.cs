/*
 * Resting state. On entry it plays LeftHoming if layer 0 shows Left, RightHoming if it shows
 * Right, and Initial otherwise. It has no per-frame logic, so it stays until ChangeState picks
 * another state.
 */
using UnityEngine;

public class RoleStateInitial : RoleStateAbstract
{
    public RoleStateInitial(RoleFSMMgr roleFSMMgr)
        : base(roleFSMMgr)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();

        CurrRoleAnimatorStateInfo = CurrRoleFSMMgr.m_CarEventLogic.m_Animator.GetCurrentAnimatorStateInfo(0);
        if (CurrRoleAnimatorStateInfo.IsName(RoleAnimatorName.Left.ToString()))
        {
            CurrRoleFSMMgr.m_CarEventLogic.m_Animator.Play(RoleAnimatorName.LeftHoming.ToString()); 
        }
        else if (CurrRoleAnimatorStateInfo.IsName(RoleAnimatorName.Right.ToString()))
        {
            CurrRoleFSMMgr.m_CarEventLogic.m_Animator.Play(RoleAnimatorName.RightHoming.ToString()); 
        }
        else
        {
            CurrRoleFSMMgr.m_CarEventLogic.m_Animator.Play(RoleAnimatorName.Initial.ToString());
        }
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    public override void OnLeave()
    {
        base.OnLeave();
    }
}
