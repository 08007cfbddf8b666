/*
 * Fires a skill callback a configured number of times at a fixed interval, then reports the end
 * and destroys its own GameObject; Init supplies the config and callbacks and starts the ticks.
 */
using System;
using UnityEngine;

public class CarSkillAttackObj : MonoBehaviour
{
    Action<SkillConfig, CarSkillOperationMgr.skill2or3> OnPlaySkillCallBack;
    Action OnPlayEndCallBack;

    int _castUserid;
    SkillConfig m_SkillConfig;

    float _AttackTime = 0.2f;
    bool bStartAttack = false;
    float waitAttackTime = 0;
    int AttackCount = 0;
    CarSkillOperationMgr.skill2or3 skilltype;
    private void Update()
    {
        // The first tick runs on the first Update after Init, since waitAttackTime starts at 0; an
        // attackcount of 3 gives callbacks at 0, 0.2 and 0.4 s and the end at 0.6 s.
        if (bStartAttack && Time.time > waitAttackTime)
        {
            UpdateAttackCount(m_SkillConfig);
            waitAttackTime = Time.time + _AttackTime;
        }
    }
    public void Init(int userid, SkillConfig _skillConfig, CarSkillOperationMgr.skill2or3 _skilltype, Action<SkillConfig, CarSkillOperationMgr.skill2or3> _OnPlaySkillCallBack, Action _OnPlayEndCallBack)
    {
        skilltype = _skilltype;
        OnPlaySkillCallBack = _OnPlaySkillCallBack;
        OnPlayEndCallBack = _OnPlayEndCallBack;
        _castUserid = userid;
        m_SkillConfig = _skillConfig;
        AttackCount = _skillConfig.attackcount;
        bStartAttack = true;
    }

    void UpdateAttackCount(SkillConfig skillConfig)
    {
        // A count of zero or less ends on the next tick without any skill callback.
        if (AttackCount <= 0)
        {
            if (OnPlayEndCallBack != null)
            {
                OnPlayEndCallBack();
            }
            bStartAttack = false;
            Destroy(this.gameObject);
        }
        else
        {
            if (OnPlaySkillCallBack != null)
            {
                OnPlaySkillCallBack(skillConfig, skilltype);
            }
            AttackCount--;
        }
    }
}
