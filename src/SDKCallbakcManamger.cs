using UnityEngine;
using ZalviTix;

/// <summary>
/// The game's side of the channel SDK (Android activity, reached through JNI): role data, payment,
/// exit and switch account. The SDK answers on this object (UnityPlayer.UnitySendMessage to the
/// object named SDKCallbakcManamger), made on first use and kept across scenes as ReYunGame is.
/// </summary>
public class SDKCallbakcManamger : MonoBehaviour
{
    private static SDKCallbakcManamger _instance = null;
    public static SDKCallbakcManamger instance
    {
        get
        {
            if (!_instance)
            {
                GameObject obj = new GameObject("SDKCallbakcManamger");
                DontDestroyOnLoad(obj);
                _instance = obj.AddComponent<SDKCallbakcManamger>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Tells the channel which role entered, was created or levelled up.
    /// </summary>
    public void submitRoleData(submitRoleDataType type)
    {
        ClientPlayer player = CoreGame.Instance.ClientPlayerInstance;
        CallActivity("submitRoleData", type.ToString(), player.playerID.ToString(), player.name, player.level.ToString(), CommonDefines._loginIp);
    }

    /// <summary>
    /// The server opened a trade: it goes to the SDK's billing, which answers on PayCallBack.
    /// </summary>
    public void PayServerCallBack(s2c_trade_no p)
    {
        CallActivity("pay", p.buyid.ToString(), p.transactionId, p.tradeInfo);
    }

    /// <summary>
    /// The SDK's answer to a payment (UnitySendMessage): the payment is over, and what it bought
    /// comes from the server.
    /// </summary>
    void PayCallBack(string result)
    {
        ClientLog.Instance.Log("pay: " + result);
        PayFinish();
    }

    /// <summary>
    /// The payment is over (the server's 1023 or the SDK's answer): the gold shop stops waiting.
    /// </summary>
    public void PayFinish()
    {
        if (UISingleton<GoldShopCtrl>.Instance.m_UIGoldShopView != null)
            UISingleton<GoldShopCtrl>.Instance.m_UIGoldShopView.PayFinish();
    }

    public void ExitGame()
    {
        CallActivity("exitGame");
        Application.Quit();
    }

    /// <summary>
    /// The channel's exit dialog; quitting follows.
    /// </summary>
    public void SDKExitGame()
    {
        CallActivity("sdkExitGame");
        Application.Quit();
    }

    /// <summary>
    /// Switch account: the connection is closed and the login scene comes back.
    /// </summary>
    public void ExitAcc()
    {
        CallActivity("logout");
        // Closed as ClientNetWork.ReConnect closes: the closed socket is no network error to show.
        ClientNetWork.Instance()._bShowingMsg = true;
        MyNetWork.Close();
        CoreGame.Instance.ClientPlayerInstance.SetbLogin(false);
        SceneMgr.Instance.LoadToLoginScene();
    }

    private void CallActivity(string method, params object[] args)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        if (activity != null)
            activity.Call(method, args);
    }
}
