using UnityEngine;

/// <summary>
/// Base for car animation states; the animator snapshot is taken in OnEnter and is not refreshed by
/// these classes.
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
