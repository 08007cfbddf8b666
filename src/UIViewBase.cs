/*
 * Base MonoBehaviour for UI views. It turns Unity's Awake, Start, Update, LateUpdate and OnDestroy
 * into virtual hooks. At Start it routes clicks from every child UIButton, inactive ones included,
 * to OnClickBtn for the click sound and then to OnGetBtnClick for the subclass.
 */
using System;
using UnityEngine;

public class UIViewBase : MonoBehaviour
{
    private UIButton[] btns;

    private void Awake()
    {
        OnAwake();
    }
    void Start()
    {
        // Buttons are collected once here, so a button added after Start gets no BtnClick handler.
        btns = GetComponentsInChildren<UIButton>(true);//取未隐藏以及已隐藏的

        for (int i = 0; i < btns.Length; i++)
        {
            UIEventListener.Get(btns[i].gameObject).onClick += BtnClick;
        }

        // OnStart runs after the handlers are attached, so a subclass can replace a button's
        // handler there.
        OnStart();
    }

    private void Update()
    {
        OnUpdate();
    }

    private void LateUpdate()
    {
        OnLateUpdate();
    }

    void OnDestroy()
    {
        BeforeOnDestroy();
    }

    void BtnClick(GameObject go)
    {
        OnClickBtn(go);
        OnGetBtnClick(go);
    }

    protected virtual void OnAwake() { }
    protected virtual void OnStart() { }
    protected virtual void OnUpdate() { }
    protected virtual void OnLateUpdate() { }
    protected virtual void BeforeOnDestroy() { }
    protected virtual void OnClickBtn(GameObject go) {
        // The two mode buttons play nothing here. A logged-in player hears every other click,
        // while before login the two message-box buttons stay silent.
        if (go.name == "endlessmodebtn" || go.name == "timedmodebtn")
        { 
            //选择模式按钮点击声音在模式点击里播放
        }
        else if (CoreGame.Instance.ClientPlayerInstance.bLogin)
        {
            SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK, false, 1.0f);
        }
        else if (!string.Equals(go.name, "UIMessageOKbtn") && !string.Equals(go.name, "UIMessageCancelbtn"))
        {
            SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK, false, 1.0f);
        }
    }
    protected virtual void OnGetBtnClick(GameObject go) { }
}
