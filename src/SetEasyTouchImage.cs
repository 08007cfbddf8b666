/*
 * Drives the images of an ETCJoystick. On wake it subscribes to the joystick's touch-up event and
 * hides every child image, the shade and the guide arrow. Each frame it keeps mImage on
 * mMoveJoystick by copying its position and enabled state. A static flag, shared by every
 * instance, is set through OnMoveETCJoystick and cleared on touch-up.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetEasyTouchImage : MonoBehaviour
{
    private ETCJoystick CarETCJoystick;

    [SerializeField]
    private GameObject guide_arrow;
    [SerializeField]
    private Image mImage;
    [SerializeField]
    private Image mMoveJoystick;
    [SerializeField]
    private GameObject shade;

    private bool bActive;

    static bool bMoveETCJoystick = false;

    void Awake()
    {

        // If no ETCJoystick exists on this object or its children, this returns null and the next
        // line throws.
        CarETCJoystick = transform.GetComponentInChildren<ETCJoystick>();

        CarETCJoystick.onTouchUp.AddListener(onTouchUp); 

        SetImage(false);
        SetEasyTouchActive(false);
        shade.SetActive(false);
        SetGuideArrow(false);
    }

    void Update()
    {
        // Copies localPosition, so the two images only line up when they share the same parent
        // space.
        mImage.transform.localPosition =  mMoveJoystick.transform.localPosition;
        if (mImage.enabled != mMoveJoystick.enabled)
        {
            mImage.enabled = mMoveJoystick.enabled;
        }
    }

    /// <summary>
    /// 设置image显示
    /// </summary>
    public void SetImage(bool active)
    {
        // GetComponentsInChildren skips inactive objects by default, so images under inactive
        // children keep their state.
        Image[] JoyStickImage = transform.GetComponentsInChildren<Image>();
        for (int i = 0; i < JoyStickImage.Length; i++)
        {
            JoyStickImage[i].enabled = active;
        }
    }
    /// <summary>
    /// 设置显示开关
    /// </summary>
    public void SetVisible()
    {
        CarETCJoystick.visible = true;
    }

    /// <summary>
    /// 屏幕触摸的时候的显示
    /// </summary>
    public void SetEasyTouchActive(bool active )
    {
    }

    /// <summary>
    /// 设置引导箭头显示
    /// </summary>
    /// <param name="active"></param>
    public void SetGuideArrow(bool active)
    {
        guide_arrow.SetActive(active);
    }
    public static void OnMoveETCJoystick()
    {
        bMoveETCJoystick = true;
    }
    void onTouchUp()
    {
        bMoveETCJoystick = false;
    }
}
