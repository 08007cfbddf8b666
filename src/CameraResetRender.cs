/*
 * Renders this object's camera once, by hand, when the component starts.
 */
using UnityEngine;


/// <summary>
/// 飘字因为开启了cache到frameBuffer文字部分会显示成嵌套颜色 用来禁用一帧
/// </summary>
public class CameraResetRender : MonoBehaviour
{
    void Start()
    {
        this.GetComponent<Camera>().Render();
    }
}
