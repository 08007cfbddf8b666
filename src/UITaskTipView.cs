using UnityEngine;

/// <summary>
/// Task progress tip (UITaskTipView): the task's name and progress, closed 3 s after the last
/// update.
/// </summary>
public class UITaskTipView : UIWindowViewBase
{
    [SerializeField]
    private UILabel lb_name;
    [SerializeField]
    private UILabel lb_progress;

    private float _closeTime;

    protected override void OnOpen()
    {
    }

    public void SetData(string name, string progress)
    {
        lb_name.text = name;
        lb_progress.text = progress;
        _closeTime = Time.time + 3f;
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        if (Time.time > _closeTime)
        {
            CloseSecondLevelUI();
        }
    }
}
