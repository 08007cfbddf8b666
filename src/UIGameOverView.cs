/*
 * Builds the end-of-battle result window from an s2c_battleresult message. Limit and gold-mode
 * rooms use the personal panel. There, players are sorted by rank and one item is cloned per
 * player into a grid. The local player's row is also written to a fixed item. Entertainment and
 * team rooms use the team panel. There, players are sorted by score, team totals and a win or loss
 * header are set, and the fixed team items are filled while the rest are hidden. Both sorts
 * reorder the message's own array.
 */
using System;
using System.Collections.Generic;
using ZalviTix;
using UnityEngine;

public class UIGameOverView : UIWindowViewBase
{
    [SerializeField] public GameObject Btn_exit;   //退出
    [SerializeField] GameObject personal;  //个人结算面板
    [SerializeField] GameObject gameoverItem;//面板Item
    [SerializeField] UIGrid personalGrid;
   

    [SerializeField] GameOverItem GameOverItem_me;
  
    [SerializeField] GameObject team; //团队面板结算
   
    [SerializeField] UILabel lb_titleRank;
    [SerializeField] UISprite sp_titleRank;
    [SerializeField] UILabel lb_maccarnum;
    [SerializeField] UILabel lb_Accidentaldeathnum;
    [SerializeField] UISprite sp_rank;
    [SerializeField] UILabel lb_leftrank;
    [SerializeField] List<GameOverItem> TeamItem;
    /// <summary>
    /// Set once the first other player's item is registered for guidance, so a view registers at
    /// most one item.
    /// </summary>
    bool bGuild;
    [HideInInspector]public  GameOverItem _GuildItem;

    public UIGameOverView()
    {
        
    }

    protected override void OnStart()
    {
        base.OnStart();
        UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UIGameOverpanel, this);
    }

    protected override void OnGetBtnClick(GameObject go)
    {
        // Only the exit button is handled, and the base click handler is not called here.
        if (null != Btn_exit && go.name.Equals(Btn_exit.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIGameOverpanel_Btn_exit");
        }
    }

    protected override void OnOpen()
    {
      
    }

    /// <summary>
    /// Reorders the array in place by ascending rank and returns the same array. For example, ranks
    /// [3,1,2] become [1,3,2] when j is 1, then [1,2,3] when j is 2.
    /// </summary>
    stPlayerResult[] sortRank(stPlayerResult[] playerinfo)
    {
        for (int j = 0; j < playerinfo.Length; j++)
            for (int i = 0; i < playerinfo.Length; i++)
            {
                if (playerinfo[j].rank < playerinfo[i].rank)
                {
                    stPlayerResult temp = playerinfo[j];
                    playerinfo[j] = playerinfo[i];
                    playerinfo[i] = temp;
                }
            }
        return playerinfo;
    }
    /// <summary>
    /// Uses the same swap pattern with the comparison reversed, which leaves the array ordered by
    /// descending score.
    /// </summary>
    stPlayerResult[] sortScore(stPlayerResult[] playerinfo)
    {
        for (int j = 0; j < playerinfo.Length; j++)
            for (int i = 0; i < playerinfo.Length; i++)
            {
                if (playerinfo[j].score > playerinfo[i].score)
                {
                    stPlayerResult temp = playerinfo[j];
                    playerinfo[j] = playerinfo[i];
                    playerinfo[i] = temp;
                }
            }
        return playerinfo;
    }
    /// <summary>
    /// 初始化显示数据
    /// </summary>
    /// <param name="m_battleresultdata"></param>
    public void InitView(s2c_battleresult m_battleresultdata)
    {
        // Room types outside these four leave both panels as they were.
        if (m_battleresultdata.roomtype == (int)battletype.BATTLETYPE_LIMIT || m_battleresultdata.roomtype == (int)battletype.BATTLETYPE_GOLDMODE)//个人
        {
            var  m_playerinfo_personal = sortRank(m_battleresultdata.playerinfo);
            personal.SetActive(true);
            team.SetActive(false);
            if (m_playerinfo_personal.Length>0)
            {
                for (int i = 0; i < m_playerinfo_personal.Length; i++)
                {
                    if (null != gameoverItem)
                    {
                        GameObject _item = GameObject.Instantiate(gameoverItem);
                        _item.transform.parent = personalGrid.transform;
                        // Position, rotation and scale are reset after reparenting so the clone
                        // sits in the grid's space before Reposition lays it out.
                        _item.transform.localPosition = Vector3.zero;
                        _item.transform.localEulerAngles = Vector3.zero;
                        _item.transform.localScale = Vector3.one;
                        _item.SetActive(true);
                        _item.GetComponent<GameOverItem>().Init(m_playerinfo_personal[i], m_battleresultdata.roomtype);
                        // The guidance item is the first row for which bSelfPlayer is false. This
                        // check is separate from bUser, which picks the row copied into
                        // GameOverItem_me.
                        if (!bGuild && !CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(m_playerinfo_personal[i].userid))
                        {
                            _GuildItem = _item.GetComponent<GameOverItem>();
                            UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.GameOverItem, _GuildItem);
                            bGuild = true;
                        }
                    }
                    if (CoreGame.Instance.ClientPlayerInstance.bUser(m_playerinfo_personal[i].userid))
                    {
                        GameOverItem_me.Init(m_playerinfo_personal[i], m_battleresultdata.roomtype);
                    }

                }
                // The grid is laid out once, after every clone has been added.
                personalGrid.Reposition();
            }
        }
        else if (m_battleresultdata.roomtype == (int)battletype.BATTLETYPE_ENTERTAINMENT || m_battleresultdata.roomtype == (int)battletype.BATTLETYPE_TEAM)//团队
        {
            stPlayerResult[] m_playerinfo_team = sortScore(m_battleresultdata.playerinfo);
            personal.SetActive(false);
            team.SetActive(true);
            // The summed player kills go to lb_maccarnum, and teamKill minus that sum goes to
            // lb_Accidentaldeathnum. For example, teamKill 10 with kills 4 and 3 shows 7 and 3.
            var _Accidentaldeathnum = GetAccidentaldeath(m_playerinfo_team);
            lb_Accidentaldeathnum.text = (m_battleresultdata.teamKill-_Accidentaldeathnum).ToString();
            lb_maccarnum.text = _Accidentaldeathnum.ToString();
            // Team rank 1 shows the win sprites and text, and any other rank shows the loss set.
            if (m_battleresultdata.teamRank == 1)
            {
                sp_rank.spriteName = "team_modular7";
                lb_titleRank.text = "恭喜您的团队";
                sp_titleRank.spriteName = "team_modular14";
                lb_leftrank.text = "战斗胜利";
            }
            else
            {
                sp_rank.spriteName = "team_modular8";
                lb_titleRank.text = "很遗憾您的团队";
                sp_titleRank.spriteName = "team_modular15";
                lb_leftrank.text = "战斗失败";
            }


            for (int i = 0; i < m_playerinfo_team.Length; i++)
            {
                // Player i fills TeamItem[i] in score order, so TeamItem needs at least as many
                // entries as there are players.
                TeamItem[i].Init(m_playerinfo_team[i], m_battleresultdata.roomtype);
            }
            if (m_playerinfo_team.Length<TeamItem.Count)
            {
                // Items past the player count are hidden.
                for (int i = m_playerinfo_team.Length; i < TeamItem.Count; i++)
                {
                    TeamItem[i].gameObject.SetActive(false);
                }
            }
        }
    }
    public int GetAccidentaldeath(stPlayerResult[] _s2CBattleresult)
    {
        var termp = 0;
        // A null or empty array returns 0. Otherwise the result is the sum of every player's kill
        // count.
        if (_s2CBattleresult==null||_s2CBattleresult.Length <= 0)
        {
            return 0;
        }
        else
        {
            for (int i = 0; i < _s2CBattleresult.Length; i++)
            {
                termp = termp + _s2CBattleresult[i].kill;
            }
        }
        return termp;
    }
}
