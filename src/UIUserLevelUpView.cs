using UnityEngine;

/// <summary>
/// Player level-up window: the new level and the gold it adds; closed with its back button.
/// </summary>
public class UIUserLevelUpView : UIWindowViewBase
{
    [SerializeField]
    private UILabel lb_level;
    [SerializeField]
    private UILabel lb_gold;

    protected override void OnOpen()
    {
    }

    public void SetData(int level, int addgold)
    {
        lb_level.text = level.ToString();
        lb_gold.text = addgold.ToString();
    }
}
