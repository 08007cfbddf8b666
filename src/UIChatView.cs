/*
 * Chat window view. Its buttons are matched by name and turned into UIDispatcher events, and it
 * offers small setters to read and clear the input, set the title and countdown, and switch
 * between the active and disabled send buttons. RefreshDragScrollView resizes the clipped chat
 * panel and its drag collider. It switches between the wide world layout and a narrower layout
 * that shows the friend send button.
 */
using System;
using System.Collections.Generic;
using ZalviTix;
using UnityEngine;

public class UIChatView : UIWindowViewBase
{
    [SerializeField]
    GameObject wordbtn;
    [SerializeField]
    GameObject Privatechatbtn;
    [SerializeField]
    GameObject Latelybtn;
    [SerializeField]
    GameObject frienbtn;
    [SerializeField]
    GameObject clearbtn;
    [SerializeField]
    public GameObject sendbtn;
    [SerializeField]
    GameObject nosendbtn;
    [SerializeField]
    GameObject world;
    [SerializeField]
    GameObject friendsendbtn;
    [SerializeField]
    UIInput chatinfo;
    [SerializeField]
    UILabel lv_title;


    [SerializeField]
    UILabel lb_countdown;

    public UISprite chatbg;


    public GameObject friendparent;
    public UIScrollView chatfriendscrollView;
    public UIWrapContent chatfrienUIWrapContent;
    public List<ChatFrienItem> chatfriendrewardItems = new List<ChatFrienItem>();


    public UIScrollView chatscrollView;
    public UIPanel chatPanel;
    public UIScrollBar _UiScrollBar;
    public GameObject chatItem;
   
    public ChatGrid chatGrid;
    public GameObject sendobj;
    public GameObject nosendobj;
    [SerializeField]
    BoxCollider dragScrollView;
    protected override void OnStart()
    {
        base.OnStart();
        // Starts the scroll bar at the end of its range, value 1.
        _UiScrollBar.value = 1f;
        // If ChatCtrl.bSend is already set, the window opens with nosendbtn shown in place of
        // sendbtn. This is the same state SendChat leaves behind.
        if (UISingleton<ChatCtrl>.Instance.bSend)
        {
            sendbtn.SetActive(false);
            nosendbtn.SetActive(true);
        }
    }

    //界面点击
    protected override void OnGetBtnClick(GameObject go)
    {
        base.OnGetBtnClick(go);
        // Only the first button whose name matches, compared without regard to case, dispatches
        // its event.
        if (wordbtn != null && go.name.Equals(wordbtn.name, StringComparison.OrdinalIgnoreCase))//世界按钮
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIChatView_wordbtn");

        }
        else if (Privatechatbtn != null && go.name.Equals(Privatechatbtn.name, StringComparison.OrdinalIgnoreCase))//私聊按钮
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIChatView_Privatechatbtn");

        }
        else if (Latelybtn != null && go.name.Equals(Latelybtn.name, StringComparison.OrdinalIgnoreCase))//最近按钮
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIChatView_Latelybtn");

        }
        else if (frienbtn != null && go.name.Equals(frienbtn.name, StringComparison.OrdinalIgnoreCase))//好友按钮
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIChatView_frienbtn");

        }
        else if (clearbtn != null && go.name.Equals(clearbtn.name, StringComparison.OrdinalIgnoreCase))//清空按钮
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIChatView_clearbtn");

        }
        else if (sendbtn != null && go.name.Equals(sendbtn.name, StringComparison.OrdinalIgnoreCase))//发送按钮
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIChatView_sendbtn");

        }
        else if (friendsendbtn != null && go.name.Equals(friendsendbtn.name, StringComparison.OrdinalIgnoreCase))//发送按钮
        {

            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIChatView_friendsendbtn");

        }

    }

    public string GetChatinfo()
    {
        return chatinfo.value;
    }

    public void ClearChatInfo()
    {
        chatinfo.text = string.Empty;
    }

    public void Setlv_title(string str)
    {
        lv_title.text = str;
    }
    public void RefreshDragScrollView(bool bWord)
    {
        // World layout: a 774x448 clip rect offset 118.11 in x. The drag collider moves to x 49
        // and takes the same size, so dragging anywhere over the visible messages scrolls them.
        if (bWord)
        {
            world.SetActive(true);
            friendsendbtn.SetActive(false);
            chatPanel.SetRect(118.11f, 0, 774, 448);
            chatPanel.clipOffset = new Vector2(0, 0);
            chatPanel.transform.localPosition = new Vector3(-73.2f, 13.4f, 0f);
            dragScrollView.transform.localPosition = new Vector3(49, dragScrollView.transform.localPosition.y, dragScrollView.transform.localPosition.z);
            dragScrollView.size = new Vector3(774, 448, 0);
        }
        else
        {
            // Narrow layout: the panel shrinks to 534x448 at offset 0, and the collider moves to x
            // -71 with the same size. clipOffset is reset in both layouts so the content is not
            // left shifted from the previous layout.
            world.SetActive(false);
            friendsendbtn.SetActive(true);
            chatPanel.clipOffset = new Vector2(0, 0);
            chatPanel.SetRect(0, 0, 534, 448);
            chatPanel.transform.localPosition = new Vector3(-73.2f, 13.4f, 0f);
            dragScrollView.transform.localPosition = new Vector3(-71, dragScrollView.transform.localPosition.y, dragScrollView.transform.localPosition.z);

            dragScrollView.size = new Vector3(534, 448, 0);

        }
    }

    /// <summary>
    /// Swaps to the disabled send button and clears the input. SendChatFinish swaps back.
    /// </summary>
    public void SendChat()
    {
        sendbtn.SetActive(false);
        nosendbtn.SetActive(true);

        ClearChatInfo();
    }

    public void Setlb_countdown(string str)
    {
        lb_countdown.text = str;
    }


    public void SendChatFinish()
    {
        sendbtn.SetActive(true);
        nosendbtn.SetActive(false);
    }

    //更新
    protected override void OnUpdate()
    {
        base.OnUpdate();
    }

    /// <summary>
    /// Lets ChatCtrl run its cleanup before this view is destroyed.
    /// </summary>
    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();
        UISingleton<ChatCtrl>.Instance.BeforeOnDestroy();
    }

    //刷新
    protected override void OnOpen()
    {
    }

}
