/*
 * Casts a short-range area strike along the flattened aim direction. Init sets the range and
 * radius, places the object one unit ahead, and starts both the effect load and the WaitAttack
 * coroutine. After 0.5 s, WaitAttack sends one attack message for the living cars within the hurt
 * radius of a point further along that direction. The effect callback starts WaitDestroy, which
 * removes the object 3 s after the effect appears. Target selection is done here by
 * GetAttackRangeTargets and OnAchieveAttackRange, which test horizontal distance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Neardistancestorm : MonoBehaviour
{
    public System.Action OnCallBack;

    Transform trans;
    CarEventLogic player;
    SkillConfig skillConfig;
    CarSkillOperationMgr.skill2or3 skilltype;

    Vector3 smoothDampvelocity;
    float m_AttackDistance;
    float m_hurtDistance;

    Vector3 _dir = Vector3.zero;
    Vector3 _leftdir = Vector3.zero;
    Vector3 _rightdir = Vector3.zero;

    float speed = 30f;

    int[] targetcars;
    Vector3 endposition;
    bool bflymove;

    List<int> m_alltargetcars;

    public void Init(CarEventLogic _player, Transform _trans, SkillConfig _skillConfig, CarSkillOperationMgr.skill2or3 _skilltype, System.Action OnDartlikeCallBack)
    {
        OnCallBack = OnDartlikeCallBack;

        trans = _trans;
        player = _player;
        skillConfig = _skillConfig;
        skilltype = _skilltype;

        // Skill2 uses the car's attack range; other types use the config distance. The hurt
        // distance is the radius the range test reads.
        if (skilltype == CarSkillOperationMgr.skill2or3.skill2)
        {
            m_AttackDistance = _player.CarData.SkillAttackRange;
            m_hurtDistance = _player.CarData.BulletHurtRange;
        }
        else
        {
            m_AttackDistance = _skillConfig.distance;
            m_hurtDistance = _skillConfig.damagerange;
        }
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
        // _dir is normalized, so this is a one-unit step. If the aim stayed zero, the object does
        // not move.
        transform.position = transform.position + _dir ;

        Quaternion rotation = Quaternion.LookRotation(_dir);
        transform.rotation = rotation;
        
        OnCreateSkillEffect(skillConfig);
        StartCoroutine(WaitAttack(_dir));
    }

    IEnumerator WaitAttack(Vector3 dir)
    {
        yield return new WaitForSeconds(0.5f);
        // Trace: with m_AttackDistance 8 and a hurt radius of 3, the center is 8 units ahead, and
        // cars within 3 units of it horizontally are hit. The message is sent even when the array
        // is empty.
        Vector3 attackCenter = transform.position + dir * m_AttackDistance;
        int[] targetcars = GetAttackRangeTargets(attackCenter, skillConfig, skilltype);
        player.m_CarSkillOperationMgr.Send_Attack_Msg(player.CarData.playerid, skillConfig.ID, targetcars);
    }

    IEnumerator SecondWaitAttack(Vector3 dir, int[] targetcars)
    {
        yield return new WaitForSeconds(0.2f);
        Vector3 attackCenter = transform.position + dir * m_AttackDistance;
        int[] sectargetcars = GetAttackRangeTargets(attackCenter, skillConfig, skilltype);
        // Merges the given ids with a second sample taken 0.2 s later. An id from the second
        // sample that is already in the list is not added again.
        if (m_alltargetcars == null)
        {
            m_alltargetcars = new List<int>();
        }
        m_alltargetcars.Clear();
        for (int i = 0; i < targetcars.Length; i++)
        {
            m_alltargetcars.Add(targetcars[i]);
        }
        for (int i = 0; i < sectargetcars.Length; i++)
        {
            if (!m_alltargetcars.Contains(sectargetcars[i]))
            {
                m_alltargetcars.Add(sectargetcars[i]);
            }
        }
        player.m_CarSkillOperationMgr.Send_Attack_Msg(player.CarData.playerid, skillConfig.ID, m_alltargetcars.ToArray());
    }

    IEnumerator WaitDestroy()
    {
        // The 3 s count starts when the effect loads, not at Init, so no effect means no
        // destruction here.
        yield return new WaitForSeconds(3);
        Destroy(gameObject);
    }

    void OnCreateSkillEffect(SkillConfig skillConfig)
    {
        EffectData effetData = SingletonTable<EffectDataManager>.Instance.GetItem(skillConfig.effect2);
        if (effetData != null)
        {
            string strModelPath = effetData.ResourceName;
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, strModelPath, CreateSkillCallBack);
        }
    }

    void CreateSkillCallBack(UnityEngine.Object asset, ParamData param)
    {
        if (null == asset || null == this)
        {
            return;
        }
        GameObject gameobj = UnityEngine.Object.Instantiate(asset) as GameObject;
        gameobj.transform.parent = transform;
        gameobj.transform.localPosition = Vector3.zero;
        gameobj.transform.localRotation = Quaternion.identity;
        gameobj.transform.localScale = Vector3.one;
        StartCoroutine(WaitDestroy());
    }

    public int[] GetAttackRangeTargets(Vector3 attackCenter, SkillConfig skillConfig, CarSkillOperationMgr.skill2or3 skilltype)
    {
        List<int> targetIdList = new List<int>();
        List<CarEventLogic> carList = CoreGame.Instance.GameLogicInstance.GetCars();
        for (int i = 0; i < carList.Count; i++)
        {
            // Cars with HP of zero or less are skipped before the range test.
            if (carList[i].GetCurrHP() <= 0)
            {
                continue;
            }
            if (OnAchieveAttackRange(attackCenter, carList[i].CarData.entity.transform, skillConfig, skilltype))
            {
                targetIdList.Add(carList[i].CarData.playerid);
            }
        }
        return targetIdList.ToArray();
    }

    public bool OnAchieveAttackRange(Vector3 attackCenter, Transform target, SkillConfig skillConfig, CarSkillOperationMgr.skill2or3 skilltype)
    {
        if (!target.gameObject.activeInHierarchy)
        {
            return false;
        }
        // Copying the target's height into the center makes the test horizontal. Trace: center
        // (0,0,10) against a target at (3,2,14) gives a distance of 5, which is within a radius of
        // 5.
        attackCenter.y = target.position.y;

        // The radius comes from Init's skill-type choice, not from the skillConfig argument.
        float range = m_hurtDistance;
        if (Vector3.Distance(attackCenter, target.position) <= range)
        {
            return true;
        }

        return false;
    }
}
