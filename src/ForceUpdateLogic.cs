/*
 * Runs the forced client update on Android. It fetches a per-channel version text file and
 * compares its version with CommonDefines.ClientVersion. When the remote version is newer, it
 * shows two prompts and then downloads and installs the new package. CheckVersion must be called
 * first, because it binds the VersionHelper that every later download and the progress getters
 * use. Fields parsed from the version file stay in instance state between the prompt callbacks,
 * and declining the second prompt quits the application.
 */
using UnityEngine;
public class ForceUpdateLogic 
{
    private VersionHelper _helper;
    private bool bDownload = false;
    private bool _bInit = false;
    private int _CurVersion;
    public string _ForceUpdateContent;
    private float _TitlePackage;        //更新程序包的大小
    private string verionfilename = "ForceUpdateClientVersion";
    private string downloadfilename = string.Empty;
    /// <summary>
    /// Shared instance returned by Instance. The public constructor still allows other instances,
    /// and each of those would need its own CheckVersion call.
    /// </summary>
    private static readonly ForceUpdateLogic s_Insance = new ForceUpdateLogic();
    public ForceUpdateLogic()
    {
    }
    public static ForceUpdateLogic Instance
    {
        get { return s_Insance; }
    }
    /// <summary>
    /// Takes the VersionHelper from the GameObject named CommScript. GameObject.Find returns null
    /// when that object is absent, and the next line then throws.
    /// </summary>
    private void Init()
    {
        GameObject CommScript;
        CommScript = GameObject.Find("CommScript");
        _helper = CommScript.GetComponent<VersionHelper>();
    }
	public void CheckVersion()
	{
        if (!_bInit)
        {
            Init();
            _bInit = true;
        }
        // While UIForceUpdateCtrl reports m_UIUserLevelUpView, no new check is started.
        if (UISingleton<UIForceUpdateCtrl>.Instance.m_UIUserLevelUpView)
        {
            return;
        }
        string fileName = verionfilename + CommonDefines._EchannelType + ".txt";
        // downAsFile calls back only when the download succeeds, so a failed fetch changes no
        // state and shows no prompt.
        _helper.DownLoadFile(CommonDefines.WebAdress, fileName, CheckVersion_CallBack, Application.persistentDataPath);
	}

	private void CheckVersion_CallBack()
	{
        if (UISingleton<UIForceUpdateCtrl>.Instance.m_UIUserLevelUpView)
        {
            return;
        }
        ClientLog.Instance.LogError("CheckVersion_CallBack");
        string fileName = verionfilename + CommonDefines._EchannelType + ".txt";
        if (System.IO.File.Exists(Application.persistentDataPath + "/" + fileName))
        {
            ClientLog.Instance.LogError("File.Exists(Application.persistentDataPath + versiontxt)");
            string result = System.IO.File.ReadAllText(Application.persistentDataPath + "/" + fileName);
            if (result.Length > 0)
            {
                // The file must hold exactly four '|' fields: version|package file|package
                // size|message. For example, "12|game.apk|35.5|text" with ClientVersion 11 leads
                // to the prompt. Any other field count is ignored, so the message itself must not
                // contain '|'.
                string[] versioninfomation = result.Split('|');
                //第一位是版本
                //第二位是文件
                if (versioninfomation.Length == 4)
                {
                    // int.Parse and float.Parse throw on a malformed field, and float.Parse reads
                    // the number in the current culture.
                    if (int.Parse(versioninfomation[0]) > CommonDefines.ClientVersion)
                    {
                        // Rejects names containing a slash or backslash, and the names "." and
                        // "..". This means the package is always written directly inside
                        // persistentDataPath.
                        if (!IsPlainFileName(versioninfomation[1]))
                        {
                            return;
                        }
                        _CurVersion = int.Parse(versioninfomation[0]);
                        //不带路径的文件名
                        downloadfilename = versioninfomation[1];
                        _TitlePackage = float.Parse(versioninfomation[2]);
                        _ForceUpdateContent = versioninfomation[3];
                        // Pressing the button leads on to the second confirmation.
                        UISingleton<MessageCtrl>.Instance.Show(1009, "游戏版本太低，请下载最新版本！", OnClickDownLoadBtn, UIMessageType.OKBtn);
                    }
                }
            }
        }
	}

    private static bool IsPlainFileName(string name)
    {
        return !string.IsNullOrEmpty(name)
            && name.IndexOfAny(new char[] { '/', '\\' }) < 0
            && name != "."
            && name != "..";
    }

    //强制下载
    private void OnClickDownLoadBtn(bool bOK)
    {
        // Shown whatever bOK holds, so every path from the first prompt reaches this confirmation.
        UISingleton<MessageCtrl>.Instance.Show(1020, "是否下载最新版本（需要耗费流量，建议WIFI情况下使用)", OnClientDownLoadPackageBtn,UIMessageType.Ok_CanelBtn);
    }

    //主动下载的情况下
    private void OnClientDownLoadPackageBtn(bool bOK)
    {
        if (bOK)
        {
            UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIForceUpdate);
            // From here, _helper.www refers to this package download, and that is what GetProcess
            // and GetprocessValue read.
            _helper.DownLoadFile(CommonDefines.WebAdress, downloadfilename, DownLoadApk_CallBack, Application.persistentDataPath);
        }
        else
        {
            //如果取消更新就退出
            Application.Quit();
        }
    }

	private void DownLoadApk_CallBack()
	{
        // Raises the in-memory client version to the downloaded one before passing the file to the
        // activity's InstallAPK method. A later CheckVersion in this session then no longer finds
        // the remote version newer.
        CommonDefines.ClientVersion = _CurVersion;

        AndroidJavaClass Juc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获得插件类
        AndroidJavaObject jo = Juc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("InstallAPK", Application.persistentDataPath + "/" + downloadfilename);//安装最新的APK

	}
    public string GetProcess()
    {
        if (_helper.www == null)
        {
            return "0";
        }
        // Scales the package size by the download progress. For example, 35.5 × 0.4 gives "14.20".
        // Before this, www may still hold the version-file request, and it is null, giving "0",
        // until any download has started.
        return (_TitlePackage * _helper.www.progress).ToString("f2");
    }
    public string GetTitleProcess()
    {
        return _TitlePackage.ToString();
    }
    public string GetprocessValue()
    {
        if (_helper.www == null)
        {
            return "0";
        }
        return _helper.www.progress.ToString();
    }
}
