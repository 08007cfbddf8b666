/*
 * Holds the state of one effect (its object, start and end times, flags and finish callback), and
 * Init, also run by the constructor, sets every field back to a default so an instance can be
 * reused.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//特效属性
public class EffectInfo
{
    //名字
    public string effectName;
    //特效物体
    public GameObject _effectObj;
    //特效开始时间
    public float _startTime;
    //特效结束时间
    public float _endTime;
    //特效是否可清理
    public bool _isclear;
    //是否互斥
    public bool _mutualexclusion;
    //是否持续特效
    public bool _continuity;
    //持续特效延迟
    public float _delay;
    //特效是否在播放中
    public bool _isplay;
    //销毁时间
    public float _destorytime;
    //是否放入过池中
    public bool isinpool;
    //是否需要修改层级
    public bool ispro;
    /// <summary>
    /// 特效播放完成回调函数
    /// </summary>
    public EffectPlayFinishCallBack EffectPlayFinish;


    public ParamData param;

    public EffectInfo()
    {
        Init();
    }

    public void Init()
    {
        effectName = string.Empty;
        _effectObj = null;
        _startTime = 0f;
        _endTime = 0f;
        _isclear = false;
        _mutualexclusion = false;
        _continuity = false;
        _delay = 0f;
        _isplay = false;
        _destorytime = 0f;
        // Clearing the pool flag means a reset record no longer shows that it was ever pooled.
        isinpool = false;
        EffectPlayFinish = null;
        param = null;
        // ispro is the only flag Init sets to true, so a new or reset effect wants its layer
        // changed until a caller clears it.
        ispro = true;
    }

}
