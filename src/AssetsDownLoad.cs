/*
 * Runs the startup asset update as a chain of callbacks on one shared VersionHelper.
 * DownLoadAllAssetsTxt fetches a semicolon-separated file list and copies the listed files one at
 * a time; when copying ends, or that download fails, versiondata.txt is fetched. Its first entry
 * is the server asset version and the rest are file names. If that version is higher than the
 * stored one, each file is downloaded in turn, and the version is saved only when none failed.
 * Every path ends by loading the equipment asset groups and showing the login view; counters and
 * lists are never reset.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

//first step download middle version.
//second step download latest version.
public class AssetsDownLoad
{
    /// <summary>
    /// Server asset version, the first entry of versiondata.txt, parsed as an integer in
    /// CheckUpdate.
    /// </summary>
    private string _NewVersion;
    private static string AssetsFile = "AllAssets/";             //ios/android/...
    private static string AllAssetsTxt = "allversiondata.txt";        
    private static string VersionDataTxt = "versiondata.txt";
    private bool _bFinish;
    private VersionHelper _helper = null;
    public bool bLoad = false;
    /// <summary>
    /// Names from versiondata.txt that resolve inside the persistent folder, downloaded in list
    /// order.
    /// </summary>
    private List<string> _DownLoadAssets = new List<string>();
    /// <summary>
    /// Names from allversiondata.txt that resolve inside the persistent folder, copied in list
    /// order.
    /// </summary>
    private List<string> _cpyAssets = new List<string>();

    /// <summary>
    /// Index of the file now being copied, and the numerator of the progress bar.
    /// </summary>
    public int _CurCpyCount = 0;
    private int _CurDownLoadingCount = 0;
    /// <summary>
    /// Latches true on any failed download, so the new version is not saved and the next launch
    /// compares against the old one again.
    /// </summary>
    private bool _bDownLoadFailed = false;
    /// <summary>
    /// Built during type initialisation, so a scene object named CommScript with a VersionHelper
    /// must exist when Instance is first read.
    /// </summary>
    private static readonly AssetsDownLoad s_Insance = new AssetsDownLoad();
    public static AssetsDownLoad Instance
    {
        get
        {
           
            return s_Insance;
        }
    }

    public AssetsDownLoad()
    {
        Init();
    }
    
    private void Init()
    {
        GameObject obj = GameObject.Find("CommScript");
        _helper = obj.GetComponent<VersionHelper>();
    }

    public void DownLoadAllAssetsTxt()
    {
        // Once a copy pass has finished, later calls only restore the login view instead of
        // repeating the chain.
        if (bLoad)
        {
            UISingleton<AccountCtrl>.Instance.m_LogOnView.SetAccVisble(true);
            UISingleton<AccountCtrl>.Instance.m_LogOnView.HideSlider();
            UISingleton<AccountCtrl>.Instance.m_LogOnView.Hide_lblVersion();
            return;
        }
        if (_helper != null)
        {
            string url = CommonDefines.WebAdress;
            // On success the callback reads the list from the persistent folder; on failure the
            // copy step is skipped and versiondata.txt is fetched instead.
            _helper.DownLoadFile(false, url, GetChannelName_Persistent(), AllAssetsTxt, DownLoadAllVersionDataTxtCallBack);
        }
    }

    private void DownLoadAllVersionDataTxtCallBack(bool b)
    {
        if (b)
        {
            string srcStr = System.IO.File.ReadAllText(GetChannelName_Persistent() + AllAssetsTxt);
            // Every entry is taken as a file name; IsInsideFolder drops any that would resolve
            // outside the persistent folder.
            string[] strArray = srcStr.Split(new char[1] { ';' });

            for (int i = 0; i < strArray.Length; ++i)
            {
                if (IsInsideFolder(GetChannelName_Persistent(), strArray[i]))
                {
                    _cpyAssets.Add(strArray[i]);
                }
            }

            // With nothing to copy, the completion callback runs directly: _CurCpyCount goes from
            // 0 to 1, 1 < 0 fails, and the finish branch runs.
            if (_cpyAssets.Count == 0)
            {
                callback_cpy_assets(true);
                return;
            }

            // Only the first copy starts here; each completion in callback_cpy_assets starts the
            // next, so copies never overlap.
            _helper.CopyFile(_cpyAssets[_CurCpyCount], callback_cpy_assets);

            // Progress is the share already finished, e.g. 0 of 4 shows 0, and 3 of 4 shows 0.75
            // while the last file copies.
            float percent = (float)(_CurCpyCount) / (float)_cpyAssets.Count;
            UISingleton<AccountCtrl>.Instance.m_LogOnView.SetSlider(percent);
            UISingleton<AccountCtrl>.Instance.m_LogOnView.SetUnPack_lblVersion();
        }
        else
        {
            DownLoadVersionDataTxt();
        }
    }

    private void callback_cpy_assets(bool b)
    {
        // Advances whatever b is, so a failed copy is passed over, not retried.
        ++_CurCpyCount;
        if (_CurCpyCount < _cpyAssets.Count)
        {
            _helper.CopyFile(_cpyAssets[_CurCpyCount], callback_cpy_assets);
            float percent = (float)(_CurCpyCount) / (float)_cpyAssets.Count;
            UISingleton<AccountCtrl>.Instance.m_LogOnView.SetSlider(percent);
        }
        else
        {
            // Records a completed first install in PlayerPrefs before the version check begins.
            PlayerPrefs.SetInt("FirstInstall", 1);
            UISingleton<AccountCtrl>.Instance.m_LogOnView.HideSlider();
            DownLoadVersionDataTxt();
            UISingleton<AccountCtrl>.Instance.m_LogOnView.Hide_lblVersion();
            bLoad = true;
        }
    }

    public void DownLoadVersionDataTxt()
    {
        if (_helper != null)
        {
            string url = CommonDefines.WebAdress;
            _helper.DownLoadFile(false, url, GetChannelName_Persistent(), VersionDataTxt, DownLoadVersionDataTxtCallBack);
        }
    }
    private void DownLoadVersionDataTxtCallBack(bool b)
    {
        if (b)
        {
            string srcStr = System.IO.File.ReadAllText(GetChannelName_Persistent() + VersionDataTxt);
            string[] strArray = srcStr.Split(new char[1] { ';' });
            // Entry 0 is the version string, which is why the loop below starts at 1.
            _NewVersion = strArray[0];

            for (int i = 1; i < strArray.Length; ++i)
            {
                if (IsInsideFolder(GetChannelName_Persistent(), strArray[i]))
                {
                    _DownLoadAssets.Add(strArray[i]);
                }
            }
            CheckUpdate();
        }
        else
        {
            // When versiondata.txt cannot be fetched, the game goes on with the assets already on
            // the device.
            UISingleton<AccountCtrl>.Instance.m_LogOnView.SetAccVisble(true);

            AssetInfoMgr.Instance.LoadAssetsEquipment(EAssetType.EAssetType_Sound, CallBack_EquipmentMusic);
            AssetInfoMgr.Instance.LoadAssetsEquipment(EAssetType.EAssetType_Car);
            AssetInfoMgr.Instance.LoadAssetsEquipment(EAssetType.EAssetType_Role);
            AssetInfoMgr.Instance.LoadAssetsEquipment(EAssetType.EAssetType_Parts);
            AssetInfoMgr.Instance.LoadAssetsEquipment(EAssetType.EAssetType_Effect);
            UISingleton<AccountCtrl>.Instance.m_LogOnView.HideSlider();
            UISingleton<AccountCtrl>.Instance.m_LogOnView.Hide_lblVersion();
        }
    }
    
    private void CheckUpdate()
    {
        // Both versions are parsed as integers, e.g. client "190" and server "191" start an
        // update, while a server "190" or lower skips it.
        int inewVersion = int.Parse(CommonDefines.ClientAssetsVersion);
        int iVersion = int.Parse(_NewVersion);
        if (iVersion > inewVersion)
        {
            UISingleton<AccountCtrl>.Instance.m_LogOnView.SetAccVisble(false);
            UpdateAssets();
        }
        else
        {
            UISingleton<AccountCtrl>.Instance.m_LogOnView.SetAccVisble(true);

            AssetInfoMgr.Instance.LoadAssetsEquipment(EAssetType.EAssetType_Sound, CallBack_EquipmentMusic);
            AssetInfoMgr.Instance.LoadAssetsEquipment(EAssetType.EAssetType_Car);
            AssetInfoMgr.Instance.LoadAssetsEquipment(EAssetType.EAssetType_Role);
            AssetInfoMgr.Instance.LoadAssetsEquipment(EAssetType.EAssetType_Parts);
            AssetInfoMgr.Instance.LoadAssetsEquipment(EAssetType.EAssetType_Effect);
            UISingleton<AccountCtrl>.Instance.m_LogOnView.HideSlider();
            UISingleton<AccountCtrl>.Instance.m_LogOnView.Hide_lblVersion();
        }
    }

    private void UpdateAssets()
    {
        if (_DownLoadAssets.Count != 0)
        {
            string url = CommonDefines.WebAdress;
            // Starts at _CurDownLoadingCount; DownLoadAssetsCallBack then fetches the rest one
            // file at a time.
            _helper.DownLoadFile(true, url, GetChannelName_Persistent(), _DownLoadAssets[_CurDownLoadingCount], DownLoadAssetsCallBack);

            float percent = (float)(_CurDownLoadingCount) / (float)_DownLoadAssets.Count;
            UISingleton<AccountCtrl>.Instance.m_LogOnView.SetSlider(percent);
        }
        else
        {
            // An empty list goes straight to completion: the counter becomes 1, 1 < 0 fails, and
            // the version is saved.
            DownLoadAssetsCallBack(true);
        }
    }

    private void DownLoadAssetsCallBack(bool b)
    {
        if (!b)
        {
            _bDownLoadFailed = true;
        }
        // Counts the file as handled even when it failed, so the chain always reaches its end.
        ++_CurDownLoadingCount;
        if (_CurDownLoadingCount < _DownLoadAssets.Count)
        {

            string url = CommonDefines.WebAdress;
            _helper.DownLoadFile(true, url, GetChannelName_Persistent(), _DownLoadAssets[_CurDownLoadingCount], DownLoadAssetsCallBack);
            float percent = (float)(_CurDownLoadingCount) / (float)_DownLoadAssets.Count;
            UISingleton<AccountCtrl>.Instance.m_LogOnView.SetSlider(percent);

            // Shows files finished over total, e.g. "3 / 10".
            string str = _CurDownLoadingCount.ToString() + " / " + _DownLoadAssets.Count.ToString();
            UISingleton<AccountCtrl>.Instance.m_LogOnView.SetUpdate_lblVersion(str);
        }
        else
        {
            if (!_bDownLoadFailed)
            {
                // Persists the server version through ClientAssetsVersion only when every download
                // succeeded.
                WriteVersionToClient();
            }
            UISingleton<AccountCtrl>.Instance.m_LogOnView.HideSlider();
            UISingleton<AccountCtrl>.Instance.m_LogOnView.SetAccVisble(true);

            AssetInfoMgr.Instance.LoadAssetsEquipment(EAssetType.EAssetType_Sound, CallBack_EquipmentMusic);
            AssetInfoMgr.Instance.LoadAssetsEquipment(EAssetType.EAssetType_Car);
            AssetInfoMgr.Instance.LoadAssetsEquipment(EAssetType.EAssetType_Role);
            AssetInfoMgr.Instance.LoadAssetsEquipment(EAssetType.EAssetType_Parts);
            AssetInfoMgr.Instance.LoadAssetsEquipment(EAssetType.EAssetType_Effect);
            UISingleton<AccountCtrl>.Instance.m_LogOnView.Hide_lblVersion();
        }
    }

    private void CallBack_EquipmentMusic()
    {
        SoundTools.PlayMusic(SingletonTable<SoundDataManager>.Instance.GetItem(900).resource, SingletonTable<SoundDataManager>.Instance.GetItem(900).volume);
    }


    private void WriteVersionToClient()
    {
        CommonDefines.ClientAssetsVersion = _NewVersion;
    }

    /// <summary>
    /// Normalises folder and folder plus name and accepts only results under folder; for folder
    /// /p/A/ the name ../x resolves to /p/x and is rejected. The separator added to root keeps a
    /// sibling such as /p/AB from matching /p/A, and any path exception yields false.
    /// </summary>
    private static bool IsInsideFolder(string folder, string name)
    {
        try
        {
            string root = Path.GetFullPath(folder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(Path.Combine(folder, name));
            return full.StartsWith(root, System.StringComparison.Ordinal);
        }
        catch (System.Exception)
        {
            return false;
        }
    }

    private string GetChannelName_Persistent()
    {
        string path = string.Empty;
        path = Application.persistentDataPath + "/AssetBundleAndroid/";
        return path;
    }
}
