/*
 * Rides with the casting car for two seconds, then makes one area hit ahead of it and removes
 * itself three seconds later. OnCreateSkillEffect records the starting yaw of both the object and
 * the car. Once the effect loads, the callback turns on following and starts the 2 s timer. Update
 * keeps the object on the car until the timer ends, then calls UpdateAttackTarget each frame until
 * a target is found. If the caster's car dies, the object is destroyed.
 */
using UnityEngine;

public class IceCreamSkillAttack : MonoBehaviour
{
    Transform trans;
    CarEventLogic player;
    SkillConfig skillConfig;
    CarSkillOperationMgr.skill2or3 skilltype;
    Vector3 attackdir = Vector3.zero;

    bool bBeginAttack;//开始发射

    /// <summary>
    /// True from the effect load until the 2 s timer ends.
    /// </summary>
    bool bReadyAttack;
    float readytime;

    bool bmovesyn;//位置等同载具
    float deletetime;//销毁时间
    bool bdeletegameobject;//删除对象

    float beginy;
    float carbeginy;

    public void Init(CarEventLogic _player, Transform _trans, SkillConfig _skillConfig, CarSkillOperationMgr.skill2or3 _skilltype)
    {
        player = _player;
        trans = _trans;
        skillConfig = _skillConfig;
        skilltype = _skilltype;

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

        // If the effect entry is missing, the callback never runs, so no timer starts and the
        // object only goes away when the car dies.
        OnCreateSkillEffect(skillConfig);
    }

    void Update()
    {
        if (player == null)
        {
            return;
        }
        if (!player.m_CarDeath)
        {
            // This switch happens once: bReadyAttack is cleared, so later frames take the else
            // branch, where bmovesyn is already false.
            if (bReadyAttack && Time.time > readytime)
            {
                bmovesyn = false;
                bBeginAttack = true;
                bReadyAttack = false;
                bdeletegameobject = true;
                deletetime = Time.time + 3f;
            }
            else
            {
                if (bmovesyn)
                {
                    transform.position = player.CarData.entity.transform.position;
                    // Keeps the start angle relative to the car's yaw, adding only the car's turn
                    // since the skill began; carbeginy is read from the car's transform at cast.
                    transform.rotation = Quaternion.Euler(0, beginy + (player.CarData.entity.transform.eulerAngles.y - carbeginy), 0);
                }
            }
        }
        else
        {
            OnDestroyGameObject();
        }

        if (bBeginAttack)
        {
            UpdateAttackTarget();
        }

        // The object is removed 3 s after attacking begins, whether or not a target was found.
        if (bdeletegameobject && Time.time > deletetime)
        {
            OnDestroyGameObject();
        }
    }

    void UpdateAttackTarget()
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
        // attackdir is the direction fixed in Init and does not turn with the car. Trace: with a
        // distance of 6, the center is 6 units ahead of where the object stopped following, along
        // the original aim.
        Vector3 attackCenter = transform.position + attackdir * skillConfig.distance;
        int[] arrayTargetCarIds = player.m_CarSkillOperationMgr.GetDamageRangeTargets(attackCenter, skillConfig, skilltype);
        if (arrayTargetCarIds.Length > 0)
        {
            player.m_CarSkillOperationMgr.Send_Attack_Msg(player.CarData.playerid, skillConfig.ID, arrayTargetCarIds);
            // Stopping after the first non-empty result means at most one attack message is sent.
            // If nobody is in range within the 3 s, none is sent.
            bBeginAttack = false;
        }
    }

    void OnCreateSkillEffect(SkillConfig skillConfig)
    {
        transform.rotation = Quaternion.LookRotation(attackdir);
        // The yaws are recorded at cast time, before the effect loads, and Update measures the
        // car's later turn against them.
        beginy = transform.eulerAngles.y;
        carbeginy = player.CarData.entity.transform.eulerAngles.y;
        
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

        bmovesyn = true;
        bReadyAttack = true;
        readytime = Time.time + 2f;
    }

    void OnDestroyGameObject()
    {
        Destroy(gameObject);
    }
}
