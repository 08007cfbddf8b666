/// <summary>
/// Declares the game's shared enumerations at global scope, each with explicit integer values. Most
/// are plain sequential codes. eLevelRewardState, eMyHonor and eRedDot assign powers of two, so
/// several of their members can be ORed into one integer and tested bit by bit.
/// </summary>
internal enum eBattleHonor
{
    /// <summary>
    /// Values run 0 to 12 in declaration order, and the digits inside member names are not the
    /// values: for example, eHonorLifKill4 is 6.
    /// </summary>
    eHonorNormal = 0,
    eHonorConKill1 = 1,
    eHonorConKill2 = 2,
    eHonorConKill3 = 3,
    eHonorConKill4 = 4,
    eHonorConKill5 = 5,
    eHonorLifKill4 = 6,
    eHonorLifKill7 = 7,
    eHonorLifKill10 = 8,
    eHonorLifKill13 = 9,
    eHonorTerminate1 = 10,
    eHonorTerminate10 = 11,
    eHonorTerminate13 = 12,
}

internal enum eBroadcastMessage
{
    eMessageKill = 0,
    eMessageBuff = 1,
    eMessageHonor = 2,
}

public enum eCarAttribute
{
    /// <summary>
    /// Numbering starts at 1, so the default value 0 of this type matches no member.
    /// </summary>
    eCarHP = 1,
    eCarMP = 2,
    eCarHurt = 3,
    eCarSpeed = 4,
}

public enum eCarSlot
{
    eCarSlot1 = 0,
    eCarSlot2 = 1,
    eCarSlot3 = 2,
    eCarSlot4 = 3,
    eCarSlot5 = 4,
    eCarSlot6 = 5,
    /// <summary>
    /// The six slots occupy 0 to 5, so this member equals the slot count and lies one past the last
    /// valid slot index.
    /// </summary>
    eCarSlotNumber = 6,
}

public enum eChatChannel
{
    eChatWorld = 0,
    eChatP2P = 1,
}

public enum eCopyTask
{
    eCopyTaskAccept = 0,
    eCopyTaskFinish = 1,
    eCopyTaskFail = 2,
}

public enum eFirstChargeState
{
    Charge0 = 1,
    Charge7 = 1,
    Charge8 = 2,
    Charge9 = 4,
    Charge10 = 8,
    Charge11 = 16,
    Charge12 = 32,
}

public enum eFriendState
{
    Offline = 0,
    InRoom = 1,
    InTeam = 2,
    OnLine = 3,
}

public enum eFriendsOpt
{
    ApplyFriend = 1,
    DeleteFriend = 2,
    RejectApply = 3,
    AgreeApply = 4,
}

public enum eFriendsTag
{
    FriendList = 0,
    SearchList = 1,
    ApplyList = 2,
    RecommandList = 3,
}

public enum eFriendsUIType
{
    FriendsView = 0,
    Entertainment = 1,
    RoomMatching = 2,
    GetFriendToBattle = 3,
}

internal enum eLevelRewardState
{
    /// <summary>
    /// Each level step takes the next bit: for example, eLevel5 | eLevel15 is 1 + 4 = 5.
    /// </summary>
    eLevel5 = 1,
    eLevel10 = 2,
    eLevel15 = 4,
    eLevel20 = 8,
    eLevel25 = 16,
    eLevel30 = 32,
    eLevel35 = 64,
}

public enum eMyHonor
{
    eMyHonorConKill3 = 1,
    eMyHonorConKill4 = 2,
    eMyHonorConKill5 = 4,
    eMyHonorLifKill10 = 8,
    eMyHonorLifKill13 = 16,
    eMyHonorMostBeHurt = 32,
    eMyHonorMostKiller = 64,
    /// <summary>
    /// This is the highest bit here, so combining it with eMyHonorMostKiller gives 128 + 64 = 192.
    /// </summary>
    eMyHonorMVP = 128,
}

public enum eRankRewardState
{
    eRewardNothing = 0,
    eRewardToGet = 1,
    eRewardGot = 2,
}

public enum eRankType
{
    eRankLastSeason = 0,
    eRankThisSeason = 1,
    eRankEndless = 2,
}

public enum eRedDot
{
    /// <summary>
    /// The fourteen members take bits 0 to 13. For example, RedDotTask | RedDotMail is 2 + 16 = 18,
    /// and all fourteen together make 16383.
    /// </summary>
    RedDotAchive = 1,
    RedDotTask = 2,
    RedDotRank = 4,
    RedDotFriend = 8,
    RedDotMail = 16,
    RedDotCarConvert = 32,
    RedDotRoulette = 64,
    RedDotFirstRecharge = 128,
    RedDot7DaySignin = 256,
    RedDotFreeRefreshShop = 512,
    RedDotOnlineReward = 1024,
    RedDotLevelReward = 2048,
    RedDotChestOpen = 4096,
    RedDotZhongQiu = 8192,
}

public enum eRewardType
{
    eRewardGold = 1,
    eRewardDiamond = 2,
    eRewardMaterial = 3,
    eRewardComponent = 4,
    eRewardFitting = 5,
    eRewardCar = 6,
    eRewardExp = 7,
    eRewardCup = 8,
    eRewardGoldByLevel = 9,
    eRewardGoldByGrade = 10,
    eRewardCupByWin = 11,
}

public enum eShopType
{
    eShopMaterial = 1,
    eShopCompenent = 2,
    eShopCar = 3,
    eShopFitting = 4,
}

public enum eTeamMode
{
    /// <summary>
    /// -1 falls outside the 0 to 3 range counted by eTeamModeCount, which equals four.
    /// </summary>
    eTeamModeNone = -1,
    eTeamModeMatchPK = 0,
    eTeamMode1v1 = 1,
    eTeamMode2v2 = 2,
    eTeamMode3v3 = 3,
    eTeamModeCount = 4,
}

public enum shoptype
{
    carshop = 0,
    material = 1,
    componet = 2,
}

public enum submitRoleDataType
{
    create = 0,
    enter = 1,
    upgrade = 2,
    exit = 3,
}

public enum tipType
{
    Up = 0,
    Down = 1,
    Left = 2,
    Right = 3,
}
