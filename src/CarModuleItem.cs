/*
 * Shows one car component slot with its name from the material table. A count of 0 shows the empty
 * base with a placeholder sprite, while any other count shows the material icon and "X" plus the
 * count, so 3 gives "X3".
 */
using UnityEngine;


public class CarModuleItem:MonoBehaviour
{
    [SerializeField] UnityEngine.GameObject baseiconcar;
    [SerializeField] UnityEngine.GameObject baseiconempty;
    [SerializeField] private UISprite iconcar;
    [SerializeField] private UILabel lblname;
    [SerializeField] private UILabel lblnum;
    private string name = "renwu_wu";

    public void Init(int id,int num)
    {
        SetUI(id, num);
    }

    private void SetUI(int id, int num)
    {
        MaterialData data = SingletonTable<MaterialDataManager>.Instance.GetItem(id);
        if (data != null)
        {
            lblname.text = string.Format("{0}", data.name);
        }
        if (num == 0)
        {
            lblnum.text = string.Empty;
            iconcar.spriteName = name;

            baseiconempty.SetActive(true);
            baseiconcar.SetActive(false);

        }
        else
        {
            baseiconempty.SetActive(false);
            baseiconcar.SetActive(true);

            iconcar.spriteName = data.icon;
            lblnum.text = string.Format("X{0}", num);
        }
    }
}
