/*
 * Shows the gold and diamond counters with their add and tip buttons, and turns clicks on those
 * buttons into named dispatcher events. A counter can be set directly or animated by a coroutine
 * that steps its label from the number it shows toward the target, over a random 20 to 29 steps
 * 0.01 seconds apart. A recharge effect is shown with a 3-second deadline that OnUpdate checks
 * every frame.
 */
using UnityEngine;
using System.Collections;

public class UICurrencyResView : UIWindowViewBase
{
    [SerializeField]
    GameObject root;
    [SerializeField]
    GameObject gembox;
    [SerializeField]
    GameObject goldbox;

    [SerializeField]
    GameObject Btn_AddGem;
    [SerializeField]
    public GameObject Btn_AddGold;

    [SerializeField]
    UILabel Lb_Gold;
    [SerializeField]
    UILabel Lb_Diamond;
    [SerializeField]
    GameObject _objGold;
    [SerializeField]
    GameObject _objdim;

    public GameObject Btn_tipGem;
    public GameObject Btn_tipGold;
    [SerializeField]
    GameObject effect_chongzhi;
    public Animation _Animation;

    bool bchongzhi = false;
    float chongzhieffecttime;

    protected override void OnStart()
    {
        base.OnStart();

        UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UICurrencyResView, this);
    }

    void finish(object param)
    {

    }

    /// <summary>
    /// Dispatches one event for the first button whose name matches the clicked object, ignoring
    /// case; unassigned buttons are skipped.
    /// </summary>
    protected override void OnGetBtnClick(GameObject go)
    {
        if (Btn_AddGem != null && go.name.Equals(Btn_AddGem.name, System.StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICurrencyResView_Btn_AddGem");
        }
        else if (Btn_AddGold != null && go.name.Equals(Btn_AddGold.name, System.StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICurrencyResView_Btn_AddGold");
        }
        else if (Btn_tipGem != null && go.name.Equals(Btn_tipGem.name, System.StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICurrencyResView_Btn_tipGem");
        }
        else if (Btn_tipGold != null && go.name.Equals(Btn_tipGold.name, System.StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICurrencyResView_Btn_tipGold");
        }
    }

    /// <summary>
    /// Hides the recharge effect once Time.time passes the deadline set by SetEffect_chongzhi.
    /// </summary>
    protected override void OnUpdate()
    {
        base.OnUpdate();

        if (bchongzhi && Time.time > chongzhieffecttime)
        {
            SetEffect_chongzhi(false);
        }
    }

    /// <summary>
    /// Showing sets the deadline 3 seconds ahead; passing false turns the effect off directly.
    /// </summary>
    public void SetEffect_chongzhi(bool active)
    {
        if (active)
        {
            bchongzhi = true;
            chongzhieffecttime = Time.time + 3f;
        }
        effect_chongzhi.SetActive(active);
    }

    public void SetRootLocalPostion(Vector3 localPosition)
    {
        root.transform.localPosition = localPosition;
    }

    public void SetLb_Gold(int num)
    {
        Lb_Gold.text = num.ToString();
    }

    public void SetLb_Diamond(int num)
    {
        Lb_Diamond.text = num.ToString();
    }

    /// <summary>
    /// Animates from the number the label shows now, so the label must hold a plain integer or
    /// int.Parse throws.
    /// </summary>
    public void SetGlodAnimation(int target)
    {
        int cur = int.Parse(Lb_Gold.text);
        int Averagedifference = this.GetAveragedifference(target, cur);

        StartCoroutine(this.StartGoldAnimation(cur, Averagedifference, target));
    }

    public void SetDiamondAnimation(int target)
    {
        int cur = int.Parse(Lb_Diamond.text);
        int Averagedifference = this.GetAveragedifference(target, cur);

        StartCoroutine(this.StartDiamondAnimation(cur, Averagedifference, target));
    }

    /// <summary>
    /// Splits the distance into a random 20 to 29 steps by integer division, so 1000 to 1250 over
    /// 25 steps gives 10 per step. When the gap is smaller than the step count the step becomes 1
    /// or -1 toward the target, so 5 to 12 gives 1; equal values also give 1.
    /// </summary>
    private int GetAveragedifference(int target, int cur)
    {
        int times = Random.Range(20, 30);
        int distance = target - cur;
        int num = distance / times;

        if (num == 0)
        {
            if (distance < 0)
            {
                num = -1;
            }
            else
            {
                num = 1;
            }
        }

        return num;
    }

    /// <summary>
    /// Adds the step every 0.01 seconds and writes the label; when a step passes the target, the
    /// value is clamped to it and written, and the loop ends. Going from 1000 to 1255 at 10 per
    /// step shows 1250, then 1255. A zero step ends the loop without writing.
    /// </summary>
    IEnumerator StartGoldAnimation(int cur, int Averagedifference, int target)
    {
        while (true)
        {
            cur += Averagedifference;

            if (Averagedifference < 0)//目标数少
            {
                if (cur < target)
                {
                    cur = target;
                    SetLb_Gold(cur);
                    StopCoroutine(StartGoldAnimation(0, 0, 0));
                    break;
                }
            }
            else if (Averagedifference > 0)//目标数多
            {
                if (cur > target)
                {
                    cur = target;
                    SetLb_Gold(cur);
                    StopCoroutine(StartGoldAnimation(0, 0, 0));
                    break;
                }
            }
            else
            {
                break;
            }

            SetLb_Gold(cur);

            yield return new WaitForSeconds(0.01f);
        }
    }

    /// <summary>
    /// Same stepping as the gold animation, applied to the diamond label.
    /// </summary>
    IEnumerator StartDiamondAnimation(int cur, int Averagedifference, int target)
    {
        while (true)
        {
            cur += Averagedifference;

            if (Averagedifference < 0)//目标数少
            {
                if (cur < target)
                {
                    cur = target;
                    SetLb_Diamond(cur);
                    StopCoroutine(StartDiamondAnimation(0, 0, 0));
                    break;
                }
            }
            else if (Averagedifference > 0)//目标数多
            {
                if (cur > target)
                {
                    cur = target;
                    SetLb_Diamond(cur);
                    StopCoroutine(StartDiamondAnimation(0, 0, 0));
                    break;
                }
            }
            else
            {
                break;
            }

            SetLb_Diamond(cur);

            yield return new WaitForSeconds(0.01f);
        }
    }

    public void SetUI()
    {

    }

    public void OnHide()
    {
        root.SetActive(false);
    }

    public void OnShow()
    {
        root.SetActive(true);
    }

    /// <summary>
    /// Returns the gold icon's world position, or zero when the add-gold button is unassigned;
    /// getDimPos does the same for diamonds.
    /// </summary>
    public Vector3 getGoldPos()
    {
        if (null == Btn_AddGold)
        {
            return Vector3.zero;
        }
        return _objGold.transform.position;
    }

    public Vector3 getDimPos()
    {
        if (null == Btn_AddGem)
        {
            return Vector3.zero;
        }
        return _objdim.transform.position;
    }

    protected override void OnOpen()
    {
    }
}
