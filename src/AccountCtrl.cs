using UnityEngine;
using ZalviTix;

/// <summary>
/// Login window (UILoginUI, view UILogOnView): account login, play without an account and the
/// channel (QQ / WeChat) sign-in. Each way ends in the login request to the login server; its
/// reply (l2c_user_login) moves the client on to the game server in SynCallBack.
/// </summary>
public class AccountCtrl : UISingleton<AccountCtrl>, ISystemCtrl
{
    public UILogOnView m_LogOnView;

    public AccountCtrl()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UILogOnView_btnLogOn", OnLogOnBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UILogOnView_Btn_Loginnoacc", OnLoginNoAccBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UILogOnView_qq", OnQQBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UILogOnView_wx", OnWXBtn);
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    private void GetUIWindowViewBase(GameObject obj)
    {
        m_LogOnView = obj.GetComponent<UILogOnView>();
    }

    /// <summary>
    /// The boot scene's logo is hidden once the login window has started.
    /// </summary>
    public void SetLogoObj(bool b)
    {
        UILogoView logo = Object.FindObjectOfType<UILogoView>();
        if (logo != null)
        {
            logo.gameObject.SetActive(b);
        }
    }

    /// <summary>
    /// Account and password are both required; an empty one shows message 5 and sends nothing.
    /// The password goes as the token's access_token part.
    /// </summary>
    private void OnLogOnBtn(object[] p)
    {
        if (m_LogOnView == null)
        {
            return;
        }
        string account = m_LogOnView.GetAccountnumber();
        string password = m_LogOnView.GetPassword();
        if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password))
        {
            UISingleton<MessageCtrl>.Instance.Show(5, UIMessageType.OKBtn);
            return;
        }
        CommonDefines._Account = account;
        CommonDefines._PassWord = password;
        Login(account, password);
    }

    /// <summary>
    /// Without an account the uid is empty (Send_Login_Msg makes it "0") and the device id alone
    /// names the player.
    /// </summary>
    private void OnLoginNoAccBtn(object[] p)
    {
        CommonDefines._Account = GetDeviceId();
        CommonDefines._PassWord = string.Empty;
        Login(string.Empty, string.Empty);
    }

    private void OnQQBtn(object[] p)
    {
        LoginSDK("qq");
    }

    private void OnWXBtn(object[] p)
    {
        LoginSDK("wx");
    }

    /// <summary>
    /// The channel sign-in is on the Android side (the activity, as ForceUpdateLogic reaches it):
    /// it answers the channel's uid and token. No uid means the sign-in failed, and the account
    /// panel comes back; otherwise the spinner shows while the game login goes on.
    /// </summary>
    private void LoginSDK(string platform)
    {
        string uid = null;
        string token = null;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            if (activity != null)
            {
                uid = activity.Call<string>("Login", platform);
                token = activity.Call<string>("GetToken");
            }
        }

        if (string.IsNullOrEmpty(uid))
        {
            if (m_LogOnView != null)
            {
                m_LogOnView.LoginSDKFail();
            }
            return;
        }

        if (m_LogOnView != null)
        {
            m_LogOnView.LoginSDKFinish();
        }
        CommonDefines._Account = uid;
        Login(uid, token);
    }

    /// <summary>
    /// Connects to the login server and sends c2s_login once connected. A failed connect is
    /// reported by MyNetWork (message 34) and ClientNetWork (message 3 or 34, account panel back).
    /// </summary>
    private void Login(string uid, string access_token)
    {
        string deviceid = GetDeviceId();
        MyNetWork.ConnectServer(CommonDefines._loginIp, CommonDefines._loginPort, delegate()
        {
            NetRequest.Send_Login_Msg(uid, access_token, deviceid);
        });
    }

    private string GetDeviceId()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public override void Dispose()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UILogOnView_btnLogOn", OnLogOnBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UILogOnView_Btn_Loginnoacc", OnLoginNoAccBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UILogOnView_qq", OnQQBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UILogOnView_wx", OnWXBtn);
        base.Dispose();
    }
}
