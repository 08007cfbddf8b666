/*
 * Flies one dropped skill box from its start point to a landing point and reports pickups. Init
 * sets the start, the target and an upward per-frame y step. Each Update eases x and z toward the
 * target with SmoothDamp, reduces the y step by acceleration times deltaTime, and once the box is
 * falling clamps it at height 0.6. OnTriggerEnter reacts to a car whose collider's parent holds
 * CarEvent: for the local player's car, or a car it owns, it clears the child Adsorbent, sends an
 * eat request and plays an effect.
 */
using ZalviTix;
using UnityEngine;

public class DropSkillEntity : MonoBehaviour {
    private bool _bFree;
    public bool bSkillFree { get { return _bFree; } }
    public int Id;

    private float begin_y;
    private readonly float height = 4f;
    private readonly float acceleration = 1f;
    private bool bUpward;
    private Vector3 EndPoint;
    private bool bvelocity_y;
    private Vector3 position = Vector3.zero;

    private float position_y;
    private float velocity_y;
    private float velocity_x;
    private float position_x;
    private float velocity_z;
    private float position_z;


    public void Init(int id, Vector3 _BeginPoint, Vector3 _EndPoint) {
        Id = id;
        // The y step is added per frame, not scaled per second: sixteen frames' worth of
        // deltaTime, e.g. about 0.27 units each frame at 60 fps.
        velocity_y = Time.deltaTime * 16;
        bUpward = true;
        bvelocity_y = true;

        position_x = _BeginPoint.x; position_y = _BeginPoint.y; position_z = _BeginPoint.z;

        begin_y = _BeginPoint.y;
        EndPoint = _EndPoint;
    }

    private void Update () {
        if (bSkillFree)
            return;

        // Both horizontal axes use their own SmoothDamp velocity and a smooth time of sixteen
        // frames' worth of deltaTime, so the box slides in while the y arc plays out.
        position_x = Mathf.SmoothDamp(position_x, EndPoint.x, ref velocity_x, Time.deltaTime * 16);
        position_z = Mathf.SmoothDamp(position_z, EndPoint.z, ref velocity_z, Time.deltaTime * 16);


        // At a steady 60 fps the step drops by about 0.017 per frame, so a starting step of 0.27
        // turns negative after roughly 16 frames, which marks the peak.
        if (bvelocity_y)    velocity_y = velocity_y - Time.deltaTime * acceleration;

        //跳跃到最高点
        if (bUpward && velocity_y < 0) {
            bUpward = false;
        }

        //到达地面
        if (!bUpward && position_y <= 0.6) {
            position_y = 0.6f;
            velocity_y = 0;
            bvelocity_y = false;
        }

        position_y = position_y + velocity_y;


        position.x = position_x;
        position.y = position_y;
        position.z = position_z;

        transform.position = position;
    }

    public void OnTriggerEnter(Collider col) {
        if (CoreGame.Instance._bBattleFinish) return;

        if (col.transform != null && col.transform.parent != null) {
            CarEvent carBehaviour = col.transform.parent.GetComponent<CarEvent>();

            if (carBehaviour != null && carBehaviour.m_CarBehaviour != null) {

                if (carBehaviour.m_CarBehaviour.m_CarEventLogic.m_CarDeath)
                    return;

                // The pickup is reported only from the client that controls this car, either as
                // its player or through ownerid.
                if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(carBehaviour.m_CarBehaviour.playerId) || CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(carBehaviour.m_CarBehaviour.ownerid)) {
                    Adsorbent adsorbent = GetComponentInChildren<Adsorbent>();
                    adsorbent.trans = null;
                    adsorbent._bDeal = false;

                    NetRequest.Send_Eat_skill(carBehaviour.m_CarBehaviour.playerId, Id);
                    CoreGame.Instance.GameLogicInstance.GetCar(carBehaviour.m_CarBehaviour.playerId).PlayEffect(LoadEffectType.effect_chixiangzi.ToString(), 2f, false);
                }
                if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(carBehaviour.m_CarBehaviour.playerId)) {

                    SoundTools.PlaySound(SOUND_ID.SOUND_ID_CreateBuff, false, 1f);

                    UISingleton<BattleCtrl>.Instance.SetPlayEatBoxPosition(transform.position);
                }
                // Cars with an AI operation also get the gemstone trigger handler, whichever
                // client controls them.
                if(carBehaviour.m_CarBehaviour.m_CarAIOperation != null)
                    carBehaviour.m_CarBehaviour.OnTriggerEnterGemstone(col);
            }
        }
    }
}
