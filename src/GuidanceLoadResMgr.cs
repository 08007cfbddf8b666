/*
 * Loads the car and rider models for a match or a guided story sequence, spawns them in the scene
 * and reports when loading is done. StartLoadRes and GuideLoadCar each request one car model per
 * car. The car's load callback places the car, counts it and then requests its role model, whose
 * callback mounts the rider and counts again. CheckLoaded is the shared counter: it drives the
 * one-time all-loaded callback through AllModelNum and the story callback through resIndex.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class GuidanceLoadResMgr
{
    private static GuidanceLoadResMgr _instance = null;

    /// <summary>
    /// Progress counter bumped once per finished load; OnUpdatePerResLoadCallBall stops it one past
    /// AllAssetMaxNum.
    /// </summary>
    private int m_BattleResourceIndex;
    public int AllModelNum = 0;
    private int AllAssetMaxNum;
    public Action OnAllLoadFinishCallBack;

    bool bpostaddition = false;

    /// <summary>
    /// Set once the all-loaded callback has run, so later completions in the same run cannot fire
    /// it again; StartLoadRes clears it.
    /// </summary>
    bool bCallBack = false;

    public GuidanceLoadResMgr()
    {

    }
    public static GuidanceLoadResMgr Instanece
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GuidanceLoadResMgr();
            }
            return GuidanceLoadResMgr._instance;
        }
    }

    /// <summary>
    /// Returns a fixed 2 whatever the number of cars, so the all-loaded callback fires after the
    /// second completed load of the run.
    /// </summary>
    private int GetAllModelNum()
    {
        int iAllModeNum = 0;

        iAllModeNum = 2;

        return iAllModeNum;
    }

    public void StartLoadRes(Action _OnAllLoadFinishCallBack)
    {
        bCallBack = false;
        OnAllLoadFinishCallBack = _OnAllLoadFinishCallBack;
        m_BattleResourceIndex = 0;

        AllModelNum = GetAllModelNum();
        AllAssetMaxNum = AllModelNum;

        // Null entries are skipped here; cars whose attribute row is missing are dropped inside
        // LoadCarAsset without being counted.
        for (int i = 0; i < CoreGame.Instance.GameLogicInstance.GetCars().Count; i++)
        {
            if (CoreGame.Instance.GameLogicInstance.GetCars()[i] != null)
            {
                LoadCarAsset(CoreGame.Instance.GameLogicInstance.GetCars()[i]);
            }
        }
    }

    private  void LoadCarAsset(CarEventLogic data,bool bResurrection = false)
    {
        // The car id picks the attribute row whose resource name is the asset to load; the logic
        // object and resurrection flag reach the callback in a ParamData.
        BumperCarAttribute tempAttribute = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(data.CarData.carid);

        if (tempAttribute == null)
        {
            return;
        }
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Car, tempAttribute.resource_name, LoadCarAssetCallBack, new ParamData(data, bResurrection));
    }
    private  void LoadCarAssetCallBack(UnityEngine.Object asset, ParamData param)
    {
        GameObject obj = UnityEngine.Object.Instantiate(asset) as GameObject;
        // Position comes from the car data at a common fixed height, and only the yaw is replaced,
        // keeping the prefab's pitch and roll.
        obj.transform.position = new Vector3(param._CarEventLogic.CarData.pos_x, CommonDefines._carposition_y, param._CarEventLogic.CarData.pos_z);
        obj.transform.eulerAngles = new Vector3(obj.transform.eulerAngles.x, param._CarEventLogic.CarData.angle, obj.transform.eulerAngles.z);
        obj.name = param._CarEventLogic.CarData.playerid.ToString();
        obj.AddComponent<CarEvent>();
        param._CarEventLogic.CarData.SetBattleCarEntity(obj);
        // The car is counted before its role model is even requested, so the all-loaded callback
        // can fire while rider models are still loading.
        OnUpdatePerResLoadCallBall();
        CheckLoaded();
        LoadRoleAsset(obj, param._CarEventLogic);
        // Only the local player's car gets the skill aim bound to its transform.
        if(param._CarEventLogic.CarData.playerid == CoreGame.Instance.ClientPlayerInstance.playerID)
        {
            CoreGame.Instance.GameLogicInstance.CarOwner.InitSkillAim(obj.transform);
        }
    }

   private  void LoadRoleAsset(GameObject carObj, CarEventLogic _carEventLogic)  //加载角色模型
   {
       FittingData tempFittingData = SingletonTable<FittingDataManager>.Instance.GetItem(_carEventLogic.CarData.roleid);
       if (tempFittingData != null)
       {
           AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Role, tempFittingData.modename, LoadRoleAssetCallBack, new ParamData(carObj, _carEventLogic));  //加载
       }
       else
       {
           // No role load is requested here, so this car adds one count instead of two.
           ClientLog.Instance.Log("Role FittingData is Null");
       }
   }

   private  void LoadRoleAssetCallBack(UnityEngine.Object asset, ParamData param)   //回调
   {
       GameObject obj = UnityEngine.Object.Instantiate(asset) as GameObject;
       // The rider is mounted under the car's child named renwu and its local transform reset, so
       // it sits exactly at that mount point.
       obj.transform.parent = param.Obj.transform.Find("renwu").transform;
       obj.transform.localPosition = Vector3.zero;
       obj.transform.localRotation = Quaternion.identity;
       obj.transform.localScale = Vector3.one;
       obj.layer = LayerMask.NameToLayer("car");
       Animator _animator = obj.GetComponent<Animator>();
       if (_animator != null)
       {
           param._CarEventLogic.SetRoleAnimator(_animator);
       }
       OnUpdatePerResLoadCallBall();
       CheckLoaded();
       // The story callback runs only here, when the count reaches rescount, and is cleared after
       // one call. Example: two cars give rescount 4, reached on the fourth completion when it is
       // a role load.
       if (action != null && resIndex == rescount)
       {
           action.Invoke();
           action = null;
       }
   }

   public  void OnUpdatePerResLoadCallBall()
   {
       // Example with AllAssetMaxNum 2: the index goes 0, 1, 2, 3 and then stays at 3.
       if (m_BattleResourceIndex > AllAssetMaxNum) 
       {
           return;
       }
       m_BattleResourceIndex++;
   }

    private void CheckLoaded()
    {
        // Both counters move once per finished car or role load; AllModelNum can drop below zero,
        // which the <= check tolerates.
        AllModelNum--;

        resIndex++;
        if (AllModelNum <= 0 && OnAllLoadFinishCallBack != null && !bCallBack)
        {
            // Sound, gem and treasure-box resources are set up before the caller's finish callback
            // runs.
            LoadSpecialAssets();
            OnAllLoadFinishCallBack();
            bCallBack = true;
        }
    }

    /// <summary>
    /// 加载特殊资源
    /// </summary>
    private  void LoadSpecialAssets()
    {
        BattleSoundManager.Init();
        GemstoneManager.Instance().LoadGemstoneResourceTemplate();
        TreasureBoxManager.Instance().LoadTreasureBoxResourceTemlate();
    }
    //加载一部分车辆模型 用于剧情模式
    int resIndex;
    int rescount;
    Action action;
    /// <summary>
    /// rescount assumes two loads per car, its car model and its role model. Unlike StartLoadRes,
    /// this leaves AllModelNum and bCallBack as the last StartLoadRes left them.
    /// </summary>
    public void GuideLoadCar(List<CarEventLogic> _carEventLogics,Action _action)
    {
        if (_carEventLogics == null || _carEventLogics.Count == 0)
            return;
        action = _action;
        resIndex = 0;
        rescount = _carEventLogics.Count * 2;
        for (int i = 0; i < _carEventLogics.Count; i++)
        {
            if (_carEventLogics[i] != null)
            {
                LoadCarAsset(_carEventLogics[i]);
            }
        }
    }

}
