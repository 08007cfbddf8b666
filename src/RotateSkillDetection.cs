/*
 * Spins three mounted hit points around the caster and lets each one strike a single enemy car at
 * a time. Init resolves the caster's car and skill config, picks the range, shows the mounts and
 * loads one effect asset, which the callback copies onto all three mounts. The owner calls
 * OnUpdate each frame. Between OnPlaySkill and OnPlayEnd it rotates the object and runs the three
 * per-mount checks. Each check finds the first enemy in range of its mount, sends an attack
 * message, then waits 1 s before that mount can hit again.
 */
using UnityEngine;
using System;
using ZalviTix;

public class RotateSkillDetection : MonoBehaviour
{
    /// <summary>
    /// Three mount points assigned in the inspector. Each gets its own effect copy, hit check and
    /// cooldown.
    /// </summary>
    [SerializeField]
    GameObject skill1;
    [SerializeField]
    GameObject skill2;
    [SerializeField]
    GameObject skill3;

    SkillConfig m_SkillConfig;
    int skillId;
    /// <summary>
    /// Range in whole units, from car data for captain skills or from the skill config otherwise.
    /// </summary>
    int attackdistance;
    bool bplayskill;
    int m_playerId;

    /// <summary>
    /// Per-mount cooldown end times. They start at 0, so each mount can hit on the first played
    /// frame.
    /// </summary>
    float skill1time;
    float skill2time;
    float skill3time;

    /// <summary>
    /// One-element buffer reused by all three mounts; each mount overwrites it just before its
    /// send.
    /// </summary>
    int[] targetplayerIds = new int[1];
    CarEventLogic m_carLogic;
    GameObject skillEffectObj;

    public void Init(int Id, int _playerId, CarSkillOperationMgr.skill2or3 skilltype)
    {
        m_playerId = _playerId;
        if (CoreGame.Instance.GameLogicInstance != null)
        {
            m_carLogic = CoreGame.Instance.GameLogicInstance.GetCar(_playerId);
        }
        m_SkillConfig = SingletonTable<SkillConfigManager>.Instance.GetItem(Id);
        if (skilltype == CarSkillOperationMgr.skill2or3.CaptainSkill)
        {
            attackdistance = CoreGame.Instance.GameLogicInstance.GetCar(_playerId).CarData.SkillAttackRange;
        }
        else
        {
            attackdistance = m_SkillConfig.distance;
        }

        skillId = m_SkillConfig.ID;

        SetObjActive(true);
        // The effect is requested only while no copy exists yet; skillEffectObj is set by the load
        // callback.
        if (skillEffectObj == null)
        {
            EffectData effectData = SingletonTable<EffectDataManager>.Instance.GetItem(m_SkillConfig.effect1);
            if (effectData != null)
            {
                AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effectData.ResourceName, LoadCarAssetCallBack, new ParamData());
            }
        }

    }

    void LoadCarAssetCallBack(UnityEngine.Object asset, ParamData param)
    {
        // !this uses Unity's destroyed-object check, because the load completes asynchronously.
        if (null == asset || !this)
        {
            return;
        }
        // The same asset is instantiated three times, once per mount. Only the first copy is kept
        // in skillEffectObj, which is what Init checks.
        skillEffectObj = UnityEngine.Object.Instantiate(asset) as GameObject;
        ExtendMethod.SetMountPoint(skillEffectObj.transform, skill1.transform);

        GameObject skilleffectobj2 = UnityEngine.Object.Instantiate(asset) as GameObject;
        ExtendMethod.SetMountPoint(skilleffectobj2.transform, skill2.transform);

        GameObject skilleffectobj3 = UnityEngine.Object.Instantiate(asset) as GameObject;
        ExtendMethod.SetMountPoint(skilleffectobj3.transform, skill3.transform);

    }

    /// <summary>
    /// Not a Unity message: the owner has to call it each frame. At 200° per second, a full turn
    /// takes 1.8 s.
    /// </summary>
    public void OnUpdate()
    {
        if (!bplayskill)
            return;
        transform.Rotate(Vector3.up * Time.deltaTime * 200, Space.Self);
        skill1Attack();
        skill2Attack();
        skill3Attack();
    }

    void skill1Attack()
    {
        // A hit restarts this mount's 1 s cooldown; with no target, the mount checks again every
        // frame.
        if (Time.time > skill1time)
        {
            if (m_carLogic == null)
            {
                return;
            }
            if (m_carLogic == null)
            {
                return;
            }
            if (m_carLogic.CarData == null)
            {
                return;
            }
            // Only the client whose player is the caster, or the car's owner, sends hits.
            if (!CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(m_playerId) && !CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(m_carLogic.CarData.ownerid))
            {
                return;
            }
            int targetplayerid = GetAttackTarget(attackdistance, skill1.transform);
            if (targetplayerid != 0)
            {
                targetplayerIds[0] = targetplayerid;
                // The skill id is sent multiplied by 10, through NetRequest rather than
                // CarSkillOperationMgr.
                NetRequest.Send_Attack_Msg(m_playerId, skillId * 10, targetplayerIds, true);
                skill1time = Time.time + 1;
            }
        }
    }

    /// <summary>
    /// Same steps as skill1Attack, for the second mount with its own cooldown.
    /// </summary>
    void skill2Attack()
    {
        if (Time.time > skill2time)
        {
            if (m_carLogic == null)
            {
                return;
            }
            if (!CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(m_playerId) && !CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(m_carLogic.CarData.ownerid))
            {
                return;
            }
            int targetplayerid = GetAttackTarget(attackdistance, skill2.transform);
            if (targetplayerid != 0)
            {
                targetplayerIds[0] = targetplayerid;
                NetRequest.Send_Attack_Msg(m_playerId, skillId * 10, targetplayerIds, true);
                skill2time = Time.time + 1;
            }
        }
    }

    void skill3Attack()
    {
        if (Time.time > skill3time)
        {
            if (m_carLogic == null)
            {
                return;
            }
            if (!CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(m_playerId) && !CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(m_carLogic.CarData.ownerid))
            {
                return;
            }
            int targetplayerid = GetAttackTarget(attackdistance, skill3.transform);
            if (targetplayerid != 0)
            {
                targetplayerIds[0] = targetplayerid;
                NetRequest.Send_Attack_Msg(m_playerId, skillId * 10, targetplayerIds, true);
                skill3time = Time.time + 1;
            }
        }
    }
    /// <summary>
    /// Shows the mounts and lets OnUpdate spin and attack; OnPlayEnd hides the mounts and stops
    /// both.
    /// </summary>
    public void OnPlaySkill()
    {
        bplayskill = true;
        SetObjActive(true);
    }
    public void OnPlayEnd()
    {
        bplayskill = false;
        SetObjActive(false);
    }

    void SetObjActive(bool active)
    {
        skill1.SetActive(active);
        skill2.SetActive(active);
        skill3.SetActive(active);
    }

    /// <summary>
    /// Returns the first car in GetCars order that is alive, is not the caster, has an entity and
    /// behaviour, and is within range. Returns 0 when none qualifies, so 0 doubles as the no-target
    /// value.
    /// </summary>
    int GetAttackTarget(int distance, Transform trans)
    {
        System.Collections.Generic.List<CarEventLogic> cars = CoreGame.Instance.GameLogicInstance.GetCars();
        for (int i = 0; i < cars.Count; i++)
        {
            if (cars[i].GetCurrHP() <= 0)
                continue;
            if (cars[i].CarData.playerid == m_playerId)
                continue;
            if (cars[i].CarData.entity == null || cars[i].m_CarBehaviour == null)
                continue;
            bool bContains = OnAchieveAttackRange(trans.position, cars[i].CarData.entity.transform, distance);
            if (bContains)
            {
                return cars[i].CarData.playerid;
            }
        }
        return 0;
    }

    public bool OnAchieveAttackRange(Vector3 attackCenter, Transform target, int distance)
    {
        // Uses full 3D distance, height included, with an inclusive bound. Example: a car 3 across
        // and 4 forward of the mount is 5 away, so it is hit at range 5.
        if (Vector3.Distance(attackCenter, target.position) <= distance)
        {
            return true;
        }
        return false;
    }

}
