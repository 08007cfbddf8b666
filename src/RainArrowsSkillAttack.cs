//======================================================
//雨箭
//=====================================================
using UnityEngine;
using System;

/// <summary>
/// Drops a delayed area strike at a point ahead of the caster. A warning marker appears at once and
/// the main effect starts after 1 s. Damage is queried and sent 0.2 s later, and the object is
/// destroyed 1 s after that.
/// </summary>
public class RainArrowsSkillAttack : MonoBehaviour
{

    Transform trans;
    CarEventLogic player;
    SkillConfig skillConfig;
    CarSkillOperationMgr.skill2or3 skilltype;
    bool bBeginAttack;
    float attacktime;
    bool bplaymissile;
    float missiletime;
    Vector3 attackdir = Vector3.zero;

    float deletetime;
    bool bdeletegameobject = false;
    Vector3 targetPoint;
    GameObject warningEffect;
    string warning = "effect_attack_yuebingche_warning";
    /// <summary>
    /// Call once after adding the component. It fixes the aim, the target point and the first
    /// timer, and starts loading the warning.
    /// </summary>
    public void Init(CarEventLogic _player, Transform _trans, SkillConfig _skillConfig, CarSkillOperationMgr.skill2or3 _skilltype)
    {
        player = _player;
        trans = _trans;
        skillConfig = _skillConfig;
        skilltype = _skilltype;
        // The local player aims with the aim direction and others with their facing. A zero
        // direction leaves the target point on the caster.
        if (_player.CarData.playerid == CoreGame.Instance.ClientPlayerInstance.playerID)
        {
            if (CoreGame.Instance.GameLogicInstance.CarOwner != null)
            {
                attackdir = CoreGame.Instance.GameLogicInstance.GetSkillAimDir().forward;
            }
        }
        else
        {
            attackdir = _trans.forward;
        }
        attackdir.y = 0;
        attackdir.Normalize();


        bplaymissile = true;
        missiletime = Time.time + 1.0f;

        // The strike distance always comes from skillConfig.distance, and the point is pinned to
        // height 0.1.
        targetPoint = this.transform.position + attackdir * skillConfig.distance;
        targetPoint.y = 0.1f ;
        OnCreateWarning();
    }

    void Update()
    {
        // The flags chain the stages so each runs once: missile effect at 1.0 s, attack at 1.2 s,
        // removal at 2.2 s after Init.
        if (bplaymissile && Time.time > missiletime)
        {
            OnCreateSkillEffect(skillConfig);
            bBeginAttack = true;
            attacktime = Time.time + 0.2f;

            bplaymissile = false;
        }
        if (bBeginAttack && Time.time > attacktime)
        {
            AttackTarget();
            bdeletegameobject =true ;
            deletetime = Time.time + 1.0f;
            bBeginAttack = false;
        }
        if (bdeletegameobject && Time.time > deletetime)
        {
            OnDestroyGameObject();
        }
    }

    void AttackTarget()
    {
        // Which cars are hit is decided by CarSkillOperationMgr.GetDamageRangeTargets around the
        // target point.
        int[] targetids = player.m_CarSkillOperationMgr.GetDamageRangeTargets(targetPoint, skillConfig, skilltype);
        this.UpdateAttackrate(targetids);

    }

    void UpdateAttackrate(int[] targetIds)
    {
        if (player == null)
        {
            return;
        }
        if (player.CarData == null)
        {
            return;
        }
        if (skillConfig == null)
        {
            return;
        }

        // Nothing is sent when no car is in range.
        if (targetIds.Length > 0)
        {
            player.m_CarSkillOperationMgr.Send_Attack_Msg(player.CarData.playerid, skillConfig.ID, targetIds);
        }
    }

    void OnCreateWarning()
    {
        // The warning uses a fixed resource name, not an entry from the skill config.
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, warning, CreateWarningCallBack, null);
    }
    void CreateWarningCallBack(UnityEngine.Object asset, ParamData param)
    {
        //加载失败处理
        if (null == asset || null == this)
        {
            return;
        }

        warningEffect = UnityEngine.Object.Instantiate(asset) as GameObject;
        warningEffect.transform.parent = this.transform;
        // Placed in world space, 0.2 above the target point and lying flat. It stays parented, so
        // it is destroyed with this object.
        warningEffect.transform.position = targetPoint + new Vector3(0, 0.2f, 0);
        warningEffect.transform.rotation = Quaternion.identity;
        warningEffect.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// 创建技能特效
    /// </summary>
    void OnCreateSkillEffect(SkillConfig skillConfig)
    {
        EffectData effectData = SingletonTable<EffectDataManager>.Instance.GetItem(skillConfig.effect2);
        if (effectData != null)
        {
            string resname = effectData.ResourceName;
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, resname, CreateSkillCallBack, null);
        }
    }

    void CreateSkillCallBack(UnityEngine.Object asset, ParamData param)
    {
        //加载失败处理
        if (null == asset || null == this)
        {
            return;
        }

        GameObject effect = UnityEngine.Object.Instantiate(asset) as GameObject;
        effect.transform.parent = this.transform;
        effect.transform.position = targetPoint;
        // The main effect sits on the target point, facing the attack direction.
        effect.transform.rotation = Quaternion.LookRotation(attackdir);
        effect.transform.localScale = Vector3.one;
        // The warning is hidden once the main effect is in place.
        if (warningEffect != null)
            warningEffect.SetActive(false);
    }

    void OnDestroyGameObject()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }

}
