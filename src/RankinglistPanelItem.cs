/*
 * Fills one ranking row. Names longer than five characters are cut to five plus "...". Type 1
 * writes the name into Lb_nameme, any other type into Lb_name, and the score is shown as plain
 * text.
 */
using UnityEngine;

public class RankinglistPanelItem : MonoBehaviour {

    [SerializeField]
    UILabel Lb_name;
    [SerializeField]
    UILabel Lb_nameme;
	[SerializeField]
	UILabel Lb_Score;

    public void Init(string _name, int _Score,int type = 0)
    {
        if (_name.Length > 5)
        {
            _name = _name.Substring(0, 5) + "...";
        }
        if (type == 1)
        {
			Lb_name.gameObject.SetActive(false);
            Lb_nameme.gameObject.SetActive(true);
            Lb_nameme.text = _name;
        }
        else
        {
            Lb_name.gameObject.SetActive(true);
            Lb_nameme.gameObject.SetActive(false);
            Lb_name.text = _name;
        }
        
		Lb_Score.text = _Score.ToString();
    }
}
