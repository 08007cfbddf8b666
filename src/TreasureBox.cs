/*
 * Detects a car touching a treasure box and reacts according to who drives it. Colliders are
 * expected on a child of the car, so the CarEvent is read from the collider's parent. Cars that
 * belong to the local player, directly or through their owner id, send the network pickup message
 * and play the pickup effect. Only the local player's own car gets the sound and the UI position
 * update. Any car with AI forwards the collider to its gemstone handler, whoever owns it.
 */
using UnityEngine;

public class TreasureBox : MonoBehaviour
{
    /// <summary>
    /// Box id sent with the pickup request so the server can tell which box was taken.
    /// </summary>
    public int _id;

    void OnTriggerEnter(Collider col)
    {
        // The CarEvent lives on the collider's parent, so both transform and parent must exist
        // before the lookup.
        if (col.transform != null && col.transform.parent != null)
        {
            CarEvent eventcol = col.transform.parent.GetComponent<CarEvent>();
            if (eventcol != null)
            {
                if (eventcol.m_CarBehaviour != null)
                {
                    // Matching ownerid as well as playerId lets a car the local player owns, not
                    // just the one it drives, claim the box.
                    if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(eventcol.m_CarBehaviour.playerId) || CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(eventcol.m_CarBehaviour.ownerid))
                    {
                        // Clears the child Adsorbent's target and its _bDeal flag before the
                        // pickup is reported.
                        Adsorbent obj = gameObject.GetComponentInChildren<Adsorbent>();
                        obj.trans = null;
                        obj._bDeal = false;
                        ZalviTix.NetRequest.Send_EatTreasureBoxItem_Msg(eventcol.m_CarBehaviour.playerId, _id);
                        var temp = CoreGame.Instance.GameLogicInstance.GetCar(eventcol.m_CarBehaviour.playerId);
                        temp.PlayEffect(LoadEffectType.effect_chixiangzi.ToString(), 2f, false);

                    }
                    // Narrower check than above: only the car with the local playerId itself
                    // triggers sound and the UI marker.
                    if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(eventcol.m_CarBehaviour.playerId))
                    {
                        SoundTools.PlaySound(SOUND_ID.SOUND_ID_CreateBuff, false, 1f);
                        UISingleton<BattleCtrl>.Instance.SetPlayEatBoxPosition(gameObject.transform.position);
                    }
                    // Runs for every AI-driven car regardless of the ownership checks above.
                    if (eventcol.m_CarBehaviour.m_CarAIOperation != null)
                    {
                        eventcol.m_CarBehaviour.OnTriggerEnterGemstone(col);
                    }
                }
            }
        }
    }
}
/// <summary>
/// Per-box state record holding the spawned object, its position, an end time and two flags; it has
/// no behaviour of its own.
/// </summary>
public class TreasureBoxData
{
    public float endtime;
    public GameObject _TreasureBox;
    public bool bactive;
    public bool bpro;
    public Vector3 _pos;
}
