/*
 * Shows one clearance condition. The text is always set; only the icon and the colour depend on
 * whether the condition is met.
 */
using UnityEngine;

public class ClearanceconditionItem : MonoBehaviour
{
    [SerializeField]
    public UISprite itemicon;
    [SerializeField]
    public UILabel content;

    
    public void Init( bool bstart, string _content)
    {
        if (bstart)
        {
            itemicon.spriteName = "level_information_u1";
            content.text = _content;
            // Met conditions get a yellow-gold tint.
            content.color = new Color(1, 0.88f, 0.36f, 1);
        }
        else
        {
            itemicon.spriteName = "level_information_u2";
            content.text = _content;
            content.color = Color.white;
        }
    }
}
