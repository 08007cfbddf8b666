/*
 * Fires three timed area hits along a flattened aim direction, then removes itself. Init fixes the
 * direction and starts loading the effect. Update then runs AttackTarget every 0.1 s, and each
 * call adds the ids that GetDamageRangeTargets finds around one point ahead of this object to
 * targetIdlst. The third call sends the whole list in one attack message, and the object is
 * destroyed about one second later.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChipsSkillAttack : MonoBehaviour
{
    Transform trans;
    CarEventLogic player;
    SkillConfig skillConfig;
    /// <summary>
    /// Passed on to GetDamageRangeTargets, so the range test can tell skill2 from skill3.
    /// </summary>
    CarSkillOperationMgr.skill2or3 skilltype;
    Vector3 attackdir = Vector3.zero;

    bool bBeginAttack;//开始发射
    short attackIndex;//攻击条数

    float attacktime;

    float deletetime;
    bool bdeletegameobject;

    /// <summary>
    /// Holds the ids from all three strikes until the last strike sends them in one message.
    /// </summary>
    List<int> targetIdlst = new List<int>();

    public void Init(CarEventLogic _player, Transform _trans, SkillConfig _skillConfig, CarSkillOperationMgr.skill2or3 _skilltype)
    {
        player = _player;
        trans = _trans;
        skillConfig = _skillConfig;
        skilltype = _skilltype;

        // The local player's car aims with the skill aim direction. If CarOwner is null, attackdir
        // stays zero, and Normalize leaves a zero vector at zero. Other players' cars use their
        // own transform's forward.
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
        // Zeroing y before Normalize keeps the strike points level with this object, whatever the
        // aim's pitch.
        attackdir.y = 0;
        attackdir.Normalize();

        bBeginAttack = true;
        attackIndex = 0;
        // The first strike happens about 0.1 s after Init.
        attacktime = Time.time + 0.1f;

        OnCreateSkillEffect(skillConfig);
    }

    void Update()
    {
        if (bBeginAttack)
        {
            if (Time.time > attacktime)
            {
                AttackTarget();
                attacktime = Time.time + 0.1f;
                attackIndex += 1;
            }
            // Trace: strikes run with attackIndex 0, 1 and 2. Once it reaches 3, striking stops
            // and deletion is scheduled one second later, so the object lives about 1.3 s.
            if (attackIndex >= 3)
            {
                bdeletegameobject = true;
                deletetime = Time.time + 1f;
                bBeginAttack = false;
            }
        }

        if (bdeletegameobject && Time.time > deletetime)
        {
            OnDestroyGameObject();
        }
    }

    //攻击
    private void AttackTarget()
    {
        // Offsets are measured from this object's own position, not from trans. With attackdir
        // (1,0,0) and the object at the origin, the three centers are at x = 4.7, then 2.7, then
        // 7.4.
        Vector3 attackpos = attackdir;
        if (attackIndex == 0)
        {
            attackpos = transform.position + attackdir * 4.7f;
        }
        else if (attackIndex == 1)
        {
            attackpos = transform.position + attackdir * 2.7f;
        }
        else if (attackIndex == 2)
        {
            attackpos = transform.position + attackdir * 7.4f;
        }
        int[] arrayIds = player.m_CarSkillOperationMgr.GetDamageRangeTargets(attackpos, skillConfig, skilltype);
        for (int i = 0; i < arrayIds.Length; i++)
        {
            targetIdlst.Add(arrayIds[i]);
        }

        // Only the third strike sends, and UpdateAttackrate skips the message when the list is
        // empty.
        if (attackIndex == 2)
        {
            UpdateAttackrate(targetIdlst.ToArray());
        }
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
        if (targetIds.Length > 0)
        {
            player.m_CarSkillOperationMgr.Send_Attack_Msg(player.CarData.playerid, skillConfig.ID, targetIds);
        }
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
        // Unity's overloaded == makes a destroyed component compare equal to null, so a load that
        // finishes after the object is gone does nothing.
        if (null == asset || null == this)
        {
            return;
        }
        GameObject gameobj = UnityEngine.Object.Instantiate(asset) as GameObject;
        gameobj.transform.parent = transform;
        gameobj.transform.localPosition = Vector3.zero;
        // The effect is turned to face attackdir in world space, not the parent's rotation.
        gameobj.transform.rotation = Quaternion.LookRotation(attackdir);
        gameobj.transform.localScale = Vector3.one;
    }

    void OnDestroyGameObject()
    {
        Destroy(gameObject);
    }
}
