/*
 * Runs a spinning skill reel on a battle button. SetStart arms a delay, then Update scrolls the
 * icon down each frame, wrapping and swapping in random skill icons until it lands on the target
 * icon and shows the skill name. The isStartTime, isStart and isStop flags mark the phases:
 * waiting, spinning, and settling back to the rest height. Clicking while the reel is not spinning
 * spawns a flying effect toward the car or the skill area and sends the skill id to the server.
 */
using UnityEngine;

public class BattleSkillItem: MonoBehaviour
{
    /// <summary>
    /// Distance moved per frame, not per second, so the spin speed follows the frame rate.
    /// </summary>
    private int speed = 20;
    private int positony;
    private int initialy;
    private float dealy = 1f;
    private float dealytime = 1f;
    private int count;
    private string targetName;
    private int skillid;
    private bool isStop;
    private bool isStart;
    private bool isStartTime;
    private int grade;
    [SerializeField] private UISprite skillicon;
    [SerializeField] private GameObject clickObj;
    [SerializeField] private UILabel SkillName;
    public GameObject SkillEffect;
    private GameObject effectobj;
    private Vector3 car_pos = new Vector3(0, 62, 0);
    private Vector3 Skill_pos = new Vector3(485f,-87f, 0);

    public void SetStart(int _grade, string _targetName,float _dealy, int _skillid,string skillName)
    {
        // Only arms the countdown; the spin itself starts in Update once the delay runs out.
        isStartTime = true;
        isStop = false;
        targetName = _targetName;
        grade = _grade;
        dealy = _dealy;
        dealytime = _dealy;
        skillid = _skillid;
        SkillName.gameObject.SetActive(false);
        SkillName.text = skillName;
    }

    void Start()
    {
        // positony is the moving value, and initialy is the rest height the reel settles back to.
        positony = (int)transform.localPosition.y;
        initialy = (int)transform.localPosition.y;
        UIEventListener.Get(clickObj).onClick = OnClickSend;
    }

    void OnClickSend(GameObject go)
    {
        // Clicks during a spin are ignored, and a skill id of 0 means there is nothing to send.
        if (!isStart)
        {
            if (skillid!=0)
            {
                // Only one effect exists at a time; any previous one is destroyed before the new
                // one is made.
                if (effectobj != null)
                {
                    Destroy(effectobj);
                }
                effectobj = Instantiate(SkillEffect);
                effectobj.transform.parent = UISingleton<BattleCtrl>.Instance.m_UIBattleView.operationRoot.transform;
                effectobj.transform.localScale = Vector3.one;
               
                effectobj.transform.position = this.transform.position;

                effectobj.GetComponent<UISprite>().spriteName = targetName;
                effectobj.SetActive(true);
                TweenPosition tp = effectobj.GetComponent<TweenPosition>();
                // The world position was set first, so from holds the effect's local position
                // under the operation root at the button's spot.
                tp.from = tp.transform.localPosition;
                
                if (skillid == 901 || skillid == 902 || skillid == 903)
                {
                    // For skills 901 to 903, nothing is sent when HaemalStrandManager has no entry
                    // for the player.
                    if (HaemalStrandManager.Instance().GetHaemalStrand(CoreGame.Instance.ClientPlayerInstance.playerID) == null)
                        return;
                    tp.to = car_pos;
                }
                else
                {
                    tp.to = Skill_pos;
                }
                // CloseSkillEffect removes the effect one second later.
                this.Invoke("CloseSkillEffect", 1f);
              
                // The grade is recorded before the request goes out.
                SkillUpgradequeue.Instance.currgrade = grade;
                ZalviTix.NetRequest.Send_SelectSkill(skillid);
            }
        }
    }

    public Vector3 WorldToUI(Vector3 point)
    {
        // Projects the point through the main camera to the screen, then back through the UI
        // camera into UI world space.
        Vector3 pos = Camera.main.WorldToScreenPoint(point);
        Vector3 world = UISceneViewBase.Insance.uiCamera.ScreenToWorldPoint(pos);
        return world;

    }

    void CloseSkillEffect()
    {
        if (effectobj != null)
        {
            effectobj.SetActive(false);
            Destroy(effectobj);
            effectobj = null;
        }
    }

    void Update()
    {
        if(isStartTime)
        {
            dealytime -= Time.deltaTime;
            // Switches from waiting to spinning once the countdown drops below zero.
            if(dealytime < 0 )
            {
                isStart = true;
                dealytime = dealy;
                isStartTime = false;
            }
        }
        if (isStart)
        {
            positony -= speed;
            // Example with speed 20 and a start at y 0: the icon moves down to -120, wraps to 100,
            // and each wrap counts one pass; the fifth wrap shows the target icon.
            if (positony < -100)
            {
                positony = 100;
                count++;
                if(count >= 5)
                {
                    isStop = true;
                    count = 0;
                    skillicon.spriteName = targetName;
                }
                else
                {
                    skillicon.spriteName = GetSkillName();
                }
            }
            transform.localPosition = new Vector3(transform.localPosition.x, positony, transform.localPosition.z);
            // After the fifth wrap the icon keeps falling from 100. It is snapped to initialy on
            // the first frame at or below that height, which ends the spin and reveals the name.
            if (isStop)
            {
                if (transform.localPosition.y <= initialy)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, initialy, transform.localPosition.z);
                    isStart = false;
                    SkillName.gameObject.SetActive(true);
                }
            }
        }
    }

    public string GetSkillName()
    {

        SkillConfig[] skill = SingletonTable<SkillConfigManager>.Instance.GetAllItem();

        // The int overload excludes its upper bound, so the index runs from 1 to Length - 2.
        int index = UnityEngine.Random.Range(1, skill.Length - 1);

        return skill[index].icon;
    }
    
}
