/*
 * Static helpers: a reversible scramble of user ids, two angle measures between transforms, a
 * clock-style time difference formatter, and two checks of whether now falls inside an activity
 * window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class GlobalFunc
{
    private class ActiveTimeData
    {
        public int hour1;
        public int hour2;
    }
    public static int _redState = 0;
    public  static int ChangeUserId(int userid)
    {
        // XORs with a 24-bit constant, swaps the low and high 12-bit halves, then XORs again. Bits
        // above the 24th are dropped. Applying the function twice returns the low 24 bits of the
        // input, so the same call both encodes and decodes.
        userid ^= 0xFEDABC;
        int left = (userid & 0xFFF) << 12;
        int right = (userid >> 12) & 0xFFF;
        int result = left | right;
        result ^= 0xFEDABC;
        return result;
    }

    /// <summary>
    /// Unsigned angle, 0 to 180 degrees, between v1's forward and the direction to v2. It does not
    /// tell which side v2 is on.
    /// </summary>
    public static float TurnAngle(Transform v1, Transform v2)
    {
        Vector3 v = v2.position - v1.position;
        v.Normalize();
        return Vector3.Angle(v1.forward, v);
    }

    /// <summary>
    /// 返回目标和自身横向的夹角，0-360度
    /// </summary>
    /// <param name="tran1"></param>
    /// <param name="tran2"></param>
    /// <returns></returns>
    public static float _getValidAngle(Transform tran1, Transform tran2)
    {
        // Returns 361 when either transform is null, a value outside the normal 0–360 range.
        if (tran1 == null || tran2 == null)
        {
            return 361f;
        }

        Vector3 tran1Pos = tran1.position;
        Vector3 tran2Pos = tran2.position;

        Vector3 fv3 = tran2Pos - tran1Pos;

        float angle = Vector3.Angle(fv3, tran1.forward);
        float diraxis = Vector3.Dot(tran1.right, fv3);

        // A negative dot with tran1.right puts the target on the left side, so the angle is
        // mirrored. For example, 90 degrees to the left becomes 270, while 90 degrees to the right
        // stays 90.
        if (diraxis < 0)
        {
            angle = 360 - angle;
        }

        return angle;
    }

    /// <summary>
    /// 两个时间差计算
    /// </summary>
    /// <param name="DateTime1"></param>
    /// <param name="DateTime2"></param>
    /// <returns></returns>
    public static string TimeDateDiff(DateTime DateTime1, DateTime DateTime2)
    {
        string dateDiff = null;

        TimeSpan ts1 = new TimeSpan(DateTime1.Ticks);
        TimeSpan ts2 = new TimeSpan(DateTime2.Ticks);
        // Duration makes the argument order irrelevant. Only the Hours, Minutes and Seconds
        // components are formatted, so whole days are not shown.
        TimeSpan ts = ts1.Subtract(ts2).Duration();
        string hours = ts.Hours.ToString();
        string minutes =ts.Minutes.ToString();
        string seconds = ts.Seconds.ToString();
        if (ts.Hours < 10)
        {
            hours = "0"+ts.Hours.ToString();
        }
        if (ts.Minutes < 10)
        {
            minutes = "0" + ts.Minutes.ToString();
        }
        if (ts.Seconds < 10)
        {
            seconds = "0" + ts.Seconds.ToString();
        }
        // Under an hour the hour part is left out: 4 min 9 s gives "04:09", and 1 h 5 min 3 s
        // gives "01:05:03".
        if (ts.Hours == 0)
        {
            dateDiff = minutes + ":" + seconds;
        }
        else
        {
            dateDiff = hours + ":" + minutes + ":" + seconds;
        }
        return dateDiff;
    }

    public static void SetFram(int  value)
    {
    }

    /// <summary>
    ///  true可以开启活动时间开始界面
    /// </summary>
    /// <returns></returns>
    public static bool bActiveOpen()
    {
        int hour = DateTime.Now.Hour;
        // Reads parameter item 36, in the form "flag|h1-h2;h3-h4". A flag of 0 disables the
        // window. Otherwise the local hour must fall inside one of the ranges, and both ends
        // count. For example, "1|10-12;20-22" is true from 10:00 through 12:59. Malformed text
        // makes int.Parse or the array indexing throw.
        ParamsData Data = SingletonTable<ParamsDataManager>.Instance.GetItem(36);
        string[] tempArr = Data.value.Split('|');
        int isopen = int.Parse(tempArr[0]);
        if (isopen == 0)
        {
            return false;
        }
        string[] timeArr = tempArr[1].Split(';');
        List<ActiveTimeData> _ActiveCD = new List<ActiveTimeData>();
        for (int i = 0; i < timeArr.Length; i++)
        {
            string[] temp = timeArr[i].Split('-');
            ActiveTimeData _single = new ActiveTimeData();
                _single.hour1 = int.Parse(temp[0]);
                _single.hour2 = int.Parse(temp[1]);
                _ActiveCD.Add(_single);
        }
        for (int b = 0; b < _ActiveCD.Count; b++)
        {
            if (hour >= _ActiveCD[b].hour1 && hour <= _ActiveCD[b].hour2)
            {
                return true;
            }
        }
        return false;
    }
    public static bool bActiveOpen(DateTime begin, DateTime end)
    {
        long begintick = begin.Ticks;
        long endtick = end.Ticks;
        // True only while now is strictly after begin and strictly before end.
        if (DateTime.Now.Ticks > begintick)
        {
            if (DateTime.Now.Ticks < endtick)
            {
                return true;
            }
        }
        return false;
    }

}
