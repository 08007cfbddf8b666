/*
 * Hypsokinesis state. On entry it starts the Hypsokinesis clip on layer 0, unless that clip is
 * already current. Each update it calls ToInitial on the car once the clip's normalizedTime is
 * past 1. That check runs only while the animator still reports this clip.
 */
using UnityEngine;

public class RoleStateHypsokinesis : RoleStateAbstract
{
    public RoleStateHypsokinesis(RoleFSMMgr roleFSMMgr)
        : base(roleFSMMgr)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();

        CurrRoleAnimatorStateInfo = CurrRoleFSMMgr.m_CarEventLogic.m_Animator.GetCurrentAnimatorStateInfo(0);
        if (!CurrRoleAnimatorStateInfo.IsName(RoleAnimatorName.Hypsokinesis.ToString()))
        {
            CurrRoleFSMMgr.m_CarEventLogic.m_Animator.Play(RoleAnimatorName.Hypsokinesis.ToString());
        }
    }

    public override void OnUpdate()
    {
        base.OnUpdate();

        // Rereads the animator state each frame, so this fires once the clip has run to its end.
        CurrRoleAnimatorStateInfo = CurrRoleFSMMgr.m_CarEventLogic.m_Animator.GetCurrentAnimatorStateInfo(0);
        if (CurrRoleAnimatorStateInfo.IsName(RoleAnimatorName.Hypsokinesis.ToString()))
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
