/// <summary>
/// Use of a car park item.
/// </summary>
public enum ItemType
{
    Battle,
}
