/// <summary>
/// A pending AssetInfoMgr.LoadAsset request: the asset name, whom to call and with what.
/// </summary>
public class AssetInfoWorking
{
    public string szName;
    public LoadAssetCallBack CallBack;
    public ParamData Param;

    public AssetInfoWorking(string name, LoadAssetCallBack callBack, ParamData param)
    {
        szName = name;
        CallBack = callBack;
        Param = param;
    }
}
