/*
 * Fills a reward icon and its label from one comma-separated entry, taking the name and sprite
 * from the table that matches the entry's type.
 */
using UnityEngine;

/// <summary>
/// One reward of the week card, from a "type,id,count" entry (1 gold, 2 diamonds, 3 and 4
/// materials, 5 a fitting, 6 a car).
/// </summary>
public class WeekCardAwardItem : MonoBehaviour
{
    [SerializeField]
    private UISprite icon;
    [SerializeField]
    private UILabel num;

    public void Init(string reward)
    {
        // Example: "5,12,3" looks up fitting 12 and shows its name followed by "x3". The first two
        // fields must parse as integers and a third field must exist, or Parse or the indexing
        // throws.
        string[] fields = reward.Split(',');
        int type = int.Parse(fields[0]);
        int id = int.Parse(fields[1]);
        string name = string.Empty;
        string sprite = string.Empty;
        // Gold and diamonds use fixed names and sprite names. An unknown type, or a missing table
        // row, leaves both empty.
        if (type == 1)
        {
            name = "金币";
            sprite = "5";
        }
        else if (type == 2)
        {
            name = "钻石";
            sprite = "4";
        }
        else if (type == 3 || type == 4)
        {
            MaterialData material = SingletonTable<MaterialDataManager>.Instance.GetItem(id);
            if (material != null)
            {
                name = material.name;
                sprite = material.icon;
            }
        }
        else if (type == 5)
        {
            FittingData fitting = SingletonTable<FittingDataManager>.Instance.GetItem(id);
            if (fitting != null)
            {
                name = fitting.name;
                sprite = fitting.icon;
            }
        }
        else if (type == 6)
        {
            BumperCarAttribute car = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(id);
            if (car != null)
            {
                name = car.name;
                sprite = car.icon;
            }
        }
        icon.spriteName = sprite;
        // The count field is shown exactly as written, without parsing.
        num.text = name + "x" + fields[2];
    }
}
