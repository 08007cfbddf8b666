/*
 * Sizes the object's BoxCollider to its UISprite width and height 0.2 seconds after Start, leaving
 * the depth at zero.
 */
using UnityEngine;

public class SetBox : MonoBehaviour
{
	void Start ()
    {
        Invoke("SetBoxSize", 0.2f);
        
	}

    private void SetBoxSize()
    {
        UISprite sprite = transform.GetComponent<UISprite>();
        BoxCollider box = transform.GetComponent<BoxCollider>();
        box.size = new Vector3(sprite.width, sprite.height);
    }
}
