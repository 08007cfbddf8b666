/*
 * Keeps the latest friends sync message and checks whether a user id appears in it with a linear
 * scan. When no message is stored or its list is empty, every id is reported as not a friend.
 */
using ZalviTix;




public class FriendDataCtrl : UISingleton<FriendDataCtrl>
{
    s2c_syn_friends _s2CSynFriends;

    public void SetFriendsInfo(s2c_syn_friends _cSyn)
    {
        _s2CSynFriends = _cSyn;
    }


    public bool bMyFriend(int userid)
    {
        if (_s2CSynFriends == null || _s2CSynFriends.infoss == null || _s2CSynFriends.infoss.Length == 0)
        {
            return false;
        }


        for (int i = 0; i < _s2CSynFriends.infoss.Length; i++)
        {
            if (_s2CSynFriends.infoss[i].userid == userid)
            {
                return true;
            }
        }
        return false;
    }

}
