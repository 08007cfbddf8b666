/*
 * Passes physics callbacks from the car's GameObject on to its CarBehaviour. CarBehaviour is
 * assigned from code and hidden in the inspector, and each callback returns without effect until
 * it is set. Leaving a trigger tagged "boundary" marks the car as outside.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarEvent : MonoBehaviour
{
    [HideInInspector]
    public CarBehaviour m_CarBehaviour;
    void Start()
    {
        
    }
    void Update()
    {
        
    }
    
    private void LateUpdate()
    {
    }

    private void FixedUpdate()
    {
    }

    void OnCollisionEnter(Collision collision)
    {
        if (m_CarBehaviour == null)
        {
            return;
        }
        m_CarBehaviour.OnCollisionEnter(collision);
    }

    void OnCollisionStay(Collision collision)
    {
        if (m_CarBehaviour == null)
        {
            return;
        }
        m_CarBehaviour.OnCollisionStay(collision);
    }

    private void OnTriggerExit(Collider other)
    {
        if(m_CarBehaviour == null)
        {
            return;
        }
        if (other.gameObject.CompareTag("boundary"))
        {
            m_CarBehaviour.SetDetectionOutside();
        }
    }

    void OnDestroy()
    {
    }
}
