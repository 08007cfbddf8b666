/*
 * Fills one row of the end-of-match results list for a single player and lets the viewer send a
 * friend request from it. Init must run with the player's stPlayerResult before a click can do
 * anything. It stores the result, picks the personal or team layout from the type code, fills the
 * name, car, kill and score labels from the live game car and the car attribute table, and lights
 * the honor badges from a bit mask. Start wires both add-friend buttons to AddFriendClick, which
 * reads the stored result to send the request and swaps the buttons for the gray one.
 */
using UnityEngine;
using DG.Tweening;


public class GameOverItem : MonoBehaviour {
    [SerializeField]
    private GameObject personal;
    [SerializeField]
    private GameObject team;
    [SerializeField]
    public GameObject personaladdfriendbtn;
    [SerializeField]
    private GameObject graybtn;
    [SerializeField]
    private UILabel personalplayername_friends;
    [SerializeField]
    private UILabel personallb_rank;
    [SerializeField]
    private UISprite personalsp_rank;
    [SerializeField]
    private UILabel personallb_lv;
    [SerializeField]
    private UILabel personallb_car;
    [SerializeField]
    private UILabel personallb_score;
    [SerializeField]
    private UISprite head;
    [SerializeField]
    private GameObject teamfriendbtn;
    [SerializeField]
    private UILabel teamplayername_friends;
    [SerializeField]
    private UILabel teamlb_lv;
    [SerializeField]
    private UILabel teamlb_car;
    [SerializeField]
    private UILabel teamlb_score;
    [SerializeField]
    private GameObject teambg_friends_me;
    [SerializeField]
    private GameObject teambg_friends;


    [SerializeField]
    private UISprite honor_ConKill;
    [SerializeField]
    private UISprite honor_LifKill;
    [SerializeField]
    private UISprite honor_MostBeHurt;
    [SerializeField]
    private UISprite honor_MostKiller;
    [SerializeField]
    private UISprite honor_MVP;

    [SerializeField]
    private UILabel lb_btn;
    [SerializeField]
    private UISprite _spSex;
    /// <summary>
    /// Set by Init and read by AddFriendClick; a click before any Init finds it null and does
    /// nothing.
    /// </summary>
    private stPlayerResult playerResult;
    private void Awake()
    {
        // The gray button is optional, and every later use of it checks for null as well.
        if(graybtn!=null)
        {
            graybtn.SetActive(false);
        }
    }
    /// <summary>
    /// 初始化其他玩家信息
    /// </summary>
    /// <param name="_playerResult"></param>
    /// <param name="type">0-个人；1-队长；2-队员；5-观察者</param>
    public void Init(stPlayerResult _playerResult, int type = 0)
    {
        // All five badges start hidden so a reused row shows only the honors of the current
        // result; the bit checks below turn on just the ones earned.
        honor_ConKill.gameObject.SetActive(false);
        honor_LifKill.gameObject.SetActive(false);
        honor_MostBeHurt.gameObject.SetActive(false);
        honor_MostKiller.gameObject.SetActive(false);
        honor_MVP.gameObject.SetActive(false);
        playerResult = _playerResult;
        // A head id missing from the table leaves the previous head sprite in place.
        HeadIconData item = SingletonTable<HeadIconManager>.Instance.GetItem(_playerResult.headid);
        if (item != null)
        {
          head.spriteName = item.resource_name_middle;
        }
        // Type codes 0 and 5 share the personal layout, and 1 and 2 share the team layout; any
        // other value fills neither layout but still sets the badges, head and sex icon.
        if (type == 0 || type == 5)
        {
            personal.gameObject.SetActive(true);
            team.gameObject.SetActive(false);
            // The name comes from the car in the running game, looked up by user id, not from the
            // result itself, so that car must still exist when this runs.
            personalplayername_friends.text = CoreGame.Instance.GameLogicInstance.GetCar(playerResult.userid).CarData.username;

            // Ranks 1 to 3 show a sprite and hide the number label; any other rank, such as 7,
            // hides the sprite and writes "7" into the label.
            if (playerResult.rank == 1)
            {
                personallb_rank.gameObject.SetActive(false);
                personalsp_rank.gameObject.SetActive(true);
                personalsp_rank.spriteName = "paihangbang_shuzi01";
            }
            else if (playerResult.rank == 2)
            {
                personallb_rank.gameObject.SetActive(false);
                personalsp_rank.gameObject.SetActive(true);
                personalsp_rank.spriteName = "paihangbang_shuzi02";
            }
            else if (playerResult.rank == 3)
            {
                personallb_rank.gameObject.SetActive(false);
                personalsp_rank.gameObject.SetActive(true);
                personalsp_rank.spriteName = "paihangbang_shuzi03";
            }
            else
            {
                personalsp_rank.gameObject.SetActive(false);
                personallb_rank.gameObject.SetActive(true);
                personallb_rank.text = playerResult.rank.ToString();
            }

            BumperCarAttribute items = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(CoreGame.Instance.GameLogicInstance.GetCar(playerResult.userid).CarData.carid);

            if (items != null)
            {
                // The level label receives the car attribute's name; if the car id has no row, the
                // label keeps its old text.
                personallb_lv.text = items.name.ToString();
            }

            // The car label shows the kill count, not a car.
            personallb_car.text = playerResult.kill.ToString();
            personallb_score.text = playerResult.score.ToString();
            // Your own row hides the add-friend button. An existing friend hides both friend
            // buttons and shows the gray button labeled as a friend. Anyone else keeps the buttons
            // as they are.
            if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(playerResult.userid))
            {
                personaladdfriendbtn.gameObject.SetActive(false);
            }
            else if (UISingleton<FriendsCtrl>.Instance.BFriend(playerResult.userid))
            {
                teamfriendbtn.SetActive(false);
                personaladdfriendbtn.SetActive(false);

                if (graybtn != null)
                {
                    graybtn.SetActive(true);
                    lb_btn.text = "好友";
                }
            }
        }
        else if (type == 1 || type == 2)
        {
            personal.gameObject.SetActive(false);
            team.gameObject.SetActive(true);
            teamplayername_friends.text = CoreGame.Instance.GameLogicInstance.GetCar(playerResult.userid).CarData.username;
            BumperCarAttribute items = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(CoreGame.Instance.GameLogicInstance.GetCar(playerResult.userid).CarData.carid);

            if (items != null)
            {
                teamlb_lv.text = items.name.ToString();
            }
            teamlb_car.text = playerResult.kill.ToString();
            teamlb_score.text = playerResult.score.ToString();
            // In the team layout your own row also switches to the highlighted background, and
            // other players get the plain background before the friend check runs.
            if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(playerResult.userid))
            {
                teamfriendbtn.gameObject.SetActive(false);
                teambg_friends_me.SetActive(true);
                teambg_friends.SetActive(false);
            }
            else
            {
                teambg_friends_me.SetActive(false);
                teambg_friends.SetActive(true);
                if (UISingleton<FriendsCtrl>.Instance.BFriend(playerResult.userid))
                {
                    teamfriendbtn.SetActive(false);
                    personaladdfriendbtn.SetActive(false);

                    if (graybtn != null)
                    {
                        graybtn.SetActive(true);
                        lb_btn.text = "好友";
                    }					
                }
            }
        }

        //honor
        if ((_playerResult.honor & 1) != 0)
        {
            // Bits 1, 2 and 4 all write the same badge, so when more than one is set the last
            // check wins: honor 6 (bits 2 and 4) ends on the bit-4 sprite. Bits 8 and 16 share the
            // second badge the same way, and bits 32, 64 and 128 each own one badge.
            if (!honor_ConKill.gameObject.activeSelf)
            {
                honor_ConKill.gameObject.SetActive(true);
            }
            honor_ConKill.spriteName = "zhandouchenghao_shanliansha_xiao";
        }

        if ((_playerResult.honor & 2) != 0)
        {
            if (!honor_ConKill.gameObject.activeSelf)
            {
                honor_ConKill.gameObject.SetActive(true);
            }
            honor_ConKill.spriteName = "zhandouchenghao_siliansha_xiao";
        }

        if ((_playerResult.honor & 4) != 0)
        {
            if (!honor_ConKill.gameObject.activeSelf)
            {
                honor_ConKill.gameObject.SetActive(true);
            }
            honor_ConKill.spriteName = "zhandouchenghao_wuliansha_xiao";
        }

        if ((_playerResult.honor & 8) != 0)
        {
            if (!honor_LifKill.gameObject.activeSelf)
            {
                honor_LifKill.gameObject.SetActive(true);
            }
            honor_LifKill.spriteName = "zhandouchenghao_cheshenjianglin_xiao";
        }

        if ((_playerResult.honor & 16) != 0)
        {
            if (!honor_LifKill.gameObject.activeSelf)
            {
                honor_LifKill.gameObject.SetActive(true);
            }
            honor_LifKill.spriteName = "zhandouchenghao_tianxiawushuang_xiao";
        }

        if ((_playerResult.honor & 32) != 0)
        {
            if (!honor_MostBeHurt.gameObject.activeSelf)
            {
                honor_MostBeHurt.gameObject.SetActive(true);
            }
            honor_MostBeHurt.spriteName = "zhandouchenghao_zuinengkang_xiao";
        }

        if ((_playerResult.honor & 64) != 0)
        {
            if (!honor_MostKiller.gameObject.activeSelf)
            {
                honor_MostKiller.gameObject.SetActive(true);
            }
            honor_MostKiller.spriteName = "zhandouchenghao_zuigeili_xiao";
        }

        if ((_playerResult.honor & 128) != 0)
        {
            if (!honor_MVP.gameObject.activeSelf)
            {
                honor_MVP.gameObject.SetActive(true);
            }
            honor_MVP.spriteName = "zhandouchenghao_zuichuse_xiao";
        }

        // Only sex 1 gets the first sprite; every other value, including 0, gets the second.
        if(_playerResult.sex ==1)
        {
            _spSex.spriteName = "xingbei_nanxiao";
        }
        else
        {
            _spSex.spriteName = "xingbei_nvxiao";
        }
    }

    // Use this for initialization
    private void Start () {
        // Both buttons share one handler; which button was clicked does not matter, because the
        // target comes from the stored result.
        UIEventListener.Get(personaladdfriendbtn).onClick = new UIEventListener.VoidDelegate(AddFriendClick);
        UIEventListener.Get(teamfriendbtn).onClick = new UIEventListener.VoidDelegate(AddFriendClick);
    }


    /// <summary>
    /// 申请好友点击
    /// </summary>
    /// <param name="go"></param>
    private void AddFriendClick(GameObject go)
    {
        if (playerResult != null)
        {
            SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK);
            // When bUser reports the stored id, a message box is shown and no request goes out.
            if (CoreGame.Instance.ClientPlayerInstance.bUser(playerResult.userid))
            {
                UISingleton<MessageCtrl>.Instance.Show(29, UIMessageType.none);
            }
            else
            {
                // After sending the request, the row hides both friend buttons and shows the gray
                // one, so the same player cannot be asked again from this row; the gray label text
                // is not changed here.
                ZalviTix.NetRequest.Send_friend_option(eFriendsOpt.ApplyFriend, playerResult.userid); //申请好友
                teamfriendbtn.SetActive(false);
                personaladdfriendbtn.SetActive(false);

                if (graybtn != null)
                {
                    graybtn.SetActive(true);
                }				
            }
        }
    }

}
