/*
 * Raises the UIRoot's minimum height on screens taller than the 1136 by 640 ratio, scaling the 640
 * base; at 1024 by 768 it becomes about 852.
 */
using UnityEngine;

public class UIAdaptationScreen : MonoBehaviour {

    [SerializeField]
    UIRoot m_uiroot;

    float rate;


    float width = 1136;
    float height = 640;
    float uiwidth = 640;
    float uiheight = 640;
    // Use this for initialization
    void Start()
    {

      
        rate = (height / width);
        float scr_witdth = Screen.width;
        float scr_height = Screen.height;
        float scr_rate = scr_height / scr_witdth;

        if (scr_rate > rate)
        {
            float num = scr_rate / rate;

            uiheight = uiheight * num;
           m_uiroot.minimumHeight = (int)uiheight;
        }

    }
	

}
