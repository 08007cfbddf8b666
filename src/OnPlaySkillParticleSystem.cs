/*
 * Destroys its particle object once the ParticleSystem's main duration has passed after Init.
 */
using UnityEngine;

public class OnPlaySkillParticleSystem : MonoBehaviour
{
    CarSkillOperationMgr m_SkillOperationMgr;
    SkillConfig m_skillConfig;
    CarSkillOperationMgr.skill2or3 m_skilltype;
    
    bool bBeginAttack;//开始发射
    int m_playerId;
    float _time;
    float duration;

    [SerializeField]
    private Transform targetTran;

    public void Init(int _playerId, CarSkillOperationMgr _SkillOperationMgr, int skillId, CarSkillOperationMgr.skill2or3 skilltype)
    {
        // Needs a ParticleSystem on this object. Trace: Init at 10 s with a duration of 2 gives a
        // deadline of 12 s.
        duration = Time.time + GetComponent<ParticleSystem>().main.duration;
        m_playerId = _playerId;
        m_SkillOperationMgr = _SkillOperationMgr;
        m_skilltype = skilltype;
        m_skillConfig = SingletonTable<SkillConfigManager>.Instance.GetItem(skillId);
        bBeginAttack = true;
    }

    void Update()
    {
        if (Time.time > duration)
        {
            // Before Init, duration is 0, so the time test passes, but bBeginAttack is false and
            // nothing is destroyed. The flag also stops Destroy from being called twice.
            if (bBeginAttack)
            {
                m_SkillOperationMgr = null;
                m_playerId = 0;
                Destroy(gameObject);
            }
            bBeginAttack = false;
        }
    }
}
