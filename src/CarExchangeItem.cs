/*
 * One car in the exchange list. It shows the car's name and icon from the car table and an owned
 * marker when have is nonzero, and it switches a red dot and a pressed or normal background on
 * request.
 */
using UnityEngine;

public class CarExchangeItem : MonoBehaviour
{
    [SerializeField] private UISprite iconcar;
    [SerializeField] private UISprite alreadyget;
    [SerializeField] private UILabel lblname;
    [SerializeField] private GameObject normalbg;
    [SerializeField] private GameObject pressbg;
    [SerializeField] private GameObject redRot;
    public void Init(CarExchangeCtrl.OwnCarShop data)
    {
        SetUI(data);
    }

    private void SetUI(CarExchangeCtrl.OwnCarShop data)
    {
        BumperCarAttribute carData = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(data.data.id);
        // A missing car row leaves the name and icon as they were; the owned marker is still set.
        if (carData != null)
        {
            lblname.text = string.Format("{0}", carData.name);
            iconcar.spriteName = carData.UIItemIcon;
        }

        if (data.have == 0)
        {
            alreadyget.gameObject.SetActive(false);
        }
        else
        {
            alreadyget.gameObject.SetActive(true);
        }
    }

    public void SetRedRot(bool active) {
        redRot.SetActive(active);
    }

    public void OnPressState(bool active)
    {
        // The two backgrounds are kept mutually exclusive.
        pressbg.SetActive(active);
        normalbg.SetActive(!active);
    }
}
