/*
 * Drives one rolling ball. Init records the move and spin directions and the birth point, starts
 * movement, and shows a trail effect child that is loaded once from effect 413. Each Update moves
 * the object at m_speed along movedir in world space, spins child 0 about rotateDir, and
 * deactivates the ball once it is 70 units from its birth point in the horizontal plane. A
 * collision with another player's car sends an attack message at most once every 0.4 seconds, and
 * only from the client that controls the thrower.
 */
using UnityEngine;
using ZalviTix;
using DG.Tweening;

public class GrounderBallEntity : MonoBehaviour {
    private Vector3 rotateDir;
    private Vector3 movedir;
    private GameObject childObj;
    private string effectDatagensuiname;
    private int playerId;
    private bool bmove = false;
    /// <summary>
    /// World units per second, applied through Translate scaled by deltaTime.
    /// </summary>
    private float m_speed = 8f;
    private float rolldistance = 110f;
    /// <summary>
    /// Time before which further hits are ignored; it is shared by all targets, so hitting one car
    /// also delays a hit on another.
    /// </summary>
    private float _AttackTime;
    private Vector3 birthPoint;
    private Vector3 EndPos = Vector3.zero;
    private Vector3 ballPos = Vector3.zero;
    private Vector3 targetPos = Vector3.zero;
    private GameObject childEffect1;

    void Update() {
        if (bmove) {
            OnBallMove();
        }
    }

    public void Init(Vector3 _movedir, Vector3 _rotateDir) {
        movedir = _movedir;
        rotateDir = _rotateDir;
        birthPoint = transform.position;
        bmove = true;
        // Child 0 has to be the ball model, so the model must already be parented when Init runs.
        childObj = transform.GetChild(0).gameObject;
        OnCreateEffect();
    }

    public void Init(int _playerId,Vector3 _movedir, Vector3 _rotateDir) {
        playerId = _playerId;
        Init(_movedir, _rotateDir);
    }

    void OnCreateEffect() {
        // Loaded once per entity; on reuse the existing effect is shown again, since OnDestroySelf
        // hides it.
        if (childEffect1 == null) {
            EffectData effectdata = SingletonTable<EffectDataManager>.Instance.GetItem(413);

            if (effectdata != null) {

                effectDatagensuiname = effectdata.ResourceName;

                AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effectdata.ResourceName, LoadCallBack,
                     new ParamData());
            }
        } else {
            childEffect1.SetActive(true);
        }
    }

    void LoadCallBack(UnityEngine.Object asset, ParamData param) {
        childEffect1 = Object.Instantiate(asset) as GameObject;
        childEffect1.transform.parent = (gameObject).transform;
        childEffect1.transform.localPosition = new Vector3(0, 0, 0);
        childEffect1.transform.localRotation = Quaternion.identity;
        childEffect1.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Returns a horizontal perpendicular of dir whose x has the same sign as dir.x, e.g. (1,0,0)
    /// gives (0,0,-1) and (0,0,1) gives (1,0,0); Vector3.zero is reached only when a component is
    /// NaN.
    /// </summary>
    Vector3 GetVerticalDir(Vector3 dir) {
        if (dir.x >= 0 && dir.z >= 0) {
            return new Vector3(dir.z, 0, -dir.x);
        }
        if (dir.x >= 0 && dir.z < 0) {
            return new Vector3(-dir.z, 0, dir.x);
        }
        if (dir.x < 0 && dir.z < 0) {
            return new Vector3(dir.z, 0, -dir.x);
        }
        if (dir.x < 0 && dir.z >= 0) {
            return new Vector3(-dir.z, 0, dir.x);
        }
        return Vector3.zero;
    }

    #region 

    void OnCollisionEnter(Collision collision) {
        //GrounderBall
        CarEvent carBehaviour = collision.transform.GetComponent<CarEvent>();
        if (carBehaviour != null) {

            if (carBehaviour.m_CarBehaviour == null)
                return;

            // A ball does not hit its thrower; OnDamageToCar lets the thrower's client report the hit.
            if (carBehaviour.m_CarBehaviour.playerId != playerId) {
                if (Time.time < _AttackTime)
                    return;

                // The 0.4 s window starts at this hit, so a car pressed against the ball is
                // reported about every 0.4 s instead of on every contact.
                _AttackTime = Time.time + 0.4f;

                int[] temparr = new int[] { carBehaviour.m_CarBehaviour.playerId };

                OnDamageToCar(temparr);
            }

        }
    }
    #endregion

    void OnBallMove() {
        transform.Translate(Time.deltaTime * movedir * m_speed, Space.World);
        childObj.transform.Rotate(rotateDir, Time.deltaTime *  m_speed * 25f, Space.World);

        // Flattened to car height so that the range check ignores vertical drift.
        ballPos.x = transform.position.x;
        ballPos.y = CommonDefines._carposition_y;
        ballPos.z = transform.position.z ;

        if (UpdateDetectionEndPoint(birthPoint)) {
            OnDestroySelf();
        }
    }

    bool UpdateDetectionEndPoint(Vector3 point) {
        bool move = false;
        EndPos.x = point.x;
        EndPos.y = CommonDefines._carposition_y;
        EndPos.z = point.z;

        float dis = Vector3.Distance(ballPos, EndPos);
        // For example, a row ball born at x 0 rolling along +x at speed 8 reaches x 70 after about
        // 8.75 s and is then retired.
        if (dis >= 70) {
            move = true;
        }
        return move;
    }

    void OnDamageToCar(int[] targets) {
        if (CoreGame.Instance.GameLogicInstance == null)
            return;
        CarEventLogic m_car = CoreGame.Instance.GameLogicInstance.GetCar(playerId);
        if (m_car == null)
            return;
        // Only the client controlling the thrower, directly or through ownerid, sends the message;
        // 309 is passed through unchanged.
        if (!CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(playerId) && !CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(m_car.CarData.ownerid))
            return;
        NetRequest.Send_Attack_Msg(playerId, 309, targets,false);
    }

    public void OnDestroySelf() {
        bmove = false;
        childEffect1.SetActive(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Releases the trail bundle by name only when the GameObject is destroyed; deactivation in
    /// OnDestroySelf does not reach this.
    /// </summary>
    private void OnDestroy() {
        AssetInfoMgr.Instance.DeleteAssetBundle(effectDatagensuiname, true);
    }
}
