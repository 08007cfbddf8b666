/*
 * Turns server push messages into client state and UI updates. Each public static method takes one
 * decoded message as object and casts it to its message type. It then writes the fields into
 * shared singletons: CoreGame and its player instance, the UISingleton controllers, the battle
 * managers and the network helpers. Login takes two hops: the login reply moves the connection to
 * the address it carries and sends the real login once connected, and the player-info message then
 * marks the player as logged in and enters the game. Entering a battle sets room and mode on
 * CoreGame, opens UDP and loads the battle scene; the scene-load callback and the special-exit
 * handler share two CoreGame flags, so the exit prompt is shown by whichever of them runs second.
 * Many battle handlers return early when CoreGame.GameLogicInstance is null, and UI handlers
 * mostly either refresh an open view or store the data and open the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

using UnityEngine;

namespace ZalviTix
{
    //同步接收类
    public class SynCallBack
    {

        #region 回调函数

        /// <summary>
        /// Handles the login reply by storing the account ids, closing the current connection and
        /// reconnecting to the ip and port the message carries. SendRealLogin is passed as the
        /// connect callback, so the real login request goes out only when ConnectServer reports the
        /// new link, not straight away.
        /// </summary>
        public static void callback_syn_login_info(object obj)
        {
            // Unlike the direct casts in the other handlers, "as" yields null for a message of
            // another type, and the first field access below then throws NullReferenceException.
            l2c_user_login syn = obj as l2c_user_login;

            // MyNetWork takes the user id as a uint, while the player setters below take the value
            // as it arrives.
            MyNetWork.SetUserID((uint)syn.userid);

            CoreGame.Instance.ClientPlayerInstance.SetPlayerID(syn.userid);
            CoreGame.Instance.ClientPlayerInstance.SetUserID(syn.userid);
            CoreGame.Instance.ClientPlayerInstance.SetUID(syn.uid);
            CoreGame.Instance.ClientPlayerInstance.Set_regtime(syn.regtime);
            

            // The old connection is closed before the new one is opened on the address from this
            // message.
            MyNetWork.Close();

            // Round-tripping through IPAddress.Parse turns the message value into the address text
            // that ConnectServer takes; text that does not parse as an address makes Parse throw
            // FormatException, and no connect is attempted.
            string sIP = IPAddress.Parse(syn.ip.ToString()).ToString();
            MyNetWork.ConnectServer(sIP,  syn.port, delegate()
            {
                NetRequest.SendRealLogin();
            });
        }

        /// <summary>
        /// Second login step: stores the user id on MyNetWork as a uint and on the player cast to
        /// int, records the new-player flag and time tick, marks the player logged in, loads
        /// notices and enters the game.
        /// </summary>
        public static void callback_syn_playerinfo(object obj)
        {
            // A direct cast: a message of the wrong type throws InvalidCastException here, before
            // any state changes. Most handlers below unpack their message the same way.
            s2c_playerinfo data = (s2c_playerinfo)obj;

			MyNetWork.SetUserID(data.userid);
			CoreGame.Instance.ClientPlayerInstance.SetPlayerID((int)data.userid);
            CoreGame.Instance.ClientPlayerInstance.SetUserID((int)data.userid);
            CoreGame.Instance.ClientPlayerInstance.SetFirst((int)data.isnew);
            CoreGame.Instance.ClientPlayerInstance.Settimetick(data.timetick);
            CoreGame.Instance.ClientPlayerInstance.SetbLogin(true);

            UISingleton<NoticeDataCtrl>.Instance.LoadNoTiceData();

            // LastGameMode is reset to NONE before EnterGame, so a fresh login starts with no
            // previous battle mode; callback_enterbattle is where it gets set again.
            CoreGame.Instance.LastGameMode = battletype.NONE;
            CoreGame.Instance.EnterGame();
        }

        /// <summary>
        /// Player summary routing: when the rank list view or the friends view is open, both
        /// controllers get the data, even if only one of them is open. Otherwise an open
        /// player-info view is refreshed in place, or the data is stored and the window opened.
        /// </summary>
        public static void callback_syn_showminplayerinfo(object obj)
        {
            s2c_minPlayerInfo sEntity = (s2c_minPlayerInfo)obj;
            if (UISingleton<RanklistCtrl>.Instance.m_UIRanklistView != null || UISingleton<FriendsCtrl>.Instance.m_FriendsView != null)
            {
                UISingleton<RanklistCtrl>.Instance.ReceivePlayerInfo(sEntity);
                UISingleton<FriendsCtrl>.Instance.ShowPlayerInfo(sEntity);
            }
            else
            {
                if (UISingleton<PlayerInfoCtrl>.Instance.m_UIPlayerInfoView != null)
                {
                    // The open view reads the data directly through InitData, so the controller's
                    // stored data is not updated on this path.
                    UISingleton<PlayerInfoCtrl>.Instance.m_UIPlayerInfoView.InitData(sEntity.info);
                }
                else
                {
                    // The data is set before OpenWindow so the new window has it to show.
                    UISingleton<PlayerInfoCtrl>.Instance.SetData(sEntity.info);
                    UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPlayerInfoView);
                }
            }
        }

        /// <summary>
        /// Copies the full player profile into the client player, then refreshes the currency, main
        /// menu, match selection and level UI. Role, car, gold and diamond arrive in other types
        /// and are cast to int.
        /// </summary>
        public static void callback_syn_showplayerinfo(object obj)
        {
            s2c_showplayerinfo syn = (s2c_showplayerinfo)obj;

            CoreGame.Instance.ClientPlayerInstance.SetUserID(syn.userid);
            CoreGame.Instance.ClientPlayerInstance.SetSex(syn.sex);
            CoreGame.Instance.ClientPlayerInstance.SetName(syn.playerName);
            CoreGame.Instance.ClientPlayerInstance.SetHeadID(syn.headid);
            CoreGame.Instance.ClientPlayerInstance.SetRoleID((int)syn.roleid);
            CoreGame.Instance.ClientPlayerInstance.SetCarID((int)syn.carid);
            CoreGame.Instance.ClientPlayerInstance.SetGold((int)syn.gold);
            CoreGame.Instance.ClientPlayerInstance.SetDiamond((int)syn.diamond);
            CoreGame.Instance.ClientPlayerInstance.SetBadge(syn.badge);
            CoreGame.Instance.ClientPlayerInstance.SetLevel(syn.level);
            CoreGame.Instance.ClientPlayerInstance.SetExp(syn.exp);
            CoreGame.Instance.ClientPlayerInstance.SetGuide(syn.guide);
            // A rank of 0 from the server is stored as 1: duan 0 gives 1, and duan 3 gives 3.
            if (syn.duan == 0) //当前段位
            {
                CoreGame.Instance.ClientPlayerInstance.SetthisSeasonDuan(1); //默认段位
            }
            else
            {
                CoreGame.Instance.ClientPlayerInstance.SetthisSeasonDuan(syn.duan); //当前段位
            }
            CoreGame.Instance.ClientPlayerInstance.SetthisSeasonScore(syn.score);
            CoreGame.Instance.ClientPlayerInstance.SetCurLevelID(syn.curlevelid);
            CoreGame.Instance.ClientPlayerInstance.SetChangenamecount(syn.changenamecount);

            // The UI refresh calls come only after every player field above is set.
            UISingleton<SelectMatchCtrl>.Instance.InitData(syn.gradeReward);
            UISingleton<CurrencyResCtrl>.Instance.RefreshNum();
            UISingleton<MainMenuCtrl>.Instance.RefreshNameInfo();
            UISingleton<MainMenuCtrl>.Instance.RefreshInfo();
            UISingleton<MainMenuCtrl>.Instance.RefreshHeadInfo();
            UISingleton<UICpyLevelCtrl>.Instance.Init();

            // The whole message goes to SetLoginBuryingPoint, and the network ping flag is turned
            // on as the last step.
            CoreGame.Instance.SetLoginBuryingPoint(syn);
            CoreGame.Instance.ClientPlayerInstance.SetbNetworkPing(true);
        }

        /// <summary>
        /// Gemstone list updates that arrive outside battle are dropped; inside battle the list and
        /// its type go to GemstoneManager.
        /// </summary>
        public static void callback_syn_CreatGemstone(object obj)
        {
            if (CoreGame.Instance.InBattle() == false) { return; }
            s2c_generategemstone syn = (s2c_generategemstone)obj;
            GemstoneManager.Instance().UpdateGemstoneLst(syn.lst, syn.type);
        }

        /// <summary>
        /// Same battle gate as creation; the stone id selects the entry GemstoneManager removes.
        /// </summary>
        public static void callback_syn_DelectGemstone(object obj)
        {
            if (CoreGame.Instance.InBattle() == false) { return; }
            s2c_deletegemstone syn = (s2c_deletegemstone)obj;
            GemstoneManager.Instance().DeleteGemstoneItem(syn.stoneid);
        }

        /// <summary>
        /// A null list is ignored, and the rank data BattleCtrl holds is left as it was.
        /// </summary>
        public static void callback_syn_RefreshRanking(object obj)
        {
            s2c_updaterank syn = (s2c_updaterank)obj;
            if (syn.lst == null) { return; }
            // ToList copies the array into a new List, so BattleCtrl holds its own list, not the
            // message array.
            List<battlerankdata> data = syn.lst.ToList();
            UISingleton<BattleCtrl>.Instance.Setbattlerankdata(data);
        }

        /// <summary>
        /// Position sync runs only in battle; lastK and the payload pass unchanged to
        /// ClientNetWork.
        /// </summary>
        public static void callback_syn_pos(object obj)
        {
            if (CoreGame.Instance.InBattle() == false) { return; }
            s2c_syn_pos syn = (s2c_syn_pos)obj;

            ClientNetWork.Instance().OnRecviveUdp(syn.lastK, syn.data);//同步数据
        }

        public static void callback_syn_BattleInfo(object obj)
        {
            // The kill sound plays only when a previous info is stored and the kill count rose.
            // With 2 stored and 3 incoming it plays. With nothing stored yet, as in the first info
            // of a battle, it stays silent, as it does for an incoming count of 0.
            s2c_selfbattleinfo syn = (s2c_selfbattleinfo)obj;
            //玩家的击杀数目发生改变
            if (UISingleton<BattleCtrl>.Instance.BattleInfo != null && UISingleton<BattleCtrl>.Instance.BattleInfo.killcount < syn.killcount && syn.killcount != 0)
            {
                BattleSoundManager.Play_KillRole_Sound();
            }
            // The stored info is replaced only after the comparison, which needs the old kill
            // count.
            UISingleton<BattleCtrl>.Instance.BattleInfo = syn;
            // Score and kill display refresh in BattleCtrl, then ResurgenceCtrl's score, once the
            // new info is stored.
            UISingleton<BattleCtrl>.Instance.RefreshScoreAndKilloNum();
            UISingleton<ResurgenceCtrl>.Instance.RefreshScore();
        }

        /// <summary>
        /// This handler and the two below take their message and do nothing.
        /// </summary>
        public static void callback_generatebuffrect(object obj)
        {
        }

        public static void callback_deletebuffrect(object obj)
        {
        }

        public static void callback_deletebuff(object obj)
        {
        }

        /// <summary>
        /// Passes the buff value on only when the client is in battle and game logic exists. User
        /// id, buff id and value then go to DealBuffValue.
        /// </summary>
        public static void callback_dealbuffvalue(object obj)
        {
            if (CoreGame.Instance.InBattle() == false) { return; }
            s2c_dealtreasureboxvalue syn = (s2c_dealtreasureboxvalue)obj;

            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }

            // The message type named here carries the buff id and value for this call.
            CoreGame.Instance.GameLogicInstance.DealBuffValue(syn.userid, syn.id, syn.value);
        }

        /// <summary>
        /// Enters a battle: records room, mode, map and level, runs EnterBattle, applies car data,
        /// opens UDP to the battle address, and starts the scene load, whose completion lands in
        /// loadBattleSceneFinishCallBack.
        /// </summary>
        public static void callback_enterbattle(object obj)
        {
            s2c_enterbattle syn = (s2c_enterbattle)obj;

            // The ushort cast keeps only the low 16 bits of roomid; for example 70000 becomes
            // 4464.
            CoreGame.Instance.RoomID = (ushort) syn.roomid ;
            CoreGame.Instance.GameMode = (battletype)syn.roomtype;
            // LastGameMode is set along with GameMode; callback_syn_playerinfo resets it to NONE
            // on login.
            CoreGame.Instance.LastGameMode = (battletype)syn.roomtype;
            CoreGame.Instance.MapID = syn.mapid;

            UISingleton<BattleCtrl>.Instance.LevelID = syn.levelid;

            // EnterBattle runs before the game-logic check below, so car data is applied only if
            // game logic exists once EnterBattle returns.
            CoreGame.Instance.EnterBattle();

            if (CoreGame.Instance.GameLogicInstance != null)
                CoreGame.Instance.GameLogicInstance.InitCarData(syn.lst);

            // MyNetWork gets the 16-bit CoreGame.RoomID, not the raw message field.
            MyNetWork.SetRoomID(CoreGame.Instance.RoomID);

            // Same address round-trip as at login; a value that is not an address throws before
            // UDP or the scene load start.
            string sIP = IPAddress.Parse(syn.ip.ToString()).ToString();
            MyNetWork.ConnectUDP(sIP, syn.port);

            // The scene load is started last, after the UDP link has been requested.
            SceneMgr.Instance.LoadToBattleScene(loadBattleSceneFinishCallBack, null);
        }

        /// <summary>
        /// Runs when the battle scene is loaded. If a special exit came in during the load, it
        /// shows the exit prompt and stops, without marking the load finished or initialising game
        /// logic. Otherwise it sets the finished flag, which callback_exitroom_special reads, and
        /// then runs Init on game logic when that exists.
        /// </summary>
        private static void loadBattleSceneFinishCallBack(ParamData _paramData)
        {
            if (CoreGame.Instance._bSpecialExit)
            {
                UISingleton<MessageCtrl>.Instance.Show(1018, TimeOutCallback_2, UIMessageType.OKBtn);
                return;
            }
            // The flag is set before the game-logic null check, so the load counts as finished
            // even when there is no game logic to initialise.
            CoreGame.Instance._bLoadBattleSceneFinish = true;
            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }

            CoreGame.Instance.GameLogicInstance.Init();
        }

        /// <summary>
        /// Prompt callback for an exit that came during loading. It ignores bOK and schedules
        /// CoreGame.SpecialExit as a timed event with argument 2, where TimeOutCallback_1 calls it
        /// at once.
        /// </summary>
        public static void TimeOutCallback_2(bool bOK)
        {
            EventMgr.Instance.PushTimeEvent(CoreGame.Instance.SpecialExit, null, 2);
        }

        /// <summary>
        /// Starts the match clock. Without game logic it returns before GameLimit is written;
        /// otherwise GameLimit is set before StartGame and SetFindshTime run.
        /// </summary>
        public static void callback_syn_starttime(object obj)
        {
            s2c_syn_starttime syn = (s2c_syn_starttime)obj;
            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }
            // The seconds value is cast to int for BattleCtrl.GameLimit.
            UISingleton<BattleCtrl>.Instance.GameLimit = (int)syn.second;
            CoreGame.Instance.GameLogicInstance.StartGame();
            UISingleton<BattleCtrl>.Instance.SetFindshTime();
        }

        public static void callback_syn_exitbattle(object obj)
        {
            s2c_exitbattle syn = (s2c_exitbattle)obj;
            // ExitBattle gets the user id from the message and does the whole exit.
            CoreGame.Instance.ExitBattle(syn.userid);
        }

        /// <summary>
        /// Health and mana update in battle: the target's hp, mp, buff flag and crit flag go to
        /// UpdateCarLiftData, and then the same target and hp go to SetSelfBlast.
        /// </summary>
        public static void callback_syn_updateblood(object obj)
        {
            if (CoreGame.Instance.InBattle() == false) { return; }
            s2c_updateblood syn = (s2c_updateblood)obj;

            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }

            CoreGame.Instance.GameLogicInstance.UpdateCarLiftData(syn.taget_userid, syn.vauleHp, syn.valueMp, syn.isBuff, syn.crit);
			// SetSelfBlast runs after the health data is applied, with the same target id and hp
			// value.
			CoreGame.Instance.GameLogicInstance.SetSelfBlast(syn.taget_userid, syn.vauleHp);
        }

        /// <summary>
        /// Death handling. For the client's own player it may open resurgence and always runs
        /// resource clean-up; after that, CarDie runs for the dying car, own car included, when
        /// game logic exists.
        /// </summary>
        public static void callback_syn_die(object obj)
        {
            s2c_player_die data = (s2c_player_die)obj;

            if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(data.userid))
            {
                //当前车是最后一辆车，且没有胜利
                if (UISingleton<BattleCtrl>.Instance.BCopyLastCar())
                {
                    // The resurgence window opens only when BattleCtrl reports the last-car case.
                    UISingleton<ResurgenceCtrl>.Instance.OpenResurgence(data);
                }
                // Clean-up runs on the own player's death whether or not the resurgence window
                // opened.
                CleanUnUsedResources.dealclean();
            }
            // The own-player branch above does not need game logic; only CarDie below does.
            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }
            CoreGame.Instance.GameLogicInstance.CarDie(data.userid);
        }

        /// <summary>
        /// Revive, buff effect, shop, owned-car and buy-car messages are accepted here and ignored;
        /// callback_syn_resurrection does the revival work.
        /// </summary>
        public static void callback_syn_realive(object obj)
        {

        }

        public static void callback_syn_playbuffeffect(object obj)
        {
          
        }

        public static void callback_syn_shopinfo(object obj)
        {
           
        }
        public static void callback_syn_possesscar(object obj)
        {
            
        }

        public static void callback_syn_buycar(object obj)
        {
            
        }

        /// <summary>
        /// Sets the car sent into battle: the car id is stored on the player before
        /// MyPersonalCarCtrl is told it succeeded.
        /// </summary>
        public static void callback_syn_gobattler(object obj)
        {
            syn_car_out syn = (syn_car_out) obj;

            CoreGame.Instance.ClientPlayerInstance.SetCarID(syn.carid);
            UISingleton<MyPersonalCarCtrl>.Instance.OnGobattleSucceed(syn);
        }

        public static void callback_syn_highscore(object obj)
        {
            
        }

        /// <summary>
        /// Task update routing: with no achievement view open the data is stored and the window
        /// opened; with the view open, only the task item is refreshed.
        /// </summary>
        public static void callback_syn_updatetask(object obj)
        {
            s2c_updatetask syn = (s2c_updatetask)obj;

            if (UISingleton<AchievementCtrl>.Instance.m_UIAchievementView == null)
            {
                UISingleton<AchievementCtrl>.Instance.SetData_Task(syn.data);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIAchievement);
            }
            else
            {
                UISingleton<AchievementCtrl>.Instance.RefreshTaskItem(syn.data);
            }
        }

        /// <summary>
        /// Achievement routing depends on the item list, not the view. With a non-empty list one
        /// item is refreshed; with a null or empty list the data is stored and the list rebuilt
        /// from it.
        /// </summary>
        public static void callback_syn_updateachievement(object obj)
        {
            s2c_updateachievement syn = (s2c_updateachievement)obj;

            if (UISingleton<AchievementCtrl>.Instance.m_AchievementItemLst != null && UISingleton<AchievementCtrl>.Instance.m_AchievementItemLst.Count > 0)
            {
                UISingleton<AchievementCtrl>.Instance.RefreshAchieItem(syn.data);
            }
            else
            {
                UISingleton<AchievementCtrl>.Instance.SetData_Achie(syn.data);
                UISingleton<AchievementCtrl>.Instance.UpdateAchievementLst(syn.data);
            }
        }

        /// <summary>
        /// Red-dot state arrives as one bit mask. Main menu and friends get the raw value, and the
        /// raw value is kept in GlobalFunc._redState. Each of five bits then switches one dot on or
        /// off.
        /// </summary>
        public static void callback_syn_reddot(object obj)
        {
            s2c_reddot syn = (s2c_reddot)obj;

            int red = syn.reddotcount;

            UISingleton<MainMenuCtrl>.Instance.ShowReddot(red);
            UISingleton<FriendsCtrl>.Instance.ShowReddot(red);
            GlobalFunc._redState = red;

            // For example, a mask of 2050, which is 2048 + 2, turns on the task dot and the growth
            // dot and turns off the achievement, lucky and component dots. Each bit either sets or
            // clears its dot, so a dot left off a message is cleared.
            if(UISingleton<AchievementCtrl>.Instance != null)
            {
                //成就:
                if ((red & 1) != 0)
                {
                    UISingleton<AchievementCtrl>.Instance.SetAchieRedDot(true);
                }
                else
                {
                    UISingleton<AchievementCtrl>.Instance.SetAchieRedDot(false);
                }

                //任务:
                if ((red & 2) != 0)
                {
                    UISingleton<AchievementCtrl>.Instance.SetTaskRedDot(true);
                }
                else
                {
                    UISingleton<AchievementCtrl>.Instance.SetTaskRedDot(false);
                }

                //大转盘:
                if ((red & 64) != 0)
                {
                    UISingleton<MaterialShopCtrl>.Instance.SetLuckyRedDot(true);
                }
                else
                {
                    UISingleton<MaterialShopCtrl>.Instance.SetLuckyRedDot(false);
                }

                // Bit 512 drives the component dot in MaterialShopCtrl.
                if ((red & 512) != 0)
                {
                    UISingleton<MaterialShopCtrl>.Instance.SetComponentRedDot(true);
                }
                else
                {
                    UISingleton<MaterialShopCtrl>.Instance.SetComponentRedDot(false);
                }

                //成长豪礼红点   
                if ((red & 2048) != 0)
                {
                    UISingleton<ActivityCtrl>.Instance.SetGrowupgoodRedDot(true);
                }
                else
                {
                    UISingleton<ActivityCtrl>.Instance.SetGrowupgoodRedDot(false);
                }
            }
        }

        /// <summary>
        /// Currency push: diamond, gold and badge are stored before the currency display and the
        /// rank list's badge count refresh.
        /// </summary>
        public static void callback_syn_playertoken(object obj)
        {
            s2c_player_token syn = (s2c_player_token)obj;

            CoreGame.Instance.ClientPlayerInstance.SetDiamond(syn.diamond);
            CoreGame.Instance.ClientPlayerInstance.SetGold(syn.gold);
            CoreGame.Instance.ClientPlayerInstance.SetBadge(syn.badge);

            UISingleton<CurrencyResCtrl>.Instance.RefreshNum();
            //排行榜金牌数量更新
            UISingleton<RanklistCtrl>.Instance.Setbadgecount();
        }

        /// <summary>
        /// Revives a car at the position and angle the server gives; dropped without game logic.
        /// </summary>
        public static void callback_syn_resurrection(object obj)
        {
            syn_realive syn = (syn_realive)obj;

            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }

            CoreGame.Instance.GameLogicInstance.Resurrection(syn.userid, syn.pos_x, syn.pos_y, syn.pos_z, syn.angle);
        }

        /// <summary>
        /// Rank list data goes straight into an open rank view, or is stored through SetData for
        /// when the view opens. No window is opened here.
        /// </summary>
        public static void callback_syn_Rank_curr_leaderboard(object obj)
        {
            s2c_ranklistdata syn = (s2c_ranklistdata)obj;

            if (UISingleton<RanklistCtrl>.Instance.m_UIRanklistView != null)
            {
                UISingleton<RanklistCtrl>.Instance.ReceiveRankData(syn);
            }
            else
            {
                UISingleton<RanklistCtrl>.Instance.SetData(syn);
            }
        }

        /// <summary>
        /// Last-season rank reward results go to RanklistCtrl whether or not its view is open.
        /// </summary>
        public static void callback_syn_Rank_last_receiveaward(object obj)
        {
            s2c_rank_last_receiveaward syn = (s2c_rank_last_receiveaward)obj;

            UISingleton<RanklistCtrl>.Instance.ReceiveRankaward(syn);
        }

		/// <summary>
		/// Rename result: the rename count and new name are stored first, then the player-info
		/// display and main menu name are refreshed.
		/// </summary>
		public static void callback_syn_rename(object obj)
		{
			s2c_rename syn = (s2c_rename)obj;

			CoreGame.Instance.ClientPlayerInstance.SetChangenamecount(syn.changenamecount);
			CoreGame.Instance.ClientPlayerInstance.SetName(syn.name);
			if (UISingleton<PlayerInfoCtrl>.Instance != null)
			{
                UISingleton<PlayerInfoCtrl>.Instance.UpdatePlayerName(syn.name);
			}
			UISingleton<MainMenuCtrl>.Instance.RefreshNameInfo();
		}

		/// <summary>
		/// Head change: the player-info icon refreshes only when that controller exists. The head
		/// id is stored on the player and the main menu head refreshed either way.
		/// </summary>
		public static void callback_syn_changehead(object obj)
		{
			s2c_changehead syn = (s2c_changehead)obj;

			if (UISingleton<PlayerInfoCtrl>.Instance != null)
			{
				UISingleton<PlayerInfoCtrl>.Instance.UpdatePlayerIcon(syn.id);
				CoreGame.Instance.ClientPlayerInstance.SetHeadID(syn.id);
			}

            CoreGame.Instance.ClientPlayerInstance.SetHeadID(syn.id);

            UISingleton<MainMenuCtrl>.Instance.RefreshHeadInfo();
		}

        /// <summary>
        /// Collision-destruction and ping messages are accepted and ignored.
        /// </summary>
        public static void callback_syn_delcollisiondestruction(object obj)
        {

        }

        public static void callback_syn_ping(object obj)
        {
           
        }
        //选择赛车和角色
        public static void callback_syn_choose_car(object obj)
        {
            // The role and car choice passes unchanged to RoleCarSelectCtrl.
            s2c_choose_car syn = (s2c_choose_car)obj;

            UISingleton<RoleCarSelectCtrl>.Instance.ReceiveRoleCarData(syn);
        }

        /// <summary>
        /// Treasure-box value messages are ignored here; buff values go through
        /// callback_dealbuffvalue.
        /// </summary>
        public static void callback_syn_dealtreasurebox_value(object obj)
        {
            
        }

        public static void callback_syn_updatetreasureboxlst(object obj)
        {
            // Treasure box list changes carry a type that TreasureBoxManager uses with the items;
            // there is no battle or game-logic gate.
            s2c_updatetreasureboxlst syn = (s2c_updatetreasureboxlst)obj;

            TreasureBoxManager.Instance().UpdateTreasureBoxLst(syn.item, syn.type);
        }

        /// <summary>
        /// Matchmaking player list: an open matching view is refreshed, otherwise the data is
        /// stored and the view opened through MatchingCtrl.
        /// </summary>
        public static void callback_syn_match_players(object obj)
        {
            s2c_match_players syn = (s2c_match_players)obj;
            if (UISingleton<MatchingCtrl>.Instance.m_UIMatchingView != null)
            {
                UISingleton<MatchingCtrl>.Instance.RefreshView(syn);
            }
            else
            {
                UISingleton<MatchingCtrl>.Instance.SetData(syn);
                UISingleton<MatchingCtrl>.Instance.OpenView(UIASSETS_ID.UIMatchingView);
            }
        }

        /// <summary>
        /// The team PK state is stored on BattleCtrl before it refreshes its display.
        /// </summary>
        public static void callback_syn_teampk(object obj)
        {
            syn_teampk syn = (syn_teampk)obj;
            UISingleton<BattleCtrl>.Instance.Teampk = syn;
            UISingleton<BattleCtrl>.Instance.RefreshTeampk();
        }

        /// <summary>
        /// Starting and removing a treasure box effect share DealBuffEffectAndState; true here
        /// plays it and false in the next handler removes it.
        /// </summary>
        public static void callback_play_treasurebox_effect(object obj)
        {
            s2c_playtreasurebox_effect syn = (s2c_playtreasurebox_effect)obj;
            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }
            CoreGame.Instance.GameLogicInstance.DealBuffEffectAndState(syn.id, syn.userid, true);
        }

        public static void callback_del_treasurebox_effect(object obj)
        {
            s2c_deltreasurebox_effect syn = (s2c_deltreasurebox_effect)obj;

            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }
            CoreGame.Instance.GameLogicInstance.DealBuffEffectAndState(syn.id, syn.userid, false);
        }

        /// <summary>
        /// Removes a treasure box entity by id, with no game-logic gate.
        /// </summary>
        public static void callback_del_treasurebox_enity(object obj)
        {
            s2c_deltreasurebox_enity syn = (s2c_deltreasurebox_enity)obj;
            TreasureBoxManager.Instance().RemoveItem(syn.id);
        }

        /// <summary>
        /// Meteorite scene effect. A null or empty item list is dropped before the type is looked
        /// at, so the preload branch with its count is skipped as well when no items arrive.
        /// </summary>
        public static void callback_syn_scene_effect_meteorite(object obj)
        {
            s2c_syn_sceneeffect_meteorite syn = (s2c_syn_sceneeffect_meteorite)obj;

            if(syn.items == null || syn.items.Length == 0)
            {
                return;
            }

            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }

            // 魂斗罗地图
            if (syn.type == 0)
            {
                CoreGame.Instance.GameLogicInstance._battletraps.ShowTips();
                CoreGame.Instance.GameLogicInstance._battletraps.addMeteorite(syn.items);
            }
            else
            {
                // The count is cast to int for Preloading.
                CoreGame.Instance.GameLogicInstance._battletraps.Preloading((int)syn.count);
            }
        }

        /// <summary>
        /// Skill release and skill hit both pass their ids to game logic and are dropped when game
        /// logic is null.
        /// </summary>
        public static void callback_syn_release_skill(object obj)
        {
            s2c_syn_release_skill syn = (s2c_syn_release_skill)obj;

            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }

            CoreGame.Instance.GameLogicInstance.UseSkill(syn.userid, syn.skillid, syn.slotid);
        }

        public static void callback_syn_beattack(object obj)
        {
            s2c_syn_beattack syn = (s2c_syn_beattack)obj;

            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }

            CoreGame.Instance.GameLogicInstance.BeAttack(syn.userid, syn.skillid);
        }

        /// <summary>
        /// The guide tip message passes whole to UITipGuidanceMgr.
        /// </summary>
        public static void callback_syn_guide_tips(object obj)
        {
            s2c_syn_guide_tips syn = (s2c_syn_guide_tips)obj;

            UITipGuidanceMgr.Instance.ReceiveTipsGuide(syn);
        }
        /// <summary>
        /// 段位
        /// </summary>
        /// <param name="obj"></param>
        public static void callback_syn_duan(object obj)
        {
            // The rank-up check reads the stored rank before it is overwritten: with 2 stored and
            // 3 incoming the flag and tip timer are set; with 3 or fewer incoming nothing is
            // flagged. Rank and score are stored in either case.
            s2c_syn_duan syn = (s2c_syn_duan)obj;      //段位信息

            if (CoreGame.Instance.ClientPlayerInstance.thisSeasonDuan < syn.duan)
            {
                UISingleton<MainMenuCtrl>.Instance.IsDuanUpdate = true;
                UISingleton<MainMenuCtrl>.Instance.SetTipTime(true);
            }
            CoreGame.Instance.ClientPlayerInstance.SetthisSeasonDuan(syn.duan); //段位
            CoreGame.Instance.ClientPlayerInstance.SetthisSeasonScore(syn.score); //分数
            UISingleton<MainMenuCtrl>.Instance.RefreshInfo();
        }
        /// <summary>
        /// 刷新朋友列表信息
        /// </summary>
        /// <param name="obj"></param>
        public static void callback_s2c_syn_friends(object obj)
        {
            // Friend list update. The list is first ordered by online state, highest first. Tag 0
            // also updates the friend data store and the friend-battle state. The list is then
            // sent to the friend UI that GlobalDataMgr.m_eFriendsUIType names, and to the chat
            // view when that is open.
            s2c_syn_friends p = (s2c_syn_friends)obj;
            if (p.infoss != null)
            {
                // The exchange sort works in place on the message array. After pass i, slot i
                // holds the largest remaining onlineState. For example, states 0,2,1 become 2,0,1
                // after the first pass and 2,1,0 after the second. Equal states are not swapped,
                // but their order can still shift through other swaps.
                for (int i = 0; i < p.infoss.Length; i++)
                {
                    for (int j = i; j < p.infoss.Length; j++)
                    {
                        if (p.infoss[i].onlineState < p.infoss[j].onlineState)
                        {
                            stFrindInfo data = p.infoss[i];
                            p.infoss[i] = p.infoss[j];
                            p.infoss[j] = data;
                        }
                    }
                }

            }
            // The friend data store is updated only for tag 0, before any routing by UI type.
            if (p.tag == 0)
            {
                UISingleton<FriendDataCtrl>.Instance.SetFriendsInfo(p);
            }
            // The UI type is set by callback_syn_roominfo, so room and entertainment screens
            // receive the list this way.
            if (GlobalDataMgr.Instance.m_eFriendsUIType == eFriendsUIType.RoomMatching)
            {
                UISingleton<RoomMatchingCtrl>.Instance.RefreshFriends(p);
            }
            else if (GlobalDataMgr.Instance.m_eFriendsUIType == eFriendsUIType.Entertainment)
            {
                UISingleton<EntertainmentModeCtrl>.Instance.OnReceiveFriends(p);
            }
            else if (GlobalDataMgr.Instance.m_eFriendsUIType == eFriendsUIType.FriendsView)
            {
                // In the friends view case an open view receives the list; otherwise the messages
                // are stored and the friends window opened.
                if (UISingleton<FriendsCtrl>.Instance.m_FriendsView != null)
                {
                    UISingleton<FriendsCtrl>.Instance.Receive(p);
                }
                else
                {
                    UISingleton<FriendsCtrl>.Instance.SetMsgs(p);
                    UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIFriendsView);
                }
                //如果是更新好友对战
                if (p.tag == 0)
                {
                    UISingleton<FriendsCtrl>.Instance.UpdateFriendToBattleFinish(p);
                }
            }
            else if(GlobalDataMgr.Instance.m_eFriendsUIType == eFriendsUIType.GetFriendToBattle)
            {
                // For the friend-battle type no view is refreshed; only a tag-0 list finishes the
                // friend-battle update.
                if (p.tag == 0)
                {
                    UISingleton<FriendsCtrl>.Instance.UpdateFriendToBattleFinish(p);
                }
            }
            // Chat gets the list independently of the UI type routing above.
            if (UISingleton<ChatCtrl>.Instance.m_UIChatView != null)
            {
                UISingleton<ChatCtrl>.Instance.RefreshFriends(p);
            }
        }

        public static void callback_syn_battletips(object obj)
        {
            // Battle tips, gated on game logic: type 0 goes to BattleCtrl with its three params,
            // type 1 floats buff text over a car, and type 2 and other values do nothing.
            s2c_syn_battletips p = (s2c_syn_battletips)obj;
            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }
            if (p.type == 0)
            {
                UISingleton<BattleCtrl>.Instance.PlayBattleTips(p.param1, p.param2, p.param3);
            }
            else if (p.type == 1)
            {
                // For type 1, param1 is the car's user id and param2 the buff id.
                BuffData buffdata = SingletonTable<BuffDataManager>.Instance.GetItem(p.param2);
                CarEventLogic car = CoreGame.Instance.GameLogicInstance.GetCar(p.param1);
                // No text is shown when the car is unknown or its entity has no transform.
                if (car == null || car.CarData.entity.transform == null)
                {
                    return;
                }
                // When the buff is not in the table, the text stays empty and the type stays 0,
                // which takes the else branch with style 2.
                int bufftype = 0;
                string buffDesc = string.Empty;
                Transform cartran = null;
                if (buffdata != null)
                {
                    buffDesc = buffdata.dscr;
                    bufftype = buffdata.type;
                }
                if (car != null)
                {
                    cartran = car.CarData.entity.transform;
                }
                // Buff type 1 uses text style 1; every other type, 0 for a missing buff included,
                // uses style 2.
                if (bufftype == 1)
                {
                    FlutterCharacter.Instance.AddText(cartran, 0f, buffDesc, 1, 1);
                }
                else
                {
                    FlutterCharacter.Instance.AddText(cartran, 0f, buffDesc, 2, 1);
                }


            }
            else if (p.type == 2)
            {

            }
        }
        /// <summary>
        /// 创建数据
        /// </summary>
        /// <param name="obj"></param>
        public static void callback_syn_roominfo(object obj)
        {
            // Room info. Mode 0 selects room matching and any other mode selects entertainment.
            // Either way the choice is recorded in GlobalDataMgr.m_eFriendsUIType first, and later
            // friend lists and the room-exit handler route by it.
            s2c_roominfo p = (s2c_roominfo)obj;
            if (p.mode == 0)//房间匹配
            {
                GlobalDataMgr.Instance.m_eFriendsUIType = eFriendsUIType.RoomMatching;
                // With no room-matching view open the data is stored and the view opened; with one
                // open the room is refreshed in place.
                if (UISingleton<RoomMatchingCtrl>.Instance.m_UIRoomMatchingView == null)
                {
                    UISingleton<RoomMatchingCtrl>.Instance.SetData(p);
                    UISingleton<RoomMatchingCtrl>.Instance.OpenView(UIASSETS_ID.UIRoomMatchingView);
                }
                else
                {
                    UISingleton<RoomMatchingCtrl>.Instance.RefreshRoom(p);
                }


            }
            else
            {
                GlobalDataMgr.Instance.m_eFriendsUIType = eFriendsUIType.Entertainment;
                UISingleton<EntertainmentModeCtrl>.Instance.OnReceiveRoomInfo(p);
            }
        }

        public static void callback_syn_be_invited(object obj)
        {
            // Invitation: the room id and inviter id are stored first, so they are kept even when
            // the prompt is suppressed during battle or matching.
            s2c_beinvited p = (s2c_beinvited)obj;

            GlobalDataMgr.Instance._roomID = p.roomid;
            GlobalDataMgr.Instance._inviteID = p.info.userid;
            if (CoreGame.Instance.InBattle() || UISingleton<MatchingCtrl>.Instance.bMatching == true) { return; }
            // An open prompt is refreshed with the new invite; otherwise a prompt is opened with
            // the invite wrapped in ParamData.
            if (UISingleton<RoomPromptboxCtrl>.Instance.m_RoomPromptboxView == null)
            {
                UISingleton<RoomPromptboxCtrl>.Instance.SetData(new ParamData(0, p, 0, string.Empty));
                UISingleton<RoomPromptboxCtrl>.Instance.OpenView(UIASSETS_ID.UIRoomPromptboxView);
            }
            else
            {
                UISingleton<RoomPromptboxCtrl>.Instance.SetRefresh(p);
            }
        }

        public static void callback_syn_invite_response(object obj)
        {
            s2c_inviteresponse p = (s2c_inviteresponse)obj;
            // Shows message 36 with the responder's name, with no buttons.
            UISingleton<MessageCtrl>.Instance.Show(p.name, 36, UIMessageType.none);
        }

        public static void callback_syn_exitroom_callback(object obj)
        {
            // Room exit closes the view that matches the recorded UI type and then shows message
            // 35; for any other UI type only the message is shown.
            if (GlobalDataMgr.Instance.m_eFriendsUIType == eFriendsUIType.RoomMatching)
            {
                UISingleton<RoomMatchingCtrl>.Instance.CloseView();
            }
            else if (GlobalDataMgr.Instance.m_eFriendsUIType == eFriendsUIType.Entertainment)
            {
                UISingleton<EntertainmentModeCtrl>.Instance.CloseView(false);
            }
            UISingleton<MessageCtrl>.Instance.Show(35, UIMessageType.none);
        }
        public static void callback_syn_exp(object obj)
        {
            // Experience update: the car's exp and level are written for any known car, and the
            // level display is refreshed only for the client's own player. Without game logic
            // nothing is applied.
            s2c_updateexp p = (s2c_updateexp)obj;

            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }

            // An unknown car is skipped, but the own-player refresh below still runs.
            CarEventLogic car = CoreGame.Instance.GameLogicInstance.GetCar(p.userid);
            if (car != null)
            {
                car.CarData.exp = p.exp;
                car.CarData.level = p.level;
            }
            // 显示自己经验
            if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(p.userid))
            {
                UISingleton<BattleCtrl>.Instance.RefreshLV();
            }
        }
        /// <summary>
        /// Skill update after a box pickup: for the own player BattleCtrl plays it and the handler
        /// ends. For a car run by this client's AI, per bOneselfAI, the skill goes through
        /// SetSkillId3. Other cars are ignored.
        /// </summary>
        public static void callback_syn_skills(object obj)
        {
            s2c_updateskill p = (s2c_updateskill)obj;
            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }
            
            // Unknown cars are dropped before the own-player check, so the own player needs a car
            // in game logic for BattleCtrl to be told.
            CarEventLogic car = CoreGame.Instance.GameLogicInstance.GetCar(p.userid);
            if (car == null)
            {
                return;
            }
            if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(p.userid))
            {
                UISingleton<BattleCtrl>.Instance.OnPlayEatBoxSkill(p.skill);
                return;
            }
            if (CoreGame.Instance.ClientPlayerInstance.bOneselfAI(car.CarData.ai, car.CarData.ownerid))
            {
                car.m_CarSkillOperationMgr.SetSkillId3(p.skill);
            }
            
        }

        /// <summary>
        /// Skill selection messages are ignored.
        /// </summary>
        public static void callback_syn_selectskill(object obj)
        {
        }

        /// <summary>
        /// Attribute sync: speed, max hp and max mp go straight into CarData, and bullet hurt
        /// range, skill attack range, skill cooldown and sprint range go through the car's setters.
        /// Dropped when game logic or the car is missing.
        /// </summary>
        public static void callback_syn_attrs(object obj)
        {
            s2c_syn_attrs p = (s2c_syn_attrs)obj;
            
            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }

            CarEventLogic car = CoreGame.Instance.GameLogicInstance.GetCar(p.userid);
            if (car == null)
            {
                return;
            }

            // 判断其他属性是否进行同步(直接赋给CarData，原来就同步了)
            car.CarData.basespeed = p.Speed;
            car.CarData.maxhp = p.maxHP;
            car.CarData.maxmp = p.maxMP;

            car.SetBulletHurtRange(p.BulletHurtRange);
            car.SetSkillAttackRange(p.SkillAttackRange);
            car.SetSkillCDTime(p.SkillCDTime);
            car.SetSprintRange(p.SprintRange);
           
        }

        public static void callback_syn_mails(object obj)
        {
            // Mail messages map one to one onto MailLogic: full list update, add one, delete by
            // id, and change the state of one mail by id.
            s2c_syn_mails p = (s2c_syn_mails)obj;

            MailLogic.Instance.UpdateMailData(p.items);
        }

        public static void callback_syn_new_mail(object obj)
        {
            s2c_syn_new_mail p = (s2c_syn_new_mail)obj;

            MailLogic.Instance.AddMailData(p.item);
        }

        public static void callback_syn_del_mail(object obj)
        {
            s2c_syn_del_mail p = (s2c_syn_del_mail)obj;

            MailLogic.Instance.DeleteMailData(p.id);
        }

        public static void callback_syn_mail_state(object obj)
        {
            s2c_syn_mail_state p = (s2c_syn_mail_state)obj;

            MailLogic.Instance.ChangeMailData(p.mailID, p.state);
        }

        /// <summary>
        /// Ball position sync, gated on game logic. Type 2 updates the sepak takraw ball through
        /// the traps. Type 1 moves a time bomb unless the position came from the client's own
        /// player or one of its own AI cars, which this client already moves. Other types are
        /// ignored.
        /// </summary>
        public static void callback_syn_boom_ball_pos(object obj)
        {
            s2c_syn_boom_ball_pos p = (s2c_syn_boom_ball_pos)obj;

            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }

            // 藤球
            if (p.type == 2)
            {
                CoreGame.Instance.GameLogicInstance._battletraps.UpdateSepaTakrawPos(p);
                return;
            }

            if (p.type == 1)
            {
                //客户端用户自己忽略
                if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(p.userid))
                {
                    return;
                }
                //AI玩家忽略
                CarEventLogic car = CoreGame.Instance.GameLogicInstance.GetCar(p.userid);
                if (car != null && CoreGame.Instance.ClientPlayerInstance.bOneselfAI(car.CarData.ai, car.CarData.ownerid))
                {
                    return;
                }
                // Only x and z are passed on; the bomb is addressed by the message id.
                TimeBombLogic.Instance.RecPos(p.id, p.x, p.z);
                return;
            }
        }

        /// <summary>
        /// Ground-ball and cane-ball data pass whole to the battle traps when game logic exists.
        /// </summary>
        public static void callback_syn_roll_ball(object obj)
        {
            s2c_syn_roll_ball p = (s2c_syn_roll_ball)obj;

            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }

            CoreGame.Instance.GameLogicInstance._battletraps.ReceiveGroundBallData(p);
        }

        public static void callback_syn_cane_ball(object obj)
        {
            s2c_syn_cane_ball p = (s2c_syn_cane_ball)obj;

            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }

            CoreGame.Instance.GameLogicInstance._battletraps.ReceiveSepaTakrawData(p);
        }

        /// <summary>
        /// Tornado creation builds one Vector3 per item with y fixed at 0, so only the x and z from
        /// the server count. There is no game-logic or battle gate.
        /// </summary>
        public static void callback_syn_cyclone(object obj)
        {
            s2c_syn_cyclone p = (s2c_syn_cyclone)obj;

            List<Vector3> list = new List<Vector3>();

            for(int i = 0; i < p.items.Length;i++)
            {
                // For example, an item with x 3 and z -2 becomes (3, 0, -2).
                Vector3 vec = new Vector3(p.items[i].x,0.0f,p.items[i].z);
                list.Add(vec);
            }
            TornadoLogic.Instance.Create(list);
        }

        /// <summary>
        /// Time bomb lifecycle: create by owner and bomb id, attach to a user, then explode, where
        /// ChangeState takes only the bomb id.
        /// </summary>
        public static void callback_syn_time_bomb(object obj)
        {
            s2c_syn_time_bomb p = (s2c_syn_time_bomb)obj;
            TimeBombLogic.Instance.Create(p.userid, p.bombid);
        }

        public static void callback_syn_timebomb_attach(object obj)
        {
            s2c_timebomb_attach p = (s2c_timebomb_attach)obj;
            TimeBombLogic.Instance.OnTimebombAttach(p.userid, p.bombid);
        }

        public static void callback_syn_timebomb_explode(object obj)
        {
            s2c_syn_timebomb_explode p = (s2c_syn_timebomb_explode)obj;

            TimeBombLogic.Instance.ChangeState(p.bombid);
        }

        /// <summary>
        /// Trip messages are ignored.
        /// </summary>
        public static void callback_syn_enable_trip(object obj)
        {
            
        }

        /// <summary>
        /// Cane-ball deletion and bubble enter or delete pass whole to the battle traps when game
        /// logic exists; plain bubble messages are ignored.
        /// </summary>
        public static void callback_syn_delete_caneball(object obj)
        {
            syn_delete_caneball data = (syn_delete_caneball)obj;

            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }

            CoreGame.Instance.GameLogicInstance._battletraps.OnDeleteSepaTakraw(data);
        }

        public static void callback_syn_bubble(object obj)
        {
           
        }

        public static void callback_syn_enter_bubble(object obj)
        {
            syn_enter_bubble syn = (syn_enter_bubble)obj;
            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }

            CoreGame.Instance.GameLogicInstance._battletraps.ReceiveEnterBubble(syn);
        }

        public static void callback_syn_delete_bubble(object obj)
        {
            syn_delete_bubble syn = (syn_delete_bubble)obj;

            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }

            CoreGame.Instance.GameLogicInstance._battletraps.ReceiveDeleteBubble(syn);
        }

        /// <summary>
        /// Owned cars: stored on the player first, then pushed to the parts shop, personal car and
        /// car shop controllers.
        /// </summary>
        public static void callback_my_car(object obj)
        {
            s2c_syn_my_car syn = (s2c_syn_my_car)obj;

            if (syn != null && syn.cars != null)//解决了第一次登陆没有收到协议时的错误
            {
                CoreGame.Instance.ClientPlayerInstance.SetCars(syn.cars);
                UISingleton<PartsShopCtrl>.Instance.MyCar(syn.cars);
                UISingleton<MyPersonalCarCtrl>.Instance.GetMyCarInfo(syn);
                UISingleton<CarsShopCtrl>.Instance.GetMyCarInfo(syn);
            }

        }

        /// <summary>
        /// Materials are stored on the player before the material shop, car shop, skill level-up
        /// and car level-up UIs refresh.
        /// </summary>
        public static void callback_my_materail(object obj)
        {
            s2c_syn_my_material syn = (s2c_syn_my_material)obj;

            CoreGame.Instance.ClientPlayerInstance.SetMaterials(syn.materials);
            UISingleton<MaterialShopCtrl>.Instance.RefreshMaterial();
            UISingleton<CarsShopCtrl>.Instance.OnRefreshMaterial();
            UISingleton<UICarSkillLevelUpCtrl>.Instance.OnSetCurrSkillID();
            UISingleton<UICarLevelUpCtrl>.Instance.InitData();
        }

        /// <summary>
        /// Owned fittings refresh the parts shop; a bought fitting updates it with the single new
        /// fitting.
        /// </summary>
        public static void callback_my_fitting(object obj)
        {
            s2c_syn_my_fitting syn = (s2c_syn_my_fitting)obj;
            UISingleton<PartsShopCtrl>.Instance.PartsShopRefresh(syn.fittings);
        }

        public static void callback_buy_fitting(object obj)
        {
            s2c_syn_buy_fitting syn = (s2c_syn_buy_fitting)obj;

            UISingleton<PartsShopCtrl>.Instance.BuyRefreshData(syn.fit);
        }

        /// <summary>
        /// Loading and unloading a fitting both store the updated car on the player before the
        /// parts shop shows the change.
        /// </summary>
        public static void callback_load_fitting(object obj)
        {
            s2c_syn_load_fit syn = (s2c_syn_load_fit)obj;
            CoreGame.Instance.ClientPlayerInstance.SetCar(syn.car);
            UISingleton<PartsShopCtrl>.Instance.LoadFitting(syn);
        }

        public static void callback_unload_fitting(object obj)
        {
            s2c_syn_unload_fit syn = (s2c_syn_unload_fit)obj;
            CoreGame.Instance.ClientPlayerInstance.SetCar(syn.car);
            UISingleton<PartsShopCtrl>.Instance.UnLoadFitting(syn);
        }

        /// <summary>
        /// Car level-up: the controller gets the car id, level and base hp, mp, hurt and speed cast
        /// to int. It then rebuilds its data, tells the personal car screen, and plays the level-up
        /// effect on its view.
        /// </summary>
        public static void callback_car_levelup(object obj)
        {
            s2c_syn_car_levelup syn = (s2c_syn_car_levelup)obj;

            if (UISingleton<UICarLevelUpCtrl>.Instance != null)
            {
                UISingleton<UICarLevelUpCtrl>.Instance.SetData(syn.car.carid, syn.car.level, (int)syn.car.baseHP, (int)syn.car.baseMP, (int)syn.car.baseHurt, (int)syn.car.baseSpeed);
                UISingleton<UICarLevelUpCtrl>.Instance.InitData();
                UISingleton<MyPersonalCarCtrl>.Instance.ReceiveSkillUpgrade();

                UISingleton<UICarLevelUpCtrl>.Instance.m_UICarLevelUpView.SetEffect();
            }
        }

        /// <summary>
        /// Skill level-up: the controller resets to the skill and the personal car screen is told.
        /// The skill's effecttype from the config table then picks the effect: 1 plays the normal
        /// one, 2 the special one, and any other value none.
        /// </summary>
        public static void callback_car_skill_levelup(object obj)
        {
            s2c_syn_car_skill_up syn = (s2c_syn_car_skill_up)obj;
            if (UISingleton<UICarSkillLevelUpCtrl>.Instance != null)
            {
                UISingleton<UICarSkillLevelUpCtrl>.Instance.ResetData(syn.skillid);
                UISingleton<MyPersonalCarCtrl>.Instance.ReceiveSkillUpgrade();
            }

            // The config lookup and effect choice sit outside the controller check.
            SkillConfig itemskillConfig = SingletonTable<SkillConfigManager>.Instance.GetItem(syn.skillid);
            if (itemskillConfig.effecttype == 1)
            {
                UISingleton<UICarSkillLevelUpCtrl>.Instance.m_UICarSkillLevelUpView.SetEffect();
            }
            else if (itemskillConfig.effecttype == 2)
            {
                //显示另一种特效
                UISingleton<UICarSkillLevelUpCtrl>.Instance.m_UICarSkillLevelUpView.SetEffectTeshu();
            }
            else
            {
                //不给特效
            }
        }

        /// <summary>
        /// Material shop data goes to both the car shop and the material shop controllers.
        /// </summary>
        public static void callback_material_shop(object obj)
        {
            s2c_syn_material_shop syn = (s2c_syn_material_shop)obj;

            UISingleton<CarsShopCtrl>.Instance.RefreshComponent(syn);
            UISingleton<MaterialShopCtrl>.Instance.RefreshComponent(syn);
        }

        public static void callback_convert_car(object obj)
        {
            s2c_syn_convert_car syn = (s2c_syn_convert_car)obj;

            // Car exchange results pass whole to CarExchangeCtrl.
            UISingleton<CarExchangeCtrl>.Instance.OnReceiveConvertCar(syn);
        }

        /// <summary>
        /// User level-up. The three level comparisons run before SetLevel, so they compare against
        /// the old level. With level 5 stored and 6 incoming, an open main menu shows the level-up
        /// window at once, while a closed one sets GlobalDataMgr._bUserLevelUp for later. In both
        /// cases _BeForeExp drops to 0, so the exp slider is reset.
        /// </summary>
        public static void callback_user_levelup(object obj)
        {
            s2c_syn_user_levelup syn = (s2c_syn_user_levelup)obj;

            //是否在主界面中升级最用主界面中弹出升级窗口
            if (null != UISingleton<MainMenuCtrl>.Instance.m_UIMainMenuView && syn.level > CoreGame.Instance.ClientPlayerInstance.level)
            {
                UISingleton<MainMenuCtrl>.Instance.SetGuideUserLevelUpStay(syn.level);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIUserLevelUp);
            }

            if (null == UISingleton<MainMenuCtrl>.Instance.m_UIMainMenuView && syn.level > CoreGame.Instance.ClientPlayerInstance.level)
            {
                GlobalDataMgr.Instance._bUserLevelUp = true;
            }

            //进度条增长为0
            if (syn.level > CoreGame.Instance.ClientPlayerInstance.level)
            {
                // Zeroing _BeForeExp on a level gain is what triggers ResetExpSlider below.
                GlobalDataMgr.Instance._BeForeExp = 0;
            }
            CoreGame.Instance.ClientPlayerInstance.SetExp(syn.exp);
            CoreGame.Instance.ClientPlayerInstance.SetLevel(syn.level);
            if (UISingleton<MainMenuCtrl>.Instance != null)
            {
                // With no level gain the slider is reset only if _BeForeExp was already 0.
                if (GlobalDataMgr.Instance._BeForeExp == 0)
                {
                    UISingleton<MainMenuCtrl>.Instance.ResetExpSlider();
                }
                UISingleton<MainMenuCtrl>.Instance.SetLevelAndExp();
            }

            // The role data is submitted to the SDK with the upgrade type on every level message,
            // even when the level did not rise.
            SDKCallbakcManamger.instance.submitRoleData(submitRoleDataType.upgrade);
        }

        /// <summary>
        /// Roulette results finish the lucky draw with the item ids; roulette info refreshes the
        /// material shop.
        /// </summary>
        public static void callback_roulette_item(object obj)
        {
            s2c_syn_roulette_item syn = (s2c_syn_roulette_item)obj;

            UISingleton<MaterialShopCtrl>.Instance.LuckyFinish(syn.itemids);
        }

        public static void callback_roulette_info(object obj)
        {
            s2c_syn_roulette_info syn = (s2c_syn_roulette_info)obj;

            UISingleton<MaterialShopCtrl>.Instance.Refresh(syn);

        }

        /// <summary>
        /// Battle result: the result UI is shown and the battle marked finished, then the gold-mode
        /// value is fixed. All of this is skipped without game logic.
        /// </summary>
        public static void callback_syn_battleresult(object obj)
        {
            s2c_battleresult p = (s2c_battleresult)obj;
            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }
            CoreGame.Instance.GameLogicInstance.ShowResultUI(p);
            CoreGame.Instance._bBattleFinish = true;
            UISingleton<BattleCtrl>.Instance.FixGoldModeVaule();
        }

        /// <summary>
        /// Battle rewards are stored on BattleRewardCtrl, and BattleCtrl's upgrade UI is closed.
        /// </summary>
        public static void callback_battle_reward(object obj)
        {
            s2c_battlereward p = (s2c_battlereward)obj;
            UISingleton<BattleRewardCtrl>.Instance.SetbattleRewardData(p);
            UISingleton<BattleCtrl>.Instance.CloseUpgrade();
        }

        /// <summary>
        /// Activity and festival data both go to the main menu and set CoreGame._bFirstLogin to
        /// true.
        /// </summary>
        public static void callback_activity_info(object obj)
        {
            s2c_activity_info p = (s2c_activity_info)obj;

            UISingleton<MainMenuCtrl>.Instance.SetActivityData(p);
            CoreGame.Instance._bFirstLogin = true;
        }
        public static void callback_zhongqiu_info(object obj)
        {
            s2c_zhongqiu_info p = (s2c_zhongqiu_info)obj;

            UISingleton<MainMenuCtrl>.Instance.SetZhongQiuData(p);
            CoreGame.Instance._bFirstLogin = true;
        }

        /// <summary>
        /// Special room exit: the flag is set first, so a scene load still in progress sees it in
        /// loadBattleSceneFinishCallBack and shows the prompt there. If the load has already
        /// finished, the prompt is shown here with TimeOutCallback_1.
        /// </summary>
        public static void callback_exitroom_special(object obj)
        {
            CoreGame.Instance._bSpecialExit = true;
            if (CoreGame.Instance._bLoadBattleSceneFinish)
            {
                UISingleton<MessageCtrl>.Instance.Show(1018, TimeOutCallback_1, UIMessageType.OKBtn);
            }
        }

        /// <summary>
        /// Prompt callback for an exit after loading: runs SpecialExit at once, ignoring bOK, and
        /// clears the load-finished flag so the next battle starts unloaded.
        /// </summary>
        public static void TimeOutCallback_1(bool bOK)
        {
            CoreGame.Instance.SpecialExit(null);
            CoreGame.Instance._bLoadBattleSceneFinish = false;
        }

        /// <summary>
        /// Moves control of an AI car to a new owner id when game logic exists.
        /// </summary>
        public static void callback_ai_changeowner(object obj)
        {
            s2c_AI_ChangeOwner p = (s2c_AI_ChangeOwner)obj;
            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }
            CoreGame.Instance.GameLogicInstance.ChangeOwnerAI(p.id, p.ownerID);
        }

        /// <summary>
        /// Countdown step goes to BattleCtrl; announcements go to ShowGroundMsg with their type.
        /// </summary>
        public static void callback_go(object obj)
        {
            s2c_go p = (s2c_go)obj;
            UISingleton<BattleCtrl>.Instance.OnBattleCDTime(p.step);
        }
        public static void callback_announce(object obj)
        {
            s2c_announce p = (s2c_announce)obj;
            ShowGroundMsg.Instance.AddMsg(p.info, p.type);
        }

        /// <summary>
        /// Chapter info. The current level id is stored first, even when the controller is missing.
        /// bFrist becomes true only for the value 1. With no chapter view open, a window is opened
        /// only outside battle; with the view open, the data and its chapter, item and reward
        /// displays are updated.
        /// </summary>
        public static void callback_chapterinfo(object obj)
        {
            s2c_chapter_info p = (s2c_chapter_info)obj;

            CoreGame.Instance.ClientPlayerInstance.SetCurLevelID(p.curlevelid);
            if (UISingleton<UICpyLevelCtrl>.Instance == null)
            {
                //因为在战斗中，有时会收到这个协议，导致其他的界面被弹开了
                return;
            }
            UISingleton<UICpyLevelCtrl>.Instance.bFrist = p.bFrist == 1;
            if (UISingleton<UICpyLevelCtrl>.Instance.m_UICpyLevelView == null)
            {
                if (CoreGame.Instance.InBattle())
                {
                    return;
                }
                // The data is set before OpenWindow so the new window has it.
                UISingleton<UICpyLevelCtrl>.Instance.SetData(p);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UICpyLevelList);

            }
            else
            {
                UISingleton<UICpyLevelCtrl>.Instance.SetData(p);
                UISingleton<UICpyLevelCtrl>.Instance.UpdateChapter();
                UISingleton<UICpyLevelCtrl>.Instance.UpdateItem();
                UISingleton<UICpyLevelCtrl>.Instance.UpdateChapterRewards();
            }
        }
        /// <summary>
        /// 副本阵型赛车信息
        /// </summary>
        /// <param name="obj"></param>
        public static void callback_cpylevel_cars(object obj)
        {
            // Copy-level formation cars are stored on the player before the checkpoint and lineup
            // screens refresh.
            s2c_copylevel_cars p = (s2c_copylevel_cars)obj;

            CoreGame.Instance.ClientPlayerInstance.SetcCopylevelCars(p);
            UISingleton<CheckpointInfoCtrl>.Instance.SetcCopylevelCars();
            UISingleton<LineupAdjustmentCtrl>.Instance.UpdateLineupAdjustmentMyItem();
        }
        /// <summary>
        /// add car
        /// </summary>
        /// <param name="obj"></param>
        public static void callback_add_car(object obj)
        {
            // Adds an enemy wave car with its boss id, then updates the wave display; dropped
            // without game logic.
            s2c_add_car p = (s2c_add_car)obj;
            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }

            CoreGame.Instance.GameLogicInstance.AddCar(p.data, p.bossid);
            UISingleton<BattleCtrl>.Instance.SetWave(p.curwave, p.titlewave);
        }

        /// <summary>
        /// Copy task state, the car in use, exchange rewards and the end-of-level evaluation each
        /// go whole to one controller.
        /// </summary>
        public static void callback_cpy_task_state(object obj)
        {
            s2c_cpy_task p = (s2c_cpy_task)obj;
            UISingleton<BattleCtrl>.Instance.UpdateTask(p);

        }

        public static void callback_cpy_using_car(object obj)
        {
            s2c_cpy_using_car p = (s2c_cpy_using_car)obj;
            UISingleton<BattleCtrl>.Instance.UpdateUsingCar(p);
        }

        public static void callback_exchangereward(object obj)
        {
            s2c_exchangereward p = (s2c_exchangereward)obj;

            UISingleton<BattleRewardCtrl>.Instance.SetExchangeRewardData(p);

        }

        public static void callback_cpy_evaluate(object obj)
        {
            s2c_cpylevel_evaluate p = (s2c_cpylevel_evaluate)obj;

            UISingleton<GameoverEvaluateCtrl>.Instance.SetGameoverData(p);
        }

        /// <summary>
        /// Shop discount messages are ignored.
        /// </summary>
        public static void callback_shop_discount(object obj)
        {
        }

        /// <summary>
        /// Speed change: the multiplier goes to the car's buff logic; dropped when game logic or
        /// the car is missing.
        /// </summary>
        public static void callback_changespeed(object obj)
        {
            s2c_speed p = (s2c_speed)obj;

            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }

            CarEventLogic car = CoreGame.Instance.GameLogicInstance.GetCar(p.userid);
            if (car == null)
            {
                return;
            }
            car.m_DealBuffLogic.OnChangeSpeed(p.mulValue);
        }

        /// <summary>
        /// The season reward grade reinitialises match selection, as the profile sync does with its
        /// gradeReward.
        /// </summary>
        public static void callback_season_reward_grade(object obj)
        {
            s2c_season_reward_grade p = (s2c_season_reward_grade)obj;
            UISingleton<SelectMatchCtrl>.Instance.InitData(p.grade);
        }

        /// <summary>
        /// Sex change is stored on the player before the player-info screen updates.
        /// </summary>
        public static void callback_change_sex(object obj)
        {
            s2c_change_sex p = (s2c_change_sex)obj;

            CoreGame.Instance.ClientPlayerInstance.SetSex(p.sex);
            UISingleton<PlayerInfoCtrl>.Instance.DealSex();
        }

        /// <summary>
        /// Online time, level reward and general reward data each go to one controller.
        /// </summary>
        public static void callback_online_time(object obj)
        {
            s2c_online_time p = (s2c_online_time)obj;

            UISingleton<MainMenuCtrl>.Instance.InitCountDownTime(p);

        }

        public static void callback_level_reward(object obj)
        {
            s2c_level_reward p = (s2c_level_reward)obj;

            UISingleton<ActivityCtrl>.Instance.OnGrowupgoodInit(p.levelstate);
        }
        public static void callback_general_reward(object obj)
        {
            s2c_general_reward p = (s2c_general_reward)obj;
            UISingleton<BattleRewardCtrl>.Instance.GemeralReward(p);
        }

        /// <summary>
        /// Dropped skill packs are added and removed through the battle traps when game logic
        /// exists.
        /// </summary>
        public static void callback_drop_skills(object obj)
        {
            s2c_drop_skills p = (s2c_drop_skills)obj;

            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }

            CoreGame.Instance.GameLogicInstance._battletraps.ReceiveDropSkills(p);
        }

        public static void callback_del_skill_pack(object obj)
        {
            s2c_del_skill_pack p = (s2c_del_skill_pack)obj;

            if (CoreGame.Instance.GameLogicInstance == null)
            {
                return;
            }

            CoreGame.Instance.GameLogicInstance._battletraps.OnDeleteDropSkill(p);
        }

        /// <summary>
        /// The payment trade result is handed to the SDK callback manager.
        /// </summary>
        public static void callback_trade_nok(object obj)
        {
            s2c_trade_no p = (s2c_trade_no)obj;
			SDKCallbakcManamger.instance.PayServerCallBack(p);
        }

        /// <summary>
        /// The recharge and activity messages below each forward the whole message to the matching
        /// controller setter; first-charge data also goes to the gold shop.
        /// </summary>
        public static void callback_del_1yuan_info(object obj)
        {
            s2c_1yuan_info p = (s2c_1yuan_info)obj;
            UISingleton<ActivityCtrl>.Instance.Set1yuan_info(p);
        }

        public static void callback_del_charge_egg(object obj)
        {
            s2c_charge_egg p = (s2c_charge_egg)obj;
            UISingleton<ActivityCtrl>.Instance.Setcharge_egg(p);
        }

        public static void callback_del_first_charge(object obj)
        {
            s2c_first_charge p = (s2c_first_charge)obj;
            UISingleton<ActivityCtrl>.Instance.Setfirst_charge(p);
            UISingleton<GoldShopCtrl>.Instance.SetFirstCharge(p);
        }

        public static void callback_user_charge_rmb(object obj)
        {
            s2c_user_charge_rmb p = (s2c_user_charge_rmb)obj;
            UISingleton<ActivityCtrl>.Instance.SetUser_charge_rmb(p);
        }

        public static void callback_week_card(object obj)
        {
            s2c_week_card p = (s2c_week_card)obj;
            UISingleton<WeekCardCtrl>.Instance.SetWeekCardData(p);
        }

        public static void callback_chest_info(object obj)
        {
            s2c_chest_info p = (s2c_chest_info)obj;
            UISingleton<ActivityCtrl>.Instance.SetUser_chest_info(p);
        }

        /// <summary>
        /// An expired activity refreshes the left button grid on both the main menu and the
        /// activity screen.
        /// </summary>
        public static void callback_invalid_activity(object obj)
        {
            s2c_invalid_activity p = (s2c_invalid_activity)obj;
            UISingleton<MainMenuCtrl>.Instance.OnFreshLeftbtnGrid(p.act);
            UISingleton<ActivityCtrl>.Instance.OnFreshLeftbtnGrid(p.act);
        }

        public static void callback_task_tip(object obj)
        {
            s2c_update_task p = (s2c_update_task)obj;
            UISingleton<TaskTipCtrl>.Instance.update_task(p);
        }

        /// <summary>
        /// Gold and diamond counts from a gold box are kept only when the user id matches the
        /// client's own player id.
        /// </summary>
        public static void callback_eat_gold_box(object obj)
        {
            s2c_eat_gold_box p = (s2c_eat_gold_box)obj;
            if (p.userid == CoreGame.Instance.ClientPlayerInstance.playerID)
            {
                UISingleton<BattleCtrl>.Instance._curGoldCount = p.gold;
                UISingleton<BattleCtrl>.Instance._curDimCount = p.diamond;
            }
           
        }

        public static void callback_grow_found(object obj)
        {
            s2c_grow_found p = (s2c_grow_found)obj;
            UISingleton<ActivityCtrl>.Instance.SetUser_grow_found(p);
        }
        public static void callback_1yuan_charge(object obj)
        {
            s2c_1yuan_charge p = (s2c_1yuan_charge)obj;
            UISingleton<ActivityCtrl>.Instance.SetUser_Unitarygifts(p);
        }
        public static void callback_daily_charge(object obj)
        {
            s2c_daily_charge p = (s2c_daily_charge)obj;
            UISingleton<ActivityCtrl>.Instance.SetUser_daily_charge(p);
          
        }

        public static void callback_daily_first_charge(object obj)
        {
            s2c_daily_first_charge p = (s2c_daily_first_charge)obj;
            UISingleton<ActivityCtrl>.Instance.SetUser_daily_first_charge(p);
        }

        /// <summary>
        /// Recharge statistics: the currency controller is told first, then the info string is
        /// parsed and one payment record sent to analytics. The currency type, payment type and
        /// payment amount of 1 are fixed values, and the level comes from the client player.
        /// </summary>
        public static void callback_s2c_charge_statistics(object obj)
        {
            s2c_charge_statistics p = (s2c_charge_statistics)obj;

            UISingleton<CurrencyResCtrl>.Instance.GetCharge_statistics();
            // The info string is a list of key=value pairs joined by '&'. Unknown keys are
            // ignored. A number that does not parse leaves its amount at 0. For example,
            // "transactionId=T1&currencyAmount=6&virtualCoinAmount=60" gives an id of T1, 6 and
            // 60.
            string[] split = p.info.Split('&');
            string playerName = CoreGame.Instance.ClientPlayerInstance.name;
            string transactionId = string.Empty;
            float currencyAmount = 0;
            float virtualCoinAmount = 0;
            string iapName = string.Empty;
            // A later pair with the same key overwrites an earlier one.
            for (int i = 0; i < split.Length; i++)
            {
                string[] split1 = split[i].Split('=');
                if (split1[0] == "transactionId")
                {
                    transactionId = split1[1];
                }
                else if (split1[0] == "currencyAmount")
                {
                    float t;
                    // TryParse sets t to 0 on failure, so a bad number is recorded as 0.
                    float.TryParse(split1[1], out t);
                    currencyAmount = t;
                }
                else if (split1[0] == "virtualCoinAmount")
                {
                    float t;
                    float.TryParse(split1[1], out t);
                    virtualCoinAmount = t;
                }
                else if (split1[0] == "iapName")
                {
                    iapName = split1[1];
                }
            }
            string currencyType = "unknow";
            string paymentType = "rmb";
            int pamentamount = 1;
            int level = CoreGame.Instance.ClientPlayerInstance.level;

            ReYunAnalytics.ReYun_SetPayment(transactionId, currencyType, paymentType, currencyAmount, virtualCoinAmount, iapName, pamentamount, level);
        }

        public static void callback_char(object obj)
        {
            s2c_chat p = (s2c_chat)obj;

            // Chat messages are appended through ChatCtrl.
            UISingleton<ChatCtrl>.Instance.AddChatData(p);
        }
        public static void callback_s2c_goldmode_count(object obj)
        {
            // The gold-mode count is stored on the player with no UI refresh.
            s2c_goldmode_count p = (s2c_goldmode_count)obj;
            CoreGame.Instance.ClientPlayerInstance.SetGoldModeCount(p.count);
        }
        #endregion
    }
}
