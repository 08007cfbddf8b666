/*
 * Animates a loading indicator by lowering a sprite's fill by one hundredth each frame and
 * wrapping back to full at zero.
 */
using UnityEngine;

public class UIRefreshView : UIWindowViewBase
{
	public UISprite rotateObj;
	private float value = 100f;
	protected override void OnOpen()
	{
	}
	protected override void OnUpdate()
	{
		base.OnUpdate();
		this.value -= 1f;
		if (this.value <= 0f)
		{
			this.value = 100f;
		}
		float fillAmount = this.value / 100f;
		this.rotateObj.fillAmount = fillAmount;
	}
}
