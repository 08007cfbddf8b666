/*
 * Loads Unity asset bundles per asset type and returns objects from them, and also loads UI
 * prefabs from Resources. LoadLoadAssetBundleMainFestEX starts a coroutine that reads the type's
 * manifest bundle, its first dependency bundle and the full bundle, stores them in the per-type
 * dictionaries, and then calls the stored preload callback. LoadAsset only returns something once
 * that full bundle is present; it then calls back synchronously, and otherwise does nothing.
 * UnLoadAssetBundleMainFest releases the three entries for a type so that the type can be loaded
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssetLoader : MonoBehaviour
{
    public delegate void LoadAssetCallBack(string szname, Object asset);

    public delegate void LoadPreposeCallBack();//预加载阶段统一通知上层回调函数

    public delegate void LoadUICallBack(GameObject bundle, UIASSETS_ID UI_Asset_ID, System.Action<GameObject> OnCallBack);

    /// <summary>
    /// Indexed by the asset type's numeric value and sized to 8 in Awake, so types used here must
    /// have values 0 to 7.
    /// </summary>
    public LoadPreposeCallBack[] _LoadPreposeCallBack;

    public Dictionary<EAssetType, AssetBundleManifest> _AssetBundleManifests = new Dictionary<EAssetType, AssetBundleManifest>();
    public Dictionary<EAssetType, AssetBundle> _AssetBundleDependenceAssets = new Dictionary<EAssetType, AssetBundle>();
    public Dictionary<EAssetType, AssetBundle> _FullAssetBundles = new Dictionary<EAssetType, AssetBundle>();

    public AssetLoader()
    {
        
    }

    void Awake()
    {
        _LoadPreposeCallBack = new LoadPreposeCallBack[8];
    }

    public void LoadAsset(EAssetType type,string resname,LoadAssetCallBack callback)
    {
        // Every listed type goes to the same bundle lookup; any other type gets no callback at
        // all.
        switch (type)
        {
            case EAssetType.EAssetType_Car:
                LoadAssetBundle(type,resname,callback);
                break;
            case EAssetType.EAssetType_Effect:
                LoadAssetBundle(type, resname, callback);
                break;
            case EAssetType.EAssetType_Role:
                LoadAssetBundle(type, resname, callback);
                break;
            case EAssetType.EAssetType_Sound:
                LoadAssetBundle(type, resname, callback);
                break;
            case EAssetType.EAssetType_Parts:
                LoadAssetBundle(type, resname, callback);
                break;
            case EAssetType.EAssetType_Txt:
                LoadAssetBundle(type, resname, callback);
                break;
            case EAssetType.EAssetType_Noticetex:
                LoadAssetBundle(type, resname, callback);
                break;
        }
    }

    void LoadAssetBundle(EAssetType type, string resname, LoadAssetCallBack callback)
    {
        // When the type's full bundle is missing the callback is never called; when it is present,
        // the asset passed is null if the bundle holds no object of that name.
        if (_FullAssetBundles.ContainsKey(type) && _FullAssetBundles[type]!=null)
        {
            callback(resname, _FullAssetBundles[type].LoadAsset(resname));
        }
    }


    #region 资源预加载


    public void LoadLoadAssetBundleMainFestEX(EAssetType type, LoadPreposeCallBack callback)
    {
		// The callback is stored by type and invoked from that slot when loading ends, so a later
		// call for the same type replaces the pending notification.
		_LoadPreposeCallBack[(short)type] = callback;
		StartCoroutine(LoadAssetBundleMainFest(type, callback));
    }

    public IEnumerator LoadAssetBundleMainFest(EAssetType type, LoadPreposeCallBack callback)
    {
        // The path is the asset root, then the type's folder, then its manifest bundle name, all
        // taken from CommonDefines.
        string path = CommonDefines.assetsPath + CommonDefines.GetPathName(type) +CommonDefines.GetMainPathName(type);
        WWW w = new WWW(path);

        yield return w;

		AssetBundle bundle = w.assetBundle;

		// Unload(false) frees the manifest bundle but keeps the loaded manifest object usable.
		AssetBundleManifest manifest = bundle.LoadAsset("AssetBundleManifest") as AssetBundleManifest;
		bundle.Unload(false);

		// A manifest already stored for the type is kept.
		if(!_AssetBundleManifests.ContainsKey(type))
			_AssetBundleManifests.Add(type,manifest);

		if(GetMainfest(type)!=null)
		{
			// Dependencies are looked up by the lowercased bundle name, and only the first one is
			// loaded.
			string[] dps = GetMainfest(type).GetAllDependencies(CommonDefines.GetLower(CommonDefines.GetAssetBundleName(type)));
			if(dps.Length>0)
			{
				string dUrl = CommonDefines.assetsPath + CommonDefines.GetPathName(type) +dps[0];
				WWW www = new WWW(dUrl);
				yield return www;
				// Dictionary.Add throws on an existing key, so UnLoadAssetBundleMainFest must run
				// before the same type is loaded again.
				_AssetBundleDependenceAssets.Add(type,www.assetBundle);
			}
		}


		string filename = CommonDefines.assetsPath + CommonDefines.GetPathName(type) + CommonDefines.GetAssetBundleName(type) + ".assetbundle";
		WWW ww = new WWW (filename);
		yield return ww;
		_FullAssetBundles.Add(type, ww.assetBundle);
		
		if(_LoadPreposeCallBack[(short)type] != null)
		{
			_LoadPreposeCallBack[(short)type]();
		}
    }

	
	AssetBundleManifest GetMainfest(EAssetType type)
	{
		if(_AssetBundleManifests.ContainsKey(type))
			return _AssetBundleManifests[type];
		return null;
	}

    /// <summary>
    /// 卸载清单资源
    /// </summary>
	public void UnLoadAssetBundleMainFest(EAssetType type)
	{
		if (_AssetBundleManifests.ContainsKey(type))
		{
			_AssetBundleManifests[type] = null;
			_AssetBundleManifests.Remove(type);
		}
		if(_AssetBundleDependenceAssets.ContainsKey(type))
		{
			// Unload(false) frees the bundle data but leaves objects already loaded from it alive.
			_AssetBundleDependenceAssets[type].Unload(false);
			_AssetBundleDependenceAssets[type] = null;
			_AssetBundleDependenceAssets.Remove(type);
		}
		if(_FullAssetBundles.ContainsKey(type))
		{
			_FullAssetBundles[type].Unload(false);
			_FullAssetBundles[type] = null;
			_FullAssetBundles.Remove(type);
		}
	}
    #endregion

    #region UI面板预先处理


    public void LoadUI(UIASSETS_ID id, LoadUICallBack callback , System.Action<GameObject> callback2)
    {
        StartCoroutine(LoadUIAsset(id, callback, callback2));
    }

    private IEnumerator LoadUIAsset(UIASSETS_ID id , LoadUICallBack callback , System.Action<GameObject> callback2)
    {
        // The Resources path is "UI/" followed by the enum member name of id.
        string path = "UI/" + id.ToString();
        ResourceRequest Rr = Resources.LoadAsync(path);

        yield return Rr;

        // When the asset is missing nothing is reported; otherwise the callback gets the prefab
        // itself, not an instance, along with id and callback2.
        if ( Rr.isDone )
        {
            if( Rr.asset != null)
            {
                GameObject gameobject = Rr.asset as GameObject;

                if(callback !=null)
                {
                    callback( gameobject, id , callback2 );
                }
            }

        }
    }

    #endregion
}
