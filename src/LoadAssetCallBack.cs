/// <summary>
/// Delivers an asset that AssetInfoMgr loaded, with the caller's ParamData.
/// </summary>
public delegate void LoadAssetCallBack(UnityEngine.Object asset, ParamData param);
