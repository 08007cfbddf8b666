/*
 * Slides one time bomb along the ground and reports its position until it stops or touches a car.
 * OnStartMove sets a flat direction and a starting speed. On a client where bSelfPlayer holds for
 * the thrower or its owner, Update sends the position every CommonDefines._RecvRate seconds and
 * calls Move. bSend marks the sliding phase: Move clears it when the speed runs out, and
 * OnTriggerStay clears it on touching another car, after which TimeBombLogic calls OnAttachTarget.
 */
using System;
using UnityEngine;


public class TimeBoomEntity : MonoBehaviour
{
    public int ID;
    private bool bSend = false;
    private float _curTime = 0;
    private float relative = 0;
    private Vector3 relativeVelocity;
    private int playerId;
    public int owneridId;
    private int bombid;
    private Vector3 finalpoint;

    private bool bFirst = true;

    void OnCollisionEnter(Collision collision)
    {
    }

    void OnTriggerStay(Collider collision)
    {
        if (!bSend) return;
        if (collision.transform != null && collision.transform.parent != null)
        {
            CarEvent carEvent = collision.transform.parent.GetComponent<CarEvent>();
            if (carEvent == null) return;
            if (carEvent.m_CarBehaviour == null) return;
            if (carEvent.m_CarBehaviour.playerId == playerId) return;

            if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(playerId) || CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(owneridId))
                ZalviTix.NetRequest.Send_timebomb_attach(carEvent.m_CarBehaviour.playerId, bombid);

            finalpoint = this.transform.position;
            relative = 0;
            bSend = false;
        }
    }

    //碰撞到目标
    public void OnAttachTarget(Transform target)
    {
        this.transform.parent = target;
        //计算炸弹transform需要在的坐标
        Vector3 reFinalPoint = finalpoint - target.position;
        reFinalPoint.Normalize();
        reFinalPoint.y = 0;
        this.transform.position = target.position + reFinalPoint * 1.2f;
        this.transform.localRotation = Quaternion.identity;
        this.transform.localScale = Vector3.one;
    }

    public void OnStartMove(int _playerId, int _bombid, Vector3 _relativeVelocity, int type)
    {
        playerId = _playerId;
        bombid = _bombid;
        CarEventLogic car = CoreGame.Instance.GameLogicInstance.GetCar(_playerId);
        if (car != null)
        {
            owneridId = car.CarData.ownerid;
        }
        relativeVelocity = _relativeVelocity;
        // The direction is normalised before y is zeroed, so a tilted forward gives a slightly
        // shorter flat step.
        relativeVelocity.Normalize();
        relativeVelocity.y = 0;
        // Starts at speed 20, loses 28 a second (0.7 a frame at the game's 40 frames a second),
        // and stops at 1 or below. That is about 0.7 s, whatever the frame rate.
        relative = 20;
        bSend = true;
    }



    void Move()
    {
       
        // Speed falls evenly from 20 to 1 at 28 per second, so the bomb covers about (400 - 1) /
        // 56 ≈ 7.1 units.
        if (relative <= 1)
        {
            relative = 0;
            bSend = false;
            return;
        }
        this.transform.Translate(relativeVelocity * Time.deltaTime * relative, Space.World);
        relative -= 28f * Time.deltaTime;
    }

    void Update()
    {
        if (!CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(playerId) && !CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(owneridId))
            return;

        if (!bSend)
            return;

        if (Time.realtimeSinceStartup - _curTime >= CommonDefines._RecvRate)
        {
            //发送位置信息
            ZalviTix.NetRequest.Send_Syn_Boom_Ball(1, CoreGame.Instance.ClientPlayerInstance.playerID, ID, this.transform.position.x, this.transform.position.z);
            _curTime = Time.realtimeSinceStartup;
        }

        Move();
    }
}
