/// <summary>
/// Guidance step row: dialog text, UI system id, button name, explanation image and guidance type;
/// keyed by ID.
/// </summary>
public class GuidanceConfig:ITableItem
{		
 public int ID;
 public string Dialog;
 public int UISystem;
 public string UIButton;
 public string ExplainImg;
 public int GuidanceType;

    public int Key()
    {
        return ID;
    }
}
