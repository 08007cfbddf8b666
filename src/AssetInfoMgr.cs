/*
 * Keeps a name-keyed table of loaded assets with reference counts and a queue of pending requests,
 * so callers receive assets through callbacks run from Update. LoadAsset registers the name, asks
 * the AssetLoader only when the name is neither known nor queued, and always queues the caller's
 * callback; the loader's reply fills the entry through LoadAssetBundleCallBack. Update must be
 * called each frame: CheckAssets lets every entry update and drops at most one destroyable entry
 * per frame, then DealWorkingLst hands ready assets to queued callbacks. The AssetLoader is found
 * once on the scene object named CommScript, so that object must exist before Instance is first
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class AssetInfoMgr
{
    /// <summary>
    /// Single shared instance, created on first read of Instance.
    /// </summary>
    private static AssetInfoMgr s_Insance = null;
    private AssetLoader m_AssetLoader;

    #region 

    /// <summary>
    /// Entries keyed by resource name; an entry is created before its asset arrives, so its asset
    /// field stays null while loading or after a failed load.
    /// </summary>
    private Dictionary<string, AssetInfo> _assetinfos;

    #endregion

    private bool m_bInit = false;

    public AssetInfoMgr()
    {
        if (m_bInit)
            return;

        if (null == m_AssetLoader)
        {
            // If no object named CommScript exists, Find returns null and this line throws a
            // NullReferenceException.
            m_AssetLoader = UnityEngine.GameObject.Find("CommScript").GetComponent<AssetLoader>();
        }

        _assetinfos = new Dictionary<string, AssetInfo>();
        _AssetWorkingLst = new List<AssetInfoWorking>();
        m_bInit = true;
    }

    public static AssetInfoMgr Instance
    {
        get
        {
            if (s_Insance == null)
                s_Insance = new AssetInfoMgr();

            return s_Insance;
        }
    }

    public void LoadAsset(EAssetType type, string resname, LoadAssetCallBack callback, ParamData param = null)
    {
        // bExistAsset is called first and registers an empty entry for an unknown name, so the
        // loader's reply later finds the key in AddAssetBundle.
        bool bExist = bExistAsset(resname);
        bool bWorkExist = bExistWorking(resname);

        // Example: the first request for "A" starts a load; a second request for "A" while the
        // first is still queued starts none and only queues another callback.
        if(!bExist && !bWorkExist)
        {
            m_AssetLoader.LoadAsset(type, resname, LoadAssetBundleCallBack);
        }

        // The request is queued even when the asset is already present; DealWorkingLst delivers it
        // on the next Update rather than here.
        AssetInfoWorking _working = new AssetInfoWorking(resname, callback, param);
        _AssetWorkingLst.Add(_working);
    }

    private bool bExistWorking(string resname)
    {
        if (null == _AssetWorkingLst || _AssetWorkingLst.Count == 0)
            return false;

        for (int i = 0; i < _AssetWorkingLst.Count; ++i)
        {
            if (_AssetWorkingLst[i].szName.Equals(resname))
                return true;
        }

        return false;
    }

    /// <summary>
    /// With the loader shown, this runs synchronously inside AssetLoader.LoadAsset, and only when
    /// the type's full bundle is already loaded; a null asset is logged and the entry stays empty.
    /// </summary>
    private void LoadAssetBundleCallBack(string szname, UnityEngine.Object asset)
    {      
        if (asset == null)
        {
            ClientLog.Instance.LogError("asset load fail name :     " + szname);
            return;
        }

        AddAssetBundle(szname, asset);
    }

    private void AddAssetBundle(string szName, UnityEngine.Object asset)
    {
        // Only fills an entry already registered by bExistAsset; a name removed in the meantime is
        // dropped.
        if (_assetinfos.ContainsKey(szName))
        {
            _assetinfos[szName]._assetbunle = asset;
        }
    }

    /// <summary>
    /// Sets the entry's UnLoad flag and lowers its reference count; the entry itself stays until
    /// CheckAssets removes it.
    /// </summary>
    public void DeleteAssetBundle(string szName, bool UnLoad = false)
    {
        if (null == _assetinfos || _assetinfos.Count == 0)
            return;

        if (string.IsNullOrEmpty(szName))
            return;

        if (_assetinfos.ContainsKey(szName))
        {
            _assetinfos[szName].UnLoad = UnLoad;
            _assetinfos[szName].MinusRef();
        }
    }

    /// <summary>
    /// Each successful call raises the entry's reference count, so every returned asset should be
    /// matched by a DeleteAssetBundle call; a null result means unknown or not yet loaded and
    /// leaves the count unchanged.
    /// </summary>
    public UnityEngine.Object GetAssetBundle(string szName)
    {
        if (null == _assetinfos || _assetinfos.Count == 0)
            return null;

        if (_assetinfos.ContainsKey(szName) && null != _assetinfos[szName]._assetbunle)
        {
            _assetinfos[szName].AddRef();
            return _assetinfos[szName]._assetbunle;
        }

        return null;
    }

    /// <summary>
    /// Not a pure query: for an unknown name it adds a new AssetInfo and reports false, so later
    /// calls for the same name report true.
    /// </summary>
    private bool bExistAsset(string szName)
    {
        if (_assetinfos.ContainsKey(szName))
            return true;

        AssetInfo assetInfo = new AssetInfo(szName);
        _assetinfos.Add(szName, assetInfo);
        return false;
    }

    /// <summary>
    /// CheckAssets runs before DealWorkingLst, so an entry removed this frame is no longer handed
    /// to queued callbacks.
    /// </summary>
    public void Update()
    {
        CheckAssets();
        DealWorkingLst();
    }

    private void CheckAssets()
    {
        if (null == _assetinfos || _assetinfos.Count == 0)
            return;

        // Iterates over a copy of the values so the dictionary can be changed inside the loop.
        List<AssetInfo> temp = _assetinfos.Values.ToList();
        for (int i = 0; i < temp.Count; i++)
        {
            if (null == temp[i])
            {
                ClientLog.Instance.LogError("asset info item is empty");
                continue;
            }

            temp[i].Update();
            // Only entries that still hold an asset are removed; the loop stops after the first
            // removal, so several destroyable entries are removed one per frame.
            if (temp[i].bDestroy() && null != temp[i]._assetbunle)
            {
                temp[i]._assetbunle = null;

                _assetinfos.Remove(temp[i].szName);
                break;
            }
        }
    }

    /// <summary>
    /// Pending requests in arrival order, each holding a name, a callback and a parameter.
    /// </summary>
    private List<AssetInfoWorking> _AssetWorkingLst;

    private void DealWorkingLst()
    {
        if (null == _AssetWorkingLst || _AssetWorkingLst.Count == 0)
            return;

        for (int i = 0; i < _AssetWorkingLst.Count; ++i)
        {
            string szResName = _AssetWorkingLst[i].szName;
            // Fetching through GetAssetBundle raises the reference count for each asset handed
            // out.
            UnityEngine.Object asset = GetAssetBundle(szResName);
            if (null != _AssetWorkingLst[i].CallBack && asset != null)
            {
                _AssetWorkingLst[i].CallBack(asset, _AssetWorkingLst[i].Param);
                // A delivered request is removed; requests whose asset is still null stay queued
                // and are retried on each Update.
                _AssetWorkingLst.RemoveAt(i);
                continue;
            }
        }
    }

    /// <summary>
    /// Destroys every held asset object and empties the table; the pending request list is left as
    /// it is.
    /// </summary>
    public void DestroyAllAssets()
    {
        if(null == _assetinfos || _assetinfos.Count == 0)
            return;

        List<AssetInfo> temp = _assetinfos.Values.ToList();
        for (int i = 0; i < temp.Count;  ++i )
        {
            if (null == temp[i])
                continue;

            if (null != temp[i]._assetbunle)
                UnityEngine.Object.Destroy(temp[i]._assetbunle);
        }

        _assetinfos.Clear();
    }

    #region 异步加载Asset模块

    /// <summary>
    /// 预加载装备切割文件
    /// </summary>
    public void LoadAssetsEquipment(EAssetType type, AssetLoader.LoadPreposeCallBack callback = null)
    {
        m_AssetLoader.LoadLoadAssetBundleMainFestEX(type, callback);
    }

    public void UnLoadAssetsEquipment(EAssetType type)
    {
        m_AssetLoader.UnLoadAssetBundleMainFest(type);
    }

    #endregion 

    /// <summary>
    /// Forwards to the loader, which loads the UI prefab asynchronously.
    /// </summary>
    public void LoadUI(UIASSETS_ID id, AssetLoader.LoadUICallBack callback, System.Action<UnityEngine.GameObject> callback2)
    {
        m_AssetLoader.LoadUI(id, callback, callback2);
    }
}
