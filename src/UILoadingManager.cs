/*
 * Shows a loading bar that either fills itself by one percent per frame or follows file progress
 * reported through SetSliderValue. At 100 percent it deactivates its own GameObject and activates
 * the joystick object if one is assigned. Instance returns the component set in Awake, or searches
 * the scene when none is set.
 */
using UnityEngine;

public class UILoadingManager : MonoBehaviour
{
    static UILoadingManager instance;
    public GameObject EasyTouchGameObject;        //优吃摇杆

    public UISlider Slider_Loading;

    public UILabel lab_Percentage;

    float value = 0;

    private int filetilenum = 0;
    private int curfilenum = 0;
    private bool followFiles = false;
    public static UILoadingManager Instance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<UILoadingManager>();
        }
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        // Self-filling runs only until the first SetSliderValue call, after which followFiles
        // leaves file progress in charge. At one percent per frame the bar reaches 100 after 100
        // frames, about 1.7 s at 60 fps.
        if (followFiles || null == Slider_Loading || null == lab_Percentage || value >= 100)
            return;
        value += 1;
        if(value >= 100)
        {
            value = 100;
        }
        Slider_Loading.value = value/100;
        lab_Percentage.text = string.Format("{0}%", (int)value);

        if (Slider_Loading.value == 1f)
        {
            gameObject.SetActive(false);
            if (EasyTouchGameObject != null)
            {
                EasyTouchGameObject.gameObject.SetActive(true);
            }
        }
        }
    public void SetSliderValue(int _curfilenum ,int _filetilnum)
    {
        followFiles = true;
        // Percentage of files done; for example, 3 of 12 gives 25%. The float division means a
        // total of 0 yields a non-finite value rather than an exception.
        value = _curfilenum * 100f / _filetilnum;
        Slider_Loading.value = value / 100;
        lab_Percentage.text = string.Format("{0}%", (int)value);
            if(_curfilenum == _filetilnum)
        {
            gameObject.SetActive(false);
            if(EasyTouchGameObject!= null)
            {
                EasyTouchGameObject.gameObject.SetActive(true);
            }
        }
    }
}
