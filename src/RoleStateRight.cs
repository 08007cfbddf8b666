/*
 * Right pose. It plays the Right clip on entry unless it is already current. It never goes back to
 * Initial by itself, and when it is left for Initial, Initial plays RightHoming.
 */
using UnityEngine;

public class RoleStateRight : RoleStateAbstract
{
    public RoleStateRight(RoleFSMMgr roleFSMMgr)
        : base(roleFSMMgr)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();

        CurrRoleAnimatorStateInfo = CurrRoleFSMMgr.m_CarEventLogic.m_Animator.GetCurrentAnimatorStateInfo(0);
        if (!CurrRoleAnimatorStateInfo.IsName(RoleAnimatorName.Right.ToString()))
        {
            CurrRoleFSMMgr.m_CarEventLogic.m_Animator.Play(RoleAnimatorName.Right.ToString());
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
