/*
 * Renders one chat message row in one of two layouts. Messages from the local player fill the "me"
 * widgets, and all other messages fill the matching "no_" widgets under "nome"; only one of the
 * two roots is active. Init stores the message and fills the active layout from the head-icon and
 * rank tables. Start wires the portrait box so a tap requests the sender's player info from the
 * stored message.
 */
using System;
using ZalviTix;

using UnityEngine;
using DG.Tweening;

public class ChatItem : MonoBehaviour
{
    [SerializeField]
    GameObject  nome;
    [SerializeField]
    UILabel no_time;
    [SerializeField]
    UISprite no_gender;
    [SerializeField]
    UILabel no_lblPlayerName;
    [SerializeField]
    UILabel no_lblDanGrading;
    [SerializeField]
    UISprite no_HeadPortrait;
    [SerializeField]
    UILabel no_info;

    [SerializeField]
    GameObject HeadPortraitBox;

    [SerializeField]
    GameObject me;
    [SerializeField]
    UILabel time;
    [SerializeField]
    UISprite gender;

    [SerializeField]
    UILabel lblPlayerName;
    [SerializeField]
    UILabel lblDanGrading;
    [SerializeField]
    UISprite HeadPortrait;
    [SerializeField]
    UILabel info;



    /// <summary>
    /// Message shown by this row. It stays null until Init runs, and while it is null GetInfoClick
    /// sends nothing.
    /// </summary>
    s2c_chat _cChat;

    void Start()
    {
        UIEventListener.Get(HeadPortraitBox).onClick = GetInfoClick;
    }

    void GetInfoClick(GameObject go)
    {
        // The click sound plays on every tap, even when the request below is not sent.
        SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK, false, 1f);
        // Sends only after Init has stored a message whose sender id is non-zero.
        if (_cChat != null && _cChat.user.userid != 0)
        {
            NetRequest.Send_ShowPlayerInfo_Msg(_cChat.user.userid);
        }
    }


    public void Init(s2c_chat _s2CChat)
    {
        _cChat = _s2CChat;
        HeadIconData _headiconData = SingletonTable<HeadIconManager>.Instance.GetItem(_s2CChat.user.headid);
        Fractionposition _fractionposition;
        // A grade of 0 falls back to rank row 101 instead of looking up row 0.
        if (_s2CChat.user.grade == 0)
        {
            _fractionposition = SingletonTable<FractionpositionManager>.Instance.GetItem(101);
        }
        else
        {
            _fractionposition = SingletonTable<FractionpositionManager>.Instance.GetItem(_s2CChat.user.grade);
        }
        if (_s2CChat.user.userid == CoreGame.Instance.ClientPlayerInstance.userID)
        {
            me.SetActive(true);
            nome.SetActive(false);
            // Sex 1 selects the first gender sprite, and any other value selects the second.
            if (_s2CChat.user.sex == 1)
            {
                gender.spriteName = "xingbei_nanxiao";
            }
            else
            {
                gender.spriteName = "xingbei_nvxiao";
            }
            lblPlayerName.text = _s2CChat.user.name;
            lblDanGrading.text = _fractionposition.position;
            HeadPortrait.spriteName = _headiconData.resource_name_middle;

            info.text = _s2CChat.text;
            // The timestamp is the local clock at the moment Init runs, not a value carried by the
            // message.
            time.text = gettime(DateTime.Now);

        }
        else
        {
            me.SetActive(false);
            nome.SetActive(true);
            if (_s2CChat.user.sex == 1)
            {
                no_gender.spriteName = "xingbei_nanxiao";
            }
            else
            {
                no_gender.spriteName = "xingbei_nvxiao";

            }
            no_lblPlayerName.text = _s2CChat.user.name;
            no_lblDanGrading.text = _fractionposition.position;
            no_HeadPortrait.spriteName = _headiconData.resource_name_middle;

            no_info.text = _s2CChat.text;
            no_time.text = gettime(DateTime.Now);

        }
    }
    //读取时间
    string gettime(DateTime DateTime1)
    {
        // Formats the time as HH:mm. Ticks counted from 0001-01-01 and turned into a TimeSpan keep
        // the time of day in their Hours and Minutes parts, because each day starts on a whole-day
        // tick boundary. For example, 9:05 gives Hours 9 and Minutes 5; both are below 10, so both
        // are zero-padded to "09:05".
        string ll_HostName = string.Empty;
        TimeSpan Elapsed = new TimeSpan(DateTime1.Ticks);
        string LastSignin = Elapsed.Hours.ToString();
        string LastSignout = Elapsed.Minutes.ToString();
        if (Elapsed.Hours < 10)
        {
            LastSignin = "0" + Elapsed.Hours.ToString();
        }
        if (Elapsed.Minutes < 10)
        {
            LastSignout = "0" + Elapsed.Minutes.ToString();
        }

        ll_HostName = LastSignin + ":" + LastSignout;

        return ll_HostName;
    }


}
