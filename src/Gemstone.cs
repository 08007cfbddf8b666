/*
 * Spinning pickup that reacts when a car's collider enters it. The car is found through the
 * CarEvent on the collider's parent, and its game state through GameLogicInstance; dead or unknown
 * cars are ignored. Only the client controlling or owning the car sends the network eat message,
 * while the sound, the AI notification and a per-type effect are handled locally.
 */
using UnityEngine;

public class Gemstone : MonoBehaviour
{
    /// <summary>
    /// Gemstone id sent with the eat message.
    /// </summary>
    public int _id;
    private float rptateSpeed = 180;

    #region
    //加入援助型类型
    [HideInInspector]
    public GemstoneType m_GemstoneType;

    #endregion
    void Update()
    {
        // Rotation is scaled by frame time, so the gem turns 180 degrees per second about the Y
        // axis at any frame rate.
        transform.Rotate(new Vector3(0, rptateSpeed * Time.deltaTime, 0));
    }

    public void OnTriggerEnter(Collider col)
    {
        // Only colliders that are children of an object carrying CarEvent count.
        if (col.transform != null && col.transform.parent != null)
        {
            CarEvent carEvent = col.transform.parent.GetComponent<CarEvent>();
            if (carEvent != null && carEvent.m_CarBehaviour != null)
            {
                CarEventLogic logic = CoreGame.Instance.GameLogicInstance.GetCar(carEvent.m_CarBehaviour.playerId);
                if (logic == null)
                    return;

                if (logic.m_CarDeath)
                    return;

                // Checked against both the car's player id and its owner id, so a car owned by the
                // local player also triggers the message.
                if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(carEvent.m_CarBehaviour.playerId)
                    || CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(carEvent.m_CarBehaviour.ownerid))
                {
                    //发送网络协议吸收宝石
                    ZalviTix.NetRequest.Send_EatGemstone_Msg(carEvent.m_CarBehaviour.playerId, _id);

                    // Clears the child Adsorbent's target and its flag.
                    Adsorbent ad = this.GetComponentInChildren<Adsorbent>();
                    ad.trans = null;
                    ad._bDeal = false;
                }

                // The pickup sound plays only for the local player's own car, not for owned cars.
                if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(carEvent.m_CarBehaviour.playerId))
                {
                    SoundTools.PlaySound(SOUND_ID.SOUND_ID_GEMSTONE);
                }

                // Cars with an AI operation are told about the pickup.
                if (carEvent.m_CarBehaviour.m_CarAIOperation != null)
                {
                    carEvent.m_CarBehaviour.OnTriggerEnterGemstone(col);
                }

                #region 加入援助型宝石可吃光Buff
                // Each gemstone type maps to a fixed effect table row, whose resource plays on the
                // car with 2.0f passed; any other type plays nothing.
                if (m_GemstoneType == GemstoneType.One)
                {
                    EffectData effectData = SingletonTable<EffectDataManager>.Instance.GetItem(318);
                    logic.PlayEffect(effectData.ResourceName, 2.0f);
                }
                else if (m_GemstoneType == GemstoneType.Two)
                {
                    EffectData effectData = SingletonTable<EffectDataManager>.Instance.GetItem(319);
                    logic.PlayEffect(effectData.ResourceName, 2.0f);
                }
                else if (m_GemstoneType == GemstoneType.Three)
                {
                    EffectData effectData = SingletonTable<EffectDataManager>.Instance.GetItem(320);
                    logic.PlayEffect(effectData.ResourceName, 2.0f);
                }

                #endregion


            }
        }
    }

    /// <summary>
    /// Destroy takes effect at the end of the current frame.
    /// </summary>
    public void OnDestoryThis()
    {
        GameObject.Destroy(gameObject);
    }
}
