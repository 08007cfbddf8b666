/*
 * Tip window view holding the label, container, background sprite and four arrows that TipsCtrl
 * positions and toggles. A click on an object whose name matches Btn_exit, ignoring case,
 * dispatches the exit event.
 */
using UnityEngine;

public class UITipsView : UIWindowViewBase {

    public UILabel lb_content;

	public GameObject tips;


	public GameObject Btn_exit;

	public GameObject triangleup;
	public GameObject triangledown;
	public GameObject triangleright;
	public GameObject triangleleft;
	public UISprite sp_bg;



	protected override void OnStart()
	{
		base.OnStart();
	}


	protected override void OnGetBtnClick(GameObject go)
	{

		if (Btn_exit != null && go.name.Equals(Btn_exit.name, System.StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch ("UITipsView_Btn_exit");
		}

	}


	protected override void OnOpen ()
	{


	}
}
