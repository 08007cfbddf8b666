/*
 * Shows a frames-per-second readout at the top centre of the screen, recomputed from frame counts
 * over short sampling windows.
 */
using UnityEngine;

public class ShowFPSOnGUI : MonoBehaviour
{
    float time;

    float fpsUpdateTime = 0.1f; //刷新率   

    int m_FrameCount = 0; //计算帧数   

    float m_FPS = 0;//每秒帧数   

    void Start()
    {
        time = 0;
    }

    void Update()
    {
        m_FrameCount++;
        time += Time.deltaTime;

        // A window closes once more than 0.1 s has passed. For example, 7 frames in 0.105 s give
        // about 66.7 FPS, and then both counters reset.
        if (time > fpsUpdateTime)
        {
            m_FPS = m_FrameCount / time;
            time = 0;
            m_FrameCount = 0;
        }
    }

    void OnGUI()
    {
        //FPS字体的样式   

        GUIStyle bb = new GUIStyle();

        bb.normal.background = null;    //设置背景填充   

        bb.normal.textColor = new Color(1.0f, 0.5f, 0.0f);   //设置字体颜色   

        bb.fontSize = 40;   //字体大小   

        GUI.Label(new Rect(Screen.width / 2 - 40, 00, 200, 200), "FPS: " + m_FPS, bb);
    }
}
