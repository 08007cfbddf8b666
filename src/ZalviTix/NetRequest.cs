/*
 * Builds client-to-server messages for login, battle, shop, social, room, mail and reward
 * features, with one static method per message type and no shared state of its own. Most methods
 * fill a message object from their arguments and hand it to MyNetWork.Send with true.
 * Send_ExitRoom and Send_Guide_Step pass false, and position and boom-ball sync go through
 * MyNetWork.UdpSend instead. Several battle methods check UIGuidanceMgr.StopGuidance: when it is
 * true they send to the server, and otherwise they play the expected result locally through
 * GuideMessage, BattleCtrl and the car objects. Some also return early when
 * ClientNetWork.bOwnAI_Self reports false for the given user id.
 */
namespace ZalviTix
{
    /// <summary>
    /// 网络请求
    /// </summary>
    public class NetRequest
    {
        /// <summary>
        /// Delegate type for a parameterless callback with no return value; nothing in this class
        /// invokes it.
        /// </summary>
        public delegate void RequestFunc();

        public static void SendRealLogin()
        {
            // The user id is read from the current client player rather than passed in, so
            // ClientPlayerInstance must already hold the logged-in user's id before this is
            // called.
            c2s_real_login msg = new c2s_real_login()
            {
                userid = CoreGame.Instance.ClientPlayerInstance.userID
            };
            MyNetWork.Send(msg, true);
        }
        //发送登录请求
        public static void Send_Login_Msg(string uid, string access_token, string deviceid)
        {
            c2s_login msg = new c2s_login();
            msg.version = CommonDefines.version;
            // The channel enum is cast to its integer value, so the server receives the numeric
            // channel id rather than a name.
            msg.channel = (int)CommonDefines._EchannelType; // 渠道ID
            // An empty or null uid is replaced with "0", so the token always has three
            // non-empty-prefixed parts and the server never sees a leading separator.
            if (string.IsNullOrEmpty(uid))
            {
                uid = "0";
            }
            // The token packs three fields separated by '|', in the order uid, device id, access
            // token. For example uid "", device "d1" and token "t9" give "0|d1|t9".
            msg.token = uid + "|" + deviceid + "|" + access_token;
            // The length is one more than the string's UTF-16 character count. For "0|d1|t9" that
            // is 7 + 1 = 8. Unlike Send_c2s_chat, this counts characters, not UTF-8 bytes, so it
            // matches the byte count only for single-byte text.
            msg.tokenlen = (uint)(msg.token.Length + 1);

            MyNetWork.Send(msg, true);
        }

        //发送进入战斗请求
        public static void Send_EnterBattle_Msg(byte battletype)
        {
            c2s_enterbattle msg = new c2s_enterbattle()
            {
                battletype = battletype
            };
            MyNetWork.Send(msg, true);
        }

        //发送添加buff请求
        public static void Send_CreateBuffEntity_Msg(int userid, int buffid)
        {
            //非自己车辆
            if (!ClientNetWork.Instance().bOwnAI_Self(userid))
            {
                return;
            }

            c2s_createbuffentity msg = new c2s_createbuffentity()
            {
                buffid = buffid,
                userid = userid
            };
            MyNetWork.Send(msg, true);
        }

        //发送对目标使用技能请求
        public static void Send_Attack_Msg(int source_userid, int source_skillid, int[] target, bool bUsejuge = true)
        {
            // Passing bUsejuge = false skips the ownership check entirely, letting callers send
            // attacks on behalf of any source id.
            if (bUsejuge)
            {
                //非自己车辆
                if (!ClientNetWork.Instance().bOwnAI_Self(source_userid))
                {
                    return;
                }
            }

            // When StopGuidance is true, the whole target array goes to the server in one message,
            // with cnt set to its length.
            if (UIGuidanceMgr.StopGuidance)
            {
                c2s_attack msg = new c2s_attack()
                {
                    userid = source_userid,
                    skillid = source_skillid,
                    cnt = (uint)target.Length,
                    target = target
                };
                MyNetWork.Send(msg, true);
            }
            else
            {
                // In guided mode no message is sent; each target's damage is worked out locally
                // and pushed through GuideMessage as if the server had answered.
                for (int i = 0; i < target.Length; i++)
                {
                    // The car is looked up by target id and used without a null check, so every id
                    // in target must map to an existing car.
                    CarEventLogic car = CoreGame.Instance.GameLogicInstance.GetCar(target[i]);

                    float blood = 0;
                    //计算伤害值                    
                    if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(target[i])) //是我自己
                    {
                        blood = car.GetCurrHP();
                    }
                    else //不是自己
                    {
                        // Other targets lose the fixed amount from SkillHurtValue. For example, HP
                        // 50 and hurt value 80 give -30, which the next block clamps to 0.
                        blood = car.GetCurrHP() - GuideMessage.Instance.SkillHurtValue();
                    }

                    // Negative or zero results are clamped to 0. Die is raised only if the car is
                    // not already flagged dead, so a second hit on a dead car does not report a
                    // second death.
                    if (blood <= 0)
                    {
                        blood = 0;
                        if (!car.m_CarDeath)
                        {
                            GuideMessage.Instance.Die(target[i]);
                        }
                    }

                    // The blood update carries the car's unchanged MP and the computed HP
                    // truncated to int.
                    GuideMessage.Instance.DealBlood(
                        new s2c_updateblood()
                        {
                            taget_userid = target[i],
                            valueMp = car.GetCurrMP(),
                            vauleHp = (int)blood
                        }
                    );

                    // The attack notification is sent after the blood update for each target, in
                    // target order.
                    GuideMessage.Instance.BeAttack(
                        new s2c_syn_beattack()
                        {
                            userid = target[i],
                            skillid = source_skillid
                        }
                    );
                }
            }
        }


        //发送释放技能请求
        public static void Send_Release_Skill_Msg(int source_userid, int source_skillid, int source_slotid)
        {
            // Once the battle is flagged finished, skill releases are ignored in both server and
            // guided modes.
            if (CoreGame.Instance._bBattleFinish)
            {
                return;
            }

            if (UIGuidanceMgr.StopGuidance)
            {
                c2s_release_skill msg = new c2s_release_skill()
                {
                    userid = source_userid,
                    skillid = source_skillid,
                    slotid = source_slotid
                };
                MyNetWork.Send(msg, true);
            }
            else
            {
                // In guided mode the caster's current HP and MP are echoed back unchanged, then
                // the release and its completion are raised in that order, so listeners see the
                // release before OnReleaseSkillsFinish.
                CarEventLogic car = CoreGame.Instance.GameLogicInstance.GetCar(source_userid);

                GuideMessage.Instance.DealBlood(
                    new s2c_updateblood()
                    {
                        taget_userid = source_userid,
                        valueMp = car.GetCurrMP(),
                        vauleHp = car.GetCurrHP()
                    }
                );

                GuideMessage.Instance.UseSkill(
                    new s2c_syn_release_skill()
                    {
                        userid = source_userid,
                        skillid = source_skillid,
                        slotid = source_slotid
                    }
                );
                GuideMessage.Instance.OnReleaseSkillsFinish(source_userid);
            }
        }

        //发送退出战斗请求
        public static void Send_ExitBattle_Msg()
        {
            c2s_exitbattle msg = new c2s_exitbattle();
            MyNetWork.Send(msg, true);
        }

        //发送吃宝石请求
        public static void Send_EatGemstone_Msg(int userid, int gemstoneid)
        {
            //非自己车辆
            if (!ClientNetWork.Instance().bOwnAI_Self(userid))
            {
                return;
            }

            if (UIGuidanceMgr.StopGuidance)
            {
                c2s_eatgemstone msg = new c2s_eatgemstone()
                {
                    userid = userid,
                    gemstoneid = gemstoneid
                };
                MyNetWork.Send(msg, true);
            }
            else
            {
                //初始化参数
                int blood = 100;
                int mp = 3;
                int exp = 1;

                // Table row 101 supplies the heal amount and row 102 supplies the MP amount. Each
                // lookup is independent, so one row can be missing while the other is still used.
                GemstoneData gemstonetemp = SingletonTable<GemstoneDataManager>.Instance.GetItem(101);
                if (gemstonetemp != null)
                {
                    blood = gemstonetemp.Blood;
                }
                gemstonetemp = SingletonTable<GemstoneDataManager>.Instance.GetItem(102);
                if (gemstonetemp != null)
                {
                    mp = gemstonetemp.Mp;
                }

                CarEventLogic curCar = CoreGame.Instance.GameLogicInstance.GetCar(userid);

                // The update starts from the car's current HP and MP, and only one of them is
                // raised below depending on the stone type.
                s2c_updateblood upBlood = new s2c_updateblood()
                {
                    taget_userid = userid,
                    valueMp = curCar.GetCurrMP(),
                    vauleHp = curCar.GetCurrHP()
                };

                //判断宝石类型
                int eatStoneType = 0;
                // Finds the stone's resource id by linear search over AllStones. If no stone
                // matches, eatStoneType stays 0 and neither HP nor MP is changed, but the stone is
                // still deleted and experience is still processed.
                for (int i = 0; i < GuideMessage.Instance.AllStones.Length; i++)
                {
                    if (gemstoneid == GuideMessage.Instance.AllStones[i].id)
                    {
                        eatStoneType = GuideMessage.Instance.AllStones[i].resourceid;
                        break;
                    }
                }
                // For example, a car at 200 HP eating a resource-101 stone with table Blood 100 is
                // reported at 300 HP. No upper cap is applied here.
                if (eatStoneType == 101) //回血宝石
                {
                    upBlood.vauleHp += blood;
                }
                else if (eatStoneType == 102) // 蓝色宝石
                {
                    upBlood.valueMp += mp;
                }

                GuideMessage.Instance.DealBlood(upBlood);

                if (eatStoneType == 102) //蓝色宝石
                {
                    // The blue-stone callback gets the car's first skill id and the MP value after
                    // the increase, so it runs after DealBlood has applied that value.
                    GuideMessage.Instance.OnEatBlueGemstone(curCar.m_CarSkillOperationMgr.m_SkillId1, upBlood.valueMp);
                }

                GuideMessage.Instance.DeleteStone(gemstoneid);

                // Level 0 is raised to 1 before the level table lookup, so a level-0 car is looked
                // up as level 1.
                if (curCar.CarData.level == 0)
                {
                    curCar.SetLevel(1);
                }

                // If the level table has no row for the current level, experience and level are
                // left unchanged and only the level display is refreshed.
                LevelData curLeveldata = SingletonTable<LevelDataManager>.Instance.GetItem(curCar.CarData.level);
                if (curLeveldata != null)
                {
                    //升级
                    if (curLeveldata.exp <= curCar.GetExp())
                    {
                        curCar.SetExp(0);
                        curCar.SetLevel(curCar.GetLevel() + 1);
                        GuideMessage.Instance.OnEatGemstoneExp(curCar.GetLevel());
                    }
                    else
                    {
                        curCar.SetExp(curCar.GetExp() + exp);
                        // The level is set again to its current value, so SetLevel runs on every
                        // pickup even without a level-up.
                        curCar.SetLevel(curCar.GetLevel());
                    }
                }
                // The level display is refreshed after every guided-mode pickup, whether or not
                // the level changed.
                UISingleton<BattleCtrl>.Instance.RefreshLV();
            }

        }

        //发送即时同步包
        public static void Send_Syn_Pos_Msg(int LastK, System.Collections.Generic.List<syndata> syndata)
        {
            c2s_syn_pos msg = new c2s_syn_pos();
            msg.lastK = LastK;
            // The list is copied element by element into a new array, and length is its count. An
            // empty list sends length 0 with an empty array.
            msg.length = (uint)syndata.Count;
            msg.data = new syndata[syndata.Count];
            for (int i = 0; i < syndata.Count; i++)
            {
                msg.data[i] = syndata[i];
            }
            // Position sync goes through the UDP path rather than Send.
            MyNetWork.UdpSend(msg);
        }

        //发送ping包
        public static void Send_Ping_Msg()
        {
            c2s_ping msg = new c2s_ping();
            MyNetWork.Send(msg, true);
        }

        //发送复活包
        public static void Send_Resurrection(int type)
        {
            c2s_syn_resurrection msg = new c2s_syn_resurrection()
            {
                type = type
            };
            MyNetWork.Send(msg, true);
        }

        //发送购买车辆
        public static void Send_BuyCar_Msg(int carid)
        {
            c2s_buycar msg = new c2s_buycar()
            {
                carid = carid
            };
            MyNetWork.Send(msg, true);
        }

        //发送解锁车辆
        public static void Send_GoBattlecar_Msg(int carid)
        {
            c2s_gobattler msg = new c2s_gobattler()
            {
                carid = carid
            };
            MyNetWork.Send(msg, true);
        }

        //发送获取商城信息
        public static void Send_GetShopinfo_Msg()
        {
            c2s_getshop msg = new c2s_getshop();
            MyNetWork.Send(msg, true);
        }

        //发送获取主角车信息
        public static void Send_GetMecar_Msg()
        {
            c2s_getmecar msg = new c2s_getmecar();
            MyNetWork.Send(msg, true);
        }

        //发送玩家领取成就
        public static void Send_ReciveAchi_Msg(int id)
        {
            c2s_syn_receiveachi msg = new c2s_syn_receiveachi()
            {
                id = id
            };
            MyNetWork.Send(msg, true);
        }

        //发送获取当前排行榜
        public static void Send_Rank_curr_leaderboard()
        {
            // The three leaderboard requests differ only in rankType: 1 for the current board, 0
            // for the last period, and 2 for the endless board.
            c2s_RankList msg = new c2s_RankList()
            {
                rankType = 1
            };
            MyNetWork.Send(msg, true);
        }

        //发送获取上期排行榜
        public static void Send_Rank_last_leaderboard()
        {
            c2s_RankList msg = new c2s_RankList()
            {
                rankType = 0
            };
            MyNetWork.Send(msg, true);
        }
        public static void Send_Rank_endless_leaderboard()
        {
            c2s_RankList msg = new c2s_RankList()
            {
                rankType = 2
            };
            MyNetWork.Send(msg, true);
        }

        //发送上期排行奖励领取请求
        public static void Send_Rank_last_receiveaward()
        {
            c2s_Rank_receiveaward msg = new c2s_Rank_receiveaward();
            MyNetWork.Send(msg, true);
        }

        //发送查看其他玩家信息请求
        public static void Send_ShowPlayerInfo_Msg(int id)
        {
            c2s_playerinfo msg = new c2s_playerinfo()
            {
                userid = id
            };
            MyNetWork.Send(msg, true);
        }

        //发送重命名
        public static void Send_ReName_Msg(string name)
        {
            // namelen is always 32, whatever the length of name.
            c2s_rename msg = new c2s_rename()
            {
                namelen = 32,
                name = name
            };
            MyNetWork.Send(msg, true);
        }

        //发送更改玩家头像
        public static void Send_ChangeHead(int id)
        {
            c2s_changehead msg = new c2s_changehead()
            {
                id = id
            };
            MyNetWork.Send(msg, true);
        }

        //发送玩家主动搜寻新手成就
        public static void Send_UpdateAchievement()
        {
            cs2_updateachievement msg = new cs2_updateachievement();
            MyNetWork.Send(msg, true);
        }

        //主动请求任务数据
        public static void Send_UpdateTask()
        {
            c2s_updatetask msg = new c2s_updatetask();
            MyNetWork.Send(msg, true);
        }

        //发送领取任务奖励请求
        public static void Send_ReciveTask_Msg(int id)
        {
            c2s_syn_receivetask msg = new c2s_syn_receivetask()
            {
                id = id
            };
            MyNetWork.Send(msg, true);
        }

        //主动查询是否有红点
        public static void Send_reddot_Msg()
        {
            c2s_reddot msg = new c2s_reddot();
            MyNetWork.Send(msg, true);
        }

        //购买金币
        public static void Send_Buy_Gold(int id)
        {
            c2s_recharge msg = new c2s_recharge()
            {
                rechargeId = id
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_Buy_Diamond(int id, string token = "")
        {
            // len is always 64 and token defaults to an empty string, so callers may omit the
            // token.
            c2s_apply_charge msg = new c2s_apply_charge()
            {
                rechargeId = id,
                len = 64,
                tokenlo = token
            };
            MyNetWork.Send(msg, true);
        }



        //发送死亡
        public static void Send_Cardie_Msg(int userid, int attackerid)
        {
            // In guided mode no message is sent; the death is applied locally through
            // GuideMessage.Die, and attackerid is not used.
            if (UIGuidanceMgr.StopGuidance)
            {
                c2s_cardie msg = new c2s_cardie()
                {
                    userid = userid,
                    attackerid = attackerid
                };
                MyNetWork.Send(msg, true);
            }
            else
            {
                GuideMessage.Instance.Die(userid);
            }
        }

        public static void Send_CollisionDestruction_Msg(int id, float x, float y, float z)
        {
            // Only the id is placed in the message. In guided mode nothing is sent and nothing is
            // simulated.
            if (UIGuidanceMgr.StopGuidance)
            {
                c2s_collisiondestruction msg = new c2s_collisiondestruction()
                {
                    id = id
                };
                MyNetWork.Send(msg, true);
            }
        }

        //发送点击准备
        public static void Send_ReadyBattle_Msg()
        {
            c2s_readybattle msg = new c2s_readybattle();
            MyNetWork.Send(msg, true);
        }

        //发送选择车
        public static void Send_choose_car_Msg(int roleId, int carId, string name)
        {
            c2s_choose_car msg = new c2s_choose_car()
            {
                roleid = roleId,
                carid = carId,
                name = name
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_EatTreasureBoxItem_Msg(int userid, int id)
        {
            // In guided mode the treasure-box pickup goes straight to GuideMessage with the same
            // user and item ids.
            if (UIGuidanceMgr.StopGuidance)
            {
                c2s_eat_treasurebox msg = new c2s_eat_treasurebox()
                {
                    id = id,
                    userid = userid
                };
                MyNetWork.Send(msg, true);
            }
            else
            {
                GuideMessage.Instance.OnEatTreasureBox(userid, id);
            }
        }

        public static void Send_get_friendlist(eFriendsTag tag)
        {
            // The enum value is sent as its integer.
            c2s_get_friendlist msg = new c2s_get_friendlist()
            {
                tag = (int)tag,
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_friend_option(eFriendsOpt option, int userid)
        {
            // Both the option enum and the target user go in one message; the enum is sent as its
            // integer.
            c2s_friend_option msg = new c2s_friend_option()
            {
                option = (int)option,
                userid = userid
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_search_friend(string name)
        {
            c2s_search_friend msg = new c2s_search_friend()
            {
                len = 32,
                name = name
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_CreateRoom(int mode)
        {
            c2s_createroom msg = new c2s_createroom()
            {
                roomtpye = mode,
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_ExitRoom()
        {
            c2s_leaceroom msg = new c2s_leaceroom();
            // Unlike most requests here, leaving a room passes false as the second argument to
            // Send.
            MyNetWork.Send(msg, false);
        }

        public static void Send_ChangePos(int slot)
        {
            c2s_changeroompos msg = new c2s_changeroompos()
            {
                slot = slot,
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_ChangeMap(int mapid)
        {
            c2s_changeroommap msg = new c2s_changeroommap()
            {
                mapid = mapid,
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_RequstFriend(int userid)
        {
            c2s_invitefriend msg = new c2s_invitefriend()
            {
                userid = userid,
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_InviteResponse(int result)
        {
            // Invitor and room ids come from GlobalDataMgr, not from parameters, so they must
            // already hold the pending invitation's values when the response is sent.
            c2s_inviteresponse msg = new c2s_inviteresponse()
            {
                result = result,
                invitorid = GlobalDataMgr.Instance._inviteID,
                roomid = GlobalDataMgr.Instance._roomID,
            };
            MyNetWork.Send(msg, true);
        }

        //选择技能
        public static void Send_SelectSkill(int id)
        {

            // In server mode only the chosen skill id is sent. In guided mode the skill's config
            // is applied as a buff, the upgrade panel is closed, and the queue advances.
            if (UIGuidanceMgr.StopGuidance)
            {
                c2s_selectskill msg = new c2s_selectskill()
                {
                    selectskillID = id
                };
                MyNetWork.Send(msg, true);
            }
            else
            {
                // The config is passed on as-is; an id with no config row reaches AddBuffData
                // unchecked.
                SkillConfig curSkillcfg = SingletonTable<SkillConfigManager>.Instance.GetItem(id);

                UISingleton<BattleCtrl>.Instance.AddBuffData(curSkillcfg);

                UISingleton<BattleCtrl>.Instance.CloseUpgrade();
                // The current grade is removed from the open-upgrade queue before checking for the
                // next one, so the same grade is not offered twice.
                SkillUpgradequeue.Instance.RemoveOpenUpgrade(SkillUpgradequeue.Instance.currgrade);
                // The panel reopens only if a skill exists for the next grade. For example, with
                // currgrade 2 it looks up grade 3 and opens it if found; otherwise the panel stays
                // closed.
                if (SkillUpgradequeue.Instance.GetNextSkill(SkillUpgradequeue.Instance.currgrade + 1) != null)
                {
                    UISingleton<BattleCtrl>.Instance.OpenUpgrade(SkillUpgradequeue.Instance.currgrade + 1, SkillUpgradequeue.Instance.GetNextSkill(SkillUpgradequeue.Instance.currgrade + 1));
                }

                // OnSkillUpgrade is raised after the panel state is updated, in both the reopened
                // and the closed case.
                GuideMessage.Instance.OnSkillUpgrade();
            }
        }

        //邮件模块
        public static void Send_MailOperation(int state, int mailID)
        {
            c2s_mail_operation msg = new c2s_mail_operation()
            {
                mailID = mailID,
                operation = state
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_Syn_Boom_Ball(int type, int userid, int id, float x, float z)
        {
            // Boom-ball positions carry only x and z and, like position sync, go out over UDP.
            c2s_syn_boom_ball_pos msg = new c2s_syn_boom_ball_pos()
            {
                type = type,
                id = id,
                userid = userid,
                x = x,
                z = z,
            };
            MyNetWork.UdpSend(msg);
        }

        public static void Send_EnterIce(int userid, int iceid)
        {
            // Ice, lava and trip hazards each have a matching enter and leave request. Leaving
            // does not undo entering locally; both are only reported.
            c2s_enter_ice msg = new c2s_enter_ice()
            {
                userid = userid,
                iceid = iceid,
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_LeaveIce(int userid, int iceid)
        {
            c2s_leave_ice msg = new c2s_leave_ice()
            {
                userid = userid,
                iceid = iceid,
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_EnterLava(int userid)
        {
            c2s_enter_lava msg = new c2s_enter_lava()
            {
                userid = userid,
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_LeaveLava(int userid)
        {
            c2s_leave_lava msg = new c2s_leave_lava()
            {
                userid = userid,
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_EnterTrip(int userid)
        {
            c2s_enter_trip msg = new c2s_enter_trip()
            {
                userid = userid,
            };
            MyNetWork.Send(msg, true);

        }

        public static void Send_LeaveTrip(int userid)
        {
            c2s_leave_trip msg = new c2s_leave_trip()
            {
                userid = userid,
            };
            MyNetWork.Send(msg, true);
        }
        /// <summary>
        /// 处于旋风中
        /// </summary>
        /// <param name="userid"></param>
        public static void Enter_cyclone(int userid)
        {
            // Unlike the other hazard requests, the cyclone has only an enter message here, with
            // no matching leave.
            c2s_enter_cyclone msg = new c2s_enter_cyclone()
            {
                userid = userid,
            };
            MyNetWork.Send(msg, true);
        }
        public static void Send_timebomb_attach(int userid, int bombid)
        {
            c2s_timebomb_attach msg = new c2s_timebomb_attach()
            {
                userid = userid,
                bombid = bombid
            };
            MyNetWork.Send(msg, true);
        }


        public static void Send_Activation_Boom(int id)
        {
            c2s_activation_boom msg = new c2s_activation_boom()
            {
                id = id,
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_enter_caneball(int _userid, int _ballid)
        {
            c2s_enter_caneball msg = new c2s_enter_caneball()
            {
                userid = _userid,
                ballid = _ballid,
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_enter_bubble(int _userid)
        {
            c2s_enter_bubble msg = new c2s_enter_bubble()
            {
                userid = _userid,
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_Active_CaneBall(int _ballid)
        {
            c2s_active_caneball msg = new c2s_active_caneball()
            {
                ballid = _ballid,
            };
            MyNetWork.Send(msg, true);
        }


        public static void Send_Buy_Car_Fitting(int carid, int fittingid)
        {
            c2s_buy_fitting msg = new c2s_buy_fitting()
            {
                carid = carid,
                fittingid = fittingid,
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_Load_Car_Fitting(int carid, int fittingid)
        {
            c2s_load_fitting msg = new c2s_load_fitting()
            {
                carid = carid,
                fittingid = fittingid,
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_Unload_Car_Fitting(int carid, int fittingid)
        {
            c2s_unload_fitting msg = new c2s_unload_fitting()
            {
                carid = carid,
                fittingid = fittingid,
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_Car_Levelup(int carid)
        {
            c2s_car_levelup msg = new c2s_car_levelup()
            {
                carid = carid,
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_Car_Skill_LevelUp(int carid, int skillid)
        {
            c2s_car_skill_levelup msg = new c2s_car_skill_levelup()
            {
                carid = carid,
                skillid = skillid,
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_Get_Car_Fitting()
        {
            c2s_get_car_all_fitting msg = new c2s_get_car_all_fitting();
            MyNetWork.Send(msg, true);
        }

        public static void Send_Get_Car_Material()
        {
            c2s_get_car_all_material msg = new c2s_get_car_all_material();
            MyNetWork.Send(msg, true);
        }

        public static void Send_Buy_Material(int isComponent, int itemid, int num = 1)
        {
            // num defaults to 1, so a single item is bought unless the caller passes a count.
            c2s_buy_material msg = new c2s_buy_material()
            {

                isComponent = isComponent,
                itemid = itemid,
                num = num
            };

            MyNetWork.Send(msg, true);
        }

        public static void Send_Get_Material_Shop()
        {
            c2s_get_material_shop msg = new c2s_get_material_shop();

            MyNetWork.Send(msg, true);
        }

        public static void Send_Refresh_Material_Shop()
        {
            c2s_refresh_material_shop msg = new c2s_refresh_material_shop();

            MyNetWork.Send(msg, true);
        }

        public static void Send_Convert_Car(int carid)
        {
            c2s_convert_car msg = new c2s_convert_car()
            {
                carid = carid
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_Convert_Gold(int carid)
        {
            c2s_convert_gold msg = new c2s_convert_gold()
            {
                carid = carid
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_Routelle()
        {
            c2s_roulette_ballot msg = new c2s_roulette_ballot();
            MyNetWork.Send(msg, true);
        }

        public static void Send_Get_Routelle_Info()
        {
            c2s_get_roulette_info msg = new c2s_get_roulette_info();
            MyNetWork.Send(msg, true);
        }

        public static void Send_Command(string cmd)
        {
            c2s_gm_commond msg = new c2s_gm_commond();
            // The command string is sent unchanged, with no length field set here.
            msg.cmd = cmd;
            MyNetWork.Send(msg, true);
        }

        /// <summary>
        /// 战斗引导过程，向服务器发送接受下一步引导数据请求
        /// </summary>
        /// <param name="step"></param>
        public static void Send_Guide_Step(int step)
        {
            c2s_guide_step msg = new c2s_guide_step();
            msg.stepid = step;
            // Guide steps also pass false to Send, like Send_ExitRoom.
            MyNetWork.Send(msg, false);
        }

        /// <summary>
        /// 签到
        /// </summary>
        public static void Send_Sign()
        {
            c2s_Sign msg = new c2s_Sign();
            MyNetWork.Send(msg, true);
        }
        /// <summary>
        /// 中秋领取
        /// </summary>
        public static void Send_zhongqiu()
        {
            c2s_zhongqiu msg = new c2s_zhongqiu();
            MyNetWork.Send(msg, true);
        }


        public static void Send_ChapterInfo(int chapterID)
        {
            c2s_chapter_info msg = new c2s_chapter_info()
            {
                chapterID = chapterID,
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_CpyLevel_Cars(int car1, int car2, int car3)
        {
            // Exactly three car ids are sent, in fixed slots car1 to car3.
            c2s_cpylevel_cars msg = new c2s_cpylevel_cars()
            {
                car1 = car1,
                car2 = car2,
                car3 = car3
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_Enter_CpyLevel(int levelID)
        {
            c2s_enter_cpylevel msg = new c2s_enter_cpylevel()
            {
                levelID = levelID
            };
            MyNetWork.Send(msg, true);
        }



        public static void Send_GetStar_Prize(int chapterid, int intstarIndex)
        {
            // The star index from the intstarIndex parameter is sent in the starIndex field.
            c2s_get_star_prize msg = new c2s_get_star_prize()
            {
                chapterid = chapterid,
                starIndex = intstarIndex,
            };
            MyNetWork.Send(msg, true);

        }

        public static void Send_Exchangecode(string exchangecode)
        {
            c2s_exchangecode msg = new c2s_exchangecode()
            {
                exchangecode = exchangecode
            };
            MyNetWork.Send(msg, true);
        }
        public static void Send_Mail(string content)
        {
            c2s_send_mail msg = new c2s_send_mail()
            {
                content = content
            };
            MyNetWork.Send(msg, true);

        }

        public static void Send_Change_Sex(int sex)
        {
            c2s_change_sex msg = new c2s_change_sex()
            {
                sex = sex
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_Get_Level_Reward(int level)
        {
            c2s_get_level_reward msg = new c2s_get_level_reward()
            {
                level = level
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_Get_Online_Reward()
        {
            c2s_get_online_reward msg = new c2s_get_online_reward();
            MyNetWork.Send(msg, true);
        }

        public static void Send_Get_Online()
        {
            c2s_get_online msg = new c2s_get_online();
            MyNetWork.Send(msg, true);
        }

        public static void Send_Get_level_reward()
        {
            c2s_get_level_rewardstate msg = new c2s_get_level_rewardstate();
            MyNetWork.Send(msg, true);
        }

        public static void Send_Eat_skill(int userid, int Id)
        {
            // The parameter Id goes into the message's id field.
            c2s_eat_skill_ball msg = new c2s_eat_skill_ball()
            {
                userid = userid,
                id = Id,
            };
            MyNetWork.Send(msg, true);
        }
        public static void Send_player_smash_egg()
        {
            player_smash_egg msg = new player_smash_egg();
            MyNetWork.Send(msg, true);

        }

        public static void Send_player_get_1yuan()
        {
            player_get_1yuan msg = new player_get_1yuan();
            MyNetWork.Send(msg, true);
        }



        public static void Send_buy_badge_shop_item(int id)
        {
            // The parameter id is sent as slotid.
            buy_badge_shop_item msg = new buy_badge_shop_item()
            {
                slotid = id
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_chest_operation(int chestid, int operation)
        {
            c2s_chest_operation msg = new c2s_chest_operation()
            {
                chestid = chestid,
                operation = operation
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_get_chest()
        {
            c2s_get_chest msg = new c2s_get_chest();
            MyNetWork.Send(msg, true);
        }

        //激活周卡
        public static void Send_activite_weekcard()
        {
            c2s_activite_weekcard msg = new c2s_activite_weekcard();
            MyNetWork.Send(msg, true);
        }

        //领取周卡奖励
        public static void Send_reward_weekcard()
        {
            c2s_reward_weekcard msg = new c2s_reward_weekcard();
            MyNetWork.Send(msg, true);
        }

        public static void Send_get_grow_found(int level)
        {
            c2s_get_grow_found msg = new c2s_get_grow_found()
            {
                level = level,
            };
            MyNetWork.Send(msg, true);
        }

        //购买一元礼包
        public static void Send_player_get_1yuanpack()
        {
            player_get_1yuanpack msg = new player_get_1yuanpack();
            MyNetWork.Send(msg, true);
        }

        ///领取整天积累的奖励
        public static void Send_daily_charge_reward(int id)
        {
            c2s_get_daily_charge_reward msg = new c2s_get_daily_charge_reward()
            {
                id = id,
            };
            MyNetWork.Send(msg, true);
        }

        public static void Send_ios_pay_sign(int id, string str, string _recv)
        {
            ios_pay_sign msg = new ios_pay_sign()
            {
                str = str,
                id = id,
                uidlen = 64,
                revc = _recv,
                urecvlen = (uint)(_recv.Length + 1)
            };
            MyNetWork.Send(msg, true);
        }


        //发送聊天
        public static void Send_c2s_chat(int channel, int userid, string text)
        {
            c2s_chat msg = new c2s_chat();
            msg.channel = channel;
            msg.userid = userid;
            // The length counts UTF-8 bytes plus one, not characters. For example, "héllo" is 5
            // characters but 6 bytes, giving textlen 7.
            msg.textlen = (uint)System.Text.Encoding.UTF8.GetByteCount(text) + 1;
            msg.text = text;
            MyNetWork.Send(msg, true);
        }

        public static void Send_Get_daily_charge()
        {
            c2s_Get_daily_charge msg = new c2s_Get_daily_charge();
            MyNetWork.Send(msg, true);
        }
    }
}
