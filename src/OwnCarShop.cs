/// <summary>
/// A car shop row and whether the player has that car (1) or not (0).
/// </summary>
public struct OwnCarShop
{
    public int have;
    public CarShop data;
}
