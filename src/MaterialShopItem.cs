using UnityEngine;

/// <summary>
/// A row of the material shop list; nothing of it is called.
/// </summary>
public class MaterialShopItem : MonoBehaviour
{
}
