/// <summary>
/// Prompt text row keyed by ID.
/// </summary>
public class  PromptData : ITableItem
{
 public int ID;
 public string prompt;

    public int Key()
    {
        return ID;
    }
}
