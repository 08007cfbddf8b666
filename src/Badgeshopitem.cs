/*
 * One badge-shop entry: Init stores the shop row and the shared purchase dialog and fills the
 * labels. Clicking buy checks the player's badge count against the price before opening that
 * dialog with the row's id.
 */
using UnityEngine;

public class Badgeshopitem : MonoBehaviour
{
    [SerializeField] UILabel lblname;
    [SerializeField] UILabel lblcount;
    [SerializeField] UISprite itemicon;
    [SerializeField] UILabel lblcurrentcount;
    [SerializeField] GameObject clickbuybtn;

    private ShopBadage m_ShopBadage;
    private BadgeBuyItem m_BadgeBuyItem;

    private void Start()
    {
        UIEventListener.Get(clickbuybtn).onClick = OnClickBuyItem;
    }
    void OnClickBuyItem(GameObject go) {
        //判断勋章是否足够
        if (CoreGame.Instance.ClientPlayerInstance.badge < m_ShopBadage.price) {
            UISingleton<MessageCtrl>.Instance.Show(1021, UIMessageType.none);
            return;
        }
        m_BadgeBuyItem.Init(m_ShopBadage.id);
    }
    public void Init(ShopBadage _ShopBadage, BadgeBuyItem _BadgeBuyItem) {
        m_ShopBadage = _ShopBadage;
        m_BadgeBuyItem = _BadgeBuyItem;
        SetUI();
        
    }

    private void SetUI() {
        // Only item type 4 fills the entry; other types leave the labels and icon as they were.
        if (m_ShopBadage.itemtype == 4) {
            MaterialData pData = SingletonTable<MaterialDataManager>.Instance.GetItem(m_ShopBadage.itemid);
            lblname.text = pData.name;
            int currentcount = CoreGame.Instance.ClientPlayerInstance.GetSingleMaterialCount(pData.id);
            lblcurrentcount.text = string.Format("{0}", currentcount);
            lblcount.text = string.Format("{0}", m_ShopBadage.price);
            itemicon.spriteName = pData.icon;
        }
    }
}
