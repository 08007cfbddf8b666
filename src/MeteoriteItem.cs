/*
 * Runs one meteorite strike as a timed, three-stage effect in a plain class whose Update must be
 * called from outside. Preloading loads three effect assets, and their callbacks instantiate the
 * effects and park them out of view. Init shows the warning at the target. After 2 s the fireball
 * drops from height 20 above the target, and once it passes below y = -1 the impact effect shows
 * at ground level. 1.5 s later Finish resets every flag so Init can start another strike; the
 * stage flags and _curTime gate each step.
 */
using System;
using UnityEngine;
using ZalviTix;

/// <summary>
/// 陨石效果管理
/// </summary>
public class MeteoriteItem
{
    /// <summary>
    /// These are instances made by the load callbacks. Init and Update use them directly, so the
    /// loads must have completed first.
    /// </summary>
    GameObject _warningEffect;
    GameObject _fireballEffect;
    GameObject _togroundEffect;

    float _curTime = 0;
    bool _bDeal = false;
    float _playWaingTime = 2f;
    float _playToGroundTime = 1.5f;

    bool _bWaing = false;
    bool _bFireBall = false;
    bool _bToGround = false;
    bool _bTick = false;

    Vector3 _pos;

    public void Preloading()
    {
        //预处理加载资源
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, "effect_warning", LoadWarningEffect_CallBack, null);
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, "effect_meteorite", LoadFireBallEffect_CallBack, null);
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, "effect_meteorite_hit", LoadToGroundEffect_CallBack, null);
    }

    public void Desrtroy()
    {
        AssetInfoMgr.Instance.DeleteAssetBundle("effect_warning", true);
        AssetInfoMgr.Instance.DeleteAssetBundle("effect_meteorite", true);
        AssetInfoMgr.Instance.DeleteAssetBundle("effect_meteorite_hit", true);
    }

    public void Init(Vector3 pos)
    {
        // The timers read realtimeSinceStartup, so the 2 s and 1.5 s waits ignore time scale,
        // while the fall in MeteoriteEntity uses scaled deltaTime.
        _curTime = Time.realtimeSinceStartup;
        _pos = pos;

        ShowRect();

        _bTick = true;
    }
    //1 显示预警效果
    void ShowRect()
    {
        _warningEffect.transform.position = _pos;

        _bWaing = true;
    }

    //2 显示陨石下落
    void ShowEffect()
    {
        // The fireball prefab must carry a MeteoriteEntity. Falling from 20 at 10 units per
        // second, it passes y = -1 after about 2.1 s, so a full strike lasts about 2 + 2.1 + 1.5 =
        // 5.6 s.
        _fireballEffect.transform.position = new Vector3(_pos.x, 20f, _pos.z);
        _fireballEffect.GetComponent<MeteoriteEntity>().bMove = true;
        _bFireBall = true;
    }

    //3 显示陨石落地
    void ShowToGroundEffect()
    {
        _togroundEffect.transform.position = new Vector3(_pos.x, .5f, _pos.z);
        _togroundEffect.SetActive(true);

        _bToGround = true;
    }

    public void Update()
    {
        if (_bTick == false)
            return;

        //预警显示结束后开始掉落
        if (Time.realtimeSinceStartup - _curTime > _playWaingTime && _bWaing)
        {
            // Parking the warning far away hides it without deactivating it.
            _warningEffect.transform.position = new Vector3(10000f, 10000f, 10000f);
            _curTime = Time.realtimeSinceStartup;
            ShowEffect();
            _bWaing = false;
        }
        //到达指定位置
        if (_fireballEffect.transform.position.y < -1f && _bFireBall)
        {
            // Clearing bMove keeps the parked fireball from sinking further before the next
            // strike.
            _fireballEffect.transform.position = new Vector3(10000f, 10000f, 10000f);
            _fireballEffect.GetComponent<MeteoriteEntity>().bMove = false;
            ShowToGroundEffect();
            _curTime = Time.realtimeSinceStartup;
            _bFireBall = false;
        }
        //落地
        if (Time.realtimeSinceStartup - _curTime > _playToGroundTime && _bToGround)
        {
            _bToGround = false;
            _togroundEffect.SetActive(false);
            Finish();
        }
    }

    private void Finish()
    {
        _curTime = 0;
        _bDeal = false;
        _playWaingTime = 2f;
        _playToGroundTime = 1.5f;

        _bWaing = false;
        _bFireBall = false;
        _bToGround = false;
        _bTick = false;
    }

    void LoadWarningEffect_CallBack(UnityEngine.Object asset, ParamData param)
    {
        if (asset == null)
            return;

        _warningEffect = UnityEngine.Object.Instantiate(asset) as GameObject;
        _warningEffect.transform.position = new Vector3(10000f, 10000f, 10000f);
    }

    void LoadFireBallEffect_CallBack(UnityEngine.Object asset, ParamData param)
    {
        if (asset == null)
            return;

        _fireballEffect = UnityEngine.Object.Instantiate(asset) as GameObject;
        _fireballEffect.transform.position = new Vector3(10000f, 10000f, 10000f);
    }

    void LoadToGroundEffect_CallBack(UnityEngine.Object asset, ParamData param)
    {
        if (asset == null)
            return;

        _togroundEffect = UnityEngine.Object.Instantiate(asset) as GameObject;
        _togroundEffect.SetActive(false);
    }
}
