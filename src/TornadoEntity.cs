/*
 * Carries captured cars along a list of waypoints and releases them when the path ends.
 * OnTriggerEnter captures cars with an operation manager for which bSelfPlayer holds on playerId
 * or ownerid, turning their operation off and setting bTornado. Each Update releases at most one
 * dead car, eases toward the first waypoint, drops that waypoint within 0.2 units, and moves and
 * spins every captured car along. The list is the same object given to TornadoLogic.Create. Once
 * no waypoints remain, or 5 seconds after Start, the cars get their operation back and
 * TornadoLogic.Destroy removes the tornado.
 */
using UnityEngine;
using System.Collections.Generic;

public class TornadoEntity : MonoBehaviour
{
    private BoxCollider bl;
    private List<CarBehaviour> _carLst = new List<CarBehaviour>();
    private List<Vector3> _pos = new List<Vector3>();

    private float _curTime;
    void Start()
    {
        bl = this.GetComponent<BoxCollider>();
        _curTime = Time.realtimeSinceStartup;
    }

    public void SetPath(List<Vector3> _poss)
    {
        _pos = _poss;
    }

    private void DeleteDeathCar()
    {
        if (_carLst == null || _carLst.Count == 0)
            return;
        for (int i = 0; i < _carLst.Count; i++)
        {
            // This returns after the first dead car, so several dead cars are released one per
            // frame.
            if (_carLst[i].m_CarEventLogic.m_CarDeath == true)
            {
                if (_carLst == null)
                    continue;
                if (_carLst[i].m_CarOperationMgr != null)
                {
                    _carLst[i].m_CarOperationMgr.SetCanOperation(true);
                }
                _carLst[i].bTornado = false;
                _carLst.RemoveAt(i);
                return;
            }

        }
    }
    void Update()
    {
        //删除死亡的目标
        DeleteDeathCar();

        //超过5秒， 删除判断
        if (Time.realtimeSinceStartup - _curTime > 5.0f)
        {
            // Clearing the shared list ends the flight on this frame through the empty-path branch
            // below.
            _pos.Clear();
        }



        if (_pos.Count == 0)
        {
            //删除所有的
            for (int i = 0; i < _carLst.Count; i++)
            {
                if (_carLst == null)
                    continue;
                if (_carLst[i].m_CarOperationMgr != null)
                {
                    _carLst[i].m_CarOperationMgr.SetCanOperation(true);
                }
                _carLst[i].bTornado = false;
            }
            TornadoLogic.Instance.Destroy();
            return;
        }

        // Lerp moves 4 × deltaTime of the remaining distance each frame. At 0.02 s per frame that
        // is 8%, so from 10 units away it moves 0.8 units, and it slows as it nears the point.
        this.transform.position = Vector3.Lerp(this.transform.position, _pos[0], Time.deltaTime * 4);

        //到达就移除第一个坐标
        if (Vector3.Distance(this.transform.position, _pos[0]) <= 0.2)
        {
            _pos.RemoveAt(0);
        }

        //跟随
        CarFollow();
    }

    private void CarFollow()
    {
        if (_carLst.Count == 0)
            return;

        for (int i = 0; i < _carLst.Count; i++)
        {
            if (_carLst[i] == null)
                continue;
            if (_carLst[i].m_CarOperationMgr == null)
                continue;
            _carLst[i].CarGameObj.transform.position = this.transform.position;
            _carLst[i].m_VirtualCarMove.transform.position = _carLst[i].CarGameObj.transform.position;

            // Each car turns 500 degrees per second of frame time. The virtual car copies the
            // position and rotation so the two stay in step.
            _carLst[i].CarGameObj.transform.Rotate(this.transform.up, Time.deltaTime * 500);
            _carLst[i].m_VirtualCarMove.transform.rotation = _carLst[i].CarGameObj.transform.rotation;
        }

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.transform != null && col.transform.parent != null)
        {
            CarEvent carEvent = col.transform.parent.GetComponent<CarEvent>();
            if (carEvent == null) return;
            if (carEvent.m_CarBehaviour == null) return;

            if ((CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(carEvent.m_CarBehaviour.playerId) && carEvent.m_CarBehaviour.m_CarOperationMgr != null) || (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(carEvent.m_CarBehaviour.ownerid) && carEvent.m_CarBehaviour.m_CarOperationMgr != null))
            {
                carEvent.m_CarBehaviour.m_CarOperationMgr.SetCanOperation(false);
                carEvent.m_CarBehaviour.bTornado = true;
                _carLst.Add(carEvent.m_CarBehaviour);
            }
        }
    }
}
