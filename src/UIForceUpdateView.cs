using UnityEngine;

/// <summary>
/// Force-update download window: the downloaded and total size (MB) and a progress bar, read
/// from ForceUpdateLogic every frame.
/// </summary>
public class UIForceUpdateView : UIWindowViewBase
{
    [SerializeField]
    private UILabel lb_process;
    [SerializeField]
    private UISlider _slider;

    protected override void OnOpen()
    {
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        lb_process.text = ForceUpdateLogic.Instance.GetProcess() + "M/" + ForceUpdateLogic.Instance.GetTitleProcess() + "M";
        _slider.value = float.Parse(ForceUpdateLogic.Instance.GetprocessValue());
    }
}
