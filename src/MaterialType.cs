/// <summary>
/// Tabs of the material shop.
/// </summary>
public enum MaterialType
{
    Material,
    Component,
    Lucky,
}
