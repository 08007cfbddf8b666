/*
 * Shows one reward's icon, and its name followed directly by its count with no separator between
 * them.
 */
using UnityEngine;

public class AwardItem : MonoBehaviour
{
    [SerializeField] private UISprite icon;
    [SerializeField] private UILabel lblname;
    public void SetUI(RewardlstCtrl.RewardContent content)
    {
        icon.spriteName = content.icon;
        lblname.text = string.Format("{0}{1}", content.name, content.num);
    }
}
