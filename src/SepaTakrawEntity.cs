/*
 * Drives one rolling ball launched by a SepaTakrawItem. SetData stores the ball ID and launches
 * the ball: its direction gets a roll axis, its speed starts at 60, and a raycast records the
 * first wall ahead. While this client simulates, Move rolls the ball and its x/z position is sent;
 * clients that receive another player's position smooth toward it instead. The ball stops when its
 * speed runs out or it nears the wall point, and it is reported when it strikes another car or
 * finishes a drop. It is deactivated rather than destroyed, so the item can reuse it.
 */
using System;
using UnityEngine;
using ZalviTix;
public class SepaTakrawEntity : MonoBehaviour
{
    private bool bSend;
    private float _curTime;
    /// <summary>
    /// ID is set by SetData. OnCollisionEnter compares it with car playerIds, and SepaTakrawItem
    /// compares it with message ids.
    /// </summary>
    public int ID;
    private Vector3 relativeVelocity;
    private Vector3 rotateDir;
    private bool bImpact;
    private int userId;
    private int OwnAIId;

    private Vector3 WallEndPoint = Vector3.zero;
    /// <summary>
    /// Current speed in units per second. It stays positive while the ball rolls and is reset to 0
    /// when Move stops the ball.
    /// </summary>
    private float relative;

    private SepaTakrawItem m_SepaTakrawItem;
    private float m_position_y;
    private GameObject[] m_waters;
    private Vector3 m_vdir;
    private string _ResourceName;
    private Vector3 movepos = Vector3.zero;
    private Vector3 vel = Vector3.zero;
    private Vector3 droppos;
    private bool bDropWater = false;
    private bool bAboveLayer = false;
    private IceLayerEntity IceLayer;
    private Vector3 point;
    private GameObject childEffect;
    private Vector3 realsize;
    private bool bContain = false;
    private Vector3 ballPos = Vector3.zero;
    public void SetData(int _Id , SepaTakrawItem _SepaTakrawItem , Vector3 vdir)
    {
        ID = _Id;
        m_SepaTakrawItem = _SepaTakrawItem;
        SetStartMove(vdir);
    }

    void Start()
    {
        m_waters = GameObject.FindGameObjectsWithTag("Water");
        bContain = true;
        bDropWater = false;
    }

    void Update()
    {
        // Once a position arrives from a player that is neither this client nor the owner of an AI
        // car this client controls, this client only follows the received point and skips Move.
        if (bImpact && !CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(userId) && !CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(OwnAIId))
        {
            // SmoothDamp with a smoothing time of four frames eases toward the sent point without
            // snapping. y stays at the value recorded when the data was received.
            transform.position = Vector3.SmoothDamp(transform.position, movepos, ref vel, Time.deltaTime * 4, 1000f);
            return;
        }

        if (bSend == false)
            return;

        if (Time.realtimeSinceStartup - _curTime >= CommonDefines._RecvRate)
        {
            ZalviTix.NetRequest.Send_Syn_Boom_Ball(2, CoreGame.Instance.ClientPlayerInstance.playerID, ID, transform.position.x, transform.position.z);
        }

        Move();
    }

    void LateUpdate()
    {
        OnDropWater();
    }

    void OnDropWater()
    {
        if (bDropWater == false)
            return;

        // The drop ends once the ball is more than 2 units above or below _carposition_y. At 10
        // units per second, a ball starting level with it ends the drop just over 0.2 s later. The
        // splash then plays at ground level and the ball ID is reported.
        if (Mathf.Abs(transform.position.y - CommonDefines._carposition_y) > 2)
        {
            //特效
            EffectMgr.Instance().PlayBattleEffect(SingletonTable<EffectDataManager>.Instance.GetItem(305).ResourceName,
                new Vector3(transform.position.x, 0f, transform.position.z), 1f, null, null);
            ZalviTix.NetRequest.Send_enter_caneball(0, ID);
            bDropWater = false;
            return;
        }

        droppos.x = transform.position.x;
        droppos.z = transform.position.z;
        droppos.y = transform.position.y - Time.deltaTime * 10;
        transform.position = droppos;
    }

    public void SetDropWater(bool bDrop)
    {
        if (bAboveLayer)
            return;

        // A ball marked by SetbAboveLayer as being above a layer does not start dropping.
        bDropWater = true;
    }

    public void SetbIceArea(IceLayerEntity _IceLayerEntity)
    {
        IceLayer = _IceLayerEntity;
    }

    public void SetbAboveLayer(bool aboveLayer)
    {
        bAboveLayer = aboveLayer;
    }

    public void OnReceivePosData(int _userId , float x , float z)
    {
        
        // OwnAIId is the owner of the sender's car. It lets Update keep simulating when that car
        // is an AI owned by this client.
        bImpact = true;
        userId = _userId;
        if(CoreGame.Instance.GameLogicInstance.GetCar(_userId) != null)
        {
            OwnAIId = CoreGame.Instance.GameLogicInstance.GetCar(_userId).CarData.ownerid;
        }

        movepos.x = x;
        movepos.z = z;
        movepos.y = transform.position.y;
    }

    void Move()
    {
        // Speed starts at 60 and drops by 56 a second (1.4 a frame at the game's 40 frames a
        // second), so the ball stops after about 1 s whatever the frame rate.
        if (relative <= 2f)
        {
            relative = 0;
            bSend = false;
            if(childEffect != null)
            {
                childEffect.SetActive(false);
            }
            OnDestroySelf();
            return;
        }
        ballPos.x = transform.position.x;
        ballPos.y = 0f;
        ballPos.z = transform.position.z;
        // Both points have y = 0, so the 1.6-unit test is horizontal. With no wall found,
        // WallEndPoint is the origin and the distance is measured from there.
        if (Vector3.Distance(WallEndPoint, ballPos) < 1.6f)
        {
            bSend = false;
            OnDestroySelf();
            return;
        }
        // Each frame the ball moves speed times deltaTime along the launch direction and rolls
        // about the perpendicular axis at 20 degrees per second per unit of speed, so 1200 degrees
        // per second at speed 60.
        transform.Translate(relativeVelocity * Time.deltaTime * relative, Space.World);
        transform.Rotate(rotateDir, Time.deltaTime * relative * 20, Space.World);
        relative -= 56f * Time.deltaTime;
    }
    
    void OnCollisionEnter(Collision collision)
    {
        CarEvent carEvent = collision.gameObject.GetComponent<CarEvent>();
        if (carEvent == null)
        {
            return;
        }
        
        if(carEvent.m_CarBehaviour == null)
        {
            return;
        }

        // A car whose playerId equals the ball ID is ignored; when the ball was launched through
        // OnEnter(playerId), that is the launching car.
        if(carEvent.m_CarBehaviour.playerId == ID)
        {
            return;
        }

        if(relative > 0)
        {
            OncConstraint(collision);
            return;
        }
    }

    void SetStartMove(Vector3 _Velocity)
    {
        relativeVelocity = _Velocity;
        relativeVelocity.Normalize();
        rotateDir = GetVerticalDir(relativeVelocity);
        relative = 60;
        bSend = true;
        RaycastHit[] hits = Physics.RaycastAll(transform.position, relativeVelocity, 100);
        // GetGrounderEndPoint takes the first Wall-tagged hit in array order, and RaycastAll does
        // not sort its hits by distance.
        WallEndPoint = GetGrounderEndPoint(hits);
        WallEndPoint.y = 0;

        // A reused ball already has its trail effect as a child, so the effect is only
        // reactivated; the first launch loads it.
        if (childEffect != null)
        {
            childEffect.SetActive(true);
        }
        else
        {
            OnCreateEffect();
        }

        ZalviTix.NetRequest.Send_Active_CaneBall(ID);
    }

    void OnCreateEffect()
    {
        EffectData itemEffectData = SingletonTable<EffectDataManager>.Instance.GetItem(410);
        if (itemEffectData == null)
        {
            return;
        }

        _ResourceName = itemEffectData.ResourceName;
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, itemEffectData.ResourceName,
            LoadCallBack, new ParamData());
    }

    void LoadCallBack(UnityEngine.Object asset, ParamData param)
    {
        childEffect = UnityEngine.Object.Instantiate(asset) as GameObject;

        // Parenting the effect with an identity local transform makes it follow and roll with the
        // ball.
        childEffect.transform.parent = this.transform;

        childEffect.transform.localPosition = Vector3.zero;
        childEffect.transform.localRotation = Quaternion.identity;
        childEffect.transform.localScale = Vector3.one;
    }

    Vector3 GetVerticalDir(Vector3 dir)
    {
        // Each branch returns (z, 0, -x) or (-z, 0, x), and both are at right angles to dir in the
        // XZ plane. For example, dir (1, 0, 0) gives (0, 0, -1) and dir (0, 0, -1) gives (1, 0,
        // 0). A NaN component fails every test and yields zero.
        if (dir.x >= 0 && dir.z >= 0)
        {
            return new Vector3(dir.z , 0 , -dir.x);
        }
        else if (dir.x >= 0 && dir.z < 0)
        {
            return new Vector3(-dir.z, 0, dir.x);
        }
        else if (dir.x < 0 && dir.z < 0)
        {
            return new Vector3(dir.z, 0, -dir.x);
        }
        else if (dir.x < 0 && dir.z >= 0)
        {
            return new Vector3(-dir.z, 0, dir.x);
        }
        return Vector3.zero;
    }

    Vector3 GetGrounderEndPoint(RaycastHit[] hits)
    {
        for (int i = 0; i < hits.Length; i++)
        {
            if(hits[i].collider.gameObject.tag == "Wall")
            {
                return hits[i].point;
            }
        }
        return Vector3.zero;
    }

    Vector3 GetDropWaterPoint(RaycastHit[] hits)
    {
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.gameObject.tag == "Water")
            {
                return hits[i].point;
            }
        }
        return Vector3.zero;
    }

    void OncConstraint(Collision collision)
    {
        CarEvent carEvent = collision.gameObject.GetComponent<CarEvent>();
        if (carEvent != null)
        {
            // The car's playerId fills the first argument and 0 fills the second. The water report
            // reverses this, sending 0 and the ball ID.
            ZalviTix.NetRequest.Send_enter_caneball(carEvent.m_CarBehaviour.playerId, 0);
        }
    }

    public void OnDestroySelf()
    {
        if(IceLayer != null)
        {
            IceLayer.m_entity = null;
        }
        // Deactivating keeps the object in SepaTakrawItem's collections, so a later launch can
        // reuse it.
        gameObject.SetActive(false);
    }
    void OnDestroy()
    {
        if (_ResourceName == null || _ResourceName == string.Empty)
            return;
        AssetInfoMgr.Instance.DeleteAssetBundle(_ResourceName, true);
    }

    void ErgodicityWaters()
    {
        if (bContain == false)
            return;
        for (int i = 0; i < m_waters.Length; i++)
        {
            BoxCollider boxCollider = m_waters[i].GetComponent<BoxCollider>();
            if (boxCollider == null)
                continue;
            if (BoxColliderContain(boxCollider, this.transform.position))
            {
                bContain = false;
                bDropWater = true;
                break;
           }
        }
        
    }
    //判断点是否在盒子碰撞器里面
    public bool BoxColliderContain(BoxCollider box, Vector3 point)
    {
        //获取box的中心点和大小
        Vector3 center = box.center;
        Vector3 size = box.size;
        //box世界坐标
        Vector3 worldCenter = box.center + this.transform.position;
        //box真实世界大小
        realsize.x = size.x * this.transform.localScale.x / 2;
        // The half extents are scaled by this object's localScale, and the centre is offset by
        // this object's position. The comparisons are strict, so a point on a face counts as
        // outside. For example, size 2 and scale 1 at position (5, 0, 0) accept x only between 4
        // and 6.
        realsize.y = size.y * this.transform.localScale.y / 2;
        realsize.z = size.z * this.transform.localScale.z / 2 ;
        //判断点是否在box中
        if (point.x > worldCenter.x - realsize.x && point.x < worldCenter.x + realsize.x &&
            point.y > worldCenter.y - realsize.y && point.y < worldCenter.y + realsize.y &&
            point.z > worldCenter.z - realsize.z && point.z < worldCenter.z + realsize.z)
        {
            return true;
        }
        return false;
    }
}
