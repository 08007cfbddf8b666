/*
 * Keeps a battle's scene hazards: a pool of meteorites, plus one lazily created handler each for
 * the rolling ball, map skill drops, the cane ball and bubbles. Each server message goes to its
 * handler, creating it on first arrival, while delete and position messages are dropped when no
 * handler exists yet. Tick drives only the meteorites. Destroy tears down each hazard and nulls
 * its reference, so a later message starts with a fresh handler.
 */
using System.Collections.Generic;
using ZalviTix;

//场景中的陷阱
public class BattleSceneTraps
{
    /// <summary>
    /// Meteorite pool filled by Preloading. It is null until then and again after UnloadMesteorite.
    /// </summary>
    private List<MeteoriteItem> _MesteoriteLst;
    private List<meteoritedata> _DealIntervalMesteorLst = new List<meteoritedata>();
    public BattleSceneTraps()
    {

    }

    /// <summary>
    /// Returns when BattleCtrl has no instance; otherwise shows the meteorite warning with 2f as
    /// its second argument.
    /// </summary>
    public void ShowTips()
    {
        if (UISingleton<BattleCtrl>.Instance == null)
        {
            return;
        }
        UISingleton<BattleCtrl>.Instance.Set_SceneTrap_Meteorite_Visble(true, 2f);
    }

    /// <summary>
    /// Reuses pooled items by position: item i initializes pooled meteorite i at its x and z with
    /// height 0.1. Ignored when nothing was preloaded.
    /// </summary>
    public void addMeteorite(meteoritedata[] items)
    {
        if (_MesteoriteLst == null || _MesteoriteLst.Count == 0)
        {
            return;
        }
        for (int i = 0; i < items.Length; i++)
        {
            _MesteoriteLst[i].Init(new UnityEngine.Vector3(items[i].x, 0.1f, items[i].z));
        }
    }

    private void Update_Mesteorite()
    {
        if (_MesteoriteLst == null || _MesteoriteLst.Count == 0)
        {
            return;
        }

        for (int i = 0; i < _MesteoriteLst.Count; i++)
        {
            // Null slots in the pool are skipped.
            if (_MesteoriteLst[i] == null)
            {
                continue;
            }
            _MesteoriteLst[i].Update();
        }
    }

    /// <summary>
    /// Destroys each pooled item and drops the list, so Preloading must run again before meteorites
    /// can be used.
    /// </summary>
    private void UnloadMesteorite()
    {
        if (_MesteoriteLst == null || _MesteoriteLst.Count == 0)
        {
            return;
        }
        for (int i = 0; i < _MesteoriteLst.Count; i++)
        {
            _MesteoriteLst[i].Desrtroy();
        }
        _MesteoriteLst.Clear();
        _MesteoriteLst = null;
    }

    /// <summary>
    /// Appends count new preloaded items to the pool; calling twice with 3 gives a pool of 6.
    /// </summary>
    public void Preloading(int count)
    {
        if(_MesteoriteLst == null)
        {
            _MesteoriteLst = new List<MeteoriteItem>();
        }

        for (int i = 0; i < count; i++)
        {
            MeteoriteItem item = new MeteoriteItem();
            item.Preloading();
            _MesteoriteLst.Add(item);
        }
    }


    //滚雪球
    GrounderBall m_ball;
    /// <summary>
    /// Both overloads, one taking the server message and one taking a player id, share a single
    /// GrounderBall created on demand.
    /// </summary>
    public void ReceiveGroundBallData(ZalviTix.s2c_syn_roll_ball msg)
    {
        if (m_ball == null)
        {
            m_ball = new GrounderBall();
        }
        m_ball.OnEnter(msg);
    }

    public void ReceiveGroundBallData(int playerId)
    {
        if (m_ball == null)
        {
            m_ball = new GrounderBall();
        }
        m_ball.OnEnter(playerId);

    }

    private void UnloadBallData()
    {
        if (m_ball != null)
        {
            m_ball.ClearData();
            m_ball = null;
        }
    }

    //地图掉落
    DropSkillsLogic m_DropSkillsLogic;
    public void ReceiveDropSkills(ZalviTix.s2c_drop_skills msg)
    {
        if (m_DropSkillsLogic == null)
        {
            m_DropSkillsLogic = new DropSkillsLogic();
        }
        m_DropSkillsLogic.OnEnter(msg);
    }
    /// <summary>
    /// A delete that arrives before any drop message is ignored.
    /// </summary>
    public void OnDeleteDropSkill(ZalviTix.s2c_del_skill_pack msg)
    {
        if (m_DropSkillsLogic != null)
        {
            m_DropSkillsLogic.SetDeleteDropSkill(msg.id);
        }
    }
    void UnLoadDropSkill()
    {
        if (m_DropSkillsLogic != null)
        {
            m_DropSkillsLogic.ClearData();
            m_DropSkillsLogic = null;
        }

    }

    //藤球 
    SepaTakrawItem m_SepaTakrawItem;
    /// <summary>
    /// Both overloads feed the same SepaTakrawItem, created by whichever call comes first.
    /// </summary>
    public void ReceiveSepaTakrawData(ZalviTix.s2c_syn_cane_ball msg)
    {
        if (m_SepaTakrawItem == null)
        {
            m_SepaTakrawItem = new SepaTakrawItem();
        }
        m_SepaTakrawItem.OnEnter(msg);
    }

    public void ReceiveSepaTakrawData(int playerId)
    {
        if (m_SepaTakrawItem == null)
        {
            m_SepaTakrawItem = new SepaTakrawItem();
        }
        m_SepaTakrawItem.OnEnter(playerId);
    }

    public void OnDeleteSepaTakraw(ZalviTix.syn_delete_caneball msg)
    {
        if (m_SepaTakrawItem != null)
        {
            m_SepaTakrawItem.OnDeleteSepaTakraw(msg);
        }
    }

    /// <summary>
    /// Position updates are dropped until a cane ball handler exists.
    /// </summary>
    public void UpdateSepaTakrawPos(ZalviTix.s2c_syn_boom_ball_pos msg)
    {
        if (m_SepaTakrawItem != null)
        {
            m_SepaTakrawItem.UpdatePosition(msg);
        }
    }

    void UnLoadSepatakraw()
    {
        if (m_SepaTakrawItem != null)
        {
            m_SepaTakrawItem.ClearData();
            m_SepaTakrawItem = null;
        }
    }

    //泡泡
    BubbleLogic m_BubbleLogic;
    /// <summary>
    /// The bubble handler receives only the user id from the message.
    /// </summary>
    public void ReceiveEnterBubble(ZalviTix.syn_enter_bubble msg)
    {
        if (m_BubbleLogic == null)
        {
            m_BubbleLogic = new BubbleLogic();
        }
        m_BubbleLogic.OnEnter(msg.userid);
    }

    public void ReceiveDeleteBubble(ZalviTix.syn_delete_bubble msg)
    {
        if (m_BubbleLogic != null)
        {
            m_BubbleLogic.ReceiveDeleteBubble(msg.userid);
        }
    }

    void UnLoadBubble()
    {
        if (m_BubbleLogic != null)
        {
            m_BubbleLogic.Destroy();
            m_BubbleLogic = null;
        }
    }

    /// <summary>
    /// 轮询
    /// </summary>
    public void Tick()
    {
        Update_Mesteorite();
    }


    /// <summary>
    /// Tears down meteorites, bubbles, cane ball, rolling ball and drops in that order. Each step
    /// checks for null, so calling Destroy again does nothing.
    /// </summary>
    public void Destroy()
    {
        UnloadMesteorite();
        UnLoadBubble();
        UnLoadSepatakraw();
        UnloadBallData();
        UnLoadDropSkill();
    }
}
