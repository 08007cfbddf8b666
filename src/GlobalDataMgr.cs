/*
 * Single shared instance holding plain public values that other screens write and read, such as
 * level-up data, the friends screen type, and the team and invite identifiers.
 */
using UnityEngine;

//存储一些全局数据
public class GlobalDataMgr
{
    private static readonly GlobalDataMgr s_Insance = new GlobalDataMgr();
    //升级用到的数据
    public bool _bUserLevelUp = false;
    public int _BeForeExp;
    //存储好友界面的索引
    public eFriendsUIType m_eFriendsUIType;
    public int _MainCityIndex;
    public int _roomID;     //组队标识
    public int _inviteID;   //邀请标识
    public static GlobalDataMgr Instance
    {
        get { return s_Insance; }
    }
}
