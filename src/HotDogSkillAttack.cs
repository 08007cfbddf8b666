/*
 * Sends a spinning projectile along the flattened aim direction and reports each enemy car it
 * collides with. Init fixes the direction and start point, then loads the effect. Update moves the
 * object at 20 units/s while spinning it at 720°/s, and destroys it once it is
 * skillConfig.distance from the start. The box collider only exists after the effect loads,
 * because the load callback calls SetColliderRigidbody, which also places the object next to the
 * car.
 */
using UnityEngine;

public class HotDogSkillAttack : MonoBehaviour
{
    Transform trans;
    public CarEventLogic player;
    SkillConfig skillConfig;
    CarSkillOperationMgr.skill2or3 skilltype;
    Vector3 attackdir = Vector3.zero;

    bool bBeginAttack;
    short attackIndex;
    
    float attacktime;
    float m_speed = 20;
    Vector3 birthPosition;
    

    public void Init(CarEventLogic _player, Transform _trans, SkillConfig _skillConfig, CarSkillOperationMgr.skill2or3 _skilltype)
    {
        player = _player;
        trans = _trans;
        skillConfig = _skillConfig;
        skilltype = _skilltype;

        // The local player aims with the skill aim direction. Other cars use trans.forward, and y
        // is flattened afterwards.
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

        bBeginAttack = true;
        // Fixed here, before SetColliderRigidbody moves the object.
        birthPosition = _trans.position;

        OnCreateSkillEffect(skillConfig);
    }

    void Update()
    {
        if (bBeginAttack)
        {
            UpdateTranslateMove();
        }
    }

    void UpdateTranslateMove()
    {
        if (skillConfig == null)
        {
            return;
        }
        transform.Translate(Time.deltaTime * attackdir * m_speed, Space.World);
        transform.Rotate(transform.up, Time.deltaTime * 720, Space.World);
        // Distance is measured from birthPosition set in Init, so the jump made in
        // SetColliderRigidbody counts toward it. Trace: a distance of 10 at 20 units/s ends the
        // flight after about 0.5 s.
        if (Vector3.Distance(birthPosition, transform.position) >= skillConfig.distance)
        {
            OnDestroyGameObject();
            bBeginAttack = false;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (player == null)
        {
            return;
        }
        if (collision.transform != null)
        {
            CarEvent carEvent = collision.transform.GetComponent<CarEvent>();
            if (carEvent != null && carEvent.m_CarBehaviour != null)
            {
                // Collisions with the caster's own car are ignored. The comparison uses the player
                // id in the other car's logic data.
                if (carEvent.m_CarBehaviour.m_CarEventLogic.CarData.playerid == player.CarData.playerid)
                {
                    return;
                }
                // Each collision event sends one message with a single id, so a car that collides
                // again is reported again.
                int[] arrayIds = new int[1];
                arrayIds[0] = carEvent.m_CarBehaviour.m_CarEventLogic.CarData.playerid;
                player.m_CarSkillOperationMgr.Send_Attack_Msg(player.CarData.playerid, skillConfig.ID, arrayIds);
            }
        }
    }

    #region 碰撞
    void SetColliderRigidbody()
    {
        gameObject.tag = "skillattack";
        // Puts the object 1.6 units ahead of the car along attackdir once the effect has loaded.
        transform.position = player.CarData.entity.transform.position + attackdir * 1.6f;
        // With the yaw turned 90° from the car, the 4.5-wide box starts across the car's heading
        // and 1 deep along it, then turns as the object spins.
        transform.eulerAngles = new Vector3(0, player.CarData.entity.transform.eulerAngles.y+90, 0);
        transform.localScale = Vector3.one;

        BoxCollider _boxCollider = gameObject.AddComponent<BoxCollider>();
        _boxCollider.center = new Vector3(0, 1.5f, 0);
        // With its center raised by 1.5 and a height of 4, the box spans local y from -0.5 to 3.5.
        _boxCollider.size = new Vector3(1, 4, 4.5f);
    }
    #endregion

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
        // The collider is added only here, so a projectile whose effect never loads collides with
        // nothing.
        SetColliderRigidbody();
    }

    void OnDestroyGameObject()
    {
        Destroy(gameObject);
    }
}
