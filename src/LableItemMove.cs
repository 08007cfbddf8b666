/*
 * Shows a label that follows a world target. Each frame it projects the target's position through
 * the main camera into UI camera space, lifts the label a little further, and destroys it after
 * one second. Init and InitCountDown both go through Begin, which resets the rise and the end
 * time, so calling either one again restarts the animation.
 */
using UnityEngine;

/// <summary>
/// A floating number over a car (damage, healing, countdown): it follows the car on the UI, rises
/// and is removed after its life time.
/// </summary>
public class LableItemMove : MonoBehaviour
{
    private const float LifeTime = 1f;
    private const float RiseSpeed = 0.3f;

    private Transform m_Target;
    private float m_Offset;
    private Camera m_UICamera;
    private float m_Rise;
    private float m_EndTime;

    public void Init(Transform target, float offset, Camera uiCamera, UIRoot root, string number, int type, float disFactor, int numbertype)
    {
        Begin(target, offset, uiCamera, number);
        UILabel label = GetComponentInChildren<UILabel>();
        if (label != null)
            label.color = type == (int)defineNumberIconName.enum_NumberIconName_HEALTH_DOWN ? Color.red : Color.green;
        // A factor of zero or below leaves the prefab's scale unchanged.
        if (disFactor > 0f)
            transform.localScale = Vector3.one * disFactor;
    }

    public void InitCountDown(Transform target, float offset, Camera uiCamera, UIRoot root, int number, string colorstr = null)
    {
        // colorstr is an NGUI colour code such as "ff0000".
        Begin(target, offset, uiCamera, string.IsNullOrEmpty(colorstr) ? number.ToString() : "[" + colorstr + "]" + number);
    }

    private void Begin(Transform target, float offset, Camera uiCamera, string text)
    {
        m_Target = target;
        m_Offset = offset;
        m_UICamera = uiCamera;
        m_Rise = 0f;
        m_EndTime = Time.time + LifeTime;
        UILabel label = GetComponentInChildren<UILabel>();
        if (label != null)
            label.text = text;
    }

    void Update()
    {
        if (Time.time > m_EndTime)
        {
            Destroy(gameObject);
            return;
        }
        // The rise keeps growing even while the target is missing; over the one-second life it
        // reaches about 0.3 UI world units.
        m_Rise += RiseSpeed * Time.deltaTime;
        if (m_Target == null || m_UICamera == null || Camera.main == null)
            return;
        Vector3 screen = Camera.main.WorldToScreenPoint(m_Target.position + Vector3.up * m_Offset);
        Vector3 world = m_UICamera.ScreenToWorldPoint(screen);
        // Z is forced to zero so the label stays on the UI plane.
        transform.position = new Vector3(world.x, world.y + m_Rise, 0f);
    }
}
