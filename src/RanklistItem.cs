using UnityEngine;

/// <summary>
/// A row of the season rank list (AdvenceListContent of UIRanklistView): the place, and the player's
/// name and season score; the player's own row uses the marked name label. The list always carries
/// 50 slots; a slot without a player (uid 0) is hidden.
/// </summary>
public class RanklistItem : BaseListItem
{
    [SerializeField]
    UILabel lblrank;
    [SerializeField]
    RankinglistPanelItem rankinglistPanelItem;

    public override void OnSetItemData(int index, object obj)
    {
        base.OnSetItemData(index, obj);
        rankdata data = (rankdata)obj;
        gameObject.SetActive(data.uid != 0);
        lblrank.text = (index + 1).ToString();
        rankinglistPanelItem.Init(data.username, data.mark, CoreGame.Instance.ClientPlayerInstance.bUser(data.uid) ? 1 : 0);
    }
}
