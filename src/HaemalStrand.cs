/*
 * Keeps a world-space health bar over a character. InitHaemalStrand styles it (bar and team
 * sprites, leader marker, rank badge, name) and stores the transform to follow. Then each
 * LateUpdate during battle calls SyncPos, which moves the bar onto that transform, turns it to
 * face the main camera and scales it by camera distance. SetSliderHP and SetSliderMP change the
 * fill amounts at any time.
 */
using UnityEngine;

// 血条
public class HaemalStrand : MonoBehaviour
{
    /// <summary>
    /// Transform the bar follows. It stays null until InitHaemalStrand sets it, and SyncPos does
    /// nothing while it is null or destroyed.
    /// </summary>
    private Transform Head = null;
    float Fomat = 12f;
    public UILabel m_lable;
    public UISprite m_hpSlider;
    public UISprite m_mpSlider;
    public UISprite icon;
    public UISprite sp_rank;

    private UnityEngine.Camera uiCamera;
    /// <summary>
    /// Set last in InitHaemalStrand, so SyncPos skips every frame before setup has finished.
    /// </summary>
    bool isinit = false;
    public GameObject Chief;

    /// <summary>
    /// 每帧修改
    /// </summary>
    void LateUpdate()
    {
        // LateUpdate runs after every Update, so the bar tracks the head after the head has moved
        // this frame.
        if (CoreGame.Instance.InBattle())
        {
            SyncPos();
        }
    }
    /// <summary>
    /// 修改血條血量
    /// </summary>
    /// <param name="value"></param>
    public void SetSliderHP(float value)
    {
        m_hpSlider.fillAmount = value;
    }

    public void SetRank(int rank)
    {
        // Only ranks 1 to 3 have a badge: rank 2 selects "zhandouyemian_di2". Zero, negative or
        // higher ranks hide the badge.
        if (rank <= 3 && rank > 0)
        {
            sp_rank.gameObject.SetActive(true);
            sp_rank.spriteName = "zhandouyemian_di" + rank;
        }
       else
        {
            sp_rank.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 修改MP
    /// </summary>
    /// <param name="value"></param>
    public void SetSliderMP(float value)
    {
        // The MP sprite may be unassigned, and then the call is ignored.
        if(m_mpSlider==null)
        {
            return;
        }
            m_mpSlider.fillAmount = value;
    }

    /// <summary>
    /// 血条初始化
    /// </summary>
    /// <param name="_transform"></param>
    /// <param name="_name"></param>
    /// <param name="userid"></param>
    public void InitHaemalStrand(Transform _transform, string _name,int userid,int team,bool bChief)
    {
        // In these three modes the local player gets the "zhandouyemian_xuetiaolan" bar and
        // everyone else gets the "zhandouyemian_xuetiaohong" bar, with no team icon. In other
        // modes the bar and icon follow the team: team 0 gets the "hong" sprites and any other
        // team gets the "lan" ones.
        if (CoreGame.Instance.GameMode == battletype.BATTLETYPE_GOLDMODE || CoreGame.Instance.GameMode == battletype.BATTLETYPE_SINGLE 
            || CoreGame.Instance.GameMode == battletype.BATTLETYPE_CareerMode)
        {
            icon.gameObject.SetActive(false);
            if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(userid))
            {
                m_hpSlider.spriteName = "zhandouyemian_xuetiaolan";
            }
            else
            {
                m_hpSlider.spriteName = "zhandouyemian_xuetiaohong";
            }
            Chief.SetActive(bChief);
        }
        else
        {
            Chief.SetActive(false);
            icon.gameObject.SetActive(true);
            if (team == 0)
            {
                m_hpSlider.spriteName = "zhandouyemian_xuetiaohong";
                icon.spriteName = "zhandouyemian_hongdui";
            }
            else
            {
                m_hpSlider.spriteName = "zhandouyemian_xuetiaolan";
                icon.spriteName = "zhandouyemian_landui";
            }
        }
        SetRank(UISingleton<BattleCtrl>.Instance.GetRank(userid));
        uiCamera = UISceneViewBase.Insance.uiCamera;
        Head = _transform;
        m_lable.text = _name;
        isinit = true;
    }

    /// <summary>
    /// 血条同步角色头顶坐标 位置大小处理
    /// </summary>
    public void SyncPos()
    {
        if (isinit)
        {
            if (Head == null) return;

            CarEventLogic gCarW = CoreGame.Instance.GameLogicInstance.GetCar(CoreGame.Instance.ClientPlayerInstance.playerID);

            base.transform.position = Head.position;
            // Copying the main camera's rotation makes the bar face the view like a billboard.
            base.transform.rotation = UnityEngine.Camera.main.transform.rotation;  

            // Scale is 6 * Fomat / distance = 72 / distance, clamped to 4..6. At 12 units it is 6,
            // at 14.4 it is 5, and from 18 units out it stays 4.
            float hight = Vector3.Distance(Head.position, UnityEngine.Camera.main.transform.position);
            float size = this.Fomat / hight;
            float scale = size * 6;    //size*6
            if (scale > 6)
            {
                scale = 6;
            }
            if (scale < 4)
            {
                scale = 4;
            }

            
            this.transform.localScale = Vector3.one * scale;
        }
    }

    /// <summary>
    /// Maps a world point onto the UI camera's plane: the main camera gives screen coordinates, the
    /// UI camera turns them back into world space, and z is set to 0. The UI camera is fetched here
    /// if InitHaemalStrand has not run.
    /// </summary>
    public Vector3 WorldToUI(Vector3 point)
    {
        if (uiCamera == null)
        {
            uiCamera = UISceneViewBase.Insance.uiCamera;
        }
        Vector3 temp1 = UnityEngine.Camera.main.WorldToScreenPoint(point);
        Vector3 temp2 = uiCamera.ScreenToWorldPoint(temp1);
        temp2.z = 0;
        return temp2;
    }
}
