/// <summary>
/// A car of a car list and whether the player has it (1) or not (0).
/// </summary>
public class CarTable
{
    public int carId;
    public int have;
}
