/*
 * Moves a spike trap up and down and reports cars that touch it. Update flips the target every 5 s
 * between local y 0 and y -1 and eases toward it in between. When a car controlled or owned by
 * this client enters the trigger, the contact is passed to SpikeweedLogic, which throttles and
 * sends the attack.
 */
using UnityEngine;
using ZalviTix;

public class SpikeweedEntity : MonoBehaviour
{
    Vector3 targetpos = new Vector3(0, 0, 0);
    Vector3 startpos = new Vector3(0, -1, 0);
    Vector3 temppos;
    Vector3 vel1;
    float _time;
    bool bmoveup = false;

    void Start()
    {

    }

    void Update()
    {
        // _time starts at 0, so the first frame picks startpos and the trap first sinks to -1,
        // rising 5 s later. The trap does not move on a frame where the target switches.
        if(Time.time > _time)
        {
            _time = Time.time + 5;
            if (bmoveup)
            {
                temppos = targetpos;
                bmoveup = false;
            }
            else
            {
                temppos = startpos;
                bmoveup = true;
            }
        }
        else
        {
            transform.localPosition = Vector3.SmoothDamp(transform.localPosition, temppos, ref vel1, Time.deltaTime * 4);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.parent == null)
        {
            return;
        }
        
        CarEvent back = other.transform.parent.GetComponent<CarEvent>();
        if (back == null)
        {
            return;
        }
        
        if(back.m_CarBehaviour == null) //攻击的时候不区分人还是AI
        {
            return;
        }
        
        if(CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(back.m_CarBehaviour.playerId) || CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(back.m_CarBehaviour.ownerid))
        {
            int[] listTarget = new int[1];
            listTarget[0] = back.m_CarBehaviour.playerId;
            SpikeweedLogic.Insance.OnAttackEnter(listTarget);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.transform.parent == null)
        {
            return;
        }
        
        CarEvent back = other.transform.parent.GetComponent<CarEvent>();
        if (back == null)
        {
            return;
        }
        
        if(back.m_CarBehaviour == null)
        {
            return;
        }
    }
}
