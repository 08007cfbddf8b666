/*
 * Shows a level's win or lose result with its three star conditions. The star field is a bit mask
 * whose bits 1, 2 and 4 each mark one met condition. With no bits set, the view shows the failure
 * panel and stops; otherwise each condition row is drawn white or grey and PlayEffect reveals the
 * stars one by one. Button clicks are turned into named dispatcher events that
 * GameoverEvaluateCtrl handles.
 */
using ZalviTix;
using UnityEngine;

public class UIGameoverEvaluateView : UIWindowViewBase
{
    //Btn
    [SerializeField]
    private GameObject Btn_exit;
    [SerializeField]
    private GameObject Btn_Return;

    [SerializeField]
    private GameObject victory;
    [SerializeField]
    private GameObject fail;
    [SerializeField]
    private UISprite star1;
    [SerializeField]
    private UISprite star2;
    [SerializeField]
    private UISprite star3;
    [SerializeField]
    private UISprite sp_icon1;
    [SerializeField]
    private UISprite sp_icon2;
    [SerializeField]
    private UISprite sp_icon3;

    [SerializeField]
    private UILabel lb_info1;
    [SerializeField]
    private UILabel lb_info2;
    [SerializeField]
    private UILabel lb_info3;

    [HideInInspector]
    public GameObject guidebattleback;

    /// <summary>
    /// Counted up from 0 in InitData, one per set bit, and read by PlayEffect afterwards.
    /// </summary>
    int starnum = 0;//计算进入了几个条件

    [SerializeField]
    private GameObject SrarEffect1;
    [SerializeField]
    private GameObject SrarEffect2;
    [SerializeField]
    private GameObject SrarEffect3;






    protected override void OnOpen()
    {
        UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UIGameoverEvaluateView, this);
    }

    protected override void OnGetBtnClick(GameObject go)
    {
        //退出
        if (Btn_exit != null && go.name.Equals(Btn_exit.name, System.StringComparison.CurrentCultureIgnoreCase))
        {
            // The dispatched string must match the one GameoverEvaluateCtrl listens for; returning
            // skips the second name check.
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIGameoverEvaluateView_Btn_exit");
            return;
        }
        //返回
        if (Btn_Return != null && go.name.Equals(Btn_Return.name, System.StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIGameoverEvaluateView_Btn_Return");
            return;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitData(s2c_cpylevel_evaluate cCpylevelEvaluate)
    {
        // Each flag tests one bit: a star value of 5 (101) sets falg1 and falg3 but not falg2.
        bool falg1 = ((cCpylevelEvaluate.star & 1) == 0) ? false : true;
        bool falg2 = ((cCpylevelEvaluate.star & 2) == 0) ? false : true;
        bool falg3 = ((cCpylevelEvaluate.star & 4) == 0) ? false : true;
        //对应的关卡信息
        CopylevelInfo copylevelInfo = SingletonTable<CopylevelInfoMabager>.Instance.GetItem(cCpylevelEvaluate.levelid);

        // With no bits set the result counts as a loss: the failure panel shows and none of the
        // condition rows are filled.
        if (!falg1 && !falg2 && !falg3)
        {
            //更新战斗引导信息
            UISystemGuidanceMgr.Instance.SetLevelBattleSaveStep(false);

            victory.SetActive(false);
            fail.SetActive(true);
            //打点战斗失败
            ReYunAnalytics.Game_Quest("关卡：" + cCpylevelEvaluate.levelid, ReYunGame.QuestStatus.reyun_fail, "副本");
        
            return;
        }

        //更新战斗引导信息
        UISystemGuidanceMgr.Instance.SetLevelBattleSaveStep(true);
        //打点战斗胜利
        ReYunAnalytics.Game_Quest("关卡：" + cCpylevelEvaluate.levelid, ReYunGame.QuestStatus.reyun_done, "副本");
        // This second guidance call runs only on a win.
        UISystemGuidanceMgr.Instance.SetLevelSaveStep();

        victory.SetActive(true);
        fail.SetActive(false);

        lb_info1.text=copylevelInfo.dscr1;
        lb_info2.text=copylevelInfo.dscr2;
        lb_info3.text=copylevelInfo.dscr3;

        if (falg1)
        {
            starnum++;
            sp_icon1.spriteName = "zhandoupingjia_003";
            lb_info1.color = Color.white;
            // Every star is hidden here whether met or not; PlayEffect shows the earned ones
            // afterwards.
            star1.gameObject.SetActive(false);
        }
        else
        {
            // An unmet condition gets the grey icon and text tint, and its star sprite is swapped
            // before it is hidden.
            sp_icon1.spriteName = "zhandoupingjia_00302";
            lb_info1.color = new Color(0.713f, 0.713f, 0.705f);
            star1.spriteName = "zhandoupingjia_xingxing02";
            star1.gameObject.SetActive(false);
        }
        if (falg2)
        {
            starnum++;
            sp_icon2.spriteName = "zhandoupingjia_003";
            lb_info2.color = Color.white;
            star2.gameObject.SetActive(false);
        }
        else
        {
            sp_icon2.spriteName = "zhandoupingjia_00302";
            lb_info2.color = new Color(0.713f, 0.713f, 0.705f);
            star2.spriteName = "zhandoupingjia_xingxing04";
            star2.gameObject.SetActive(false);
        }
        if (falg3)
        {
            starnum++;
            sp_icon3.spriteName = "zhandoupingjia_003";
            lb_info3.color = Color.white;
            star3.gameObject.SetActive(false);
        }
        else
        {
            sp_icon3.spriteName = "zhandoupingjia_00302";
            lb_info3.color = new Color(0.713f, 0.713f, 0.705f);
            star3.spriteName = "zhandoupingjia_xingxing04";
            star3.gameObject.SetActive(false);
        }

        PlayEffect();//播放特效

        //一开始不为1 或者不为2  不为3 则星星图标变灰，文字颜色变灰
    }

    void PlayEffect()
    {
        // Stars are revealed in position order by count, not by which bits were set: a mask of 5
        // gives starnum 2, so star1 and star2 light even though condition 2 was not met.
        if (starnum == 1)
        {
            star1.gameObject.SetActive(true);
            star1.spriteName = "zhandoupingjia_xingxing01";
            SrarEffect1.SetActive(true);
        }
        else if (starnum == 2)
        {
            star1.gameObject.SetActive(true);
            star1.spriteName = "zhandoupingjia_xingxing01";
            SrarEffect1.SetActive(true);
            // Invoke calls the method by name after the delay, so renaming PlayEffectStar2 or
            // PlayEffectStar3 breaks the delayed reveal without a compile error.
            Invoke("PlayEffectStar2", 0.5f);
         
        }
        else if (starnum == 3)
        {
            star1.gameObject.SetActive(true);
            star1.spriteName = "zhandoupingjia_xingxing01";
            SrarEffect1.SetActive(true);
            Invoke("PlayEffectStar2", 0.5f);
            // Star3 appears half a second after star2 and one second after star1.
            Invoke("PlayEffectStar3", 1.0f);
        }
     
    }

    void PlayEffectStar3()
    {
        star3.gameObject.SetActive(true);
        star3.spriteName = "zhandoupingjia_xingxing03";
        SrarEffect3.SetActive(true);
    }
    void PlayEffectStar2()
    {
        star2.gameObject.SetActive(true);
        star2.spriteName = "zhandoupingjia_xingxing03";
        SrarEffect2.SetActive(true);
    }
}
