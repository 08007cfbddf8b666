/*
 * Implements a boomerang-style projectile that flies straight from its launch point along an aim
 * direction until it has covered its attack distance, then homes back to the launching transform
 * and destroys itself on arrival. Init must run first, because Update does nothing until it sets
 * bstart. While the object exists, its trigger box collects the player IDs of other cars it
 * touches. Whenever at least 0.2 seconds have passed since the last send, the collected IDs go out
 * as one attack message and the list is cleared. The callback given to Init runs just before the
 * object is destroyed.
 */
using UnityEngine;
using System;

public class BackRotationDartlike : MonoBehaviour
{
	private Vector3 _dir = Vector3.zero;
	/// <summary>
	/// Outward speed in world units per second; m_BackSpeed below caps the SmoothDamp speed on the
	/// way back.
	/// </summary>
	private float m_Speed = 45f;
	private float m_BackSpeed = 35f;
    private Transform trans;
    public System.Action OnCallBack;
    private CarEventLogic player;
    private SkillConfig skillConfig;
    private CarSkillOperationMgr.skill2or3 skilltype;
    private float m_AttackDistance;
    private float m_hurtDistance;
    /// <summary>
    /// Player IDs touched since the last attack message, kept free of duplicates so each car
    /// appears at most once per batch.
    /// </summary>
    private System.Collections.Generic.List<int> attacktargets = new  System.Collections.Generic.List<int>();
    private Vector3 birthPosition;
	private Vector3 smoothDampvelocity;
    private bool bstart = false;
    /// <summary>
    /// True only for the outward leg; once it turns false the object only moves back toward trans.
    /// </summary>
    private bool bflyoff = false;
    private int[] targetcars;

    private float _attacktime;
    /// <summary>
    /// Time.time before which no new batch is sent; it starts at 0, so the first batch can go out
    /// on the first frame that has targets.
    /// </summary>
    private float attackratetime;

    void Update()
    {
        if (!bstart)
        {
            return;
        }
        OnRotationMove();
        UpdateAttackrate();
    }

    private void OnRotationMove()
    {
        if (bflyoff)
        {           
            transform.Translate(Time.deltaTime * _dir * m_Speed, Space.World);
            // Distance is measured from the launch position, not from the moving owner; with range
            // 20 and speed 45 the outward leg lasts about 0.44 s.
            if (Vector3.Distance(birthPosition, transform.position) >= m_AttackDistance) { bflyoff = false; }
        }
        else
        {
            // Using the frame time as smoothTime makes it chase the possibly moving trans tightly,
            // limited only by m_BackSpeed.
            transform.position = Vector3.SmoothDamp(transform.position, trans.position, ref smoothDampvelocity, Time.deltaTime, m_BackSpeed);
            if (Vector3.Distance(transform.position, trans.position)<0.6f)
            {
                // Cleared before the callback and Destroy so no further Update work runs on this
                // object in the same frame.
                bstart = false;
                if (OnCallBack != null) { OnCallBack(); }
                Destroy(gameObject);
            }
        }
    }

    public void Init(CarEventLogic _player, Transform _trans, SkillConfig _skillConfig, CarSkillOperationMgr.skill2or3 _skilltype, Action OnDartlikeCallBack)
    {
        OnCallBack = OnDartlikeCallBack;
        bstart = true;
        birthPosition = _trans.position;
        bflyoff =true;
        trans = _trans;
        player = _player;
        skillConfig = _skillConfig;
        skilltype = _skilltype;
        if (skilltype == CarSkillOperationMgr.skill2or3.generalAttack1)
        {
            m_AttackDistance = _player.CarData.SkillAttackRange;
            m_hurtDistance = _player.CarData.BulletHurtRange;
        }
        else
        {
            m_AttackDistance = _skillConfig.distance;
            m_hurtDistance = _skillConfig.damagerange;
        }

        // The local player's dart follows the aim helper; every other player's dart uses the
        // launch transform's forward.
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

        OnCreateSkillEffect(skillConfig);
        SetColliderRigidbody();
    }

    void SetColliderRigidbody()
    {
        BoxCollider collider = this.gameObject.AddComponent<BoxCollider>();
        // The box reaches m_hurtDistance on each side horizontally; a hurt range of 3 gives a 6 x
        // 1 x 6 box.
        collider.size = new Vector3(m_hurtDistance * 2, 1, m_hurtDistance * 2);
        collider.isTrigger = true;
    }

    void OnCreateSkillEffect(SkillConfig skillConfig)
    {
        EffectData effectdata = SingletonTable<EffectDataManager>.Instance.GetItem(skillConfig.effect2);
        if (effectdata != null)
        {
            string effect = effectdata.ResourceName;

            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effect, CreateSkillCallBack, null);
        }
    }
    void CreateSkillCallBack(UnityEngine.Object asset, ParamData param)
    {
        // The Unity null check on this catches the case where the dart was destroyed before the
        // asynchronous load finished.
        if (null == asset || this == null)
        {
            return;
        }
        GameObject curEffect = GameObject.Instantiate(asset) as GameObject;
        curEffect.transform.parent = transform;
        curEffect.transform.localPosition = Vector3.zero;
        curEffect.transform.localRotation = Quaternion.identity;
        curEffect.transform.localScale = Vector3.one;
    }

    void OnTriggerEnter(Collider col)
    {
        if (player == null)
        {
            return;
        }
        if (col.transform != null && col.transform.parent != null)
        {
            CarEvent _player = col.transform.parent.GetComponent<CarEvent>();
            if (_player != null && _player.m_CarBehaviour != null)
            {
                // The caster's own car is ignored so it never hits itself.
                if (_player.m_CarBehaviour.playerId == player.CarData.playerid) { return; }
                if (!attacktargets.Contains(_player.m_CarBehaviour.playerId))
                {
                    attacktargets.Add(_player.m_CarBehaviour.playerId);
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
        // Both conditions must hold; a batch is sent at most once per 0.2 s and only when
        // something was hit.
        if (Time.time > attackratetime & attacktargets.Count > 0)
        {
            {
                player.m_CarSkillOperationMgr.Send_Attack_Msg(player.CarData.playerid, skillConfig.ID,  attacktargets.ToArray());
                attacktargets.Clear();
                attackratetime = Time.time + 0.2f;
            }
        }
    }
}
