/*
 * Keeps a camera's viewport at a fixed 1.775 width-to-height ratio and centres it on screen. A
 * wider screen gets bars at the sides and a taller one gets bars at the top and bottom. Start runs
 * this once, and AdaptCamera can be called again after the screen size changes.
 */
using UnityEngine;


public class MyCameraAdapter : MonoBehaviour
{
    public Camera camera;

    void Start()
    {
        AdaptCamera();
    }

    public void AdaptCamera()
    {
        if (camera == null)
        {
            camera = this.GetComponent<Camera>();
        }

        float wRatio = (float)Screen.width / Screen.height;
        float cameraRatio = 1.775f;

        if (cameraRatio < wRatio)
        {
            // 计算 宽度 的比例
            float w = Screen.height * cameraRatio;
            // For a 2400x1080 screen, w=1917 and wScale≈0.799, so x≈0.1 leaves equal bars on both
            // sides.
            float wScale = w / Screen.width;

            // Screen 区域 = this 区域
            float x = (1f - wScale) / 2;
            camera.rect = new Rect(x, 0, wScale, 1);
        }
        else if (cameraRatio > wRatio)
        {
            // 计算 高度 的比例
            float height = Screen.width / cameraRatio;
            float hScale = height / Screen.height;

            // Screen 区域 = this 区域
            float y = (1f - hScale) / 2;
            camera.rect = new Rect(0, y, 1, hScale);
        }
        else
        {
            camera.rect = new Rect(0, 0, 1, 1);
        }
    }
}
