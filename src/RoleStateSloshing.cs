/*
 * Sloshing state. It plays the Sloshing clip on entry unless layer 0 already shows it, and it goes
 * back to Initial through the car's ToInitial when the clip finishes, in the same way as Forerake
 * and Hypsokinesis.
 */
using UnityEngine;

public class RoleStateSloshing : RoleStateAbstract
{
    public RoleStateSloshing(RoleFSMMgr roleFSMMgr)
        : base(roleFSMMgr)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();

        CurrRoleAnimatorStateInfo = CurrRoleFSMMgr.m_CarEventLogic.m_Animator.GetCurrentAnimatorStateInfo(0);
        if (!CurrRoleAnimatorStateInfo.IsName(RoleAnimatorName.Sloshing.ToString()))
        {
            CurrRoleFSMMgr.m_CarEventLogic.m_Animator.Play(RoleAnimatorName.Sloshing.ToString());
        }
    }

    public override void OnUpdate()
    {
        base.OnUpdate();

        // Checks the live animator state each frame.
        CurrRoleAnimatorStateInfo = CurrRoleFSMMgr.m_CarEventLogic.m_Animator.GetCurrentAnimatorStateInfo(0);
        if (CurrRoleAnimatorStateInfo.IsName(RoleAnimatorName.Sloshing.ToString()))
        {
            // normalizedTime counts loops, so 1.05 means just past the end of the first play. The
            // test runs again each update while the clip stays current.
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
