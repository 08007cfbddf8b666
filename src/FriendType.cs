/// <summary>
/// Friends window tabs.
/// </summary>
public enum FriendType
{
    frined,
    addFriend,
    audit,
}
