/*
 * Throttles spike attacks per target and sends them. Insance lazily creates one shared instance.
 * OnAttackEnter keys a record on the first target id and refuses another send for that id within
 * 0.2 s of Time.time.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalviTix;

public class SpikeweedLogic
{
    static SpikeweedLogic instance;
    public static SpikeweedLogic Insance
    {
        get
        {
            if (instance == null)
                instance = new SpikeweedLogic();
            return instance;
        }
    }

    public struct Spikeweed
    {
        public bool bStartAttack;
        public float AttackTime;

        public Spikeweed(bool _StartAttack , float _AttackTime)
        {
            bStartAttack = _StartAttack;
            AttackTime = _AttackTime;
        }
    }

    Dictionary<int, Spikeweed> targetDic = new Dictionary<int, Spikeweed>();

    private float _AttackTime;

    public void OnAttackEnter(int[] targetId)
    {
        int userid = targetId[0];
        if (targetDic.ContainsKey(userid))
        {
            // For example, a send at 3.0 s sets 3.2 s. A contact at 3.1 s returns, while one at
            // 3.2 s or later sends kind 304 again with the whole array.
            if (Time.time < targetDic[userid].AttackTime)
            {
                return;
            }
        }
        _AttackTime = Time.time + 0.2f;
        if (!targetDic.ContainsKey(userid))
        {
            targetDic.Add(userid , new Spikeweed(true , _AttackTime));
        }
        else
        {
            targetDic[userid] = new Spikeweed(true, _AttackTime);
        }
        
        NetRequest.Send_Attack_Msg(0, 304, targetId, false);
    }

    

    public void ClearData()
    {
        // Emptying the records lets every target be attacked again at once.
        targetDic.Clear();
    }
}
