/*
 * Declares plain server-to-client message records. Each is a class of public fields with no
 * methods, constructors or checks, so every value is whatever the filling code writes, and unset
 * fields stay 0 or null. Variable-length payloads come as a pair: an unsigned count or length
 * field declared just before the string or array it describes. Some classes nest others declared
 * here, such as stChestInfo and stDropSkill. Others use types declared elsewhere, such as
 * stReward, battledata and cpylevel_info.
 */
namespace ZalviTix
{
    /// <summary>
    /// Has the same two int fields as s2c_zhongqiu_info and s2c_7day_info, but they are distinct
    /// types, so one cannot be passed where another is expected.
    /// </summary>
    public class s2c_activity_info
    {
        public int signinDays;
        public int signinToday;
    }
    public class s2c_zhongqiu_info
    {
        public int signinDays;
        public int signinToday;
    }
    public class s2c_exitbattle_special
    {
        public int userid;
    }
    public class s2c_AI_ChangeOwner
    {
        public int id;
        public int ownerID;
    }
    public class s2c_go
    {
        public int step;
    }
    public class s2c_announce
    {
        public int type;
        /// <summary>
        /// len is an independent field placed before info; nothing here derives it from
        /// info.Length, so the two agree only if whoever fills the object sets both.
        /// </summary>
        public uint len;
        public string info;
    }
    public class s2c_chapter_info
    {
        public int bFrist;//第一次进入挑战副本为1
        public int curlevelid;//大厅界面金币鉫点击NEXT跳转的最受关卡
        public int chapterId;
        public int starPrize;//星星奖励的领取状态，0.不可领取（条件不满足）,1.可领取，2.已领取
        public int starNum;//当前章节已经获得的星星总数
        public uint levelNum;//共多少关卡
        public cpylevel_info[] levelInfo;//关卡数据,数组的个数为levelNum

    }
    public class s2c_copylevel_cars
    {
        public int car1;
        public int car2;
        public int car3;
    }
    public class s2c_add_car
    {
        public int curwave;
        //声明（猪王）出现时的波数
        public int titlewave;
        public int bossid;
        /// <summary>
        /// cnt pairs with data in the same way as len with info; data stays null until assigned,
        /// even when cnt is nonzero.
        /// </summary>
        public uint cnt;
        public battledata[] data;
    }
    public class s2c_cpy_task
    {
        public int taskState1;
        public int taskValue1;
        public int taskState2;
        public int taskValue2;
        public int taskState3;
        public int taskValue3;
    }
    public class s2c_cpy_using_car
    {
        public int carState1;
        public int carState2;
        public int carState3;
    }
    public class s2c_exchangereward
    {
        /// <summary>
        /// len is the count paired with the rewards array that follows it.
        /// </summary>
        public uint len;
        public stReward[] rewards;
    }
    public class s2c_cpylevel_evaluate
    {
        public int levelid;
        public int star;//歷史最高星级，只有大于历史最高星级才会返回
    }
    public class s2c_shop_discount
    {
        public int shopType;
        public int isall;
        public int count;
        public stShopDiscount shopItems;
    }
    public class s2c_speed
    {
        public int userid;
        public int mulValue;
    }
    public class s2c_season_reward_grade
    {
        public int grade;
    }
    public class s2c_change_sex
    {
        public int sex;
    }
    public class s2c_online_time
    {
        public int totalsec;
        public int nextsec;
        public int showui;
    }
    public class s2c_level_reward
    {
        public int levelstate;//1为可领取，0为不可领取
    }
    public class s2c_general_reward
    {
        /// <summary>
        /// count sizes the rewards array below; the class does not keep the two in step.
        /// </summary>
        public uint count;
        public stReward[] rewards;
    }
    public class s2c_drop_skills
    {
        public int userid;
        /// <summary>
        /// Reference to the stDropSkill class declared below; it is null until assigned.
        /// </summary>
        public stDropSkill skill2;
    }
    public class stDropSkill
    {
        public int id;
        public int skill;
        /// <summary>
        /// Position is held as whole numbers on two axes only, X and Z, with no Y field.
        /// </summary>
        public int posX;
        public int posZ;

    }
    public class s2c_del_skill_pack
    {
        public int id;
    }
    public class s2c_trade_no
    {
        public int buyid;
        /// <summary>
        /// Holds two length/value pairs in order: transactionIdlen with transactionId, then len
        /// with tradeInfo.
        /// </summary>
        public uint transactionIdlen;
        public string transactionId;
        public uint len;
        public string tradeInfo;
    }
    public class s2c_7day_info
    {
        public int signinDays;
        public int signinToday;
    }
    public class s2c_1yuan_info
    {
        public int chargeRmb;
        public int awardIndex;
    }
    public class s2c_charge_egg
    {
        public int chargeEggNum;
    }
    public class s2c_first_charge
    {
        public int state;
    }
    public class s2c_user_charge_rmb
    {
        public int rmb;
    }
    public class s2c_week_card
    {
        public int state;
        public int gottoday;
        public int needgem;
    }
    public class stChestInfo
    {
        public int chestid;
        public int isactive;
        public int leftsec;
    }
    public class s2c_chest_info
    {
        /// <summary>
        /// The two chests are separate stChestInfo objects, each with its own chestid, isactive and
        /// leftsec; either may be null.
        /// </summary>
        public stChestInfo fittingChest;
        public stChestInfo componentChest;
    }
    public class s2c_invalid_activity
    {
        public int act;
    }
    public class s2c_grow_found
    {
        public int foundstate;
        public int areadlybuy;
    }
    public class s2c_1yuan_charge
    {
        public int charged;
    }
    public class s2c_daily_charge
    {
        public int rmb;
        public int state;
    }
    public class s2c_update_task
    {
        /// <summary>
        /// Wraps s2c_achievementdata, a type declared elsewhere; task is null until set.
        /// </summary>
        public s2c_achievementdata task;
    }
    public class s2c_eat_gold_box
    {
        public int userid;
        public int gold;
        public int diamond;
    }
    public class s2c_timebomb_attach
    {
        public int bombid;
        public int userid;
    }
    public class s2c_charge_statistics
    {
        public uint len;
        public string info;
    }
    public class s2c_chat
    {
        public int channel;
        public stChatUserInfo user;
        /// <summary>
        /// textlen is the length field paired with text, set independently of it.
        /// </summary>
        public uint textlen;
        public string text;
    }
    public class s2c_daily_first_charge
    {
        public int state;
    }
    public class s2c_goldmode_count
    {
        public int count;
    }
}
