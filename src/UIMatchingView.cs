/*
 * Shows the matchmaking wait screen and counts up how long the player has waited. Starting the
 * view resets a seconds counter and runs a coroutine that, once per second, increments the counter
 * and writes it as mm:ss to the waiting label through GetTime and Setlb_time. Opening the view
 * loops the tryon animation. Teardown stops that animation and hands the destroy on to
 * MatchingCtrl.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIMatchingView : UIWindowViewBase
{
    [SerializeField]
    private UILabel MatchNum;
    [SerializeField]
    private UILabel waitingtimeNum;

    public List<MatchingHeadIconItem> TeamredList;
    public List<MatchingHeadIconItem> TeamblueList;
    public List<MatchingHeadIconItem> personalList;

    public GameObject luandou;
    public GameObject tuanzhan;
    public GameObject Num;
    public GameObject waitingtimeNumObj;
    public Animation tryon;

    public DateTime TargetTime;
    /// <summary>
    /// Whole seconds waited since StartDownTime; it is reset to zero there and increased once per
    /// coroutine tick.
    /// </summary>
    private int indexTime;

    protected override void OnStart()
    {
        base.OnStart();
        this.StartDownTime();
        UISystemGuidanceMgr.Instance.SetTranslucenceshade();
    }

    protected override void OnGetBtnClick(GameObject go)
    {

    }

    void OnApplicationPause(bool boo)
    {

    }

    public void SetMatchNum(string str)
    {
        this.MatchNum.text = str;
    }

    /// <summary>
    /// Adds a fixed prefix and a seconds suffix around the formatted time before showing it.
    /// </summary>
    public void Setlb_time(string str)
    {
        this.waitingtimeNum.text = "等待时间："+str + "秒";
    }

    protected override void OnOpen()
    {
        this.tryon.wrapMode = WrapMode.Loop;
        this.tryon.Play();
    }
    protected override void BeforeOnDestroy()
    {
        StopCoroutine(this.OnCountDown());
        base.BeforeOnDestroy();
        if (tryon != null)
        {
            tryon.Stop();
        }
        // Lets the matching controller release its own state for this view.
        UISingleton<MatchingCtrl>.Instance.BeforeOnDestroy();
    }
    public void StartDownTime()
    {
        TargetTime = DateTime.Now;
        indexTime = 0;
        StartCoroutine(this.OnCountDown());
    }

    /// <summary>
    /// Runs until the object is destroyed or the coroutine is stopped. The first label update comes
    /// one second after start and shows 00:01.
    /// </summary>
    IEnumerator OnCountDown()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            indexTime++;
            Setlb_time(GetTime(indexTime));
        }
    }

    /// <summary>
    /// Formats seconds as two-digit minutes and seconds. For example, 9 gives 00:09, 75 gives 01:15
    /// (75/60=1, 75%60=15), and 605 gives 10:05. From 3600 upward no branch matches and the empty
    /// string is returned.
    /// </summary>
    public string GetTime(int index)
    {
        string str = string.Empty;
        if (index < 10)
        {
            str = "00:" + "0" + index;
        }
        else if (index >= 10 && index < 60)
        {
            str = "00:" + index;
        }
        else if ((index >= 60 && index < 600))
        {
            if ((index % 60) < 10)
            {
                str = "0" + (index / 60) + ":" + "0" + (index % 60);
            }
            else {
                str = "0" + (index / 60) + ":" + (index % 60);
            }
        }
        else if (index >= 600 && index < 3600)
        {
            if ((index % 60) < 10)
            {
                str = (index / 60) + ":" + "0" + (index % 60);
            }
            else {
                str = (index / 60) + ":" + (index % 60);
            }
        }
        return str;
    }
}
