/// <summary>
/// Settings window view that adds no behavior beyond its base window class.
/// </summary>
public class UISettingView : UIWindowViewBase
{
	protected override void OnStart()
	{
		base.OnStart();
	}
	protected override void OnGetBtnClick(UnityEngine.GameObject go)
	{
		base.OnGetBtnClick(go);
	}
	protected override void OnOpen()
	{
	}
}
