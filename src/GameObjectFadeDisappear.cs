/*
 * Fades an object out and then destroys it. On start it disables every child collider. Each Update
 * then lowers one alpha value and writes it into the material colour of every child renderer.
 */
using UnityEngine;

/// <summary>
/// 使物体缓慢消失
/// </summary>
public class GameObjectFadeDisappear : MonoBehaviour 
{
    private Collider[] m_AllCollider;
    private Renderer[] m_AllRenderer;
    private Color colorStart;
    private Color colorEnd = new Color(0, 0, 0, 0);
    private float _lastTime;
    private float _time = 0.02f;
    private float AlphaValue =1.0f;
	// Use this for initialization
	void Start () 
    {
        m_AllCollider = transform.GetComponentsInChildren<Collider>();
        for (int i = 0; i < m_AllCollider.Length; i++ )
        {
            m_AllCollider[i].enabled = false;
        }

        AlphaValue = 1.0f;
        m_AllRenderer = transform.GetComponentsInChildren<Renderer>();
	}

    void Update()
    {
        if (AlphaValue > 0)
        {
            if (Time.time > _lastTime)
            {
                // Steps at most once every 0.02 s, by 0.01 each time. The fade therefore takes
                // about 100 steps and at least two seconds. Because _lastTime starts at zero, the
                // first step happens immediately.
                _lastTime = Time.time + _time;
                AlphaValue = AlphaValue - 0.01f;
                if (AlphaValue <= 0)
                {
                    AlphaValue = 0;
                    Destroy(gameObject);
                }
            }
        }
        for (int i = 0; i < m_AllRenderer.Length;i++ )
        {
            // Sets the colour to white with the current alpha, which replaces any tint. Reading
            // material gives each renderer its own material instance.
            m_AllRenderer[i].material.color = new Color(1, 1, 1, AlphaValue);
        }

    }
}
