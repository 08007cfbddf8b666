/// <summary>
/// Which car list the car park shows.
/// </summary>
public enum CurType
{
    shopCar,
    MeCar,
}
