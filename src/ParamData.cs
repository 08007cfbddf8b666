using UnityEngine;
using ZalviTix;

/// <summary>
/// What a caller of AssetInfoMgr.LoadAsset (or of a scene or effect load) hands to its callback.
/// Each constructor fills the fields its callback reads.
/// </summary>
public class ParamData
{
    public int iParam;
    public int iParam2;
    public int iParam3;
    public float fParam;
    public bool bParam;
    public string szParam;
    public string szAssetName;

    public Vector3 v;
    public Vector3 v2;
    public Vector3 v3;
    public Vector3 _v;
    public GameObject Obj;
    public GameObject Obj2;
    public Transform _t;

    public CarEventLogic _CarEventLogic;
    public FittingData _FittingData;
    public s2c_beinvited _S2CBeinvited;
    public s2c_achievementdata[] _achevementLst;
    public stMyCar _stMyCar;
    public CarSkillOperationMgr.skill2or3 skilltype;

    // Effects (EffectMgr).
    public bool _continuity;
    public bool _mutualexclusion;
    public float _delay;
    public float _time;
    public EffectLoadFinishCallBack effectLoadFinishCallBack;

    public ParamData() { }

    public ParamData(int i) { iParam = i; }

    public ParamData(GameObject obj) { Obj = obj; }

    public ParamData(FittingData fittingData) { _FittingData = fittingData; }

    public ParamData(stMyCar myCar) { _stMyCar = myCar; }

    // The tutorial hands its cars to the guide scene's load; that callback reads none of them.
    public ParamData(battledata[] datas) { }

    public ParamData(s2c_achievementdata[] lst) { _achevementLst = lst; }

    public ParamData(Vector3 pos) { v = pos; }

    public ParamData(GameObject obj, int i) { Obj = obj; iParam = i; }

    public ParamData(GameObject obj, CarEventLogic carEventLogic) { Obj = obj; _CarEventLogic = carEventLogic; }

    /// <summary>
    /// The role object, then the car it sits in.
    /// </summary>
    public ParamData(GameObject obj2, GameObject obj, CarEventLogic carEventLogic) { Obj2 = obj2; Obj = obj; _CarEventLogic = carEventLogic; }

    public ParamData(CarEventLogic carEventLogic, bool b) { _CarEventLogic = carEventLogic; bParam = b; }

    public ParamData(int i, Vector3 pos) { iParam = i; v = pos; }

    public ParamData(int i, CarSkillOperationMgr.skill2or3 type) { iParam = i; skilltype = type; }

    public ParamData(int i, int i2, Vector3 pos, Vector3 pos2) { iParam = i; iParam2 = i2; v = pos; v2 = pos2; }

    public ParamData(int i, Vector3 pos, Vector3 pos2, Vector3 pos3) { iParam = i; v = pos; v2 = pos2; v3 = pos3; }

    public ParamData(int i, int i2, int i3, Vector3 pos, Vector3 pos2) { iParam = i; iParam2 = i2; iParam3 = i3; v = pos; v2 = pos2; }

    public ParamData(int i, s2c_beinvited beinvited, int i2, string sz) { iParam = i; _S2CBeinvited = beinvited; iParam2 = i2; szParam = sz; }

    /// <summary>
    /// A sound: its name, loop and volume.
    /// </summary>
    public ParamData(string assetName, bool b, float f) { szAssetName = assetName; bParam = b; fParam = f; }

    /// <summary>
    /// A battle effect: name, life time (0 keeps it), where, and whom to tell once it is loaded.
    /// </summary>
    public ParamData(string effectName, float time, Vector3 pos, EffectLoadFinishCallBack callBack) { szParam = effectName; fParam = time; v = pos; effectLoadFinishCallBack = callBack; }

    public ParamData(string effectName, float time, Transform emitter, EffectLoadFinishCallBack callBack) { szParam = effectName; fParam = time; _t = emitter; effectLoadFinishCallBack = callBack; }

    /// <summary>
    /// A UI effect shown for a time, or for as long as it is not stopped.
    /// </summary>
    public ParamData(string effectName, Vector3 pos, float time, bool continuity) { szParam = effectName; _v = pos; _time = time; _continuity = continuity; }

    public ParamData(string effectName, Transform emitter, float time, bool continuity) { szParam = effectName; _t = emitter; _time = time; _continuity = continuity; }

    /// <summary>
    /// A UI effect that may replace the others, shown after a delay for a time.
    /// </summary>
    public ParamData(string effectName, Vector3 pos, bool mutualexclusion, float time, float delay) { szParam = effectName; _v = pos; _mutualexclusion = mutualexclusion; _time = time; _delay = delay; }

    public ParamData(string effectName, Transform emitter, bool mutualexclusion, float time, float delay) { szParam = effectName; _t = emitter; _mutualexclusion = mutualexclusion; _time = time; _delay = delay; }
}
