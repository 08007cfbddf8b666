using UnityEngine;

/// <summary>
/// Base for car animation states; the animator snapshot is taken in OnEnter, and the states that
/// return to Initial by themselves read it again each update.
/// </summary>
public abstract class RoleStateAbstract
{
    public RoleStateAbstract(RoleFSMMgr roleFSMMgr)
    {
        this.CurrRoleFSMMgr = roleFSMMgr;
    }

    public RoleFSMMgr CurrRoleFSMMgr { get; private set; }

    public AnimatorStateInfo CurrRoleAnimatorStateInfo { get; set; }

    public virtual void OnEnter()
    {
    }

    public virtual void OnUpdate()
    {
    }

    public virtual void OnLeave()
    {
    }
}
