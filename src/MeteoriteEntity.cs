/*
 * Moves a falling meteorite and reports hits on cars. While bMove is set, Update lowers the object
 * by 10 world units per second. A trigger contact with a car controlled by this client, or with an
 * AI car this client owns, sends an attack request of kind 301 aimed at that car.
 */
using UnityEngine;
using ZalviTix;

public class MeteoriteEntity : MonoBehaviour
{
    [HideInInspector]
    public bool bMove = false;

    void Update()
    {
        if (!bMove)
            return;

        float _ypos = transform.position.y;
        _ypos -= Time.deltaTime * 10;

        transform.position = new Vector3(transform.position.x, _ypos, transform.position.z);
    }

    public void OnTriggerEnter(Collider col)
    {
        if(col.transform != null && col.transform.parent != null)
        {
            CarEvent back = col.transform.parent.GetComponent<CarEvent>();
            if (back != null)
            {
                if(back.m_CarBehaviour == null)
                {
                    return;
                }

                // Only the client for which bSelfPlayer holds sends the attack, so a hit is not
                // reported by every client that sees it.
                if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(back.m_CarBehaviour.playerId) || (back.m_CarBehaviour.m_CarEventLogic.IsAICar && CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(back.m_CarBehaviour.ownerid)))
                {
                    int[] listTarget = new int[1];
                    listTarget[0] = back.m_CarBehaviour.playerId;
                    NetRequest.Send_Attack_Msg(0, 301, listTarget, false);
                }
            }
        }
    }
}
