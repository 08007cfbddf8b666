/*
 * Marks whatever enters this trigger as dropped into water: either a SepaTakrawEntity on the
 * collider itself, or a car found through the collider parent's CarEvent, which also gets
 * SetHaemaStrand(playerId, false).
 */
using UnityEngine;

public class WaterHoleEntity : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        CarEvent carEvent = collision.transform.GetComponent<CarEvent>();
        if (carEvent == null) return;
        if (carEvent.m_CarBehaviour == null)
            return;
    }

    void OnTriggerEnter(Collider other)
    {
        SepaTakrawEntity takraw = other.transform.GetComponent<SepaTakrawEntity>();
        if (takraw != null)
        {
            takraw.SetDropWater(true);
        }

        // The ball branch does not return, so the car lookup still runs for any collider that has
        // a parent.
        if (other.transform.parent == null) return;

        CarEvent carEvent = other.transform.parent.GetComponent<CarEvent>();
        if (carEvent == null) return;
        if (carEvent.m_CarBehaviour == null)
            return;
        HaemalStrandManager.Instance().SetHaemaStrand(carEvent.m_CarBehaviour.playerId, false);
        carEvent.m_CarBehaviour.SetDropWater(true);
    }
}
