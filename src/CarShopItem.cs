/*
 * One car in the shop list: it keeps the shop row and shows the car's name and icon, looked up by
 * carid. It also shows an owned marker when have is nonzero and switches between pressed and
 * normal backgrounds.
 */
using UnityEngine;

public class CarShopItem:MonoBehaviour
{
    [SerializeField]private UISprite iconcar;
    [SerializeField]private UISprite alreadyget;
    [SerializeField]private UILabel lblname;
    [SerializeField] private GameObject normalbg;
    [SerializeField] private GameObject pressbg;
    

    private CarShop m_data;
    public void Init(OwnCarShop data)
    {
        m_data = data.data;
        SetUI(data);
    }

    private void SetUI(OwnCarShop data)
    {
        BumperCarAttribute carData = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(data.data.carid);
        if (carData != null)
        {
            lblname.text = string.Format("{0}", carData.name);
            iconcar.spriteName = carData.UIItemIcon;
        }

        // Any nonzero have shows the owned marker; only 0 hides it.
        if(data.have==0)
        {
            alreadyget.gameObject.SetActive(false);
        }
        else
        {
            alreadyget.gameObject.SetActive(true);
        }
    }

    public void OnPressState(bool active)
    {
        pressbg.SetActive(active);
        normalbg.SetActive(!active);
    }
}
