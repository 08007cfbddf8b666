/*
 * Lifts a bubble and one player's car while a flutter is active. OnBeginFlutter looks up the car
 * and sets both flags; after that, each Update follows the car's x and z, eases the height toward
 * targethight and passes that height to the car. OnEndFlutter plays an effect, and 0.4 seconds
 * later the coroutine clears the flags, hands the car back with SetPosition_Y(true, 0) and
 * destroys the bubble.
 */
using ZalviTix;
using DG.Tweening;
using UnityEngine;
using System.Collections;

public class BubbleEntiy : MonoBehaviour {

    public int playerId;
    private bool bflutter = false;
    private bool bupward = false;
    private CarBehaviour _CarBehaviour;
    /// <summary>
    /// Kept between frames so SmoothDamp continues from the last height; y starts at 0, so the
    /// first rise runs from ground level to targethight.
    /// </summary>
    private Vector3 position = Vector3.zero;
    /// <summary>
    /// SmoothDamp's velocity state; it has to persist across frames or the easing restarts every
    /// frame.
    /// </summary>
    private float vel = 0;
    private float downvel = 0;
    private float targethight = 5f;

    void Update() {

        if (bflutter && _CarBehaviour != null && bupward) {

            if (_CarBehaviour == null || _CarBehaviour.CarGameObj == null)
                return;

            position.x = _CarBehaviour.CarGameObj.transform.position.x;
            position.z = _CarBehaviour.CarGameObj.transform.position.z;

            // Smooth time is twenty frames' worth of deltaTime, e.g. about 0.33 s at 60 fps, so
            // the pace of the climb follows the frame rate.
            position.y = Mathf.SmoothDamp(position.y, targethight, ref vel, Time.deltaTime * 20f);

            transform.position = position;

            _CarBehaviour.SetPosition_Y(false, position.y);
        }
    }

    void OnTriggerEnter(Collider other) {
    }

    void OnStartFlutter(int playerId) {
    }

    public void OnBeginFlutter(int playerId) {
        _CarBehaviour = CoreGame.Instance.GameLogicInstance.GetCar(playerId).m_CarBehaviour;

        FlutterCharacter.Instance.AddCountDownText(transform, 2, -5, 4, "68f6ff");
        bflutter = true;
        bupward = true;
    }

    public void OnEndFlutter() {
        PlayEffect();
    }

    void PlayEffect() {
        EffectData effectdata = SingletonTable<EffectDataManager>.Instance.GetItem(409);
        // With no entry for 409 the method returns before starting the coroutine, so the bubble
        // stays up and the car is not handed back.
        if (effectdata == null) return;
        EffectMgr.Instance().PlayBattleEffect(effectdata.ResourceName, transform.position, 1.0f, null, null);

        StartCoroutine(WaitEffectFinish());
    }

    IEnumerator WaitEffectFinish() {
        yield return new WaitForSeconds(0.4f);
        bupward = false;

        position.y = CommonDefines._carposition_y;

        bflutter = false;

        if (_CarBehaviour != null) {
            _CarBehaviour.SetPosition_Y(true, 0f);
            _CarBehaviour = null;
        }

        Destroy(gameObject);
    }

   
}
