/*
 * Runs the car selection screen. Button clicks become named dispatcher events, and each frame lets
 * RoleCarSelectCtrl run its Update. SetUI looks up the chosen car's attribute row and fills four
 * stat sliders, the car type icon, and a skill name and icon. Two light effects alternate: the
 * first is shown on start, hidden while the second one's animation plays, and shown again by
 * OnStoplight_02.
 */
using System;
using ZalviTix;
using UnityEngine;

public class UIRoleCarSelectView : UIWindowViewBase
{
	[SerializeField]
	private GameObject leftbtn;
	[SerializeField]
	private GameObject rightbtn;
	[SerializeField]
	private GameObject randombtn;
	[SerializeField]
	private GameObject confirmbtn;
	[SerializeField]
	public UIInput m_uiInput;
	[SerializeField]
	private UISprite iconcartype;
	[SerializeField]
	private UILabel lblskillname;
	[SerializeField]
	private UISprite skillicon;
	[SerializeField]
	private UISlider _AttackSlider;
	[SerializeField]
	private UISlider _BloodSlider;
	[SerializeField]
	private UISlider _energySlider;
	[SerializeField]
	private UISlider _speedSlider;
	[SerializeField]
	private GameObject effect_ui_light_0;
	[SerializeField]
	private GameObject effect_ui_light_02;
	private float maxvalue = 1000f;
	private DetectionAnimationEvent _AnimationEvent;
	protected override void OnStart()
	{
		base.OnStart();
		// The second light must carry a DetectionAnimationEvent, which OnPlaylight_02 uses to
		// start its animation.
		this._AnimationEvent = this.effect_ui_light_02.GetComponent<DetectionAnimationEvent>();
		this.SetLight_0(true);
	}
	protected override void OnGetBtnClick(GameObject go)
	{
		base.OnGetBtnClick(go);
		if (this.leftbtn != null && go.name.Equals(this.leftbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIRoleCarSelectView_leftbtn");
		}
		else if (this.rightbtn != null && go.name.Equals(this.rightbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIRoleCarSelectView_rightbtn");
		}
		else if (this.randombtn != null && go.name.Equals(this.randombtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIRoleCarSelectView_randombtn");
		}
		else if (this.confirmbtn != null && go.name.Equals(this.confirmbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIRoleCarSelectView_confirmbtn");
		}
	}
	protected override void OnUpdate()
	{
		base.OnUpdate();
		UISingleton<RoleCarSelectCtrl>.Instance.Update();
	}
	public void SetUI(SelectRolecarInfo targetRolecar)
	{
		BumperCarAttribute item = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(targetRolecar.CarID);
		// An unknown car id leaves every slider and icon showing the previous car.
		if (item == null)
		{
			return;
		}
		float hurt = item.playerbaseHurt;
		float hp = item.baseHP;
		float mp = item.baseMP;
		float speed = item.baseVel;
		// Projects each stat over 30 level steps. Attack and HP grow by 2% and then add their
		// per-level bonus, while energy and speed only add their bonus. For example, base HP 100
		// with levelHP 10 becomes 100*1.02+10 = 112 after the first step.
		for (int i = 0; i < 30; i++)
		{
			hurt = hurt * 1.02f + item.levelHurt;
			hp = hp * 1.02f + item.levelHP;
			mp += item.levelMP;
			speed += item.levelVel;
		}
		// Each slider shows its projected stat as a share of that stat's maximum from the same
		// row.
		this._BloodSlider.value = hp / item.maxHP;
		this._AttackSlider.value = hurt / item.maxHurt;
		this._energySlider.value = mp / item.maxMP;
		this._speedSlider.value = speed / item.maxVel;
		// Performance values other than 1, 2 or 3 leave the type icon unchanged.
		if (item.performance == 1)
		{
			this.iconcartype.spriteName = "xuanche_0_zi1";
		}
		else if (item.performance == 2)
		{
			this.iconcartype.spriteName = "xuanche_0_zi0";
		}
		else if (item.performance == 3)
		{
			this.iconcartype.spriteName = "xuanche_0_zi2";
		}
		// The skill shown is the second id in the comma-separated list. With fewer than two ids,
		// the skill label and icon keep their old values, and the id must be numeric for
		// int.Parse.
		string[] skillIds = item.skills.Split(new char[]
		{
			','
		});
		if (skillIds.Length >= 2)
		{
			int skillid = int.Parse(skillIds[1]);
			SkillConfig skill = SingletonTable<SkillConfigManager>.Instance.GetItem(skillid);
			if (skill != null)
			{
				this.lblskillname.text = string.Format("{0}", skill.name);
				this.skillicon.spriteName = skill.icon;
			}
		}
	}
	public void SetInput(string name)
	{
		this.m_uiInput.value = name;
	}
	public void OnPlaylight_02()
	{
		this.SetLight_0(false);
		this._AnimationEvent.OnPlayAnimator();
	}
	public void OnStoplight_02()
	{
		this.SetLight_0(true);
	}
	public void SetLight_0(bool active)
	{
		this.effect_ui_light_0.SetActive(active);
	}
	protected override void BeforeOnDestroy()
	{
		base.BeforeOnDestroy();
	}
	protected override void OnOpen()
	{
	}
}
