/*
 * Shows one first-charge reward: the name field is split at commas into label text and an xN
 * count, and the icon sprite is set in every case.
 */
using System;
using UnityEngine;

public class FirstChargeAwardItem : MonoBehaviour
{
    [SerializeField]
    UILabel Name;
    [SerializeField]
    UILabel Num;
    [SerializeField]
    UISprite Icon;
    public void OnInit(FirstCharge data)
    {
        string[] str = data.name.Split(',');
        if (str.Length >= 2)
        {
            Name.text = string.Format("{0}", str[0]);
            Num.text = string.Format("x{0}", str[1]);
        }
        
        Icon.spriteName = data.icon;

    }
	
}
