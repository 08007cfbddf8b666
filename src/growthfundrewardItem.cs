using UnityEngine;
using ZalviTix;

/// <summary>
/// One level of the growth fund: its level and diamonds, and a button to collect them once the fund
/// is bought and the player has the level. Bit (level / 5 - 1) of foundstate marks it collected.
/// </summary>
public class growthfundrewardItem : MonoBehaviour
{
    [SerializeField]
    private UILabel lbllevel;
    [SerializeField]
    private UILabel lbldiamond;
    [SerializeField]
    private GameObject receiveBtn;
    [SerializeField]
    private GameObject received;

    private int m_Level;

    public void Init(s2c_grow_found state, Growfound data)
    {
        m_Level = data.level;
        lbllevel.text = data.level.ToString();
        lbldiamond.text = data.diamond.ToString();
        bool bReceived = (state.foundstate & (1 << (data.level / 5 - 1))) != 0;
        received.SetActive(bReceived);
        receiveBtn.SetActive(!bReceived && state.areadlybuy != 0 && CoreGame.Instance.ClientPlayerInstance.level >= data.level);
        UIEventListener.Get(receiveBtn).onClick = OnReceive;
    }

    private void OnReceive(GameObject go)
    {
        NetRequest.Send_get_grow_found(m_Level);
    }
}
