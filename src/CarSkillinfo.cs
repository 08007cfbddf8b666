/*
 * A popup shows the icon, name and description of a car's two skills and hides itself when its
 * exit button or its background is clicked.
 */
using UnityEngine;

public class CarSkillinfo : MonoBehaviour {
    public UISprite skillsp1;
    public UILabel lb_skillname1;
    public UILabel lb_skillinfo1;
    public UISprite skillsp2;
    public UILabel lb_skillname2;
    public UILabel lb_skillinfo2;
    public GameObject btnexit;
    public GameObject bg;
    void Awake()
    {

        UIEventListener.Get(btnexit).onClick = new UIEventListener.VoidDelegate(OnExitClick);
        UIEventListener.Get(bg).onClick = new UIEventListener.VoidDelegate(OnExitClick);
    }
    void OnExitClick(GameObject go)
    {
        gameObject.SetActive(false);
    }
    public void SetInfo(string[] _strings)
    {

        // _strings must hold at least two numeric skill ids; int.Parse throws on non-numeric text,
        // and a shorter array throws an index error.
        SkillConfig skillconfig = SingletonTable<SkillConfigManager>.Instance.GetItem(int.Parse( _strings[0]));
        skillsp1.spriteName = skillconfig.icon;
        lb_skillname1.text = skillconfig.name;
        lb_skillinfo1.text = skillconfig.dscr;

        SkillConfig skillconfig2 = SingletonTable<SkillConfigManager>.Instance.GetItem(int.Parse(_strings[1]));
        skillsp2.spriteName = skillconfig2.icon;
        lb_skillname2.text = skillconfig2.name;
        lb_skillinfo2.text = skillconfig2.dscr;
    }
}
