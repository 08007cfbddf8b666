using UnityEngine;
using System.Runtime.InteropServices;

namespace ZalviTix
{
	#region 事件注册通道,客户端与服务器通信
	public class l2c_user_login{
		public uint ip;
		public int port;
		public int userid;
		public int regtime;
		public uint uidlen;
		/// <summary>
		/// The uid is a fixed-width string of Config.MAX_UID_SIZE characters. uidlen comes before
		/// it in the layout.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=Config.MAX_UID_SIZE)]
		public string uid;
	}

	public class s2c_enterbattle
	{
		public uint ip;
		public int port;
		public int roomid;
		public int roomtype;
		public int mapid;
		public int levelid;
		/// <summary>
		/// icount comes before lst, which has no fixed size attribute.
		/// </summary>
		public uint icount;
		public battledata[] lst;
	}

	public class s2c_playerinfo
	{
		public uint userid;
		public uint isnew;
		public long timetick;
	}
	#endregion 事件注册通道

	#region 战斗通道
	#region 游戏事件
	//创建地图效果格子
	public class s2c_generatebuffrect{
		public int zoneid;
		public int eventid;
		public float x;
		public float y;
		public float z;
	}
	//删除地图效果格子
	public class s2c_deletebuffrect{
		public int zoneid;
	}

	//删除buff效果
	public class s2c_deletebuff{
		public int userid;
		public int buffid;
	}

	//播放buff效果
	public class s2c_playbuffeffect{
		public int userid;
		public int buffid;
	}
	//数值buff效果
	public class s2c_dealbuffvalue{
		public int userid;
		public int buffid;
		public int value;
	}

	public class s2c_updateblood {
		public int taget_userid;
		public int vauleHp;
		public int valueMp;
		public int isBuff;
		public int crit;
		public int zbshow;
	}
	//创建宝石
	public class s2c_generategemstone{
		/// <summary>
		/// The marshalling attribute declares type as a two-byte integer (I2), even though the
		/// field itself is a C# int.
		/// </summary>
		[MarshalAs(UnmanagedType.I2,SizeConst=1)]
		public int type;
		public uint stoneCnt;
		public gemstonedata[] lst;
	}
	//删除宝石
	public class s2c_deletegemstone{
		public int stoneid;
	}
	//玩家死亡
	public class s2c_player_die
	{
		public int userid;
		public int attacker;
		public int state;
	}

	public class syn_realive
	{
		public int userid;
		public float pos_x;
		public float pos_y;
		public float pos_z;
		public int angle;
	}

	public class s2c_battleresult
	{
		public int roomtype;
		public int teamRank;
		public int teamKill;
		//3x3结算
		public uint length;
		/// <summary>
		/// The array is fixed at 3 entries, so length should be used to tell how many of them are
		/// filled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=3)]
		public stPlayerResult[] playerinfo;
	}
	//新手引导计数
	public class s2c_syn_guide_tips
	{
		public int guidetips;
	}
		
	//战斗信息提示
	public class s2c_syn_battletips
	{
		public int type;
		public int param1;
		public int param2;
		public int param3;
	}
	#endregion 游戏事件
	#region game
	public class s2c_battlereward{
		public int userid;
		public uint len;
		/// <summary>
		/// Holds at most 5 rewards. len gives the number of entries that are filled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=5)]
		public stReward[] rewards;
	}
	public class s2c_updaterank
	{
		public uint rankCnt;
		public battlerankdata[] lst;
	}

	public class s2c_selfbattleinfo
	{
		public int score;
		public int killcount;
	}

	public class s2c_syn_pos{
		/// <summary>
		/// length gives the number of syndata entries in data.
		/// </summary>
		public int lastK;
		public uint length;
		public syndata[] data;
	}
	public class s2c_syn_starttime
	{
		/// <summary>
		/// The battle random seed arrives together with the start time.
		/// </summary>
		public uint randseed;
		public uint second;
	}
	public class s2c_exitbattle
	{
		public int userid;
	}
	#endregion 游戏公用

	#region 载具相关
	public class s2c_shopinfo
	{
		public uint cnt;
		public shopdata[] lst;
	}
	
	public class s2c_possesscar{
		public uint cnt;
		public shopdata[] lst;
	}
	public class s2c_buycar
	{
		public shopdata shop;
	}
	public class s2c_gobattler{
		public uint cnt;
		public shopdata[] lst;
	}
	public class syn_car_out{
		public int carid;
	}
	#endregion 载具相关
	#region 成就相关
	public class s2c_updateachievement
	{
		public uint length;
		public s2c_achievementdata[] data;
	}
	public class s2c_updatetask
	{
		public uint length;
		public s2c_achievementdata[] data;
	}
	#endregion 成就相关
	#region 排行榜相关
	public class s2c_high_score{
		public uint namelen;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=Config.MAX_CHAR_NAMELEN)]
		public string Name;
		public int score;
	}

	public class s2c_reddot{
		public int reddotcount;
	}

	public class s2c_ranklistdata{
		public int ranktype;
		public int myrank;
		public int seasonLeftDay;
		public uint length;
		/// <summary>
		/// The rank list is fixed at 50 entries. length gives how many are filled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=50)]
		public rankdata[] datas;
	}

	public class s2c_rank_last_receiveaward{
		public int diamond;
		public int gold;
		public int carId;
	}

	public class s2c_player_token{
		public int gold;
		public int diamond;
		public int badge;
	}

	public class s2c_showplayerinfo{
		public int userid;
		public uint nameLength;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=Config.MAX_CHAR_NAMELEN)]
		public string playerName;
		public int headid;
		public int sex;
		public uint roleid;
		public uint carid;
		public uint gold;
		public uint diamond;
		public int level;
		public int exp;
		public int guide;//新手指引
		public int duan;
		public int score;
		public int curlevelid;//当前玩家渡口模式所在关卡
		public int changenamecount;
		public int gradeReward;//是否已经领取过赛季奖励
		public int badge;//荣誉点
	}

	public class  s2c_minPlayerInfo{
		public stMiniPlayerInfo info;
	}

	public class s2c_rename{
		public uint namelen;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=Config.MAX_CHAR_NAMELEN)]
		public string name;
		public int changenamecount;
	}

	public class s2c_changehead{
		public int id;
	}
	#endregion 排行榜相关

	public class s2c_delcollisiondestruction{
		/// <summary>
		/// The attribute declares I2 on a byte field. It is kept as it is so the wire layout does
		/// not change.
		/// </summary>
		[MarshalAs(UnmanagedType.I2,SizeConst=1)]
		public byte type;
		public uint length;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=10)]
		public int[] id;
	}

	public class s2c_syn_ping{
		public uint userid;
	}
	#endregion 战斗通道

	#region 宝箱内容通道
	public class s2c_choose_car
	{
		public stMyCar car;
	}
	//刷新推送的宝箱列表
	public class s2c_updatetreasureboxlst
	{
		public int type;
		public uint count;
		/// <summary>
		/// Holds at most 5 boxes. count gives how many are filled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=5)]
		public treasureboxdata[] item;
	}
	
	//收集宝箱，吞货币
	public class s2c_dealtreasureboxvalue
	{
		public int userid;
		public int id;
		public int value;
	}

	public class s2c_match_players
	{
		public int type;
		public int model;
		public uint length;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=3)]
		public  matchdata[] dat;
	}

	public class syn_teampk
	{
		public stTeamPKData redteam;
		public stTeamPKData blueteam;
	}

	//宝箱特效
	public class s2c_playtreasurebox_effect
	{
		public int userid;
		public int id;
	}
	//宝石吃掉的特效
	public class s2c_deltreasurebox_effect
	{
		public int userid;
		public int id;
	}
	//宝石实体吃掉消失
	public class s2c_deltreasurebox_enity
	{
		public int id;
	}

	public class s2c_syn_sceneeffect_meteorite
	{
		public int type;//暂时统一为1
		public uint count;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=10)]
		public meteoritedata[] items;
	}

	public class s2c_syn_release_skill
	{
		public int userid;
		public int skillid;
		public int slotid;
	}

	public class s2c_syn_beattack
	{
		public int userid;
		public int skillid;
	}
	#endregion 宝箱内容处理

	#region 技能通道
	public class s2c_updateexp{
		public int userid;
		public int level;
		public int exp;
	}
	public class s2c_updateskill
	{
		public int userid;
		public int skill;
	}
	public class s2c_selectskill{
		public int grade;
		public int skill1;
		public int skill2;
		public int skill3;
	}

	public class s2c_syn_attrs
	{
		public int userid;
		public int maxHP;
		public int maxMP;
		public int Speed;
		public int SprintRange;
		public int BulletHurtRange;
		public int SkillAttackRange;
		public float SkillCDTime;
	}
	#endregion 技能相关

	#region 组队通道
	public class s2c_syn_duan
	{
		public int duan;
		public int score;
	}
	public class  s2c_syn_friends{
		public int tag;
		public uint cnt;
		/// <summary>
		/// The friend list is fixed at 40 entries, and cnt gives how many are used.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=40)]
		public stFrindInfo[] infoss;
	}
	public class s2c_roominfo : IMessage{
		public int roomid;
		public int mode;
		public int hostuserid;
		public int mapid;
		public uint count;
		/// <summary>
		/// A room holds 3 RoomInfo entries, and count gives how many are used.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=3)]
		public RoomInfo[] infos;
	}
	public class s2c_beinvited : IMessage{
		public int roomid;
		public int mode;
		public RoomInfo info;
	}
	public class s2c_inviteresponse : IMessage{
		public uint len;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=Config.MAX_CHAR_NAMELEN)]
		public string name;
	}
	public class s2c_exitroom : IMessage{
		public int userid;
	}

	#endregion 组队通道

	#region 邮件系统
	public class s2c_syn_mails
	{
		public uint length;
		/// <summary>
		/// The mail array size comes from Config.MAX_Mail, and length gives how many are used.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=Config.MAX_Mail)]
		public maildata[] items;
	}
	public class s2c_syn_new_mail
	{
		public maildata item;
	}
	public class s2c_syn_del_mail
	{
		public int id;
	}
	public class s2c_syn_mail_state
	{
		public int mailID;
		public int state;
	}
	#endregion 邮件系统

	#region 道具系统

	public class s2c_syn_boom_ball_pos
	{
		public int type;//暂时统一为1
		public int id;
		public int userid;
		public float x;
		public float z;
	}

	public class s2c_syn_roll_ball
	{
		public int count;
		/// <summary>
		/// items is declared as a single meteoritedata even though the attribute is ByValArray with
		/// a size of 10.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=10)]
		public meteoritedata items;
	}

	public class s2c_syn_cane_ball
	{
		public uint cnt;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=20)]
		public cane_ball[] items;
	}

	public class s2c_syn_cyclone
	{
		public uint cnt;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=20)]
		public meteoritedata[] items;
	}

	public class s2c_syn_time_bomb
	{
		public int userid;
		public int bombid;
	}
	public class s2c_syn_ice_melt
	{
		public int iceid;
	}

	public class s2c_syn_timebomb_explode
	{
		public int bombid;
	}

	public class s2c_syn_enable_trip
	{
		public int enable;
	}

	public class syn_delete_caneball
	{
		public int ballid;
	}

	public class syn_enter_bubble
	{
		public int userid;
	}
	public class syn_delete_bubble
	{
		public int userid;
	}
	#endregion 道具系统

	#region 改装载具系统
	public class s2c_syn_my_car
	{
		public uint cnt;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=50)]
		public stMyCar[] cars;
	}
	public class s2c_syn_my_material
	{
		public uint cnt;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=50)]
		public stMaterial[] materials;
	}
	public class s2c_syn_my_fitting
	{
		public uint cnt;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=50)]
		public stMyFitting[] fittings;
	}
	public class s2c_syn_buy_fitting
	{
		public stMyFitting fit;
	}
	public class s2c_syn_load_fit
	{
		public stMyCar car;
		public stMyFitting fit;
	}
	public class s2c_syn_unload_fit
	{
		public stMyCar car;
		public stMyFitting fit;
	}
	public class s2c_syn_car_levelup
	{
		public stMyCar car;
	}
	public class s2c_syn_car_skill_up
	{
		public int skillid;
	}
	public class s2c_syn_convert_car
	{
		public stMyCar car;
	}
	public class s2c_syn_material_shop
	{
		public int refreshNum;
		public int refreshTime;
		public uint cnt;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=10)]
		public stMaterialItem[] items;
	}
	#endregion 改装载具系统

	#region 角色系统
	public class s2c_syn_user_levelup
	{
		public int level;
		public int exp;
	}
	#endregion 角色系统

	#region 转盘系统
	public class s2c_syn_roulette_item
	{
		public uint cnt;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=8)]
		public int[] itemids;
	}
	public class s2c_syn_roulette_info
	{
		public int isFree;
		public int freeTime;
		public int rouletteNum;
	}
	#endregion 转盘系统
#if STALE_DUPLICATES // stale copies of classes that GlobalStruct.cs defines: see README
	#region 活动系统
	public class s2c_activity_info
	{
		public int activityid;
		public int starttick;
		public int endtick;
	}

	public class s2c_zhongqiu_info{
		public int tm_begin;
		public int tm_end;
		public int  bshow;//显示月饼的对话
	}

	public class s2c_exitbattle_special
	{
		public int reason;
	}
		

	public class s2c_AI_ChangeOwner
	{
		public int userid;//离开玩家id
		public int name_length;//玩家名字长度				
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=Config.MAX_CHAR_NAMELEN)]
		public string username;//玩家名称
		public int carid;//离开玩家载具id
		public int reason;//离开原因
		public int ainum;//代替玩家操作的ai数量
		/// <summary>
		/// Both AI arrays are sized by Config.MAX_AINUM, and ainum gives how many entries are used.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=Config.MAX_AINUM)]
		public int[] ai_roleids;//代替玩家操作的ai角色id
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=Config.MAX_AINUM)]
		public int[] ai_switch_stoping;//代替玩家通关的剩余挑战次数
	}

	// s2c_go
	public class s2c_go
	{
		public int type;
		public int bshow;
	}

	// s2c_announce
	public class s2c_announce
	{
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=Config.MAX_CHARANNOUNCE)]
		public string announcename;
	}

	#endregion 转盘系统
#endif
}

#if STALE_DUPLICATES
#region 渡口系统
namespace ZalviTix{
	public class s2c_chapter_info
	{
		public int chapterid;
		public int stars;
		public int mstar4versions;
	}
	public class s2c_copylevel_cars
	{
		public int levelid;
		public int count;
		/// <summary>
		/// tag values: 0 means passed, 1 means won, 2 means got the car.
		/// </summary>
		public int tag;//0 passed 1 won 2 got car
		public uint cnt;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=3)]
		public stMyCar[] cars;
	}
	public class s2c_add_car
	{
		public int cid;
	}
	public class s2c_cpy_task
	{
		public int levelid;
		public int active_task;
		public int task_states;
	}
	public class s2c_cpy_using_car
	{
		public int cid;
	}
	public class s2c_exchangereward
	{
		public int strSKUID_length;
		/// <summary>
		/// The SKU string has a fixed width of Config.MAX_CHAR_ENCRYPT, and its length field comes
		/// before it.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=Config.MAX_CHAR_ENCRYPT)]
		public string strSKUID;
		public int cid;
		public int channel_id;
	}
	public class s2c_cpylevel_evaluate
	{
		public int mstar4versions;
	}
	public class s2c_shop_discount
	{
		public int id;
		public int curr;
		public int fit;
		public int material;
	}
	public class s2c_speed
	{
		public uint cnt;
		public stSpeedData[] speeddatas;
	}
}
#endregion 渡口系统
#endif
