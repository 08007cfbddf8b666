/*
 * Left pose. It plays the Left clip on entry unless it is already current. It never goes back to
 * Initial by itself, and when it is left for Initial, Initial plays LeftHoming.
 */
using UnityEngine;

public class RoleStateLeft : RoleStateAbstract
{
    public RoleStateLeft(RoleFSMMgr roleFSMMgr)
        : base(roleFSMMgr)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();

        CurrRoleAnimatorStateInfo = CurrRoleFSMMgr.m_CarEventLogic.m_Animator.GetCurrentAnimatorStateInfo(0);
        if (!CurrRoleAnimatorStateInfo.IsName(RoleAnimatorName.Left.ToString()))
        {
            CurrRoleFSMMgr.m_CarEventLogic.m_Animator.Play(RoleAnimatorName.Left.ToString());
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
