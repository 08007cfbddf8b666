/*
 * Flies a skill projectile across the ground plane from where it was spawned to a point at the
 * attack distance, then destroys itself. Init must be called after the object is placed. It picks
 * the ranges, the flat direction, the end point and the rotation, starts loading the visual effect
 * asynchronously, and adds a trigger box. Cars the trigger touches are gathered by player id. The
 * owner's skill manager sends them together as one attack message, at most once every 0.3 seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class ShockwaveBullet : MonoBehaviour
{
    public Action OnCallBack;

    Transform trans;

    CarEventLogic player;

    SkillConfig skillConfig;

    CarSkillOperationMgr.skill2or3 skilltype;

    Vector3 smoothDampvelocity = Vector3.zero;

    Vector3 _dir = Vector3.zero;
    Vector3 _leftdir = Vector3.zero;
    Vector3 _rightdir = Vector3.zero;

    /// <summary>
    /// Passed to SmoothDamp as the speed cap. With smoothTime equal to Time.deltaTime, movement is
    /// limited to this many units per second.
    /// </summary>
    float speed = 15f;

    float m_AttackDistance;
    float m_hurtDistance;

    List<int> attacktargets = new List<int>();

    int[] targetcars;

    Vector3 endposition;

    bool bflymove = false;

    float attackratetime; 

    void Update()
    {
        OnRotationMove();

        UpdateAttackrate();
    }

    void OnRotationMove()
    {
        if (bflymove == true)
        {
            transform.position = Vector3.SmoothDamp(transform.position, endposition, ref smoothDampvelocity, Time.deltaTime, speed);

            // Destroyed within 0.5 units of the end point. For example, a range of 20 at 15 units
            // per second takes about 1.3 seconds.
            if (Vector3.Distance(transform.position, endposition) < 0.5f)
            {
                bflymove = false;
                Destroy(gameObject);
            }
        }
    }

    public void Init(CarEventLogic _player, Transform _trans, SkillConfig _skillConfig, CarSkillOperationMgr.skill2or3 _skilltype, Action OnDartlikeCallBack)
    {
        this.OnCallBack = OnDartlikeCallBack;
        this.trans = _trans;
        this.player = _player;
        this.skillConfig = _skillConfig;
        this.skilltype = _skilltype;
        // skill2 takes its ranges from the owning car's data. Any other skill type takes them from
        // the SkillConfig.
        if (skilltype == CarSkillOperationMgr.skill2or3.skill2)
        {         
            m_AttackDistance = _player.CarData.SkillAttackRange;
            m_hurtDistance = _player.CarData.BulletHurtRange;
        }
        else {
            m_AttackDistance = _skillConfig.distance;
            m_hurtDistance = _skillConfig.damagerange;
        }
        // The local player's projectile follows the current skill aim transform. Other players'
        // projectiles use the forward of the transform passed in. If the local player has no
        // CarOwner, _dir keeps its previous value.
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
        _dir.y = 0.0f;
        _dir.Normalize();

        Quaternion rightrot = Quaternion.Euler(0f, 0f, 30f);
        _leftdir = rightrot * _dir;

        rightrot = Quaternion.Euler(0f, 0f, -30f);
        _rightdir = rightrot * _dir;        

        // The end point is measured from the current position, which is why the object has to be
        // positioned before Init.
        endposition = transform.position + _dir * m_AttackDistance;

        Quaternion quaternion = Quaternion.LookRotation(_dir);
        transform.rotation = quaternion;

        OnCreateSkillEffect(skillConfig);

        SetColliderRigidbody();
    }

    void SetColliderRigidbody()
    {
        transform.localScale = Vector3.one;

        BoxCollider collider = gameObject.AddComponent<BoxCollider>();
        // With a center of 0.5 and a depth of 2, the box spans from -0.5 to 1.5 along local z,
        // reaching mostly ahead of the projectile.
        collider.center = new Vector3(0f, 0f, 0.5f);
        collider.size = new Vector3(1f, 1f, 2f);
        collider.isTrigger = true;
    }

    void OnCreateSkillEffect(SkillConfig skillConfig)
    {
        EffectData effectData = SingletonTable<EffectDataManager>.Instance.GetItem(skillConfig.effect2);
        if (null != effectData)
        {
            string assetName = effectData.ResourceName;
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, assetName, CreateSkillCallBack, null);
        }
    }

    void CreateSkillCallBack(UnityEngine.Object asset, ParamData param)
    {
        // Unity's overloaded equality makes this true once the component has been destroyed. An
        // effect that finishes loading after the projectile is gone is therefore not created.
        if (null == asset || this == null)
        {
            return;
        }

        GameObject effectGo = Instantiate(asset) as GameObject;
        effectGo.transform.parent = transform;
        effectGo.transform.localPosition = Vector3.zero;
        effectGo.transform.localRotation = Quaternion.identity;
        effectGo.transform.localScale = Vector3.one;
    }

    void OnTriggerEnter(Collider col)
    {

        if (player == null)
        {
            return;
        }
        if (col.transform != null && col.transform.parent != null)
        {
            // Looks for CarEvent on the parent of the collider that was hit. Hits on the firing
            // car are dropped, and a car already waiting in the list is not added a second time.
            CarEvent targetcar = col.transform.parent.GetComponent<CarEvent>();
            if (targetcar != null && targetcar.m_CarBehaviour != null)
            {
                if (targetcar.m_CarBehaviour.m_CarEventLogic.CarData.playerid == player.CarData.playerid)
                {
                    return;
                }
                if (!attacktargets.Contains(targetcar.m_CarBehaviour.playerId))
                {
                    attacktargets.Add(targetcar.m_CarBehaviour.playerId);
                }

            }
        }
    }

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
        // The first hit is sent at once, because attackratetime starts at 0. Hits inside the next
        // 0.3 seconds are held back: hits at 1.10 and 1.20 after a send at 1.00 go out together on
        // the first frame after 1.30.
        if (Time.time > attackratetime && attacktargets.Count > 0)
        {
            player.m_CarSkillOperationMgr.Send_Attack_Msg(player.CarData.playerid, skillConfig.ID, attacktargets.ToArray());
            attacktargets.Clear();

            attackratetime = Time.time + 0.3f;
        }
    }
}
