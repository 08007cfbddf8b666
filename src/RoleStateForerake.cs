/*
 * Forerake state of the car animation. On entry it plays the Forerake clip, unless layer 0 already
 * shows it. Each update then checks whether that clip has played through once (normalizedTime
 * above 1) and asks the car to return to Initial. OnLeave adds nothing.
 */
using UnityEngine;

public class RoleStateForerake : RoleStateAbstract
{
    public RoleStateForerake(RoleFSMMgr roleFSMMgr)
        : base(roleFSMMgr)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();

        CurrRoleAnimatorStateInfo = CurrRoleFSMMgr.m_CarEventLogic.m_Animator.GetCurrentAnimatorStateInfo(0);
        if (!CurrRoleAnimatorStateInfo.IsName(RoleAnimatorName.Forerake.ToString()))
        {
            CurrRoleFSMMgr.m_CarEventLogic.m_Animator.Play(RoleAnimatorName.Forerake.ToString());
        }
    }

    public override void OnUpdate()
    {
        base.OnUpdate();

        // The snapshot is refreshed every update, so normalizedTime passes 1 once the clip has
        // run through once.
        CurrRoleAnimatorStateInfo = CurrRoleFSMMgr.m_CarEventLogic.m_Animator.GetCurrentAnimatorStateInfo(0);
        if (CurrRoleAnimatorStateInfo.IsName(RoleAnimatorName.Forerake.ToString()))
        {
            if (CurrRoleAnimatorStateInfo.normalizedTime > 1)
            {
                CurrRoleFSMMgr.m_CarEventLogic.ToInitial();
            }
        }
    }

    public override void OnLeave()
    {
        base.OnLeave();
    }
}
