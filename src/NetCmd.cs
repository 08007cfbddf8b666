/// <summary>
/// Plain data classes with public fields and no behaviour, for battle entities, gems, ranks,
/// results, shop items, mail, friends, rooms, cars, chapters and chat users. Several classes hold a
/// uint count next to the string or array it goes with. Some hold other classes from this file:
/// maildata holds stReward[], stCopyChapterInfo holds cpylevel_info[], and cane_ball holds a
/// meteoritedata. No field has an initializer, so strings, arrays and nested objects start null and
/// numbers start at zero until code assigns them.
/// </summary>
public class battledata
{
    public int playerid;
    public int carid;
    public int ai;
    /// <summary>
    /// Nothing here ties usernamelength to username.Length, so whoever fills or reads the object
    /// must keep the two consistent.
    /// </summary>
    public uint usernamelength;
    public string username;
    public float pos_x;
    public float pos_z;
    /// <summary>
    /// angle is an int here, but syndata.angle is a float; casting 45.7f to int truncates it to 45.
    /// </summary>
    public int angle;
    public int ownerid;
    public int roleid;
    public int engineid;
    public int ballonid;
    public int accelerateid;
    public int decorateid;
    public int headdressid;
    public int team;
    public int maxhp;
    public int maxmp;
    public int speed;
    public int SprintRange;
    public int BulletHurtRange;
    public int SkillAttackRange;
    public float SkillCDTime;
    public int exp;
    public int level;
    /// <summary>
    /// cnt and skills are set separately, and skills stays null until assigned, whatever cnt says.
    /// </summary>
    public uint cnt;
    public int[] skills;
}

public class gemstonedata
{
    public int id;
    public int resourceid;
    public float pos_x;
    /// <summary>
    /// gemstonedata is the only position record in this file with a y coordinate as well as x and
    /// z.
    /// </summary>
    public float pos_y;
    public float pos_z;
}


public class deletegemstonedata
{
    public int id;
}


public class battlerankdata
{
    public int userid;
    public int score;
}


public class stPlayerResult
{
    public int userid;
    public int rank;
    public int headid;
    public int sex;
    public int level;
    public int kill;
    public int score;
    public int honor;
}


public class shopdata
{
    public int carid;
    public int have;
    public int buytype;
    public int num;
    public int second;
    public int cartype;
}

public class rankdata
{
    public int uid;
    public int head;
    public int sex;
    public int dan;
    public int mark;
    /// <summary>
    /// Like battledata, this keeps a name length apart from the string, with no check that they
    /// agree.
    /// </summary>
    public uint usernamelength;
    public string username;
    public int recv_award;
}

public class s2c_achievementdata
{
    public int id;
    public int count;
    /// <summary>
    /// state is a byte, so unlike the int fields around it, it only holds 0 to 255.
    /// </summary>
    public byte state;
}

public class syndata
{
    public int userid;
    public float pos_x;
    public float pos_z;
    /// <summary>
    /// angle and the velocity components are floats here, while battledata stores angle as an int.
    /// </summary>
    public float angle;
    public float v_x;
    public float v_z;
}

public class matchdata
{
    public int userid;
    public int slotid;
    public int headid;
    public int sex;
    public int duan;
    public uint usernamelength;
    public string name;
    public int carid;
    public int carEngine;
    public int carBallon;
    public int carRole;
    public int carSpeedEffect;
    public int carDecoration;
    public int carHeadGuise;
}

public class stTeamPKData
{
    public int teamid;
    public int teamscore;
    public int teamkill;
}


public class treasureboxdata
{
    public int valid;
    public int id;
    public int resourceid;
    /// <summary>
    /// These treasure box coordinates are ints, unlike the float pos_x and pos_z in battledata and
    /// gemstonedata.
    /// </summary>
    public int pos_x;
    public int pos_z;
};

public class meteoritedata
{
    public int x;
    public int z;
}

public class cane_ball
{
    public int ballid;
    /// <summary>
    /// item is a reference and is null until set; two cane_ball objects given the same
    /// meteoritedata share its x and z.
    /// </summary>
    public meteoritedata item;
}


public class stFrindInfo
{
    public int userid;
    public uint len;
    public string name;
    public int headid;
    public int sex;
    public int duan;
    public int lastOnline;
    public int onlineState;
    public int isFriends;
    public int lastChat;
}

public class RoomInfo
{
    public int userid;
    public uint len;
    public string name;
    public int headid;
    public int sex;
    public int duan;
    public int teamslot;
}

public class maildata
{
    public int id;
    public int time;
    public uint titlelen;
    public string title;
    public uint contentlen;
    public string content;
    public int state;
    /// <summary>
    /// rewardlen and rewards are assigned independently; rewards stays null until code creates the
    /// array.
    /// </summary>
    public uint rewardlen;
    public stReward[] rewards;
}

public class boomdata
{
    public int id;
    public float x;
    public float z;
}

public class stMyFitting
{
    public int id;
    public int type;
    public int deadline;
    public int carid;
}

public class stMyCar
{
    public int carid;
    public int level;
    public float baseHP;
    public float baseMP;
    public float baseHurt;
    public float baseSpeed;
    public int skill1Level;
    public int skill2Level;
    /// <summary>
    /// count and fittings are set separately, with no check that count matches fittings.Length.
    /// </summary>
    public uint count;
    public int[] fittings;
    public int buytime;
}
public class stMaterial
{
    public int id;
    public int num;
}

public class stMaterialItem
{
    public int itemid;
    public int materialid;
    public int purchased;
}

public class stMiniPlayerInfo
{
    public int userid;
    public uint namelen;
    public string playerName;
    public int headid;
    public int sex;
    public int carid;
    public int level;
    public int thisSeasonScore;
    public int thisSeasonGrade;
    public int maxSeasonScore;
    public int firstNum;
    public int maxKillNum;
    public int allKillNum;
    public int allPlayNum;
    public int thisSeasonWinNum;
    public int thisSeasonBattleNum;
    public int thisSeasonRank;
    public int logoutTs;
    public int onlineState;
    public int allCheShenJiangLin;
    public int allTianXiaWuShuang;
    public int all5Kill;
    public int all4Kill;
    public int all3Kill;
    public int allMVP;
    public int allZNK;
    public int allZGL;
}

public class stReward
{
    public int type;
    public int itemid;
    public int itemnum;
}

public class cpylevel_info
{
    public int levelID;
    public int starState;
}

public class stCopyChapterInfo
{
    public int chapterId;
    public int starPrize;
    public int starNum;
    /// <summary>
    /// levelNum and the levelInfo array are separate fields, and levelInfo is null until assigned.
    /// </summary>
    public int levelNum;
    public cpylevel_info[] levelInfo;
}

public class stShopDiscount
{
    public int itemid;
    public float discount;
}
public class stChatUserInfo
{
    public int userid;
    public int headid;
    public int grade;
    public int sex;
    /// <summary>
    /// len sits next to name in the same way as the other length and string pairs in this file.
    /// </summary>
    public uint len;
    public string name;
}
