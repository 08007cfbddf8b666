/*
 * Loads every model and effect a battle needs and reports progress to the loading screen.
 * StartLoadRes counts the expected loads, then requests the effect entries one after another, and
 * only after the last one requests each car. Each car then chains its role, headdress, balloon,
 * engine and decorate parts, with each request issued from the previous step's callback. Every
 * completed load advances the progress counter and decrements a remaining count; when that count
 * reaches zero, the special assets load and the finish callback runs once, until UnLoadAsset
 * re-arms it. A separate chain loads one car alone without touching the counters and reports it
 * through LoadSingleCarCallBack.
 */
using System;
using UnityEngine;
using ZalviTix;


public class BattleLoadResMgr
{
    /// <summary>
    /// Shared instance behind Instanece. One loader and one set of counters serve every batch, so
    /// state left by the previous battle stays here until it is reset.
    /// </summary>
    static BattleLoadResMgr _instance = null;
    /// <summary>
    /// Number of loads completed in the current batch. OnStatisticsNum resets it to zero, and it is
    /// shown against AllAssetMaxNum.
    /// </summary>
    int m_BattleResourceIndex = 0;
    /// <summary>
    /// Loads still outstanding. It is set from GetAllModelNum and decremented by CheckLoaded, and
    /// zero or below marks the batch as done.
    /// </summary>
    public int AllModelNum = 0;
    /// <summary>
    /// Total fixed at the start of the batch, used only as the denominator of the loading progress.
    /// </summary>
    int AllAssetMaxNum;

    /// <summary>
    /// Runs once when the batch finishes. StartLoadRes stores it, and CheckLoaded only takes the
    /// finish path when it is not null.
    /// </summary>
    public System.Action OnAllLoadFinishCallBack = null;
   
    /// <summary>
    /// Creates the instance on the first call and returns the same object afterwards.
    /// </summary>
    public static BattleLoadResMgr Instanece()
    {
        if (_instance == null)
        {
            _instance = new BattleLoadResMgr();
        }
        return _instance;
    }

    /// <summary>
    /// Predicts how many completions the batch will report: one per car for each nonzero id among
    /// car, role, balloon, engine, decorate and headdress, plus one per effect row. Example: two
    /// cars with car, role and balloon ids set and the other three ids at zero, plus 10 effects,
    /// give 2×3+10 = 16. This tally must match the callbacks that call CheckLoaded, or the finish
    /// callback fires too early or not at all.
    /// </summary>
    int GetAllModelNum()
    {
        int _AllModelNum = 0;
        for (int i = 0; i < CoreGame.Instance.GameLogicInstance.GetCars().Count; i++)
        {
            if (CoreGame.Instance.GameLogicInstance.GetCars()[i].CarData.carid != 0)
            {
                _AllModelNum += 1;
            }
            if (CoreGame.Instance.GameLogicInstance.GetCars()[i].CarData.roleid != 0)
            {
                _AllModelNum += 1;
            }
            if (CoreGame.Instance.GameLogicInstance.GetCars()[i].CarData.ballonid != 0)
            {
                _AllModelNum += 1;
            }
            if (CoreGame.Instance.GameLogicInstance.GetCars()[i].CarData.engineid != 0)
            {
                _AllModelNum += 1;
            }
            if (CoreGame.Instance.GameLogicInstance.GetCars()[i].CarData.decorateid != 0)
            {
                _AllModelNum += 1;
            }
            if (CoreGame.Instance.GameLogicInstance.GetCars()[i].CarData.headdressid != 0)
            {
                _AllModelNum += 1;
            }
        }

        // OnStatisticsNum fills alleffectdatas before calling this. When it is null, no effects
        // are added to the count.
        if (alleffectdatas != null)
        {
            _AllModelNum += alleffectdatas.Length;
        }
        
        return _AllModelNum;
    }

    /// <summary>
    /// Called from CheckLoaded just before the finish callback. Sound, gemstone and treasure-box
    /// templates therefore set up after all counted loads, and they are not part of the progress
    /// count.
    /// </summary>
    void LoadSpecialAssets()
    {
        
        BattleSoundManager.Init();
        GemstoneManager.Instance().LoadGemstoneResourceTemplate();
        TreasureBoxManager.Instance().LoadTreasureBoxResourceTemlate();
    }

    /// <summary>
    /// Entry point for a batch. The callback is stored before counting starts because CheckLoaded
    /// needs it to finish. The method returns right away, and results arrive through the asset
    /// callbacks.
    /// </summary>
    public void StartLoadRes(System.Action _OnAllLoadFinishCallBack)
    {
        OnAllLoadFinishCallBack = _OnAllLoadFinishCallBack;
        OnStatisticsNum();
        
    }
    

    

    void LoadCarAsset(CarEventLogic data,bool bResurrection = false)
    {
        // Every step checks the special-exit flag first. Once it is set, the chain stops and no
        // further count is decremented, so the finish path is not reached.
        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }

        // When the car id has no attribute row, nothing is requested for this car. bResurrection
        // only travels along inside the ParamData.
        BumperCarAttribute mBumpCarAttribu = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(data.CarData.carid);
        if (mBumpCarAttribu == null)
        {
            return;
        }
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Car, mBumpCarAttribu.resource_name, LoadCarAssetCallBack, new ParamData(data, bResurrection));
    }
    void LoadCarAssetCallBack(UnityEngine.Object asset, ParamData param)
    {
        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }

        // The car is placed at the server's x and z, with the fixed height
        // CommonDefines._carposition_y.
        GameObject t_obj = UnityEngine.Object.Instantiate(asset) as GameObject;
        t_obj.transform.position = new Vector3(param._CarEventLogic.CarData.pos_x, CommonDefines._carposition_y, param._CarEventLogic.CarData.pos_z);
        // When game logic exists, the car faces the map centre point. Otherwise it keeps its
        // prefab pitch and roll and takes CarData.angle as its yaw.
        if (CoreGame.Instance.GameLogicInstance != null)
        {
            Vector3 targetforward = CoreGame.Instance.GameLogicInstance.mapcenterpoint - t_obj.transform.position;
            t_obj.transform.rotation = Quaternion.LookRotation(targetforward);
        }
        else
        {
            t_obj.transform.eulerAngles = new Vector3(t_obj.transform.eulerAngles.x, param._CarEventLogic.CarData.angle, t_obj.transform.eulerAngles.z);
        }
       
        // The object name is the player id as text; for example, player 1023 gives "1023".
        t_obj.name = param._CarEventLogic.CarData.playerid.ToString();
        t_obj.AddComponent<CarEvent>();
        param._CarEventLogic.CarData.SetBattleCarEntity(t_obj);
        // Starts this car's part chain: role, then headdress, balloon, engine and decorate.
        LoadRoleAsset(t_obj, param._CarEventLogic);
        // Counts the car body itself, matching the carid entry in GetAllModelNum.
        OnUpdatePerResLoadCallBall();
        CheckLoaded();
        // Only the local player's car has skill aiming bound to its transform.
        if (param._CarEventLogic.CarData.playerid == CoreGame.Instance.ClientPlayerInstance.playerID)
        {
            CoreGame.Instance.GameLogicInstance.CarOwner.InitSkillAim(t_obj.transform);
        }
    }
    /// <summary>
    /// Chooses the role asset. In team mode, the role uses one fixed asset for team 0 and another
    /// for any other team value, and the table's model name is ignored. In other modes, the table's
    /// modename is used. If roleid has no FittingData row, nothing is requested, so the later parts
    /// of this car are not started either.
    /// </summary>
    void LoadRoleAsset(GameObject carObj, CarEventLogic _carEventLogic)
    {

        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }
        FittingData humanMuild = SingletonTable<FittingDataManager>.Instance.GetItem(_carEventLogic.CarData.roleid);

        if (humanMuild != null)
        {
            if (CoreGame.Instance.GameMode == battletype.BATTLETYPE_TEAM)
            {
                if (_carEventLogic.CarData.team == 0)
                {
                    AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Role, "role_bumpercar_person_hongdui", LoadRoleAssetCallBack, new ParamData(carObj, _carEventLogic));
                }
                else
                {
                    AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Role, "role_bumpercar_person_landui", LoadRoleAssetCallBack, new ParamData(carObj, _carEventLogic));
                }

            }
            else
            {
                AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Role, humanMuild.modename, LoadRoleAssetCallBack, new ParamData(carObj, _carEventLogic));
            }
            

        }

    }
    void LoadRoleAssetCallBack(UnityEngine.Object asset, ParamData param)
    {
        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }

        GameObject t_obj = UnityEngine.Object.Instantiate(asset) as GameObject;
        // The role mounts on the car's "renwu" child. Its local transform is reset so it sits
        // exactly at the mount point with the mount's rotation and scale.
        t_obj.transform.parent = param.Obj.transform.Find("renwu").transform;
        t_obj.transform.localPosition = Vector3.zero;
        t_obj.transform.localRotation = Quaternion.identity;
        t_obj.transform.localScale = Vector3.one;
        // Only the instantiated root moves to the "car" layer; setting a GameObject's layer does
        // not change its children.
        t_obj.layer = LayerMask.NameToLayer("car");
        // The Animator is handed to the car logic only when the role prefab has one on its root.
        Animator a = t_obj.GetComponent<Animator>();
        if (a != null)
        {
            param._CarEventLogic.SetRoleAnimator(a);
        }
        OnUpdatePerResLoadCallBall();
        CheckLoaded();
        // The headdress step needs the role object because the headdress mounts on a bone of the
        // role, not on the car.
        LoadHeaddressAsset(t_obj, param.Obj, param._CarEventLogic);

    }

    void LoadHeaddressAsset(GameObject RoleObj, GameObject carObj, CarEventLogic _carEventLogic)
    {

        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }

        // The headdress is optional: id 0 goes straight to the balloon step without a request.
        if (_carEventLogic.CarData.headdressid == 0)
        {
            LoadBallonAsset(carObj, _carEventLogic);
        }
        else
        {
            FittingData humanMuild = SingletonTable<FittingDataManager>.Instance.GetItem(_carEventLogic.CarData.headdressid);
            // Passes both role and car. The callback finds the head bone under Obj2 and continues
            // the chain with Obj as the car.
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Parts, humanMuild.modename, LoadHeaddressAssetCallBack, new ParamData(RoleObj, carObj, _carEventLogic));
        }
    }
    void LoadHeaddressAssetCallBack(UnityEngine.Object asset, ParamData param)
    {
        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }

        GameObject t_obj = UnityEngine.Object.Instantiate(asset) as GameObject;
        t_obj.transform.parent = param.Obj2.transform.Find("Bone001/Bone002/toushi").transform;
        t_obj.transform.localPosition = Vector3.zero;
        t_obj.transform.localRotation = Quaternion.identity;
        t_obj.transform.localScale = Vector3.one;
        t_obj.layer = LayerMask.NameToLayer("car");
        // The balloon step is requested before this headdress is counted. Either order ends with
        // the same totals.
        LoadBallonAsset(param.Obj, param._CarEventLogic);
        OnUpdatePerResLoadCallBall();
        CheckLoaded();
    }



    void LoadBallonAsset(GameObject carObj, CarEventLogic _carEventLogic)
    {

        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }

        // A zero ballonid skips to the engine step.
        if (_carEventLogic.CarData.ballonid == 0)
        {
            LoadEngineAsset(carObj, _carEventLogic);
        }
        else
        {
            FittingData humanMuild = SingletonTable<FittingDataManager>.Instance.GetItem(_carEventLogic.CarData.ballonid);
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Parts, humanMuild.modename, LoadBallonAssetCallBack, new ParamData(carObj, _carEventLogic));
        }
    }
    void LoadBallonAssetCallBack(UnityEngine.Object asset, ParamData param)
    {
        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }

        GameObject t_obj = UnityEngine.Object.Instantiate(asset) as GameObject;
        // The balloon mounts on the car's "qiqiu" child. Its Animator, if present, goes to the car
        // logic as the balloon animator.
        t_obj.transform.parent = param.Obj.transform.Find("qiqiu").transform;
        t_obj.transform.localPosition = Vector3.zero;
        t_obj.transform.localRotation = Quaternion.identity;
        t_obj.transform.localScale = Vector3.one;
        t_obj.layer = LayerMask.NameToLayer("car");
        Animator a = t_obj.GetComponent<Animator>();
        if (a != null)
        {
            param._CarEventLogic.SetBalloonAnimator(a);
        }
        OnUpdatePerResLoadCallBall();
        CheckLoaded();

        LoadEngineAsset(param.Obj, param._CarEventLogic);


    }

    void LoadEngineAsset(GameObject carObj, CarEventLogic _carEventLogic)
    {

        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }

        // The engine part is requested with the effect asset type, unlike the other parts. A zero
        // engineid skips to decorate.
        if (_carEventLogic.CarData.engineid != 0)
        {
            FittingData humanMuild = SingletonTable<FittingDataManager>.Instance.GetItem(_carEventLogic.CarData.engineid);
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, humanMuild.modename, LoadEngineAssetCallBack, new ParamData(carObj, _carEventLogic));
        }
        else
        {
            LoadDecorateAsset(carObj, _carEventLogic);
        }

    }
    void LoadEngineAssetCallBack(UnityEngine.Object asset, ParamData param)
    {
        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }

        GameObject t_obj = UnityEngine.Object.Instantiate(asset) as GameObject;
        // The engine mounts on the car's "yinqing" child.
        t_obj.transform.parent = param.Obj.transform.Find("yinqing").transform;
        t_obj.transform.localPosition = Vector3.zero;
        t_obj.transform.localRotation = Quaternion.identity;
        t_obj.transform.localScale = Vector3.one;
        t_obj.layer = LayerMask.NameToLayer("car");
        OnUpdatePerResLoadCallBall();
        CheckLoaded();
        LoadDecorateAsset(param.Obj, param._CarEventLogic);
    }
    void LoadDecorateAsset(GameObject carObj, CarEventLogic _carEventLogic)
    {

        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }

        // This is the last step of the batch chain; with decorateid 0, nothing more happens for
        // this car.
        if (_carEventLogic.CarData.decorateid != 0)
        {
            FittingData humanMuild = SingletonTable<FittingDataManager>.Instance.GetItem(_carEventLogic.CarData.decorateid);
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Parts, humanMuild.modename, LoadDecorateAssetCallBack, new ParamData(carObj, _carEventLogic));
        }
    }
    void LoadDecorateAssetCallBack(UnityEngine.Object asset, ParamData param)
    {
        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }

        GameObject t_obj = UnityEngine.Object.Instantiate(asset) as GameObject;
        // The decorate mounts on the car's "chetouzhuangshi" child, and this callback ends the
        // chain for the car.
        t_obj.transform.parent = param.Obj.transform.Find("chetouzhuangshi").transform;
        t_obj.transform.localPosition = Vector3.zero;
        t_obj.transform.localRotation = Quaternion.identity;
        t_obj.transform.localScale = Vector3.one;
        t_obj.layer = LayerMask.NameToLayer("car");
        OnUpdatePerResLoadCallBall();
        CheckLoaded();
    }
    /// <summary>
    /// Public, so outside code can advance the bar too. Each call adds one and passes the current
    /// and total counts to LoadingCtrl, for example 5 of 16.
    /// </summary>
    public void OnUpdatePerResLoadCallBall()
    {

        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }

        this.m_BattleResourceIndex++;
        UISingleton<LoadingCtrl>.Instance.OnUpdateSchedule(m_BattleResourceIndex, AllAssetMaxNum);
    }
    void CheckLoaded()
    {
        //回调
        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }

        // Each call settles one expected load. The bCallBack guard keeps the finish path to a
        // single run even when later calls push the count below zero.
        this.AllModelNum--;
        if (this.AllModelNum <= 0 && OnAllLoadFinishCallBack != null && bCallBack == false)
        {
            LoadSpecialAssets();
            OnAllLoadFinishCallBack();
            bCallBack = true;
        }
    }
    /// <summary>
    /// Set after the finish callback fires, and cleared only by UnLoadAsset. A second batch
    /// therefore needs UnLoadAsset first, or its finish callback will not run.
    /// </summary>
    bool bCallBack = false;
    /// <summary>
    /// Releases the battle resources held by the managers and UI controllers, and re-arms the
    /// finish callback for the next batch.
    /// </summary>
    public void UnLoadAsset()
    {
        bCallBack = false;
        GemstoneManager.Instance().UnLoad();
        TreasureBoxManager.Instance().UnLoad();
        HaemalStrandManager.Instance().UnLoad();
        EffectMgr.Instance().UnAllLoadBattleRes();
        BattleSoundManager.Destroy();
        UISingleton<BattleRewardCtrl>.Instance.UnloadData();
        UISingleton<BattleCtrl>.Instance.UnloadData();
    }



    /// <summary>
    /// Effect table rows captured at batch start. Each row's ResourceName is loaded once, in order.
    /// </summary>
    EffectData[] alleffectdatas;
    private void OnStatisticsNum()//统计所有资源的数量
    {
        alleffectdatas = SingletonTable<EffectDataManager>.Instance.GetAllItem();
        // Counters and total are reset before any request goes out, so progress restarts from zero
        // for each batch.
        m_BattleResourceIndex = 0;
        AllModelNum = GetAllModelNum();
        AllAssetMaxNum = AllModelNum;

        LoadAllEffect();  // 先加载 所有的特效 
    }

    /// <summary>
    /// Requests every non-null car in the game logic list, and does nothing when there is no game
    /// logic.
    /// </summary>
    void OnInstantiationCar()
    {
        if (CoreGame.Instance.GameLogicInstance == null)
        {
            return;
        }

        for (int i = 0; i < CoreGame.Instance.GameLogicInstance.GetCars().Count; i++)
        {
            if (CoreGame.Instance.GameLogicInstance.GetCars()[i] != null)
            {
                LoadCarAsset(CoreGame.Instance.GameLogicInstance.GetCars()[i]);
            }
        }
    }

    void LoadAllEffect()
    {
        // Starts the sequential effect load with index 0 carried in ParamData. Later indices are
        // requested from the callback, so only one effect request is outstanding at a time.
        if (alleffectdatas.Length > 0)
        {
            string effectCache = alleffectdatas[0].ResourceName;
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effectCache, LoadEffectAssetCallBack, new ParamData(0));
        }

    }

    void LoadEffectAssetCallBack(UnityEngine.Object asset, ParamData param)
    {
        // Each effect is instantiated and destroyed right away, so no effect object stays in the
        // scene, but the load still counts toward progress.
        GameObject t_obj = UnityEngine.Object.Instantiate(asset) as GameObject;
        GameObject.Destroy(t_obj);
        
        OnUpdatePerResLoadCallBall();
        CheckLoaded();

        // The next index is the current one plus 1. For example, with 3 effects, indices 0, 1 and
        // 2 load, and the callback for index 2 starts car loading.
        int _iParam = param.iParam + 1;
        if (alleffectdatas.Length > _iParam)
        {
            string effectCache = alleffectdatas[_iParam].ResourceName;
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effectCache, LoadEffectAssetCallBack, new ParamData(_iParam));
        }
        else
        {
            OnInstantiationCar();
           
        }
    }




    #region Single car loading

    /// <summary>
    /// Loads one car outside the batch with the same part order. It updates no progress and calls
    /// no CheckLoaded, so AllModelNum and the finish callback are untouched, and completion is
    /// reported through LoadSingleCarCallBack at the end of the chain.
    /// </summary>
    public void LoadCarAsset_Single(CarEventLogic data, bool bResurrection = false)
    {
        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }

        BumperCarAttribute mBumpCarAttribu = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(data.CarData.carid);
        if (mBumpCarAttribu == null)
        {
            return;
        }
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Car, mBumpCarAttribu.resource_name, LoadCarAssetCallBack_Single, new ParamData(data, bResurrection));

    }
    void LoadCarAssetCallBack_Single(UnityEngine.Object asset, ParamData param)
    {

        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }


        GameObject t_obj = UnityEngine.Object.Instantiate(asset) as GameObject;
        t_obj.transform.position = new Vector3(param._CarEventLogic.CarData.pos_x, CommonDefines._carposition_y, param._CarEventLogic.CarData.pos_z);
        // Writes the spawn x and z through the error log channel.
        ClientLog.Instance.LogError(param._CarEventLogic.CarData.pos_x + "    " + param._CarEventLogic.CarData.pos_z);
        if (CoreGame.Instance.GameLogicInstance!=null)
        {
            Vector3 targetforward = CoreGame.Instance.GameLogicInstance.mapcenterpoint - t_obj.transform.position;
            t_obj.transform.rotation = Quaternion.LookRotation(targetforward);
        }
        else
        {
            t_obj.transform.eulerAngles = new Vector3(t_obj.transform.eulerAngles.x, param._CarEventLogic.CarData.angle, t_obj.transform.eulerAngles.z);
        }
       

        t_obj.name = param._CarEventLogic.CarData.playerid.ToString();
        t_obj.AddComponent<CarEvent>();
        param._CarEventLogic.CarData.SetBattleCarEntity(t_obj);
        LoadRoleAsset_Single(t_obj, param._CarEventLogic);
    }

    void LoadRoleAsset_Single(GameObject carObj, CarEventLogic _carEventLogic)
    {

        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }

        // Unlike the batch path, this always uses the table's role model name, with no team-based
        // choice.
        FittingData humanMuild = SingletonTable<FittingDataManager>.Instance.GetItem(_carEventLogic.CarData.roleid);
      
        if (humanMuild != null)
        {
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Role, humanMuild.modename,  LoadRoleAssetCallBack_Single, new ParamData(carObj, _carEventLogic));

        }

    }
    void LoadRoleAssetCallBack_Single(UnityEngine.Object asset, ParamData param)
    {
        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }
        GameObject t_obj = UnityEngine.Object.Instantiate(asset) as GameObject;
        t_obj.transform.parent = param.Obj.transform.Find("renwu").transform;
        t_obj.transform.localPosition = Vector3.zero;
        t_obj.transform.localRotation = Quaternion.identity;
        t_obj.transform.localScale = Vector3.one;
        t_obj.layer = LayerMask.NameToLayer("car");
        Animator a = t_obj.GetComponent<Animator>();
        if (a != null)
        {
            param._CarEventLogic.SetRoleAnimator(a);
        }
        LoadHeaddressAsset_Single(t_obj, param.Obj, param._CarEventLogic);

    }

    void LoadHeaddressAsset_Single(GameObject RoleObj, GameObject carObj, CarEventLogic _carEventLogic)
    {

        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }

        if (_carEventLogic.CarData.headdressid == 0)
        {
            LoadBallonAsset_Single(carObj, _carEventLogic);
        }
        else
        {
            FittingData humanMuild = SingletonTable<FittingDataManager>.Instance.GetItem(_carEventLogic.CarData.headdressid);
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Parts, humanMuild.modename, LoadHeaddressAssetCallBack_Single, new ParamData(RoleObj, carObj, _carEventLogic));
        }
    }
    void LoadHeaddressAssetCallBack_Single(UnityEngine.Object asset, ParamData param)
    {

        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }
        GameObject t_obj = UnityEngine.Object.Instantiate(asset) as GameObject;
        t_obj.transform.parent = param.Obj2.transform.Find("Bone001/Bone002/toushi").transform;
        t_obj.transform.localPosition = Vector3.zero;
        t_obj.transform.localRotation = Quaternion.identity;
        t_obj.transform.localScale = Vector3.one;
        t_obj.layer = LayerMask.NameToLayer("car");
        LoadBallonAsset_Single(param.Obj, param._CarEventLogic);
    }



    void LoadBallonAsset_Single(GameObject carObj, CarEventLogic _carEventLogic)
    {

        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }

        if (_carEventLogic.CarData.ballonid == 0)
        {
            LoadEngineAsset_Single(carObj, _carEventLogic);
        }
        else
        {
            FittingData humanMuild = SingletonTable<FittingDataManager>.Instance.GetItem(_carEventLogic.CarData.ballonid);
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Parts, humanMuild.modename, LoadBallonAssetCallBack_Single, new ParamData(carObj, _carEventLogic));
        }
    }
    void LoadBallonAssetCallBack_Single(UnityEngine.Object asset, ParamData param)
    {
        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }
        GameObject t_obj = UnityEngine.Object.Instantiate(asset) as GameObject;
        t_obj.transform.parent = param.Obj.transform.Find("qiqiu").transform;
        t_obj.transform.localPosition = Vector3.zero;
        t_obj.transform.localRotation = Quaternion.identity;
        t_obj.transform.localScale = Vector3.one;
        t_obj.layer = LayerMask.NameToLayer("car");
        Animator a = t_obj.GetComponent<Animator>();
        if (a != null)
        {
            param._CarEventLogic.SetBalloonAnimator(a);
        }

        LoadEngineAsset_Single(param.Obj, param._CarEventLogic);


    }

    void LoadEngineAsset_Single(GameObject carObj, CarEventLogic _carEventLogic)
    {

        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }

        if (_carEventLogic.CarData.engineid != 0)
        {
            FittingData humanMuild = SingletonTable<FittingDataManager>.Instance.GetItem(_carEventLogic.CarData.engineid);
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, humanMuild.modename, LoadEngineAssetCallBack_Single, new ParamData(carObj, _carEventLogic));
        }
        else
        {
            LoadDecorateAsset_Single(carObj, _carEventLogic);
        }

    }
    void LoadEngineAssetCallBack_Single(UnityEngine.Object asset, ParamData param)
    {
        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }
        GameObject t_obj = UnityEngine.Object.Instantiate(asset) as GameObject;
        t_obj.transform.parent = param.Obj.transform.Find("yinqing").transform;
        t_obj.transform.localPosition = Vector3.zero;
        t_obj.transform.localRotation = Quaternion.identity;
        t_obj.transform.localScale = Vector3.one;
        t_obj.layer = LayerMask.NameToLayer("car");
        LoadDecorateAsset_Single(param.Obj, param._CarEventLogic);
    }
    /// <summary>
    /// End of the single-car chain. When there is no decorate, the car is finalized here; otherwise
    /// LoadDecorateAssetCallBack_Single finalizes it after mounting the decorate.
    /// </summary>
    void LoadDecorateAsset_Single(GameObject carObj, CarEventLogic _carEventLogic)
    {

        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }

        if (_carEventLogic.CarData.decorateid != 0)
        {
            FittingData humanMuild = SingletonTable<FittingDataManager>.Instance.GetItem(_carEventLogic.CarData.decorateid);
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Parts, humanMuild.modename, LoadDecorateAssetCallBack_Single, new ParamData(carObj, _carEventLogic));
        }
        else
        {
            // A car whose player id equals _add_bossID is initialized as boss, and the id is
            // cleared so that only the first matching car gets the boss setup.
            if (CoreGame.Instance.GameLogicInstance._add_bossID == _carEventLogic.CarData.playerid)
            {
                _carEventLogic.Init(true);
                CoreGame.Instance.GameLogicInstance._add_bossID = 0;
            }
            else
            {
                _carEventLogic.Init(false);
            }
            // For the local player's car, this registers it as owner and sets the camera and skill
            // aim from the loaded entity.
            if (_carEventLogic.CarData.playerid == CoreGame.Instance.ClientPlayerInstance.playerID)
            {
                CoreGame.Instance.GameLogicInstance.SetCarLogicOwner(_carEventLogic);
                CoreGame.Instance.GameLogicInstance.SetOwnerCameraInfo(true);
                CoreGame.Instance.GameLogicInstance.CarOwner.InitSkillAim(_carEventLogic.CarData.entity.transform);
            }
            if (LoadSingleCarCallBack != null)
            {
                LoadSingleCarCallBack(_carEventLogic.CarData.playerid);
            }
        }
    }
    /// <summary>
    /// Mounts the decorate on "chetouzhuangshi", then runs the same finalization as the no-decorate
    /// branch of LoadDecorateAsset_Single.
    /// </summary>
    void LoadDecorateAssetCallBack_Single(UnityEngine.Object asset, ParamData param)
    {
        if (CoreGame.Instance._bSpecialExit == true)
        {
            return;
        }
        GameObject t_obj = UnityEngine.Object.Instantiate(asset) as GameObject;
        t_obj.transform.parent = param.Obj.transform.Find("chetouzhuangshi").transform;
        t_obj.transform.localPosition = Vector3.zero;
        t_obj.transform.localRotation = Quaternion.identity;
        t_obj.transform.localScale = Vector3.one;
        t_obj.layer = LayerMask.NameToLayer("car");
        if (CoreGame.Instance.GameLogicInstance._add_bossID == param._CarEventLogic.CarData.playerid)
        {
            param._CarEventLogic.Init(true);
            CoreGame.Instance.GameLogicInstance._add_bossID = 0;
        }
        else
        {
            param._CarEventLogic.Init(false);
        }
        if (param._CarEventLogic.CarData.playerid == CoreGame.Instance.ClientPlayerInstance.playerID)
        {
            CoreGame.Instance.GameLogicInstance.SetCarLogicOwner(param._CarEventLogic);
            CoreGame.Instance.GameLogicInstance.SetOwnerCameraInfo(true);
            CoreGame.Instance.GameLogicInstance.CarOwner.InitSkillAim(param._CarEventLogic.CarData.entity.transform);
        }
        if (LoadSingleCarCallBack != null)
        {
            LoadSingleCarCallBack(param._CarEventLogic.CarData.playerid);
        }
    }
    #endregion
    /// <summary>
    /// BattleScene 中单个模型加载完回调
    /// </summary>
    public Action<int> LoadSingleCarCallBack = null;
}
