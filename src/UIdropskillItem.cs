using UnityEngine;

/// <summary>
/// The name label of a dropped skill on the battle map: it follows the skill's object on the UI.
/// </summary>
public class UIdropskillItem : MonoBehaviour
{
    public int Id;

    private Transform m_Target;

    public void SetInit(int id, string name, Transform target)
    {
        Id = id;
        m_Target = target;
        UILabel label = GetComponentInChildren<UILabel>();
        if (label != null)
            label.text = name;
        SetShow();
    }

    public void SetShow()
    {
        gameObject.SetActive(true);
    }

    public void SetHide()
    {
        gameObject.SetActive(false);
    }

    void LateUpdate()
    {
        if (m_Target == null || Camera.main == null || UISceneViewBase.Insance == null || UISceneViewBase.Insance.uiCamera == null)
            return;
        Vector3 screen = Camera.main.WorldToScreenPoint(m_Target.position);
        Vector3 world = UISceneViewBase.Insance.uiCamera.ScreenToWorldPoint(screen);
        transform.position = new Vector3(world.x, world.y, 0f);
    }
}
