/*
 * Shows a reward popup next to a target transform. SetUI moves the anchor, fills the grid with one
 * item per reward, then widens the background to fit. Grid children are reused, and more are
 * cloned from the first child when needed. Releasing a press closes the popup.
 */
using System;
using UnityEngine;

public class UIRewardlstView : UIWindowViewBase
{
	[SerializeField]
	private Transform position;
	[SerializeField]
	private UISprite basebg;
	[SerializeField]
	private UIGrid itemGrid;
	/// <summary>
	/// Background width read in OnOpen, used as the width that fits one item.
	/// </summary>
	private int width;
	protected override void OnOpen()
	{
		this.width = this.basebg.width;
	}
	private void SetPosition(Transform target)
	{
		this.position.position = target.position;
	}
	private void Setbasebg(int count)
	{
		// Adds one grid cell width per reward beyond the first. For example, base 200, cellWidth
		// 80 and 3 rewards give 200 + 2*80 = 360.
		this.basebg.width = (int)(this.width + (count - 1) * this.itemGrid.cellWidth);
	}
	private void UpdateContent(RewardlstCtrl.RewardContent[] _rewards)
	{
		// The grid must hold at least one child, which serves as the template for clones.
		GameObject template = this.itemGrid.transform.GetChild(0).gameObject;
		for (int i = 0; i < _rewards.Length; i++)
		{
			GameObject itemObj = null;
			if (this.itemGrid.transform.childCount > i)
			{
				itemObj = this.itemGrid.transform.GetChild(i).gameObject;
			}
			else
			{
				itemObj = UnityEngine.Object.Instantiate<GameObject>(template);
				itemObj.transform.SetMountPoint(this.itemGrid.transform);
			}
			if (!itemObj.activeInHierarchy)
			{
				itemObj.SetActive(true);
			}
			AwardItem awardItem = itemObj.GetComponent<AwardItem>();
			awardItem.SetUI(_rewards[i]);
		}
		this.itemGrid.Reposition();
	}
	public void SetUI(RewardlstCtrl.RewardContent[] _rewards, Transform target)
	{
		this.SetPosition(target);
		this.UpdateContent(_rewards);
		this.Setbasebg(_rewards.Length);
	}
	private void OnPress(bool press)
	{
		if (!press)
		{
			this.Close();
		}
	}
}
