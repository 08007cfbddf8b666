/*
 * Fires a short, stationary shockwave along the aim direction and damages every enemy car it
 * overlaps. Init faces the object along the flattened aim, adds a trigger box stretching forward,
 * parks the effect on a separate holder object and starts two timers. While cars stay in the box,
 * OnTriggerStay collects their ids without duplicates. At 0.3 s Update sends one attack message
 * with that list, and at 0.5 s it clears the list and destroys the holder and the bullet. The box
 * exists only after Init, so nothing is collected before it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class QuickShockwaveBullet : MonoBehaviour
{
    public System.Action OnCallBack;    //委托
    Transform trans;
    CarEventLogic player;
    SkillConfig skillConfig;
    CarSkillOperationMgr.skill2or3 skilltype;
    Vector3 _dir = Vector3.zero;
    Vector3 _leftdir = Vector3.zero;
    Vector3 _rightdir = Vector3.zero;
    float speed;
    Vector3 smoothDampvelocity;
    private float m_AttackDistance = 0f;
    private float m_hurtDistance = 0f;
    int[] targetcars;
    Vector3 endposition;
    float boxcolliderSizeZ;
    float vSizeZ;
    bool bflymove = false;
    /// <summary>
    /// Ids of enemy cars seen in the box. OnTriggerStay keeps each id once, and UpdateAttackrate
    /// sends the list as one batch.
    /// </summary>
    List<int> attacktargets = new List<int>();
    /// <summary>
    /// Holder for the visual effect, placed at the launch pose and not parented to the bullet, so
    /// Update destroys it explicitly.
    /// </summary>
    GameObject effectTrans;
    float _AttackDestroyTime;
    bool bAttackDestroyTime;

    float _AttackTime;
    bool bAttackTime;
    void Update()
    {
        // Both timers are one-shot: each flag is cleared after firing, so each step runs once. The
        // times are 0.5 s and 0.3 s after Init, so the attack is sent before teardown.
        if (bAttackDestroyTime && Time.time > _AttackDestroyTime)
        {
            attacktargets.Clear();
            Destroy(effectTrans);
            Destroy(this.gameObject);
            bAttackDestroyTime = false;
        }
        if (bAttackTime && Time.time > _AttackTime)
        {
            UpdateAttackrate();
            bAttackTime = false;
        }
    }


    public void Init(CarEventLogic _player, Transform _trans, SkillConfig _skillConfig, CarSkillOperationMgr.skill2or3 _skilltype, System.Action OnDartlikeCallBack)
    {
        OnCallBack = OnDartlikeCallBack;
        trans = _trans;
        player = _player;
        skillConfig = _skillConfig;
        skilltype = _skilltype;
        // Same range choice as the other bullets: captain skills read the car's data, other types
        // read the skill config.
        if (skilltype == CarSkillOperationMgr.skill2or3.CaptainSkill)
        {
            m_AttackDistance = _player.CarData.SkillAttackRange;
            m_hurtDistance = _player.CarData.BulletHurtRange;
        }
        else
        {
            m_AttackDistance = _skillConfig.distance;
            m_hurtDistance = _skillConfig.damagerange;
        }

        // The local player aims with the aim direction and other cars use their facing. If the
        // local game has no CarOwner, _dir stays zero.
        if (_player.CarData.playerid == CoreGame.Instance.ClientPlayerInstance.playerID)
        {
            if (CoreGame.Instance.GameLogicInstance.CarOwner != null)
            {
                _dir = CoreGame.Instance.GameLogicInstance.GetSkillAimDir().forward;
            }
        }
        else
        {
            _dir = trans.forward;
        }
        bflymove = true;
        _dir.y = 0;
        _dir.Normalize();
        speed = m_AttackDistance * 2;
        endposition = this.transform.position + _dir * m_AttackDistance;
        // Facing the flattened aim makes the box's local +Z axis run along the shot.
        Quaternion targetRotation = Quaternion.LookRotation(_dir);
        this.transform.rotation = targetRotation;

        effectTrans = new GameObject("QuickShockeffectTrans");
        effectTrans.transform.position = this.transform.position;
        effectTrans.transform.rotation = targetRotation;

        _AttackDestroyTime = Time.time + 0.5f;
        bAttackDestroyTime = true;
        _AttackTime = Time.time + 0.3f;
        bAttackTime = true;
        OnCreateSkillEffect(skillConfig);
        SetColliderRigidbody();
    }

    void SetColliderRigidbody()
    {
        // Resetting the scale keeps this object's own scale out of the box dimensions.
        this.transform.localScale = Vector3.one;
        BoxCollider boxCollider = this.gameObject.AddComponent<BoxCollider>();
        // The box is 1 unit wide and as long as the range, with its near face 1 unit ahead.
        // Example: range 10 gives center z 6 and an extent of z 1 to 11.
        boxCollider.center = new Vector3(0, 0, m_AttackDistance * 0.5f + 1);
        boxCollider.size = new Vector3(1, 1, m_AttackDistance);
        boxCollider.isTrigger = true;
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
        // Mounted under the holder with a zero local pose, so it shows at the launch point, facing
        // along the shot direction.
        effect.transform.parent = effectTrans.transform;
        effect.transform.localPosition = Vector3.zero;
        effect.transform.localRotation = Quaternion.identity;
        effect.transform.localScale = Vector3.one;
    }


    void OnTriggerStay(Collider col)
    {
        // Contacts before Init are ignored.
        if (player == null)
        {
            return;
        }
        if (col.transform != null && col.transform.parent != null)
        {
            // Only colliders whose parent carries a CarEvent with a behaviour count as cars.
            CarEvent carevent = col.transform.parent.GetComponent<CarEvent>();
            if (carevent != null && carevent.m_CarBehaviour != null)
            {
                //自己队的英雄，不攻击
                if (carevent.m_CarBehaviour.m_CarEventLogic.CarData.playerid == player.CarData.playerid)
                {
                    return;
                }
                // The own-player test uses the logic's CarData.playerid, while the list stores the
                // behaviour's playerId.
                if (!attacktargets.Contains(carevent.m_CarBehaviour.playerId))
                {
                    attacktargets.Add(carevent.m_CarBehaviour.playerId);
                }
            }

        }

    }

    /// <summary>
    /// Sends one message holding every collected id, and nothing when the list is empty. The guards
    /// skip the send if Init never completed.
    /// </summary>
    void UpdateAttackrate()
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

        if (attacktargets.Count > 0)
        {
            player.m_CarSkillOperationMgr.Send_Attack_Msg(player.CarData.playerid, skillConfig.ID, attacktargets.ToArray());
        }
    }
}
