//================================================
//抛物线子弹
//================================================
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flies in a ballistic arc from the launch point to a ground marker at attack range ahead. While
/// in flight it hits the first enemy car its trigger touches. On landing it hits every living car
/// within hurt range of the landing spot, then fires OnCallBack once and destroys itself and the
/// marker.
/// </summary>
public class ParabolaBullet : MonoBehaviour
{
    public System.Action OnCallBack;//委托
    Transform trans;
    CarEventLogic player;
    SkillConfig skillConfig;
    CarSkillOperationMgr.skill2or3 skilltype;
    private float m_AttackDistance = 0f;
    private float m_hurtDistance = 0f;
    Vector3 _dir = Vector3.zero;
    Vector3 endPosition;
    float m_Speed = 45f;
    bool bstart = false;
    bool bflyoff = false;
    int[] targetcars;
    float _attacktime;
    float _durationtime;
    /// <summary>
    /// Downward acceleration, in units per second squared, used by both readyStart and
    /// OnRotationMove. Changing it changes the arc height, but the flight still lasts distance /
    /// m_Speed seconds.
    /// </summary>
    public const float g = 100;

    /// <summary>
    /// Empty marker object at the landing point. Its height is the floor that ends the flight in
    /// OnRotationMove, so it must exist before readyStart runs.
    /// </summary>
    GameObject target;
    float verticalSpeed;
    Vector3 moveDirection;
    float angleSpeed;
    float angle;
    void Update()
    {
        if (bflyoff) OnRotationMove();
    }

    void OnRotationMove()
    {
        // The arc returns to launch height at the end of the flight. Once the bullet sinks below
        // the marker's height it has landed, so the splash targets are gathered here instead of
        // moving further.
        if (this.transform.position.y < target.transform.position.y)
        {
            targetcars = GetAttackRangeTargets(transform.position, skillConfig, skilltype);
            OnAttackTarget(targetcars);
            return;
        }
        _durationtime += Time.deltaTime;
        // Vertical velocity starts at verticalSpeed and falls linearly. With the readyStart
        // example (50 up, g 100) it is 0 at 0.5 s and -50 at 1 s.
        float verticalVelocity = verticalSpeed - g * _durationtime;
        // Horizontal motion has constant speed along the launch-to-marker line, independent of the
        // vertical step below.
        transform.Translate(moveDirection.normalized * m_Speed * Time.deltaTime, Space.World);
        transform.Translate(Vector3.up * verticalVelocity * Time.deltaTime, Space.World);
        // Pitch sweeps from -angle (nose up) through 0 at the apex to +angle (nose down) at
        // landing, so the model follows its path.
        float angleValue = -angle + angleSpeed * _durationtime;
        transform.eulerAngles = new Vector3(angleValue, transform.eulerAngles.y, transform.eulerAngles.z);
    }

    /// <summary>
    /// Call once after adding the component. It fixes the direction, builds the landing marker,
    /// computes the arc, starts the effect load and adds the trigger, in that order.
    /// </summary>
    public void Init(CarEventLogic _player, Transform _trans, SkillConfig _skillConfig, CarSkillOperationMgr.skill2or3 _skilltype, System.Action OnDartlikeCallBack)
    {
        OnCallBack = OnDartlikeCallBack;
        bflyoff = true;
        trans = _trans;
        player = _player;
        skillConfig = _skillConfig;
        skilltype = _skilltype;
        // Captain skills take their range from the car's data; every other skill type takes it
        // from the skill config.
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

        // The local player's shot follows the aim direction, and a remote car's shot follows its
        // transform's facing. For the local player with no CarOwner, _dir stays zero and the end
        // point is the launch point.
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
        // Flattening to the ground plane keeps the marker at the launch height, which is what the
        // landing test compares against.
        _dir.y = 0;
        _dir.Normalize();
        endPosition = _trans.position + _dir * m_AttackDistance;
        target = new GameObject("parabolaTarget");
        target.transform.position = endPosition;
        readyStart();
        OnCreateSkillEffect(skillConfig);
        SetColliderRigidbody();
    }

    void SetColliderRigidbody()
    {
        BoxCollider boxCollider = this.gameObject.AddComponent<BoxCollider>();
        // A 2x2x2 trigger box on the bullet, so OnTriggerEnter can catch cars during flight.
        boxCollider.size = new Vector3(2, 2, 2);
        boxCollider.isTrigger = true;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void readyStart()
    {
        // Flight time is distance over m_Speed. Launching upward at g times half that time puts
        // the apex at mid-flight and brings the bullet back to launch height at the end. Example:
        // 45 units at speed 45 gives 1 s, and verticalSpeed = 100 * 0.5 = 50.
        float totalDistance = Vector3.Distance(transform.position, target.transform.position);
        float durationTime = totalDistance / m_Speed;
        float halfDurationTime = durationTime / 2;
        verticalSpeed = g * halfDurationTime;
        transform.LookAt(target.transform.position);
        // The launch pitch is the angle of the initial velocity: atan(50 / 45) ≈ 0.838 rad, and
        // the constant converts that to about 48°. angleSpeed is then 48 / 0.5 = 96° per second.
        float tanValue = verticalSpeed / m_Speed;
        double arctanValue = Math.Atan((double)tanValue);
        angle = (float)(57.29577951308232 * arctanValue);
        transform.eulerAngles = new Vector3(-angle, transform.eulerAngles.y, transform.eulerAngles.z);
        angleSpeed = angle / halfDurationTime;
        // Stored unnormalized; OnRotationMove normalizes it each frame.
        moveDirection = target.transform.position - transform.position;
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
        // Parented with a zeroed local pose, so the effect travels and pitches with the bullet and
        // is destroyed with it.
        effect.transform.parent = this.transform;
        effect.transform.localPosition = Vector3.zero;
        effect.transform.localRotation = Quaternion.identity;
        effect.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// 攻击
    /// </summary>
    void OnAttackTarget(int[] _targetcars)
    {
        // The callback fires once per bullet, whether it ends by a direct hit or by landing.
        if (OnCallBack != null)
        {
            OnCallBack();
        }
        EffectData effectData = SingletonTable<EffectDataManager>.Instance.GetItem(skillConfig.effect3);
        if (effectData != null)
        {
            // The impact effect is placed at the bullet's ground position, with its height fixed
            // at 0.32.
            EffectMgr.Instance().PlayBattleEffect(effectData.ResourceName, new Vector3(this.transform.position.x, 0.32f, this.transform.position.z), 1f);
        }
        player.m_CarSkillOperationMgr.Send_Attack_Msg(player.CarData.playerid, skillConfig.ID, _targetcars);
        // Clearing bflyoff stops Update and OnTriggerEnter for the rest of this frame, because
        // Unity's Destroy only takes effect at the end of the frame.
        bflyoff = false;
        UnityEngine.Object.Destroy(target);
        UnityEngine.Object.Destroy(this.gameObject);
    }

    void OnTriggerEnter(Collider col)
    {
        // Ignores contacts before Init and after the bullet has already attacked.
        if (player == null || !bflyoff)
        {
            return;
        }
        if (col.transform != null && col.transform.parent != null)
        {
            // Car colliders are expected on a child of the object that carries CarEvent; anything
            // else is ignored.
            CarEvent carevent = col.transform.parent.GetComponent<CarEvent>();
            if (carevent != null && carevent.m_CarBehaviour != null)
            {
                //自己队的英雄，不攻击
                if (carevent.m_CarBehaviour.m_CarEventLogic.CarData.playerid == player.CarData.playerid)
                {
                    return;
                }

                if (targetcars == null)
                {
                    targetcarIds = new int[1];
                }
                // A direct hit reports only the one car touched, not the splash set.
                targetcarIds[0] = carevent.m_CarBehaviour.m_CarEventLogic.CarData.playerid;
                OnAttackTarget(targetcarIds);
            }

        }
    }
    int[] targetcarIds;

    /// <summary>
    /// Tests every car with HP above zero against OnAchieveAttackRange and returns the ids of those
    /// inside. Returns an empty array when none are in range.
    /// </summary>
    public int[] GetAttackRangeTargets(Vector3 attackCenter, SkillConfig skillConfig, CarSkillOperationMgr.skill2or3 skilltype)
    {
        List<int> targets = new List<int>();
        List<CarEventLogic> cars = CoreGame.Instance.GameLogicInstance.GetCars();
        for (int i = 0; i < cars.Count; i++)
        {
            if (cars[i].GetCurrHP() <= 0)
                continue;
            bool bContains = OnAchieveAttackRange(attackCenter, cars[i].CarData.entity.transform, skillConfig, skilltype);
            if (bContains)
            {
                targets.Add(cars[i].CarData.playerid);
            }
        }
        return targets.ToArray();
    }

    /// <summary>
    /// 是否达到攻击范围
    /// </summary>
    public bool OnAchieveAttackRange(Vector3 attackCenter, Transform target, SkillConfig skillConfig, CarSkillOperationMgr.skill2or3 skilltype)
    {
        if (!target.gameObject.activeInHierarchy)
            return false;
        // Copying the target's height into the center makes the test a flat, ground-plane
        // distance. Example: center (0,5,0) and target (3,0,4) are 5 apart, so a range of 5 is a
        // hit because the bound is inclusive.
        attackCenter.y = target.position.y;
        float range = 0f;
        // Only skill3 uses the config's damage range; all other types use the car's
        // BulletHurtRange.
        if (skilltype == CarSkillOperationMgr.skill2or3.skill3)
        {
            range = skillConfig.damagerange;
        }
        else
        {
            range = player.CarData.BulletHurtRange;
        }
        if (Vector3.Distance(attackCenter, target.position) <= range)
        {
            return true;
        }
        return false;
    }
}
