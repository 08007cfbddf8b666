/*
 * Routes messages between the game and its server over one TCP connection and one UDP channel,
 * both held in static fields shared by every caller. Init fills two tables keyed by message id,
 * one of decoders and one of handlers, and hands two ids to the UDP channel's own registry.
 * ConnectServer builds the TCP connection and attaches OnRecvOK to its receive event, after which
 * Update must be called repeatedly to pump sends and receives. A received TCP message either
 * carries a non-zero error code, which OnRecvOK turns straight into UI reactions, or a payload
 * that is decoded, queued as a PackObj and handed at once to the handler registered for its id.
 * Outgoing messages leave through Send over TCP or UdpSend over UDP.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZalviTix;

namespace ZalviTix
{

    /// <summary>
    /// Has no instance state: every field is static and shared process-wide. Init should run before
    /// any message arrives, because an id with no table entries is dropped on receive.
    /// </summary>
    public static class MyNetWork
    {
        private static Dictionary<uint, FuncDelegateEn> EncodingMap = new Dictionary<uint, FuncDelegateEn>();
        /// <summary>
        /// Maps a server message id to the decoder that turns the raw payload bytes into an object.
        /// Only RegSynMessage fills it.
        /// </summary>
        private static Dictionary<uint, FuncDelegateDe> DecodingMap = new Dictionary<uint, FuncDelegateDe>();//解码
        /// <summary>
        /// Maps the same ids to the handler that consumes the decoded object. decode needs an entry
        /// here as well as in DecodingMap, so an id registered in only one of the two is dropped.
        /// </summary>
        private static Dictionary<uint, CallBackFunc> SynCallBacks = new Dictionary<uint, CallBackFunc>();//回调

        /// <summary>
        /// Stays null until ConnectServer runs. IsConnect, Update and Close check for null, while
        /// Send, SetUserID and ReconnectServer rely on ConnectServer having been called first.
        /// </summary>
        private static TcpNet _tcpNet = null;
        /// <summary>
        /// Created eagerly, unlike the TCP connection, so UDP calls always have an object to work
        /// on. Address setup happens separately in ConnectUDP.
        /// </summary>
        private static UdpNet _udpNet = new UdpNet();
        /// <summary>
        /// Holds decoded packets between decode and callback. Only decode adds to it, and callback
        /// empties it after dispatching.
        /// </summary>
        private static List<PackObj> recvPackList = new List<PackObj>();

        /// <summary>
        /// Init the CallBacks and Decoders.
        /// </summary>
        public static void Init()
        {
            // Ids 2 and 33 are registered with the UDP channel, which takes the decoder and
            // handler itself. They are not added to DecodingMap or SynCallBacks, so the TCP path
            // has no entry for them.
            _udpNet.RegisteProtocol(2, SynPackageDecoder.decoder_syn_pos, SynCallBack.callback_syn_pos);

            _udpNet.RegisteProtocol(33, SynPackageDecoder.decoder_s2c_syn_boom_ball_pos, SynCallBack.callback_syn_boom_ball_pos);

            //s2c
            RegSynMessage(1u, SynPackageDecoder.decoder_syn_login_info, SynCallBack.callback_syn_login_info);
            // Each call pairs one server id with a decoder and a handler. Order does not matter,
            // except that a repeated id keeps its first pairing because RegSynMessage never
            // overwrites. An id that is missing from this list is silently ignored on receive.
            RegSynMessage(10001u, SynPackageDecoder.decoder_syn_playerinfo, SynCallBack.callback_syn_playerinfo);
            RegSynMessage(10004u, SynPackageDecoder.decoder_syn_creatgemstone, SynCallBack.callback_syn_CreatGemstone);
            RegSynMessage(10005u, SynPackageDecoder.decoder_syn_delectgemstone, SynCallBack.callback_syn_DelectGemstone);
            RegSynMessage(10006u, SynPackageDecoder.decoder_syn_RefreshRanking, SynCallBack.callback_syn_RefreshRanking);
            RegSynMessage(10019u, SynPackageDecoder.decoder_syn_RefreshBattleInfo, SynCallBack.callback_syn_BattleInfo);
            RegSynMessage(10022u, SynPackageDecoder.decoder_highscore, SynCallBack.callback_syn_highscore);
            RegSynMessage(10008u, SynPackageDecoder.decoder_syn_generatebuffrect, SynCallBack.callback_generatebuffrect);
            RegSynMessage(10009u, SynPackageDecoder.decoder_syn_deletebuffrect, SynCallBack.callback_deletebuffrect);
            RegSynMessage(10010u, SynPackageDecoder.decoder_syn_deletebuff, SynCallBack.callback_deletebuff);
            RegSynMessage(10012u, SynPackageDecoder.decoder_enterbattle, SynCallBack.callback_enterbattle);
            RegSynMessage(10013u, SynPackageDecoder.decoder_syn_starttime, SynCallBack.callback_syn_starttime);
            RegSynMessage(10017u, SynPackageDecoder.decoder_exitbattle, SynCallBack.callback_syn_exitbattle);
            RegSynMessage(11013u, SynPackageDecoder.decoder_syn_ping, SynCallBack.callback_syn_ping);
            RegSynMessage(10021u, SynPackageDecoder.decoder_die, SynCallBack.callback_syn_die);
            RegSynMessage(10018u, SynPackageDecoder.decoder_attack, SynCallBack.callback_syn_updateblood);
            RegSynMessage(10016u, SynPackageDecoder.decoder_playebuffeffect, SynCallBack.callback_syn_playbuffeffect);
            RegSynMessage(11001u, SynPackageDecoder.decoder_shopinfo, SynCallBack.callback_syn_shopinfo);
            RegSynMessage(11003u, SynPackageDecoder.decoder_buycar, SynCallBack.callback_syn_buycar);
            RegSynMessage(11004u, SynPackageDecoder.decoder_car_out, SynCallBack.callback_syn_gobattler);
            RegSynMessage(11005u, SynPackageDecoder.decoder_updateachievement, SynCallBack.callback_syn_updateachievement);
            RegSynMessage(10023u, SynPackageDecoder.decoder_realive, SynCallBack.callback_syn_resurrection);
            RegSynMessage(10014u, SynPackageDecoder.decoder_golddiamond, SynCallBack.callback_syn_playertoken);
            RegSynMessage(11006u, SynPackageDecoder.decoder_reddot, SynCallBack.callback_syn_reddot);
            RegSynMessage(10020u, SynPackageDecoder.battle_result, SynCallBack.callback_syn_battleresult);
            RegSynMessage(11007u, SynPackageDecoder.decoder_ranklistdata, SynCallBack.callback_syn_Rank_curr_leaderboard);
            RegSynMessage(11011u, SynPackageDecoder.decoder_rankreceiveaward, SynCallBack.callback_syn_Rank_last_receiveaward);
            RegSynMessage(10024u, SynPackageDecoder.decoder_showplayerinfo, SynCallBack.callback_syn_showplayerinfo);
            RegSynMessage(10072u, SynPackageDecoder.decoder_showminplayerinfo, SynCallBack.callback_syn_showminplayerinfo);
            RegSynMessage(10015u, SynPackageDecoder.decoder_rename, SynCallBack.callback_syn_rename);
            RegSynMessage(10025u, SynPackageDecoder.decoder_changehead, SynCallBack.callback_syn_changehead);
            RegSynMessage(11010u, SynPackageDecoder.decoder_updatetask, SynCallBack.callback_syn_updatetask);
            RegSynMessage(11012u, SynPackageDecoder.decoder_collisiondestruction, SynCallBack.callback_syn_delcollisiondestruction);
            RegSynMessage(11014u, SynPackageDecoder.decoder_syn_choose_car, SynCallBack.callback_syn_choose_car);
            RegSynMessage(11015u, SynPackageDecoder.decoder_syn_updatetreasureboxlst, SynCallBack.callback_syn_updatetreasureboxlst);
            RegSynMessage(11016u, SynPackageDecoder.decoder_syn_dealtreasureboxvalue, SynCallBack.callback_dealbuffvalue);
            RegSynMessage(10026u, SynPackageDecoder.decoder_syn_match_players, SynCallBack.callback_syn_match_players);
            RegSynMessage(10027u, SynPackageDecoder.decoder_syn_teampk, SynCallBack.callback_syn_teampk);
            RegSynMessage(11017u, SynPackageDecoder.decoder_syn_playtreasureboxeffect, SynCallBack.callback_play_treasurebox_effect);
            RegSynMessage(11018u, SynPackageDecoder.decoder_syn_deltreasureboxeffect, SynCallBack.callback_del_treasurebox_effect);
            RegSynMessage(11019u, SynPackageDecoder.decoder_syn_deltreasureboxenity, SynCallBack.callback_del_treasurebox_enity);
            RegSynMessage(11020u, SynPackageDecoder.decoder_syn_scene_effect_meteorite, SynCallBack.callback_syn_scene_effect_meteorite);
            RegSynMessage(10028u, SynPackageDecoder.decoder_s2c_syn_release_skill, SynCallBack.callback_syn_release_skill);
            RegSynMessage(10029u, SynPackageDecoder.decoder_s2c_syn_beattack, SynCallBack.callback_syn_beattack); ;
            RegSynMessage(10030u, SynPackageDecoder.decoder_s2c_syn_guide_tips, SynCallBack.callback_syn_guide_tips); ;
            RegSynMessage(10031u, SynPackageDecoder.decoder_s2c_syn_battle_tips, SynCallBack.callback_syn_battletips); ;
            RegSynMessage(10032u, SynPackageDecoder.decoder_s2c_syn_duan, SynCallBack.callback_syn_duan); ;
            RegSynMessage(10033u, SynPackageDecoder.decoder_s2c_syn_friends, SynCallBack.callback_s2c_syn_friends); ;
            RegSynMessage(10034u, SynPackageDecoder.decoder_s2c_roominfo, SynCallBack.callback_syn_roominfo); ;
            RegSynMessage(10035u, SynPackageDecoder.decoder_s2c_beinvited, SynCallBack.callback_syn_be_invited); ;
            RegSynMessage(10036u, SynPackageDecoder.decoder_inviteresponse, SynCallBack.callback_syn_invite_response); ;
            RegSynMessage(10037u, SynPackageDecoder.decoder_s2c_exitroom, SynCallBack.callback_syn_exitroom_callback); ;
            RegSynMessage(10038u, SynPackageDecoder.decoder_s2c_exp, SynCallBack.callback_syn_exp); ;
            RegSynMessage(10039u, SynPackageDecoder.decoder_s2c_skills, SynCallBack.callback_syn_skills); ;
            RegSynMessage(10040u, SynPackageDecoder.decoder_s2c_selectskil, SynCallBack.callback_syn_selectskill); ;
            RegSynMessage(10041u, SynPackageDecoder.decoder_s2c_syn_attrs, SynCallBack.callback_syn_attrs); ;
            RegSynMessage(10042u, SynPackageDecoder.decoder_s2c_syn_mails, SynCallBack.callback_syn_mails); ;
            RegSynMessage(10043u, SynPackageDecoder.decoder_s2c_syn_new_mail, SynCallBack.callback_syn_new_mail); ;
            RegSynMessage(10044u, SynPackageDecoder.decoder_s2c_syn_del_mail, SynCallBack.callback_syn_del_mail); ;
            RegSynMessage(10045u, SynPackageDecoder.decoder_s2c_mail_state, SynCallBack.callback_syn_mail_state); ;
            RegSynMessage(10046u, SynPackageDecoder.decoder_s2c_syn_roll_ball, SynCallBack.callback_syn_roll_ball); ;
            RegSynMessage(10047u, SynPackageDecoder.decoder_s2c_syn_cane_ball, SynCallBack.callback_syn_cane_ball); ;
            RegSynMessage(10048u, SynPackageDecoder.decoder_s2c_syn_cyclone, SynCallBack.callback_syn_cyclone); ;
            RegSynMessage(10049u, SynPackageDecoder.decoder_s2c_syn_time_bomb, SynCallBack.callback_syn_time_bomb); ;
            RegSynMessage(10050u, SynPackageDecoder.decoder_s2c_timebomb_attach, SynCallBack.callback_syn_timebomb_attach); ;
            RegSynMessage(10051u, SynPackageDecoder.decoder_s2c_syn_timebomb_explode, SynCallBack.callback_syn_timebomb_explode); ;
            RegSynMessage(10052u, SynPackageDecoder.decoder_s2c_syn_enable_trip, SynCallBack.callback_syn_enable_trip); ;
            RegSynMessage(10055u, SynPackageDecoder.decoder_s2c_syn_delete_caneball, SynCallBack.callback_syn_delete_caneball); ;
            RegSynMessage(10056u, SynPackageDecoder.decoder_s2c_syn_enter_bubble, SynCallBack.callback_syn_enter_bubble); ;
            RegSynMessage(10085u, SynPackageDecoder.decoder_s2c_syn_delete_bubble, SynCallBack.callback_syn_delete_bubble); ;
            RegSynMessage(11002u, SynPackageDecoder.decoder_s2c_syn_my_cars, SynCallBack.callback_my_car); ;
            RegSynMessage(10058u, SynPackageDecoder.decoder_s2c_syn_my_material, SynCallBack.callback_my_materail); ;
            RegSynMessage(10057u, SynPackageDecoder.decoder_s2c_syn_my_fitting, SynCallBack.callback_my_fitting); ;
            RegSynMessage(10059u, SynPackageDecoder.decoder_s2c_syn_buy_fitting, SynCallBack.callback_buy_fitting); ;
            RegSynMessage(10060u, SynPackageDecoder.decoder_s2c_syn_load_fitting, SynCallBack.callback_load_fitting); ;
            RegSynMessage(10061u, SynPackageDecoder.decoder_s2c_syn_unload_fitting, SynCallBack.callback_unload_fitting); ;
            RegSynMessage(10062u, SynPackageDecoder.decoder_s2c_syn_car_levelup, SynCallBack.callback_car_levelup); ;
            RegSynMessage(10063u, SynPackageDecoder.decoder_s2c_syn_car_skill_levelup, SynCallBack.callback_car_skill_levelup); ;
            RegSynMessage(10064u, SynPackageDecoder.decoder_s2c_syn_convert_car, SynCallBack.callback_convert_car); ;
            RegSynMessage(10065u, SynPackageDecoder.decoder_s2c_syn_material_shop, SynCallBack.callback_material_shop); ;
            RegSynMessage(10066u, SynPackageDecoder.decoder_s2c_syn_user_levelup, SynCallBack.callback_user_levelup); ;
            RegSynMessage(10067u, SynPackageDecoder.decoder_s2c_syn_roulette_item, SynCallBack.callback_roulette_item); ;
            RegSynMessage(10068u, SynPackageDecoder.decoder_s2c_syn_roulette_info, SynCallBack.callback_roulette_info); ;
            RegSynMessage(10069u, SynPackageDecoder.decoder_s2c_syn_battlereward, SynCallBack.callback_battle_reward); ;
            RegSynMessage(10070u, SynPackageDecoder.decoder_s2c_syn_7days, SynCallBack.callback_activity_info); ;
            RegSynMessage(10071u, SynPackageDecoder.decoder_exitbattle_special, SynCallBack.callback_exitroom_special); ;
            RegSynMessage(10073u, SynPackageDecoder.decoder_AI_ChangeOwner, SynCallBack.callback_ai_changeowner); ;
            RegSynMessage(10074u, SynPackageDecoder.decoder_s2c_go, SynCallBack.callback_go); ;
            RegSynMessage(10075u, SynPackageDecoder.decoder_s2c_announce, SynCallBack.callback_announce); ;
            RegSynMessage(10076u, SynPackageDecoder.decoder_s2c_exchangereward, SynCallBack.callback_exchangereward); ;
            RegSynMessage(10077u, SynPackageDecoder.decoder_s2c_chapter_info, SynCallBack.callback_chapterinfo); ;
            RegSynMessage(10078u, SynPackageDecoder.decoder_s2c_copylevel_cars, SynCallBack.callback_cpylevel_cars); ;
            RegSynMessage(10079u, SynPackageDecoder.decoder_s2c_add_car, SynCallBack.callback_add_car); ;
            RegSynMessage(10080u, SynPackageDecoder.decoder_s2c_cpy_task_state, SynCallBack.callback_cpy_task_state); ;
            RegSynMessage(10081u, SynPackageDecoder.decoder_s2c_cpy_using_car, SynCallBack.callback_cpy_using_car); ;
            RegSynMessage(10082u, SynPackageDecoder.decoder_s2c_cpy_evaluate, SynCallBack.callback_cpy_evaluate); ;
            RegSynMessage(10083u, SynPackageDecoder.decoder_s2c_shop_discount, SynCallBack.callback_shop_discount); ;
            RegSynMessage(10084u, SynPackageDecoder.decoder_s2c_changespeed, SynCallBack.callback_changespeed); ;
            RegSynMessage(10086u, SynPackageDecoder.decoder_s2c_season_reward_grade, SynCallBack.callback_season_reward_grade); ;
            RegSynMessage(10087u, SynPackageDecoder.decoder_s2c_change_sex, SynCallBack.callback_change_sex); ;
            RegSynMessage(10088u, SynPackageDecoder.decoder_s2c_online_time, SynCallBack.callback_online_time); ;
            RegSynMessage(10089u, SynPackageDecoder.decoder_s2c_level_reward, SynCallBack.callback_level_reward); ;
            RegSynMessage(10092u, SynPackageDecoder.decoder_s2c_general_reward, SynCallBack.callback_general_reward); ;
            RegSynMessage(10090u, SynPackageDecoder.decoder_s2c_drop_skills, SynCallBack.callback_drop_skills); ;
            RegSynMessage(10091u, SynPackageDecoder.decoder_s2c_del_skill, SynCallBack.callback_del_skill_pack); ;

            //--支付
            RegSynMessage(10093u, SynPackageDecoder.decoder_s2c_trade_no, SynCallBack.callback_trade_nok); ;
            RegSynMessage(10094u, SynPackageDecoder.decoder_s2c_1yuan_info, SynCallBack.callback_del_1yuan_info); ;
            RegSynMessage(10095u, SynPackageDecoder.decoder_s2c_charge_egg, SynCallBack.callback_del_charge_egg); ;//--充值奖励
            RegSynMessage(10096u, SynPackageDecoder.decoder_s2c_first_charge, SynCallBack.callback_del_first_charge);//--首冲
            RegSynMessage(10097u, SynPackageDecoder.decoder_s2c_user_charge_rmb, SynCallBack.callback_user_charge_rmb); //--用户充值人民币
            RegSynMessage(10098u, SynPackageDecoder.decoder_s2c_week_card, SynCallBack.callback_week_card);//--周卡
            RegSynMessage(10099u, SynPackageDecoder.decoder_s2c_chest_info, SynCallBack.callback_chest_info);//--限时宝箱
            RegSynMessage(10100u, SynPackageDecoder.decoder_s2c_invalid_activity, SynCallBack.callback_invalid_activity);//--活动失效
            RegSynMessage(10102u, SynPackageDecoder.decoder_s2c_grow_found, SynCallBack.callback_grow_found);//--成长基金
            RegSynMessage(10104u, SynPackageDecoder.decoder_s2c_1yuan_charge, SynCallBack.callback_1yuan_charge);//--一元幸运团购充值

            RegSynMessage(10105u, SynPackageDecoder.decoder_s2c_daily_charge, SynCallBack.callback_daily_charge);//--每日礼包
            RegSynMessage(10101u, SynPackageDecoder.decoder_s2c_task_tip, SynCallBack.callback_task_tip);
            RegSynMessage(10103u, SynPackageDecoder.decoder_s2c_eat_gold_box, SynCallBack.callback_eat_gold_box);
            RegSynMessage(10106u, SynPackageDecoder.decoder_s2c_charge_statistics, SynCallBack.callback_s2c_charge_statistics);
            RegSynMessage(10108u, SynPackageDecoder.decoder_s2c_chat, SynCallBack.callback_char);



            RegSynMessage(10107u, SynPackageDecoder.decoder_s2c_syn_zhongqiu, SynCallBack.callback_zhongqiu_info);

            RegSynMessage(10110u, SynPackageDecoder.decoder_s2c_daily_first_charge, SynCallBack.callback_daily_first_charge);
            // A new incoming message type needs its own line here with an unused id. Reusing an id
            // that is already listed has no effect.
            RegSynMessage(10109u, SynPackageDecoder.decoder_s2c_goldmode_count, SynCallBack.callback_s2c_goldmode_count);
        }

        /// <summary>  
        /// 编码的函数,调用前先编码再发送数据
        /// </summary>  
        private static byte[] encoding(IMessage msgStruct)
        {
            // Only converts the message body to bytes. Send reads the message's ProtoKind and
            // MSGID separately and passes them to TcpNet.Send alongside these bytes.
            return GenericBuilder.GenericsEncode(msgStruct);
        }

        /// <summary>  
        /// 回调相对应包的函数 -- 线程 只能有限制的从缓存 PackObj obj在后面进行实例化,操作Unity的脚本只能在 Unity的主线程中进行
        /// </summary>  
        private static void callback()
        {
            // Handlers run in queue order. decode only enqueues ids that have an entry in
            // SynCallBacks, so this indexer lookup always finds a handler.
            foreach (PackObj obj in recvPackList)
            {
                SynCallBacks[obj.synid](obj.obj);//回调
            }
            // Clearing after the loop, rather than removing items one by one, leaves the list
            // empty for the next OnRecvOK. Without it, the same packets would be dispatched again
            // on every later message.
            recvPackList.Clear();
        }

        /// <summary>  
        /// 解码,输出解析的协议包到Pack Queue
        /// </summary>  
        private static void decode(uint synid, byte[] buff)
        {
            // An unregistered id returns here with nothing queued, so unknown server messages are
            // dropped without any error.
            if (!DecodingMap.ContainsKey(synid))
            {
                return;
            }

            // Checked before decoding, so a payload is never decoded when nothing would consume
            // it.
            if (!SynCallBacks.ContainsKey(synid))
            {
                return;
            }

            // Example: for id 10001, decoder_syn_playerinfo runs on the bytes. The resulting
            // object is wrapped with synid 10001 and later passed to callback_syn_playerinfo. The
            // decoder's result is stored as returned, with no null check.
            object obj = DecodingMap[synid].Invoke(buff);
            PackObj p = new PackObj();
            p.synid = synid;
            p.obj = obj;
            recvPackList.Add(p);
        }

        /// <summary>  
        /// 编码并发送数据
        /// </summary>  
        public static void Send(IMessage msgStruct, bool bloading = true)
        {
            // Silently drops the message when the TCP link is down. The caller gets no sign that
            // nothing was sent.
            if (!_tcpNet.IsConnect())
                return;

            byte[] byBuff = encoding(msgStruct);

            // bloading is passed through to TcpNet.Send unchanged. Its default of true applies
            // whenever a caller leaves it out.
            _tcpNet.Send(byBuff, msgStruct.ProtoKind, msgStruct.MSGID, bloading);
        }


        /// <summary>
        /// Recv the message from the server,then decode and callback to appropriate object.
        /// </summary>
        public static void OnRecvOK(uint msgId, uint err, byte[] byBuff)
        {
            // Any non-zero err marks a status reply. Its payload is never decoded and no
            // registered handler runs, because this branch always ends in the return below.
            if (err != 0)
            {
                // Code 8888 is treated as a ping reply: ClientNetWork is notified, and the arrival
                // time from Time.realtimeSinceStartup is written through LogError.
                if (err == 8888u)
                {
                    ClientNetWork.Instance().ReceiveNetWorkPing();
                    ClientLog.Instance.LogError("RevcePing" + Time.realtimeSinceStartup);
                }

                else if (err == 1u)
                {
                    // Most codes in these chains show the MessageCtrl message whose id equals the
                    // code. Codes shown with OKBtn get an OK button; those shown with
                    // UIMessageType.none get none.
                    UISingleton<MessageCtrl>.Instance.Show(1, UIMessageType.OKBtn);
                }
                else if (err == 2u)
                {
                    // Code 2 shows no message and instead tells the matching controller that
                    // matching failed.
                    UISingleton<MatchingCtrl>.Instance.MatchingFail();
                }
                else if (err == 3u)
                {
                    UISingleton<MessageCtrl>.Instance.Show(3, UIMessageType.OKBtn);
                }
                else if (err == 4u)
                {
                    UISingleton<MessageCtrl>.Instance.Show(4, UIMessageType.OKBtn);
                }
                else if (err == 5u)
                {
                    // Codes 5 and 6 differ only in the first argument to PromptboxCtrl.SetData (1
                    // versus 0). Both reset bLuck first, then open the prompt panel.
                    UISingleton<MaterialShopCtrl>.Instance.bLuck = false;
                    UISingleton<PromptboxCtrl>.Instance.SetData(1, 0);
                    UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
                }
                else if(err == 6u)
                {
                    UISingleton<MaterialShopCtrl>.Instance.bLuck = false;
                    UISingleton<PromptboxCtrl>.Instance.SetData(0, 0);
                    UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
                }
                else if (err == 8u)
                {
                    UISingleton<MessageCtrl>.Instance.Show(8, UIMessageType.OKBtn);
                }
                else if (err == 11u)
                {
                    UISingleton<MessageCtrl>.Instance.Show(11, UIMessageType.OKBtn);
                }
                else if (err == 13u)
                {
                    UISingleton<MessageCtrl>.Instance.Show(13, UIMessageType.OKBtn);
                }
                else if (err == 14u)
                {
                    UISingleton<MessageCtrl>.Instance.Show(14, UIMessageType.OKBtn);
                }
                else if (err == 15u)
                {
                    UISingleton<MessageCtrl>.Instance.Show(15, UIMessageType.OKBtn);
                }
                else if (err == 16u)
                {
                    // Codes 16 and 20 use UIMessageType.none, unlike the neighbouring codes in
                    // this chain, which use OKBtn.
                    UISingleton<MessageCtrl>.Instance.Show(16, UIMessageType.none);
                }
                else if (err == 18u)
                {
                    UISingleton<MessageCtrl>.Instance.Show(18, UIMessageType.OKBtn);
                }
                else if (err == 19u)
                {
                    UISingleton<MessageCtrl>.Instance.Show(19, UIMessageType.OKBtn);
                }
                else if (err == 20u)
                {
                    UISingleton<MessageCtrl>.Instance.Show(20, UIMessageType.none);
                }
                else
                {
                    // This nested chain continues the same dispatch. A code matched by neither
                    // chain, such as 7 or 9, triggers no action but still returns without
                    // decoding.
                    if (err == 1001u)
                    {
                        // The result for 1001 depends on whether the car shop view exists. If it
                        // does, OnBuySucceed runs; otherwise message 7 is shown. The badge refresh
                        // below runs in both cases.
                        if (UISingleton<CarsShopCtrl>.Instance.m_UICarsShopView != null)
                        {
                            UISingleton<CarsShopCtrl>.Instance.OnBuySucceed();
                        }
                        else
                        {
                            UISingleton<MessageCtrl>.Instance.Show(7, UIMessageType.none);
                        }

                        UISingleton<RanklistCtrl>.Instance.OnFreshenShopBadge();
                    }
                    else if (err == 1002u)
                    {
                        // Code 1002 reuses message 7, the same message that 1001 shows when the
                        // shop view is absent.
                        UISingleton<MessageCtrl>.Instance.Show(7, UIMessageType.none);
                    }
                    else if (err == 30u)
                    {
                        UISingleton<MessageCtrl>.Instance.Show(30, UIMessageType.none);
                    }
                    else if (err == 31u)
                    {
                        UISingleton<MessageCtrl>.Instance.Show(31, UIMessageType.none);
                    }
                    else if (err == 32u)
                    {
                        UISingleton<MessageCtrl>.Instance.Show(32, UIMessageType.none);
                    }
                    else if (err == 33u)
                    {
                        UISingleton<MessageCtrl>.Instance.Show(33, UIMessageType.none);
                    }
                    else if (err == 1003u)
                    {
                        UISingleton<MessageCtrl>.Instance.Show(1003, UIMessageType.none);
                    }
                    else if (err == 1004u)
                    {
                        UISingleton<MessageCtrl>.Instance.Show(1004, UIMessageType.none);
                    }
                    else if (err == 29u)
                    {
                        UISingleton<MessageCtrl>.Instance.Show(29, UIMessageType.none);
                    }
                    else if (err == 1005u)
                    {
                        UISingleton<MessageCtrl>.Instance.Show(1005, UIMessageType.none);
                    }
                    else if (err == 1006u)
                    {
                        // The sell-out handler runs before the message is shown.
                        UISingleton<CarExchangeCtrl>.Instance.OnSellOutSucceed();
                        UISingleton<MessageCtrl>.Instance.Show(1006, UIMessageType.none);
                    }
                    else if (err == 1007u)
                    {
                        UISingleton<MessageCtrl>.Instance.Show(1007, UIMessageType.none);
                    }
                    else if (err == 1008u)
                    {
                        UISingleton<MessageCtrl>.Instance.Show(1008, UIMessageType.none);
                    }
                    else if (err == 1009u)
                    {
                        UISingleton<MessageCtrl>.Instance.Show(1009, UIMessageType.none);
                    }
                    else if (err == 1010u)
                    {
                        UISingleton<MessageCtrl>.Instance.Show(1010, UIMessageType.none);
                    }
                    else if (err == 1017u)
                    {
                        UISingleton<MessageCtrl>.Instance.Show(1017, UIMessageType.none);
                    }
                    else if (err == 1023u)
                    {
                        // Code 1023 only triggers the SDK's payment-finish handler and shows no
                        // message.
                        SDKCallbakcManamger.instance.PayFinish();
                    }
                    else if (err == 1024u)
                    {
                        // Code 1024 reports a registration to ReYunAnalytics. It passes the
                        // account and login IP from CommonDefines; the other arguments are fixed
                        // literals.
                        ReYunAnalytics.Game_Register(CommonDefines._Account, ReYunGame.Gender.reyun_m, "20", CommonDefines._loginIp, " ", " ");
                    }
                }
                return;
            }

            // On success, decode and callback run back to back. The handler for this message has
            // therefore finished by the time OnRecvOK returns.
            decode(msgId, byBuff);
            callback();
        }




        /// <summary>  
        /// 设置UserID及RoomID
        /// </summary>  
        public static void SetUserID(uint userid)
        {
            // The user id goes to both transports. This needs _tcpNet, which only ConnectServer
            // creates.
            _tcpNet.UserId = userid;
            _udpNet.UserId = userid;
        }
        public static void SetRoomID(ushort roomid)
        {
            // Only the UDP channel receives a room id.
            _udpNet.RoomId = roomid;
        }

        /// <summary>  
        /// 连接服务器
        /// </summary>  
        public static void ConnectServer(string ip, int port, System.Action onconnected)
        {
            // Connecting again closes the existing connection first. A fresh TcpNet is then built
            // rather than reused, so the event handlers are attached anew below instead of being
            // carried over.
            if (_tcpNet != null)
            {
                _tcpNet.Close();
            }

            _tcpNet = new TcpNet();
            // Handlers are attached before Connect is called, so events raised during the
            // connection attempt already reach them. The caller's onconnected delegate is attached
            // the same way.
            _tcpNet.OnRecvEvent += OnRecvOK;
            _tcpNet.OnConnectedEvent += onconnected;
            _tcpNet.OnNetErrorEvent += OnNetError;
            _tcpNet.OnConnectTimeoutEvent += OnConnectErr;

            _tcpNet.Connect(ip, port);
            // Runs right after Connect is called, before the outcome of the connection attempt is
            // known.
            ClientNetWork.Instance().NetError(true);
        }

        public static void OnConnectErr()
        {
            // A connection timeout shows message 34 with no button.
            UISingleton<MessageCtrl>.Instance.Show(34, UIMessageType.none);
        }

        public static void OnNetError()
        {
            // Leaves the reaction to a network error entirely to ClientNetWork.
            ClientNetWork.Instance().ShowNetErrorMsg();
        }

        public static void ReconnectServer()
        {
            // Reuses the current TcpNet and the handlers already attached to it. It needs
            // ConnectServer to have run first.
            _tcpNet.ReConnect();
        }

        public static void ConnectUDP(string ip, int port)
        {
            // Sets up the UDP channel. Its incoming data is only polled by Update, which does
            // nothing until a TCP connection object exists.
            _udpNet.Init(ip, port);
        }

        public static void CloseUDP()
        {
            // Closing UDP leaves TCP alone. Close likewise touches only TCP, so a full shutdown
            // needs both calls.
            _udpNet.UnInit();
        }

        /// <summary>  
        /// 检查连接是否正常
        /// </summary>  
        public static bool IsConnect()
        {
            // The null check lets callers ask before ConnectServer has ever run. In that case the
            // answer is false.
            if (_tcpNet == null)
                return false;

            return _tcpNet.IsConnect();
        }

        /// <summary>  
        /// UDP Send
        /// </summary>  
        public static void UdpSend(IMessage msg)
        {
            // Unlike Send, this checks no connection state before handing the message to UdpNet.
            _udpNet.Send(msg);
        }

        #region new

        /// <summary>  
        /// 用于驱动NetWork模块更新,需要在Update中不断调用
        /// </summary>  
        public static void Update()
        {
            // Until ConnectServer has run, this returns early, so UDP data is not polled either.
            if (_tcpNet == null)
                return;

            // Each call runs in this order: check the link, flush queued outgoing data, read
            // incoming TCP data, then read UDP data.
            _tcpNet.CheckNetwork();
            _tcpNet.UpdateSend();
            _tcpNet.UpdateRecv();

            _udpNet.UpdateRecv();
        }

        /// <summary>  
        /// 关闭NetWork模块
        /// </summary>  
        public static void Close()
        {
            if (_tcpNet == null)
                return;

            // Only TCP is closed, and _tcpNet keeps its reference. Update therefore keeps calling
            // into this instance, and a later ConnectServer closes it again before replacing it.
            _tcpNet.Close();
        }

        /// <summary>  
        /// 注册需要的解码回调
        /// </summary>  
        private static void RegSynMessage(uint s2cId, FuncDelegateDe decodingImp, CallBackFunc callbackImp)
        {
            // The two maps are checked separately. For each one, the first registration of an id
            // wins, and later duplicates are ignored without any error.
            if (!DecodingMap.ContainsKey(s2cId))
            {
                DecodingMap.Add(s2cId, decodingImp);
            }

            if (!SynCallBacks.ContainsKey(s2cId))
            {
                SynCallBacks.Add(s2cId, callbackImp);
            }
        }


        #endregion

    }

}
