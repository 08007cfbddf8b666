/*
 * Declares message classes for season rewards, profile changes, online time, level and general
 * rewards, skill lists and charging, and SynPackageDecoder decodes each of them. The field order
 * is the layout, and MarshalAs gives the fixed sizes. Each string has a fixed character width with
 * a length field placed before it, and several arrays have a fixed slot count with a count field
 * just before them.
 */
using UnityEngine;
using System.Runtime.InteropServices;
namespace ZalviTix{
	public class s2c_season_reward_grade
	{
		public int gradeReward;
	}

	public class s2c_change_sex
	{
		public int newsex;
		public int curr;
	}

	public class s2c_online_time
	{
		public int tm_online;
	}

	//  右上角奖励
	// s2c_level_reward
	public class s2c_level_reward
	{
		public int success;
		/// <summary>
		/// Six slots with no count field in front, so the layout always holds six values and no
		/// other field in this class says how many are used.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=6)]
		public int[] rewards ; //已领取的奖励
	}

	// s2c_general_receive_reward
	public class s2c_general_reward
	{
		public int index;
		public int type;
		public int count;
		public int id;
	}

	//	技能掉落
	// s2c_drop_skills
	public class s2c_drop_skills
	{
		public int count;                                                        				// uint32
		/// <summary>
		/// Twenty slots, and count, placed just before them, is the only size field for them.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=20)]
		public int[] guid;                                                          			//   技能GUID
	}

	//	技能序列（删除技能转盘）
	// s2c_del_skill_pack
	public class s2c_del_skill_pack
	{
		public int count;                                                         				// uint32
		/// <summary>
		/// Same layout as s2c_drop_skills, a count followed by twenty GUID slots, so the bytes of
		/// either message fit both classes equally.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=20)]
		public int[] guid;                                                         				//   技能GUID
	}
}
#region 充值系统
namespace ZalviTix{
	// s2c_trade_no
	public class s2c_trade_no
	{
		public int errorcode;
		public int payindex;
		public uint length;
		/// <summary>
		/// The trade number takes a fixed width of 128 characters whatever length holds, and length
		/// comes before it.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=128)]
		public string trade_no;
		public uint length2;
		/// <summary>
		/// This string uses the name width, Config.MAX_CHAR_NAMELEN, and has its own length2 before
		/// it rather than sharing length.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=Config.MAX_CHAR_NAMELEN)]
		public string uid;
	}

	// s2c_1yuan_info
	public class s2c_1yuan_info{
		public int bbought;
	}

	// s2c_charge_egg
	public class s2c_charge_egg
	{
		public int state;  //0 正常 ， 1 已领取
		public int left_count;
		public int open_count; //已开启次数
	}

	// s2c_first_charge
	public class s2c_first_charge
	{
		public int state;// 0 未领取 1 已领取
	}

	// s2c_user_charge_rmb
	public class s2c_user_charge_rmb
	{
		public int rmb;
		public int pid;
	}

	// s2c_week_card
	public class s2c_week_card
	{
		public int state; // 0 正常， 1 过期
		public int left_tm; // 过期时间
		public int remain_days;
		public int remain_diamond;
	}

	// s2c_chest_info
	public class s2c_chest_info
	{
		public int STATE ; //0 正常 1 获取过
		public int COUNT ; //已开启 次数
	}
	#region 新建支付页面相关
	// 特价低额度包
	// s2c_1yuan_charge
	public class s2c_1yuan_charge
	{
		public int cost; //价格 1元 或 6元 (分）
		public int value;	// 6元对应的钻石数
		public int value_present; // 6 元包赠送的礼金数
	}

	// s2c_daily_charge
	public class s2c_daily_charge
	{
		public int isfreeaivailable;  // 0 有， 1 有
		public int cnt_left; // 十元购买次数 0
	}
	#endregion 新建支付页面相关

	// s2c_invalid_activity
	// 注册有效活动的
	public class s2c_invalid_activity
	{
		public int count;// uint32
		/// <summary>
		/// Twenty id slots, and count, placed before them, is the only size field.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=20)]
		public int[] id; // uint32
	}

	// s2c_grow_found
	public class s2c_grow_found
	{
		public int canreceive;
		public int purchased;
		public int havephotos;
		public int receive_state;
		public int level;
		public int count;
		/// <summary>
		/// Fifty slots for claimed levels, and count is the field just before them.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=50)]
		public int[] rcvdlevels ; //         已经领取的等级
	}

	// s2c_task_tip
	public class s2c_update_task
	{
		public int ret; //  int32
	}

	//s2c_eat_gold_box
	public class s2c_eat_gold_box
	{
		public int cnt;             //      次数
	}
	//s2c_charge_statistics
	public class s2c_charge_statistics
	{
		public int yday_first_paydone;
		public int yday_accu; 
	}

	//	tm 开始时间
	public class s2c_chat
	{
		public int tm;
		public int left_time;
	}

	//	首冲日历
	// s2c_daily_first_charge
	public class s2c_daily_first_charge
	{
		public int inday;
		public int amount;
		public int logintm;
		public uint length;
		/// <summary>
		/// userday and first_paydone are fixed-width strings of 50 and 20 characters, and each has
		/// its own length field placed before it.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=50)]
		public string userday;
		public uint length2;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=20)]
		public string first_paydone;
	}
}
#endregion 充值系统
