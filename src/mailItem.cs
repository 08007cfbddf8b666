using UnityEngine;
using ZalviTix;

/// <summary>
/// A mail of the mail list: title, the time it came, whether it is still unread (state 0) and
/// whether it carries rewards. Clicking it selects it for the mail window's buttons and opens it.
/// </summary>
public class mailItem : MonoBehaviour
{
    [SerializeField]
    private UILabel lbltitle;
    [SerializeField]
    private UILabel lbltime;
    [SerializeField]
    private GameObject unread;
    [SerializeField]
    private GameObject reward;

    private maildata m_Data;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnClickItem;
    }

    public void Init(maildata data)
    {
        m_Data = data;
        lbltitle.text = data.title;
        lbltime.text = System.DateTimeOffset.FromUnixTimeSeconds(data.time).LocalDateTime.ToString("yyyy-MM-dd HH:mm");
        unread.SetActive(data.state == 0);
        reward.SetActive(data.rewards != null && data.rewards.Length > 0);
    }

    private void OnClickItem(GameObject go)
    {
        UISingleton<MailCtrl>.Instance.currmaildata = m_Data;
        // An unread mail is marked read on the server; the mail opens in the mail box.
        if (m_Data.state == 0)
        {
            NetRequest.Send_MailOperation(0, m_Data.id);
        }
        UISingleton<MailPromptboxCtrl>.Instance.SetData(1, m_Data);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIMailPromptboxView);
    }
}
