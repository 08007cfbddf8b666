using UnityEngine;

/// <summary>
/// One part shown on a car model: the object made, its resource id and the point it hangs on.
/// </summary>
public class PartsShopCarModeInfo
{
    public GameObject CurGameObject;
    public int CurResID;
    public GameObject ObjPoint;
}
