/*
 * Reference counter that decides when a loaded item may be freed. Each AddRef records load timing
 * and sets a destroy delay. An Update that the owner must call counts idle time while no
 * references remain, and raises _bDestroy once that delay has passed.
 */
using UnityEngine;

public class LRU_Ref_Ex
{
    int _RefCount;
    int _LoadTimes;
    float _FirstTime;   //第一次加载的时间
    float _RecentTime;  //最近一次被加载的时间
    float _FreqTime;    //平均加载时间间隔
    float _DestroyTime; //销毁时间
    float _Timeer;
    public bool _bDestroy;
    public LRU_Ref_Ex()
    {
        _RefCount = 0;
        _FirstTime = 0;
        _RecentTime = 0;
        _FreqTime = 0;
        _DestroyTime = 0;
        _Timeer = 0;
        _LoadTimes = 0;
        _bDestroy = false;
    }

    public void CalcParam()
    {
        _LoadTimes++;
        if (_LoadTimes == 1)
        {
            _FirstTime = Time.realtimeSinceStartup;
        }
        _RecentTime = Time.realtimeSinceStartup;
        // The delay is twice the average interval between loads. On the first load the average is
        // 0 and is replaced by 1, giving 2 s. A third load 30 s after the first gives an average
        // of 10 and a delay of 20 s.
        _FreqTime = (_RecentTime - _FirstTime) / _LoadTimes;
        if (_FreqTime == 0)
        {
            _FreqTime = 1;
        }
        _DestroyTime = 2 * _FreqTime;
    }

    public void AddRef()
    {
        _RefCount++;
        CalcParam();
    }

    public void MinusRef()
    {
        _RefCount--;
    }

    public void Update()
    {
        if (_RefCount <= 0)
        {
            // The idle timer resets only when it fires, so idle time from earlier periods without
            // references carries over.
            _Timeer += Time.deltaTime;
            if (_Timeer >= _DestroyTime)
            {
                _Timeer = 0;
                _bDestroy = true;
            }
        }
    }
}
