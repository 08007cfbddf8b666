/*
 * Plays visual effects for battle and UI, reusing spent battle instances through a shared pool and
 * removing them later in real time. The PlayBattleEffect variants take an instance from the pool
 * or instantiate a preloaded prefab, and fall back to loading the asset through AssetInfoMgr with
 * LoadNoEffectCallBack. Each one records an EffectInfo in effectInfoList. The PlayUIEffect
 * variants always load the asset and record into UIeffectInfoList. Update must be called
 * repeatedly: it shows delayed UI effects, returns expired battle effects to the pool, and later
 * destroys them and unloads their bundles. UnAllLoadBattleRes tears the whole state down.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectMgr
{
    public EffectPlayFinishCallBack _LoadResourceCallBack;

    private int index = 0;
    public List<EffectInfo> effectInfoList = new List<EffectInfo>();
    public List<EffectInfo> UIeffectInfoList = new List<EffectInfo>();
    private Dictionary<string, UnityEngine.Object> effectPreLoadDic = new Dictionary<string, UnityEngine.Object >();
    private Dictionary<string, UnityEngine.Object> effectPreObjLoadDic = new Dictionary<string, UnityEngine.Object>();
    /// <summary>
    /// Seconds a finished battle effect stays pooled before it is destroyed, counted from its
    /// _endTime.
    /// </summary>
    public const float dealyRemove = 10;
    /// <summary>
    /// Static, so every EffectMgr instance shares one pool while each has its own info lists. Keys
    /// are instance names as Unity's Instantiate makes them (prefab name plus "(Clone)"), so
    /// ReturnEffect's key o.name and GetEffect's key effectName + "(Clone)" agree: an instance of
    /// "Fx" is stored and looked up under "Fx(Clone)".
    /// </summary>
    static Dictionary<string, List<GameObject>> pool = new Dictionary<string, List<GameObject>>();

    static EffectMgr _instance = new EffectMgr();

    public EffectMgr()
    {
    }

    /// <summary>
    /// Returns a pooled instance if one exists, otherwise a new instance of the preloaded prefab,
    /// otherwise null. A pooled instance comes back inactive and with whatever parent and transform
    /// it had, so callers set position or parent and activate it.
    /// </summary>
    public GameObject GetEffect(string effectName)
    {
        string name = effectName + "(Clone)";
        GameObject obj = null;
      
        if (pool == null)
        {
            pool = new Dictionary<string, List<GameObject>>();
        }

        if (pool.ContainsKey(name) && pool[name].Count > 0)
        {
            obj = pool[name][0];
            pool[name].Remove(pool[name][0]);
            // The record that sent this object to the pool is detached from it. Without this,
            // Update's expiry branch would later destroy an object that is now playing for a new
            // record.
            for (int i = 0; i < effectInfoList.Count; i++)
            {
                if (effectInfoList[i]._effectObj == obj)
                {
                    effectInfoList[i]._effectObj = null;
                }
            }
            return obj;
        }
        else
        {
            // Only prefabs cached by PreLoadEffect are found here; a null result sends the callers
            // to an asynchronous load.
            GameObject effect = GetEffectObj(effectName);
            if (effect != null)
            {
                obj = UnityEngine.Object.Instantiate(effect);
                return obj;
            }
            else
            {
                return obj;
            }
        }
    }

    /// <summary>
    /// Removes every entry equal to o from the pool list under the key built from o's name plus
    /// "(Clone)"; o must not be null because its name is read.
    /// </summary>
    public void removeEffect(GameObject o)
    {
        if (pool == null)
        {
            pool = new Dictionary<string, List<GameObject>>();
        }
        string key = o.name + "(Clone)";
        if (pool.ContainsKey(key) && pool[key].Count > 0)
        {
            for (int i = 0; i < pool[key].Count; i++)
            {
                if (pool[key][i] == o)
                {
                    pool[key].Remove(pool[key][i]);
                }
            }
        }
    }

    public void ReturnEffect(GameObject o)
    {
        if(o == null)
        {
            return;
        }
        string key = o.name;

        // After UnAllLoadBattleRes sets pool to null, returned objects are neither stored nor
        // deactivated until GetEffect or removeEffect recreates the dictionary.
        if (pool == null)
        {
            return;
        }

        if (pool.ContainsKey(key))
        {
            pool[key].Add(o);
        }
        else
        {
            pool[key] = new List<GameObject>();
            pool[key].Add(o);
        }

        // Pooled objects stay in the scene but hidden until GetEffect hands them out again.
        o.SetActive(false);
    }
    //删除不需要缓存的特效
    public void OnDestoryBattleEffect(GameObject _obj)
    {
        // Destroys the object outright instead of pooling it, and drops its record, so Update
        // never handles it again; the pool lists are not touched.
        for (int i = 0; i < effectInfoList.Count; i++)
        {
            if (_obj == effectInfoList[i]._effectObj)
            {
                Object.Destroy(effectInfoList[i]._effectObj);
                effectInfoList.RemoveAt(i);
            }
        }
    }
    //使用effectName特效，持续时间time
    public void PlayBattleEffect(string effectName, Vector3 vector, float time, EffectPlayFinishCallBack EffectPlayFinishCallBack = null, ParamData _paramData = null)
    {
        // Time is in seconds from now. The finish callback and _paramData are kept only when an
        // instance is available right away; the load path below builds its own ParamData without
        // them.
        GameObject effectObj = GetEffect(effectName);
        if (effectObj != null)
        {
            effectObj.transform.position = vector;//特效播放的位置

            EffectInfo effectInfo = new EffectInfo();//用EffectInfo 对 特效进行管理
            effectInfo.effectName = effectName;
            effectInfo._effectObj = effectObj;
            effectInfo._startTime = Time.realtimeSinceStartup;//Time.realtimeSinceStartup：是指从游戏开始到现在的时间。
            effectInfo._endTime = Time.realtimeSinceStartup + time;
            // Example: time 2 at realtimeSinceStartup 100 gives _endTime 102 and _destorytime 112,
            // so Update pools the object after 102 and destroys it after 112. realtimeSinceStartup
            // ignores Time.timeScale, so pausing the game does not stretch these times.
            effectInfo._destorytime = effectInfo._endTime + dealyRemove;
            // Only this overload sets ispro. Update uses it to choose when to call
            // UnLoadBattleRes: at removal for a _destorytime of 0 when it is true, and after
            // _destorytime when it is false.
            effectInfo.ispro = true;
            effectObj.SetActive(true);

            if (EffectPlayFinishCallBack != null)
            {
                effectInfo.EffectPlayFinish = EffectPlayFinishCallBack;

                if (_paramData != null)
                {
                    effectInfo.param = _paramData;
                }
            }

            effectInfoList.Add(effectInfo);
        }
        else
        {
            // The position and duration ride in ParamData, and LoadNoEffectCallBack places and
            // records the instance once the asset arrives.
            ParamData _param = new ParamData(effectName, time, vector, null);
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effectName, LoadNoEffectCallBack, _param);
        }
    }

    //使用effectName特效，持续时间time  ，使其成为emitter 的子物体
    public void PlayBattleEffect(string effectName, Transform emitter, float time,EffectPlayFinishCallBack EffectPlayFinishCallBack = null, ParamData _paramData = null)
    {
        GameObject effectObj = GetEffect(effectName);
        if (effectObj != null)
        {
            // The effect follows the emitter, with zero local offset and rotation.
            effectObj.transform.parent = emitter;
            effectObj.transform.localPosition = Vector3.zero;
            effectObj.transform.localEulerAngles = Vector3.zero;
            EffectInfo effectInfo = new EffectInfo();//用EffectInfo 对 特效进行管理
            effectInfo.effectName = effectName;
            effectInfo._effectObj = effectObj;
            effectInfo._startTime = Time.realtimeSinceStartup;
            effectInfo._endTime = Time.realtimeSinceStartup + time;
            effectInfo._destorytime = effectInfo._endTime + dealyRemove;
            if (EffectPlayFinishCallBack != null)
            {
                effectInfo.EffectPlayFinish = EffectPlayFinishCallBack;

                if (_paramData != null)
                {
                    effectInfo.param = _paramData;
                }
            }
            effectObj.SetActive(true);
            effectInfoList.Add(effectInfo);

        }
        else
        {
            ParamData _param = new ParamData(effectName, time, emitter, null);
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effectName, LoadNoEffectCallBack, _param);
        }
    }
    /// <summary>
    /// _callBack gets the instance right away when one is available, or after loading otherwise. It
    /// is invoked without a null check here, so callers must pass one.
    /// </summary>
    public void PlayBattleEffectReturn(string effectName, Transform emitter, float time,EffectLoadFinishCallBack _callBack, EffectPlayFinishCallBack EffectPlayFinishCallBack = null, ParamData _paramData = null)
    {
        GameObject effectObj = GetEffect(effectName);
        if (effectObj != null)
        {
            effectObj.transform.parent = emitter;
            effectObj.transform.localPosition = Vector3.zero;
            effectObj.transform.localEulerAngles = Vector3.zero;
            EffectInfo effectInfo = new EffectInfo();//用EffectInfo 对 特效进行管理
            effectInfo.effectName = effectName;
            effectInfo._effectObj = effectObj;
            effectInfo._startTime = Time.realtimeSinceStartup;
            effectInfo._endTime = Time.realtimeSinceStartup + time;
            effectInfo._destorytime = effectInfo._endTime + dealyRemove;

            if (EffectPlayFinishCallBack != null)
            {
                effectInfo.EffectPlayFinish = EffectPlayFinishCallBack;

                if (_paramData != null)
                {
                    effectInfo.param = _paramData;
                }
            }

            effectObj.SetActive(true);
            effectInfoList.Add(effectInfo);
            _callBack(effectObj);
        }
        else
        {
            // The load callback is carried in ParamData so LoadNoEffectCallBack can invoke it
            // after instantiating.
            ParamData _param = new ParamData(effectName, time, emitter, _callBack);
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effectName, LoadNoEffectCallBack, _param);
        }
    }
    public void PlayBattleEffectReturn(string effectName, Vector3 v, float time, EffectLoadFinishCallBack _callBack, EffectPlayFinishCallBack EffectPlayFinishCallBack = null, ParamData _paramData = null)
    {
        GameObject effectObj = GetEffect(effectName);
        if (effectObj != null)
        {
            effectObj.transform.transform.position = v;

            EffectInfo effectInfo = new EffectInfo();//用EffectInfo 对 特效进行管理
            effectInfo.effectName = effectName;
            effectInfo._effectObj = effectObj;
            effectInfo._startTime = Time.realtimeSinceStartup;
            effectInfo._endTime = Time.realtimeSinceStartup + time;
            effectInfo._destorytime = effectInfo._endTime + dealyRemove;
            if (EffectPlayFinishCallBack != null)
            {
                effectInfo.EffectPlayFinish = EffectPlayFinishCallBack;

                if (_paramData != null)
                {
                    effectInfo.param = _paramData;
                }
            }
            effectObj.SetActive(true);
            effectInfoList.Add(effectInfo);
            _callBack(effectObj);
        }
        else
        {
            ParamData _param = new ParamData(effectName, time, v, _callBack);
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effectName, LoadNoEffectCallBack, _param);
        }
        ClientLog.Instance.Log(string.Format("{0} is null", effectName));




    }
    /// <summary>
    /// These records get no _endTime or _destorytime. Update's branch for a _destorytime of 0 is
    /// the one that disposes of records left that way.
    /// </summary>
    public void PlayBattleEffectReturn(string effectName, Vector3 vector, EffectLoadFinishCallBack _callBack)
    {
        {
            GameObject effectObj = GetEffect(effectName);
            if (effectObj != null)
            {
                effectObj.transform.position = vector;//特效播放的位置

                EffectInfo effectInfo = new EffectInfo();//用EffectInfo 对 特效进行管理
                effectInfo.effectName = effectName;
                effectInfo._effectObj = effectObj;
                effectInfo._startTime = Time.realtimeSinceStartup;
                effectObj.SetActive(true);
                effectInfoList.Add(effectInfo);
                _callBack(effectObj);
            }
            else
            {
                // A duration of 0 makes LoadNoEffectCallBack skip setting the end and destroy
                // times as well.
                ParamData _param = new ParamData(effectName, 0, vector, _callBack);
                AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effectName, LoadNoEffectCallBack, _param);
            }
        }
    }
    public void PlayBattleEffectReturn(string effectName, Transform emitter, EffectLoadFinishCallBack _callBack)
    {
        GameObject effectObj = GetEffect(effectName);
        if (effectObj != null)
        {
            effectObj.transform.parent = emitter;
            effectObj.transform.localPosition = Vector3.zero;
            Debug.Log(effectObj.transform.localPosition);
            effectObj.transform.localEulerAngles = Vector3.zero;
            EffectInfo effectInfo = new EffectInfo();//用EffectInfo 对 特效进行管理
            effectInfo.effectName = effectName;
            effectInfo._effectObj = effectObj;
            effectInfo._startTime = Time.realtimeSinceStartup;
            effectObj.SetActive(true);
            effectInfoList.Add(effectInfo);

            _callBack(effectObj);


        }
        else
        {

            ParamData _param = new ParamData(effectName, 0, emitter, _callBack);
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effectName, LoadNoEffectCallBack, _param);
        }


    }
    // 加载无缓存特效回调函数
    private void LoadNoEffectCallBack(Object asset, ParamData param)
    {
        // Instantiates the loaded asset directly. The asset is not put into effectPreLoadDic, so a
        // later play with an empty pool loads it again. A null _t selects world placement at
        // param.v; otherwise the instance is parented to _t.
        GameObject effectObj = Object.Instantiate(asset) as GameObject;

        if (param._t == null)
        {
            effectObj.transform.position = param.v;
        }
        else
        {
            effectObj.transform.parent = param._t;
            effectObj.transform.localPosition = Vector3.zero;
            effectObj.transform.localEulerAngles = Vector3.zero;
        }

        EffectInfo effectInfo = new EffectInfo();
        effectInfo.effectName = param.szParam;
        effectInfo._effectObj = effectObj;
        effectInfo._startTime = Time.realtimeSinceStartup;

        // With a duration of 0 the times stay unassigned, matching the no-time overloads.
        if (param.fParam != 0)
        {
            effectInfo._endTime = Time.realtimeSinceStartup + param.fParam;
            effectInfo._destorytime = effectInfo._endTime + dealyRemove;
        }
        effectInfo.ispro = false;
        effectObj.SetActive(true);
        effectInfoList.Add(effectInfo);

        // The play-finish callback is not restored on this path; only the load callback carried in
        // ParamData is invoked.
        if (param.effectLoadFinishCallBack != null)
        {
            param.effectLoadFinishCallBack(effectObj);
        }
    }
    /// <summary>
    /// _instance is already created by its static initializer; the null check rebuilds it only if
    /// it has been cleared. The constructor is public, so other instances can exist and share the
    /// static pool.
    /// </summary>
    public static EffectMgr Instance()
    {
        if (_instance == null)
        {
            _instance = new EffectMgr();
        }
        return _instance;
    }

    /// <summary>
    /// 预加载特效
    /// </summary>
    /// <param name="effectId"></param>
    public void PreLoadEffect(int effectId)
    {
        if (effectPreLoadDic == null)
        {
            effectPreLoadDic = new Dictionary<string, Object>();
        }
        // Looks up the resource name by effect id in the effect table and logs when the id is
        // unknown.
        EffectData effectData = SingletonTable<EffectDataManager>.Instance.GetItem(effectId);
        if (effectData != null)
        {
            // Skips the load only once the asset has been cached, so two calls before the first
            // load completes both request it; LoadEffectCallBack ignores the duplicate.
            if (!effectPreLoadDic.ContainsKey(effectData.ResourceName))
            {
                AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effectData.ResourceName, LoadEffectCallBack, null);
            }
        }
        else
        {
            ClientLog.Instance.Log("特效ID在特效表中找不到");
        }

    }
    private void LoadEffectCallBack(Object asset, ParamData param)
    {
        if (effectPreLoadDic == null)
        {
            return;
        }
        // The cache key is the loaded asset's own name, so GetEffectObj finds it only when that
        // name equals the effectName later passed to the play methods.
        if (!effectPreLoadDic.ContainsKey(asset.name))
        {
            effectPreLoadDic.Add(asset.name, asset);
        }
    }

    private GameObject GetEffectObj(string effectName)
    {
        if (effectPreLoadDic == null)
        {
            effectPreLoadDic = new Dictionary<string, Object>();
        }
        if (effectPreLoadDic.ContainsKey(effectName))
        {
            return effectPreLoadDic[effectName] as GameObject;
        }
        return null;
    }
    /// <summary>
    /// A UI effect is activated while the time lies in [_startTime, _endTime). After _endTime it is
    /// destroyed and its bundle deleted. Expiring one UI effect returns from Update, so no more UI
    /// effects and no battle effects are processed until the next call.
    /// </summary>
    public void Update()
    {
        if (UIeffectInfoList != null && UIeffectInfoList.Count > 0)
        {
            for (int i = 0; i < UIeffectInfoList.Count; i++)
            {
                // _isplay keeps SetActive(true) from running again each call while the effect is
                // in its window.
                if (Time.realtimeSinceStartup >= UIeffectInfoList[i]._startTime && Time.realtimeSinceStartup < UIeffectInfoList[i]._endTime && !UIeffectInfoList[i]._isplay)
                {
                    UIeffectInfoList[i]._isplay = true;
                    UIeffectInfoList[i]._effectObj.SetActive(true);
                }
                if (Time.realtimeSinceStartup > UIeffectInfoList[i]._endTime)
                {
                    Object.Destroy(UIeffectInfoList[i]._effectObj);
                    AssetInfoMgr.Instance.DeleteAssetBundle(UIeffectInfoList[i].effectName, true);
                    UIeffectInfoList.RemoveAt(i);
                    return;
                }
            }
        }
        if (effectInfoList != null && effectInfoList.Count > 0)
        {
            for (int i = 0; i < effectInfoList.Count; i++)
            {
                // Records with a _destorytime of 0 have no lifetime and are destroyed and dropped
                // on the next Update.
                if (effectInfoList[i]._destorytime == 0)
                {
                    if (effectInfoList[i]._effectObj != null)
                    {
                        Object.Destroy(effectInfoList[i]._effectObj);
                    }
                    
                    if (effectInfoList[i].ispro)
                    {
                        UnLoadBattleRes(effectInfoList[i].effectName);
                    }

                    effectInfoList.Remove(effectInfoList[i]);
                }
                else
                {
                    // Between _endTime and _destorytime the object goes back to the pool once,
                    // guarded by isinpool, and the finish callback gets the stored param.
                    if (Time.realtimeSinceStartup > effectInfoList[i]._endTime && Time.realtimeSinceStartup < effectInfoList[i]._destorytime && !effectInfoList[i].isinpool)
                    {

                        // A null object means GetEffect already handed this instance to a new
                        // record, so only this record is dropped.
                        if (effectInfoList[i]._effectObj == null)
                        {
                            effectInfoList.Remove(effectInfoList[i]);
                        }
                        else
                        {
                            ReturnEffect(effectInfoList[i]._effectObj);
                            effectInfoList[i].isinpool = true;
                            if (effectInfoList[i].EffectPlayFinish != null)
                            {
                                effectInfoList[i].EffectPlayFinish(effectInfoList[i].param);
                            }
                        }
                        // At most one effect is pooled or dropped in this window per call, and the
                        // rest of the list waits for the next call.
                        return;
                    }
                    else if (Time.realtimeSinceStartup > effectInfoList[i]._destorytime)
                    {
                        if (effectInfoList[i]._effectObj != null)
                        {
                            removeEffect(effectInfoList[i]._effectObj);
                            Object.Destroy(effectInfoList[i]._effectObj);
                        }

                        if (!effectInfoList[i].ispro)
                        {
                            UnLoadBattleRes(effectInfoList[i].effectName);
                        }

                        effectInfoList.Remove(effectInfoList[i]);
                    }
                }


            }
        }



    }
    public void UnLoadBattleRes(string effectName)
    {
        if (effectPreLoadDic != null && effectPreLoadDic.ContainsKey(effectName))
        {
            effectPreLoadDic.Remove(effectName);
            AssetInfoMgr.Instance.DeleteAssetBundle(effectName, true);
        }
    }
    /// <summary>
    /// Resets all battle state: live records, every pooled object, and every preloaded bundle.
    /// index goes back to 0.
    /// </summary>
    public void UnAllLoadBattleRes()
    {
        if (effectInfoList != null)
        {
            for (int i = 0; i < effectInfoList.Count; i++)
            {
                if (effectInfoList[i]._effectObj != null)
                {
                    removeEffect(effectInfoList[i]._effectObj);
                    Object.Destroy(effectInfoList[i]._effectObj);
                }

                // RemoveAt followed by i-- keeps the loop on index 0 until the list is empty.
                effectInfoList.RemoveAt(i);
                i--;
            }
            effectInfoList.Clear();
        }
        if (pool != null)
        {
            foreach (KeyValuePair<string, List< GameObject>> effectInfo in pool)
            {
                for (int i = 0; i < effectInfo.Value.Count; i++)
                {
                    if (effectInfo.Value[i] != null){
                        UnityEngine.Object.Destroy(effectInfo.Value[i]);
                    }
                 }
                effectInfo.Value.Clear();
            }
            pool.Clear();
            // The pool is set to null rather than just cleared. GetEffect and removeEffect
            // recreate it, but ReturnEffect does nothing until then.
            pool = null;
        }
        if (effectPreLoadDic != null)
        {
            foreach (KeyValuePair<string, Object> effectInfo in effectPreLoadDic)
            {
                AssetInfoMgr.Instance.DeleteAssetBundle(effectInfo.Key, true);
            }
            effectPreLoadDic.Clear();
            // PreLoadEffect and GetEffectObj recreate the dictionary, but LoadEffectCallBack
            // discards assets that arrive while it is null.
            effectPreLoadDic = null;
        }
        index = 0;
    }


    public void PlayUIEffect(string effectName, Transform emitter, float time, bool _mutualexclusion=false,float delay = 0)
    {
        // UI effects never use the pool. Every call loads the asset, and LoadUIEffectCallBack
        // instantiates it when the load finishes. The mutual-exclusion flag and the delay are
        // passed through ParamData.
        ParamData _param = new ParamData(effectName, emitter, _mutualexclusion,time, delay);
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effectName, LoadUIEffectCallBack, _param);
    }
    public void PlayUIEffect(string effectName, Vector3 v, float time, bool _mutualexclusion = false, float delay = 0)
    {
        ParamData _param = new ParamData(effectName, v, _mutualexclusion,time, delay);
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effectName, LoadUIEffectCallBack, _param);
    }
    public void PlayUIEffect(string effectName, Vector3 v, float time,bool _continuity)
    {
        // This variant queues the effect to play after the queued continuity effects instead of
        // taking a delay.
        ParamData _param = new ParamData(effectName, v, time, _continuity);
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effectName, LoadUIEffectCallBack, _param);
    }
    public void PlayUIEffect(string effectName, Transform emitter, float time, bool _continuity)
    {
        ParamData _param = new ParamData(effectName, emitter, time, _continuity);
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effectName, LoadUIEffectCallBack, _param);
    }
    // 加载UI无缓存特效回调函数
    private void LoadUIEffectCallBack(Object asset, ParamData param)
    {
        //清除互斥
        if(param._mutualexclusion)
        {
            // A mutually exclusive effect first destroys all earlier mutually exclusive UI effects
            // and deletes their bundles, so only the newest one stays.
            Clearmutualexclusion();
        }


        GameObject effectObj = Object.Instantiate(asset) as GameObject;
        if (param._t == null)
        {
            effectObj.transform.position = param._v;
        }
        else
        {
            // Only the local position is reset here; unlike the battle path, rotation is left as
            // instantiated.
            effectObj.transform.parent = param._t;
            effectObj.transform.localPosition = Vector3.zero ;
        }

        EffectInfo effectInfo = new EffectInfo();
        effectInfo.effectName = param.szParam;
        effectInfo._effectObj = effectObj;
        effectInfo._mutualexclusion = param._mutualexclusion;
        effectInfo._continuity = param._continuity;
        // A continuity effect stays hidden and starts after the summed durations of the continuity
        // effects already in the list. Example: A (time 2) and B (time 3) both arriving at 100
        // give A 100 to 102 and B 102 to 105.
        if(param._continuity)
        {

            effectInfo._effectObj.SetActive(false);
            effectInfo._delay = param._time;
            // The sum is taken before this effect is added, so it does not count itself.
            float delayTime = GetcontinuityDelayTime();
            effectInfo._startTime = Time.realtimeSinceStartup + delayTime;
            effectInfo._endTime = Time.realtimeSinceStartup + param._time + delayTime;
        }
        else
        {
            // With no delay the instance is left active from the start; with a delay Update
            // activates it at _startTime.
            if (param._delay > 0)
            {
                effectInfo._effectObj.SetActive(false);
            }
            effectInfo._startTime = Time.realtimeSinceStartup + param._delay;
            effectInfo._endTime = Time.realtimeSinceStartup + param._time + param._delay;
        }
        UIeffectInfoList.Add(effectInfo);
    }

    /// <summary>
    /// Adds the _delay (duration) of every continuity entry still in UIeffectInfoList; entries drop
    /// out of the sum once Update removes them after they expire.
    /// </summary>
    private float GetcontinuityDelayTime()
    {

        float delayTime = 0;
        for (int i = 0; i < UIeffectInfoList.Count; i++)
        {

            if (UIeffectInfoList[i]._continuity)
            {

                delayTime += UIeffectInfoList[i]._delay;
            }
        }
        return delayTime;
    }
    private void Clearmutualexclusion()
    {
        for(int i = 0;i< UIeffectInfoList.Count;i++)
        {
            if(	UIeffectInfoList[i]._mutualexclusion)
            {
                Object.Destroy(UIeffectInfoList[i]._effectObj);
                AssetInfoMgr.Instance.DeleteAssetBundle(UIeffectInfoList[i].effectName, true);
                UIeffectInfoList.RemoveAt(i);
                // Steps back after RemoveAt so the element shifted into slot i is also checked.
                i--;

            }
        }
    }
}

/// <summary>
/// 回调委托
/// </summary>
/// <param name="param"></param>
public delegate void EffectPlayFinishCallBack(ParamData param);
/// <summary>
/// 回调委托
/// </summary>
/// <param name="_obj"></param>
public delegate void EffectLoadFinishCallBack(GameObject _obj);
