/*
 * Shows one car slot's status by type: 1 shows the use marker, 2 the unused marker and 3 the
 * failed marker, each with its own icon and background sprite.
 */
using UnityEngine;

public class BattleCaruseinfoItem:MonoBehaviour
{
    [SerializeField] private UISprite icon;
    [SerializeField] private UISprite iconbg;
    [SerializeField] private GameObject fail;
    [SerializeField] private GameObject use;
    [SerializeField] private GameObject nouse;

    private bool bInit = false;

    public void Init(int type)
    {
        // After a type of 1, 2 or 3 exactly one of the three markers is active; any other type
        // value changes nothing.
        if (type == 1)
        {
            fail.SetActive(false);
            use.SetActive(true);
            nouse.SetActive(false);
            icon.spriteName = "fubenche_0104";
            iconbg.spriteName = "fubenche_0101";
        }
        else if (type == 2)
        {
            fail.SetActive(false);
            use.SetActive(false);
            nouse.SetActive(true);
            icon.spriteName = "fubenche_0104";
            iconbg.spriteName = "fubenche_0102";
        }
        else if (type == 3)
        {
            fail.SetActive(true);
            use.SetActive(false);
            nouse.SetActive(false);
            icon.spriteName = "fubenche_0105";
            iconbg.spriteName = "fubenche_0103";
        }
    }
}
