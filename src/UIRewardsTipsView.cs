/// <summary>
/// The reward tips window (UIRewardTips, UIRewardTipsCtrl): a picture of the lucky wheel's
/// rewards that closes with its back button.
/// </summary>
public class UIRewardsTipsView : UIWindowViewBase
{
    protected override void OnOpen()
    {
    }
}
