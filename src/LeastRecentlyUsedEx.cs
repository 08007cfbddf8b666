/*
 * Holds the same load-timing fields as LRU_Ref_Ex. Its private CalcParam counts a load and sets
 * the destroy delay to twice the average interval between loads, using one second when that
 * average is zero.
 */
using UnityEngine;

public class LeastRecentlyUsedEx
{
    private int _RefCount;
    private int _LoadTimes;
    private float _FirstTime;   //第一次加载的时间
    private float _RecentTime;  //最近一次被加载的时间
    private float _FreqTime;    //平均加载时间间隔
    private float _DestroyTime; //销毁时间
    private float _Timeer;

    //计算各参数
    void CalcParam()
    {
        _LoadTimes++;
        if (_LoadTimes == 1)
        {
            _FirstTime = Time.realtimeSinceStartup;
        }
        _RecentTime = Time.realtimeSinceStartup;
        _FreqTime = (_RecentTime - _FirstTime) / _LoadTimes;
        if (_FreqTime == 0)
        {
            _FreqTime = 1;
        }
        _DestroyTime = 2 * _FreqTime;
    }
}
