/*
 * Confirmation dialog for a badge-shop purchase. Init stores the slot id and shows the dialog,
 * confirm sends the buy request for that slot and hides the dialog, and cancel only hides it.
 */
using UnityEngine;


public class BadgeBuyItem:MonoBehaviour
{
    [SerializeField]private GameObject CancelBtn;
    [SerializeField]private GameObject ConfirmBtn;

    int m_slotid;
    void Start()
    {
        UIEventListener.Get(CancelBtn).onClick = OnCancelBtn;
        UIEventListener.Get(ConfirmBtn).onClick = OnConfirmBtn;
    }

    void OnConfirmBtn(GameObject go)
    {
        ZalviTix.NetRequest.Send_buy_badge_shop_item(m_slotid);
        gameObject.SetActive(false);
    }
    void OnCancelBtn(GameObject go)
    {
        gameObject.SetActive(false);
    }

    public void Init(int _slotid)
    {
        m_slotid = _slotid;
        gameObject.SetActive(true);
    }
}
