/*
 * Reports cars entering and leaving a lava area to the server. When an area trigger fires, the
 * collider's parent is checked for a CarEvent with a car behaviour, and that car's playerId is
 * sent as an enter-lava or leave-lava request. The other lifecycle overrides only call the base
 * class.
 */
using UnityEngine;
using ZalviTix;

public class MagmaEntity : AreaTripParent
{
    protected override void OnStart()
    {
        base.OnStart();
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
    }

    protected override void OnEnterArea(Collider other)
    {
        base.OnEnterArea(other);

        // The CarEvent is read from the parent of the collider that touched the area, so a
        // collider whose parent has no CarEvent is ignored.
        CarEvent carEvent = other.transform.parent.GetComponent<CarEvent>();
        if(carEvent == null)
        {
            return;
        }
        
        if(carEvent.m_CarBehaviour == null)
        {
            return;
        }

        NetRequest.Send_EnterLava(carEvent.m_CarBehaviour.playerId);
    }

    protected override void OnExitArea(Collider other)
    {
        base.OnExitArea(other);

        CarEvent carEvent = other.transform.parent.GetComponent<CarEvent>();
        if (carEvent == null)
        {
            return;
        }
        
        if(carEvent.m_CarBehaviour == null)
        {
            return;
        }

        NetRequest.Send_LeaveLava(carEvent.m_CarBehaviour.playerId);
    }

    protected override void OnBeforeDestroy()
    {
        base.OnBeforeDestroy();
    }
}
