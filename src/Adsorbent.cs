using UnityEngine;

/// <summary>
/// Pulls a pickup (gemstone, treasure box, dropped skill) toward the car that attracts it while
/// _bDeal is set; the pickups clear trans and _bDeal once they are eaten.
/// </summary>
public class Adsorbent : MonoBehaviour
{
    public bool _bDeal;

    public Transform trans;

    private float speed = 10f;

    void Update()
    {
        if (!_bDeal || trans == null)
            return;
        Vector3 target = new Vector3(trans.position.x, transform.position.y, trans.position.z);
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
    }
}
