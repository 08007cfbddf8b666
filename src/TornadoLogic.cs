/*
 * Singleton that loads the tornado effect, places it at the first waypoint and hands the path list
 * to a TornadoEntity, which calls Destroy when done. Create does nothing while a tornado object
 * exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TornadoLogic
{
    private static TornadoLogic s_Insance = null;

    private List<Vector3> _posPath;
    private GameObject obj;

    private string TornadoEffectName = "effect_longjuanfeng";

    public TornadoLogic() { }
    /// <summary>
    /// 单例模式 访问点
    /// </summary>
    public static TornadoLogic Instance
    {
        get
        {
            if (s_Insance == null)
            {
                s_Insance = new TornadoLogic();
            }

            return s_Insance;
        }
    }

    public void Create(List<Vector3> _poss)
    {
        if (obj != null) return;
        _posPath = _poss;
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, TornadoEffectName, LoadCallBack, null);
    }

    public void LoadCallBack(UnityEngine.Object asset, ParamData param)
    {
        obj = UnityEngine.Object.Instantiate(asset) as GameObject;
        // The path must hold at least one point.
        obj.transform.position = _posPath[0];
        TornadoEntity boom = obj.AddComponent<TornadoEntity>();
        boom.SetPath(_posPath);
    }

    public void Destroy()
    {
        GameObject.Destroy(obj);
        // Nulling obj lets a later Create load a new tornado. The asset bundle is released only by
        // UnLoad.
        obj = null;
    }

    public void UnLoad()
    {
        AssetInfoMgr.Instance.DeleteAssetBundle(TornadoEffectName, true);
    }
}
