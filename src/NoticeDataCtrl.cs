/*
 * Builds the list of notices to show the current player and keeps the ones the player chose not to
 * see again out of it. LoadNoTiceData clears the per-user dismissed list when BLoginFrist reports
 * a new day, keeps table notices whose start and end bracket now and whose key is not dismissed,
 * sorts them by start time and sets BLogin. GetNiticeID and SetNiticeID use keys of the form
 * "notice" + id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class NoticeDataCtrl : UISingleton<NoticeDataCtrl>
{
    public List<NoticeInfo> _NoticeInfos = new List<NoticeInfo>();
    
    public const string Timeformat = "yyyy-MM-dd/HH:mm";
    //是否执行登陆公告
    public bool BLogin = false;
    ArrayList _arrayList;
    string m_NoticefileName = string.Empty;
    string m_TickfileName = "Tick.txt";

    public NoticeDataCtrl()
    {
    }

    public void LoadNoTiceData()
    {

        // Must be set before BLoginFrist, LoadFile and SetNiticeID, which all use this per-user
        // file name.
        m_NoticefileName = CoreGame.Instance.ClientPlayerInstance.userID + "Notice.txt";

        if (this._NoticeInfos.Count > 0)
        {
            this._NoticeInfos.Clear();
        }
        if (BLoginFrist(CoreGame.Instance.ClientPlayerInstance.btimetick))
        {
            UISingleton<PlayerPrefsData>.Instance.DeleFile(m_NoticefileName);
        }

        _arrayList = UISingleton<PlayerPrefsData>.Instance.LoadFile(m_NoticefileName);


        NoticeInfo[] _AllNotice = SingletonTable<NoticeInfoManager>.Instance.GetAllItem();
        for (int i = 0; i < _AllNotice.Length; i++)
        {

            // ParseExact with the invariant culture needs the exact yyyy-MM-dd/HH:mm shape and
            // throws FormatException otherwise; both checks below are strict, so a bound equal to
            // the current tick excludes the notice.
            DateTime StartDT = DateTime.ParseExact(_AllNotice[i].starttime, Timeformat, System.Globalization.CultureInfo.InvariantCulture);

            DateTime EndDT = DateTime.ParseExact(_AllNotice[i].endtime, Timeformat, System.Globalization.CultureInfo.InvariantCulture);

            if (StartDT.Ticks < System.DateTime.Now.Ticks)
            {
                if (EndDT.Ticks > System.DateTime.Now.Ticks)
                {
                    if (GetNiticeID("notice" + _AllNotice[i].id))
                    {
                        this._NoticeInfos.Add(_AllNotice[i]);
                    }
                   
                }
            }

        }
        // Compares every pair (i, j), not only j > i, swapping when i starts earlier, which ends
        // in ascending start order: starts 3, 1, 2 become 1, 3, 2 and then 1, 2, 3.
        if (this._NoticeInfos.Count > 1)
        {
            for (int i = 0; i < this._NoticeInfos.Count; i++)
            {
                for (int j = 0; j < this._NoticeInfos.Count; j++)
                {
                    DateTime EndDT1 = DateTime.ParseExact(this._NoticeInfos[i].starttime, Timeformat, System.Globalization.CultureInfo.InvariantCulture);

                    DateTime EndDT2 = DateTime.ParseExact(this._NoticeInfos[j].starttime, Timeformat, System.Globalization.CultureInfo.InvariantCulture);
                    if (EndDT1.Ticks < EndDT2.Ticks)
                    {
                        var item = this._NoticeInfos[i];
                        this._NoticeInfos[i] = this._NoticeInfos[j];
                        this._NoticeInfos[j] = item;
                    }
                }

            }
        }
        BLogin = true;
    }
    /// <summary>
    /// 最近第一次登陆
    /// </summary>
    /// <returns></returns>
    bool BLoginFrist(long _tick)
    {
        // With no stored tick, saves _tick and counts as a new day. Otherwise the stored tick is
        // replaced by _tick and Year, Month and Day are each compared on their own, so a later
        // month returns true even when its day is smaller.
        if (UISingleton<PlayerPrefsData>.Instance.LoadFiletick(m_TickfileName) == null)
        {
            UISingleton<PlayerPrefsData>.Instance.CreatFile(m_TickfileName, _tick.ToString());
            return true;
        }
        long _ticklong = long.Parse(UISingleton<PlayerPrefsData>.Instance.LoadFiletick(m_TickfileName));
        UISingleton<PlayerPrefsData>.Instance.DeleFile(m_TickfileName);
        UISingleton<PlayerPrefsData>.Instance.CreatFile(m_TickfileName, _tick.ToString());

        DateTime _hisDateTime = new DateTime(_ticklong);
        DateTime _DateTime = new DateTime(_tick);

        if (_DateTime.Year > _hisDateTime.Year)
        {
            return true;
        }
        if (_DateTime.Month > _hisDateTime.Month)
        {
            return true;
        }
        if (_DateTime.Day > _hisDateTime.Day)
        {
            return true;
        }

        return false;
    }

    public bool GetNiticeID(string value)
    {
        // No loaded list means nothing was dismissed, so every notice passes.
        if (_arrayList == null)
        {
            return true;
        }
        for (int i = 0; i < _arrayList.Count; i++)
        {
            if (_arrayList[i].ToString() == value)
            {
                return false;

            }
        }
        return true;
    }

    public void SetNiticeID(string value)
    {
        UISingleton<PlayerPrefsData>.Instance.CreatFile(m_NoticefileName, value);
    }
}
