/*
 * Turns the raw bytes of one message into a typed message object, with one static method per
 * message class. Every method hands its whole buffer to GenericParser.GenericsDecode, using its
 * target class as the type argument, and returns the result typed as object, so the caller must
 * cast it back to that same class. The methods hold no state and never call each other, so they
 * can run in any order. The bytes are decoded as a given class only because that method was
 * called; nothing here checks that the buffer belongs to that message.
 */
using UnityEngine;

namespace ZalviTix{
	/// <summary>
	/// Has no fields or instance members, and every method has the same byte[]-to-object shape, so
	/// any of them can sit wherever such a function is expected.
	/// </summary>
	public class SynPackageDecoder {
		#region 基本解码器
		/// <summary>
		/// The result is an l2c_user_login: ip, port, userid, regtime, then uidlen before a uid of
		/// fixed width Config.MAX_UID_SIZE.
		/// </summary>
		public static object decoder_syn_login_info(byte[] buff){
			return GenericParser.GenericsDecode<l2c_user_login>(buff);
		}

		public static object decoder_syn_playerinfo(byte[] buff){
			return GenericParser.GenericsDecode<s2c_playerinfo>(buff);
		}

		/// <summary>
		/// In s2c_generategemstone, type is marshalled as a two-byte integer although it is a C#
		/// int, and stoneCnt comes before an lst array that has no fixed size.
		/// </summary>
		public static object decoder_syn_creatgemstone(byte[] buff){
			return GenericParser.GenericsDecode<s2c_generategemstone>(buff);
		}

		public static object decoder_syn_delectgemstone(byte[] buff){
			return GenericParser.GenericsDecode<s2c_deletegemstone>(buff);
		}

		/// <summary>
		/// s2c_updaterank holds rankCnt followed by an unsized battlerankdata array.
		/// </summary>
		public static object decoder_syn_RefreshRanking(byte[] buff){
			return GenericParser.GenericsDecode<s2c_updaterank>(buff);
		}

		public static object decoder_syn_RefreshBattleInfo(byte[] buff){
			return GenericParser.GenericsDecode<s2c_selfbattleinfo>(buff);
		}

		/// <summary>
		/// lastK comes first, then length, then the syndata array, which has no fixed size, so
		/// length is the only count of its entries.
		/// </summary>
		public static object decoder_syn_pos(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_pos>(buff);
		}

		/// <summary>
		/// Carries zoneid, eventid and an x, y, z position as floats.
		/// </summary>
		public static object decoder_syn_generatebuffrect(byte[] buff){
			return GenericParser.GenericsDecode<s2c_generatebuffrect>(buff);
		}

		/// <summary>
		/// Carries only zoneid, the same field that s2c_generatebuffrect sets, so the rect is
		/// chosen by that id alone.
		/// </summary>
		public static object decoder_syn_deletebuffrect(byte[] buff){
			return GenericParser.GenericsDecode<s2c_deletebuffrect>(buff);
		}

		public static object decoder_syn_deletebuff(byte[] buff){
			return GenericParser.GenericsDecode<s2c_deletebuff>(buff);
		}

		public static object decoder_syn_dealbuffvalue(byte[] buff){
			return GenericParser.GenericsDecode<s2c_dealbuffvalue>(buff);
		}

		/// <summary>
		/// Decodes the same class as decoder_playebuffeffect below, so both return an
		/// s2c_playbuffeffect with the same userid and buffid fields.
		/// </summary>
		public static object decoder_syn_playbuffeffect(byte[] buff){
			return GenericParser.GenericsDecode<s2c_playbuffeffect>(buff);
		}

		/// <summary>
		/// s2c_enterbattle ends with icount and then lst, which has no SizeConst, so icount is the
		/// only element count in the layout.
		/// </summary>
		public static object decoder_enterbattle(byte[] buff){
			return GenericParser.GenericsDecode<s2c_enterbattle>(buff);
		}

		/// <summary>
		/// randseed and second are both unsigned and arrive together in one message.
		/// </summary>
		public static object decoder_syn_starttime(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_starttime>(buff);
		}

		public static object decoder_exitbattle(byte[] buff){
			return GenericParser.GenericsDecode<s2c_exitbattle>(buff);
		}

		/// <summary>
		/// Despite the method name, the result is an s2c_updateblood carrying the target id, HP and
		/// MP values and the isBuff, crit and zbshow flags.
		/// </summary>
		public static object decoder_attack(byte[] buff){
			return GenericParser.GenericsDecode<s2c_updateblood>(buff);
		}

		public static object decoder_playebuffeffect(byte[] buff){
			return GenericParser.GenericsDecode<s2c_playbuffeffect>(buff);
		}

		/// <summary>
		/// s2c_shopinfo, s2c_possesscar and s2c_gobattler share one layout, a cnt followed by
		/// shopdata entries, so the method called decides which class the bytes become.
		/// </summary>
		public static object decoder_shopinfo(byte[] buff){
			return GenericParser.GenericsDecode<s2c_shopinfo>(buff);
		}

		public static object decoder_possesscar(byte[] buff){
			return GenericParser.GenericsDecode<s2c_possesscar>(buff);
		}

		public static object decoder_highscore(byte[] buff){
			return GenericParser.GenericsDecode<s2c_high_score>(buff);
		}

		/// <summary>
		/// Returns a single shopdata wrapped in s2c_buycar, not a list.
		/// </summary>
		public static object decoder_buycar(byte[] buff){
			return GenericParser.GenericsDecode<s2c_buycar>(buff);
		}

		public static object decoder_gobattle(byte[] buff){
			return GenericParser.GenericsDecode<s2c_gobattler>(buff);
		}

		public static object decoder_car_out(byte[] buff){
			return GenericParser.GenericsDecode<syn_car_out>(buff);
		}

		/// <summary>
		/// s2c_updateachievement and s2c_updatetask, decoded next, share the layout of a length
		/// followed by s2c_achievementdata entries.
		/// </summary>
		public static object decoder_updateachievement(byte[] buff){
			return GenericParser.GenericsDecode<s2c_updateachievement>(buff);
		}

		public static object decoder_updatetask(byte[] buff){
			return GenericParser.GenericsDecode<s2c_updatetask>(buff);
		}

		public static object decoder_die(byte[] buff){
			return GenericParser.GenericsDecode<s2c_player_die>(buff);
		}

		/// <summary>
		/// playerinfo is fixed at three slots, and length comes before it.
		/// </summary>
		public static object battle_result(byte[] buff){
			return GenericParser.GenericsDecode<s2c_battleresult>(buff);
		}

		/// <summary>
		/// The result holds a float position and an int angle for userid.
		/// </summary>
		public static object decoder_realive(byte[] buff){
			return GenericParser.GenericsDecode<syn_realive>(buff);
		}

		public static object decoder_reddot(byte[] buff){
			return GenericParser.GenericsDecode<s2c_reddot>(buff);
		}

		/// <summary>
		/// The result is an s2c_player_token, which holds badge as well as gold and diamond.
		/// </summary>
		public static object decoder_golddiamond(byte[] buff){
			return GenericParser.GenericsDecode<s2c_player_token>(buff);
		}

		/// <summary>
		/// The rank list is fixed at 50 slots, and length comes before it; ranktype, myrank and
		/// seasonLeftDay come first.
		/// </summary>
		public static object decoder_ranklistdata(byte[] buff){
			return GenericParser.GenericsDecode<s2c_ranklistdata>(buff);
		}

		public static object decoder_rankreceiveaward(byte[] buff){
			return GenericParser.GenericsDecode<s2c_rank_last_receiveaward>(buff);
		}

		/// <summary>
		/// Produces the full profile record: a fixed-width playerName with nameLength before it,
		/// then currency, level, progress and badge fields.
		/// </summary>
		public static object decoder_showplayerinfo(byte[] buff){
			return GenericParser.GenericsDecode<s2c_showplayerinfo>(buff);
		}

		public static object decoder_showminplayerinfo(byte[] buff){
			return GenericParser.GenericsDecode<s2c_minPlayerInfo>(buff);
		}

		/// <summary>
		/// namelen comes before a name of fixed width Config.MAX_CHAR_NAMELEN, and changenamecount
		/// follows it.
		/// </summary>
		public static object decoder_rename(byte[] buff){
			return GenericParser.GenericsDecode<s2c_rename>(buff);
		}

		public static object decoder_changehead(byte[] buff){
			return GenericParser.GenericsDecode<s2c_changehead>(buff);
		}

		/// <summary>
		/// In s2c_delcollisiondestruction, type is a byte marshalled as a two-byte integer, and
		/// length comes before a fixed array of ten ids.
		/// </summary>
		public static object decoder_collisiondestruction(byte[] buff){
			return GenericParser.GenericsDecode<s2c_delcollisiondestruction>(buff);
		}

		public static object decoder_syn_ping(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_ping>(buff);
		}

		public static object decoder_syn_choose_car(byte[] buff){
			return GenericParser.GenericsDecode<s2c_choose_car>(buff);
		}

		/// <summary>
		/// Up to five treasureboxdata slots, with count just before them and type first.
		/// </summary>
		public static object decoder_syn_updatetreasureboxlst(byte[] buff){
			return GenericParser.GenericsDecode<s2c_updatetreasureboxlst>(buff);
		}

		public static object decoder_syn_dealtreasureboxvalue(byte[] buff){
			return GenericParser.GenericsDecode<s2c_dealtreasureboxvalue>(buff);
		}

		/// <summary>
		/// dat is fixed at three matchdata slots, and length comes before it.
		/// </summary>
		public static object decoder_syn_match_players(byte[] buff){
			return GenericParser.GenericsDecode<s2c_match_players>(buff);
		}

		/// <summary>
		/// The two stTeamPKData values come in a fixed order, red team first and blue team second.
		/// </summary>
		public static object decoder_syn_teampk(byte[] buff){
			return GenericParser.GenericsDecode<syn_teampk>(buff);
		}

		/// <summary>
		/// This class and s2c_deltreasurebox_effect, decoded next, have the same userid and id
		/// layout, while s2c_deltreasurebox_enity holds only id.
		/// </summary>
		public static object decoder_syn_playtreasureboxeffect(byte[] buff){
			return GenericParser.GenericsDecode<s2c_playtreasurebox_effect>(buff);
		}

		public static object decoder_syn_deltreasureboxeffect(byte[] buff){
			return GenericParser.GenericsDecode<s2c_deltreasurebox_effect>(buff);
		}

		public static object decoder_syn_deltreasureboxenity(byte[] buff){
			return GenericParser.GenericsDecode<s2c_deltreasurebox_enity>(buff);
		}

		/// <summary>
		/// items is fixed at ten meteoritedata slots, and count comes before it.
		/// </summary>
		public static object decoder_syn_scene_effect_meteorite(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_sceneeffect_meteorite>(buff);
		}

		public static object decoder_s2c_syn_release_skill(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_release_skill>(buff);
		}

		public static object decoder_s2c_syn_beattack(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_beattack>(buff);
		}

		public static object decoder_s2c_syn_guide_tips(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_guide_tips>(buff);
		}

		public static object decoder_s2c_syn_battle_tips(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_battletips>(buff);
		}

		public static object decoder_s2c_syn_duan(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_duan>(buff);
		}
		
		/// <summary>
		/// The friend list is fixed at forty slots, and cnt comes before it.
		/// </summary>
		public static object decoder_s2c_syn_friends(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_friends>(buff);
		}
		
		/// <summary>
		/// The room record holds three RoomInfo slots, with count just before them.
		/// </summary>
		public static object decoder_s2c_roominfo(byte[] buff){
			return GenericParser.GenericsDecode<s2c_roominfo>(buff);
		}
		
		/// <summary>
		/// Carries roomid, mode and one RoomInfo rather than an array.
		/// </summary>
		public static object decoder_s2c_beinvited(byte[] buff){
			return GenericParser.GenericsDecode<s2c_beinvited>(buff);
		}
		public static object decoder_inviteresponse(byte[] buff){
			return GenericParser.GenericsDecode<s2c_inviteresponse>(buff);
		}
		
		public static object decoder_s2c_exitroom(byte[] buff){
			return GenericParser.GenericsDecode<s2c_exitroom>(buff);
		}
		
		public static object decoder_s2c_exp(byte[] buff){
			return GenericParser.GenericsDecode<s2c_updateexp>(buff);
		}
		
		public static object decoder_s2c_skills(byte[] buff){
			return GenericParser.GenericsDecode<s2c_updateskill>(buff);
		}
		
		/// <summary>
		/// Gives a grade and three skill ids, skill1 to skill3.
		/// </summary>
		public static object decoder_s2c_selectskil(byte[] buff){
			return GenericParser.GenericsDecode<s2c_selectskill>(buff);
		}

		/// <summary>
		/// All attributes are ints except SkillCDTime, which is a float.
		/// </summary>
		public static object decoder_s2c_syn_attrs(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_attrs>(buff);
		}

		/// <summary>
		/// items has Config.MAX_Mail slots, and length comes before it.
		/// </summary>
		public static object decoder_s2c_syn_mails(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_mails> (buff);
		}
		public static object decoder_s2c_syn_new_mail(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_new_mail> (buff);
		}

		public static object decoder_s2c_syn_del_mail(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_del_mail> (buff);
		}

		public static object decoder_s2c_mail_state(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_mail_state> (buff);
		}

		/// <summary>
		/// The position has only x and z, with no height component.
		/// </summary>
		public static object decoder_s2c_syn_boom_ball_pos(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_boom_ball_pos> (buff);
		}

		/// <summary>
		/// In the result, items is one meteoritedata value, not an array, so code reading it must
		/// not index it.
		/// </summary>
		public static object decoder_s2c_syn_roll_ball(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_roll_ball> (buff);
		}

		/// <summary>
		/// Both cane_ball and cyclone results have cnt before twenty fixed slots.
		/// </summary>
		public static object decoder_s2c_syn_cane_ball(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_cane_ball> (buff);
		}

		public static object decoder_s2c_syn_cyclone(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_cyclone> (buff);
		}

		public static object decoder_s2c_syn_time_bomb(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_time_bomb> (buff);
		}

		public static object decoder_s2c_timebomb_attach(byte[] buff){
			return GenericParser.GenericsDecode<s2c_timebomb_attach> (buff);
		}

		/// <summary>
		/// Carries only bombid, so the explosion is tied to the id from s2c_syn_time_bomb.
		/// </summary>
		public static object decoder_s2c_syn_timebomb_explode(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_timebomb_explode> (buff);
		}

		public static object decoder_s2c_syn_enable_trip(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_enable_trip> (buff);
		}

		public static object decoder_s2c_syn_delete_caneball(byte[] buff){
			return GenericParser.GenericsDecode<syn_delete_caneball> (buff);
		}

		public static object decoder_s2c_syn_enter_bubble(byte[] buff){
			return GenericParser.GenericsDecode<syn_enter_bubble> (buff);
		}

		public static object decoder_s2c_syn_delete_bubble(byte[] buff){
			return GenericParser.GenericsDecode<syn_delete_bubble> (buff);
		}
		#endregion 基本解码器
		#region 载具系统
		/// <summary>
		/// The car, material and fitting lists that follow are each fixed at fifty slots, with cnt
		/// before them.
		/// </summary>
		public static object decoder_s2c_syn_my_cars(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_my_car> (buff);
		}

		public static object decoder_s2c_syn_my_material(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_my_material> (buff);
		}

		public static object decoder_s2c_syn_my_fitting(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_my_fitting> (buff);
		}

		public static object decoder_s2c_syn_buy_fitting(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_buy_fitting> (buff);
		}

		/// <summary>
		/// Load and unload results have the same car and fit pair, so the bytes fit either class.
		/// </summary>
		public static object decoder_s2c_syn_load_fitting(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_load_fit>(buff);
		}

		public static object decoder_s2c_syn_unload_fitting(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_unload_fit>(buff);
		}

		public static object decoder_s2c_syn_car_levelup(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_car_levelup>(buff);
		}

		/// <summary>
		/// Carries only skillid, with no car field.
		/// </summary>
		public static object decoder_s2c_syn_car_skill_levelup(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_car_skill_up>(buff);
		}

		public static object decoder_s2c_syn_convert_car(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_convert_car>(buff);
		}

		/// <summary>
		/// refreshNum and refreshTime come first, then cnt before ten fixed item slots.
		/// </summary>
		public static object decoder_s2c_syn_material_shop(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_material_shop>(buff);
		}

		public static object decoder_s2c_syn_user_levelup(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_user_levelup>(buff);
		}

		/// <summary>
		/// cnt comes before eight fixed item id slots.
		/// </summary>
		public static object decoder_s2c_syn_roulette_item(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_roulette_item>(buff);
		}

		public static object decoder_s2c_syn_roulette_info(byte[] buff){
			return GenericParser.GenericsDecode<s2c_syn_roulette_info>(buff);
		}

		/// <summary>
		/// Up to five stReward slots, with len just before them and userid first.
		/// </summary>
		public static object decoder_s2c_syn_battlereward(byte[] buff){
			return GenericParser.GenericsDecode<s2c_battlereward>(buff);
		}

		/// <summary>
		/// Returns an s2c_activity_info, so search by that class name, not the method name, when
		/// tracing this message.
		/// </summary>
		public static object decoder_s2c_syn_7days(byte[] buff){
			return GenericParser.GenericsDecode<s2c_activity_info>(buff);
		}

		public static object decoder_s2c_syn_zhongqiu(byte[] buff){
			return GenericParser.GenericsDecode<s2c_zhongqiu_info> (buff);
		}

		public static object decoder_exitbattle_special(byte[] buff){
			return GenericParser.GenericsDecode<s2c_exitbattle_special>(buff);
		}

		public static object decoder_AI_ChangeOwner(byte[] buff){
			return GenericParser.GenericsDecode<s2c_AI_ChangeOwner>(buff);
		}
		public static object decoder_s2c_go(byte[] buff){
			return GenericParser.GenericsDecode<s2c_go> (buff);
		}

		public static object decoder_s2c_announce(byte[] buff){
			return GenericParser.GenericsDecode<s2c_announce> (buff);
		}

		#endregion 载具系统
		#region 关卡
		public static object decoder_s2c_chapter_info(byte[] buff){
			return GenericParser.GenericsDecode<s2c_chapter_info>(buff);
		}
		public static object decoder_s2c_copylevel_cars(byte[] buff){
			return GenericParser.GenericsDecode<s2c_copylevel_cars>(buff);
		}
		public static object decoder_s2c_add_car(byte[] buff){
			return GenericParser.GenericsDecode<s2c_add_car>(buff);
		}
		public static object decoder_s2c_cpy_task_state(byte[] buff){
			return GenericParser.GenericsDecode<s2c_cpy_task>(buff);
		}
		public static object decoder_s2c_cpy_using_car(byte[] buff){
			return GenericParser.GenericsDecode<s2c_cpy_using_car>(buff);
		}
		public static object decoder_s2c_exchangereward(byte[] buff){
			return GenericParser.GenericsDecode<s2c_exchangereward>(buff);
		}
		public static object decoder_s2c_cpy_evaluate(byte[] buff){
			return GenericParser.GenericsDecode<s2c_cpylevel_evaluate>(buff);
		}
		public static object decoder_s2c_shop_discount(byte[] buff){
			return GenericParser.GenericsDecode<s2c_shop_discount>(buff);
		}
		/// <summary>
		/// Returns an s2c_speed object, so search by that class name when tracing this message.
		/// </summary>
		public static object decoder_s2c_changespeed(byte[] buff){
			return GenericParser.GenericsDecode<s2c_speed>(buff);
		}
		public static object decoder_s2c_season_reward_grade(byte[] buff){
			return GenericParser.GenericsDecode<s2c_season_reward_grade>(buff);
		}

		public static object decoder_s2c_change_sex(byte[] buff){
			return GenericParser.GenericsDecode<s2c_change_sex>(buff);
		}

		public static object decoder_s2c_online_time(byte[] buff){
			return GenericParser.GenericsDecode<s2c_online_time>(buff);
		}

		public static object decoder_s2c_level_reward(byte[] buff){
			return GenericParser.GenericsDecode<s2c_level_reward>(buff);
		}

		public static object decoder_s2c_general_reward(byte[] buff){
			return GenericParser.GenericsDecode<s2c_general_reward>(buff);
		}

		public static object decoder_s2c_drop_skills(byte[] buff){
			return GenericParser.GenericsDecode<s2c_drop_skills>(buff);
		}

		/// <summary>
		/// Returns an s2c_del_skill_pack, whose layout matches that of decoder_s2c_drop_skills.
		/// </summary>
		public static object decoder_s2c_del_skill(byte[] buff){
			return GenericParser.GenericsDecode<s2c_del_skill_pack>(buff);
		}
		#endregion 关卡
		#region 充值相关
		/// <summary>
		/// The trade number is a 128-character fixed string followed by a uid of name width, and
		/// each has its own length field before it.
		/// </summary>
		public static object decoder_s2c_trade_no(byte[] buff){
			return GenericParser.GenericsDecode<s2c_trade_no> (buff);
		}

		public static object decoder_s2c_1yuan_info(byte[] buff){
			return GenericParser.GenericsDecode<s2c_1yuan_info> (buff);
		}

		public static object decoder_s2c_charge_egg(byte[] buff){
			return GenericParser.GenericsDecode<s2c_charge_egg> (buff);
		}
		public static object decoder_s2c_first_charge(byte[] buff){
			return GenericParser.GenericsDecode<s2c_first_charge> (buff);
		}
		public static object decoder_s2c_user_charge_rmb(byte[] buff){
			return GenericParser.GenericsDecode<s2c_user_charge_rmb> (buff);
		}
		public static object decoder_s2c_week_card(byte[] buff){
			return GenericParser.GenericsDecode<s2c_week_card> (buff);
		}
		public static object decoder_s2c_chest_info(byte[] buff){
			return GenericParser.GenericsDecode<s2c_chest_info> (buff);
		}
		public static object decoder_s2c_invalid_activity(byte[] buff){
			return GenericParser.GenericsDecode<s2c_invalid_activity> (buff);
		}
		/// <summary>
		/// The result ends with count and fifty fixed slots of claimed levels.
		/// </summary>
		public static object decoder_s2c_grow_found(byte[] buff){
			return GenericParser.GenericsDecode<s2c_grow_found> (buff);
		}
		public static object decoder_s2c_1yuan_charge(byte[] buff){
			return GenericParser.GenericsDecode<s2c_1yuan_charge> (buff);
		}
		public static object decoder_s2c_daily_charge(byte[] buff){
			return GenericParser.GenericsDecode<s2c_daily_charge> (buff);
		}

		/// <summary>
		/// Returns an s2c_update_task holding a single ret value.
		/// </summary>
		public static object decoder_s2c_task_tip(byte[] buff){
			return GenericParser.GenericsDecode<s2c_update_task> (buff);
		}

		public static object decoder_s2c_eat_gold_box(byte[] buff){
			return GenericParser.GenericsDecode<s2c_eat_gold_box> (buff);
		}

		public static object decoder_s2c_charge_statistics(byte[] buff){
			return GenericParser.GenericsDecode<s2c_charge_statistics> (buff);
		}
		public static object decoder_s2c_chat(byte[] buff){
			return GenericParser.GenericsDecode<s2c_chat> (buff);
		}
//		s2c_daily_first_charge
		public static object decoder_s2c_daily_first_charge(byte[] buff){
			// Two fixed-width strings, 50 and 20 characters, follow the three ints, and each has
			// its own length field before it.
			return GenericParser.GenericsDecode<s2c_daily_first_charge> (buff);
		}

		public static object decoder_s2c_goldmode_count(byte[] buff){
			return GenericParser.GenericsDecode<s2c_goldmode_count> (buff);
		}
		#endregion 充值相关
	}
}
