using UnityEngine;
/// <summary>
/// 【废弃】
/// 小车界面，键位配件界面-单个Item脚本
/// </summary>
public class Shopassemblyitem : MonoBehaviour {
}
