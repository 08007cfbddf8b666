/*
 * Caches its own collider and logs a message when a collision starts with an object tagged
 * Edgetriggers; other collisions are ignored.
 */
using UnityEngine;

public class BoxIgnoreCollision : MonoBehaviour {
    //定义vHACD描述好的Mesh Colliders
    [SerializeField]
    Collider m_Collider;

    //声明自身Collider
    Collider m_SelfCollider;
    int count;
    // Use this for initialization
    void Start () {

        //获取占用自身Collider
        m_SelfCollider = GetComponent<Collider>();
	}
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Edgetriggers"))
        {
            Debug.Log("Edgetriggers.............................. ");
            return;
        }
    }
}
