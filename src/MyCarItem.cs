/*
 * One slot in a scrolling list of the player's cars. Init shows a car with its icon, battle
 * marker, level and red dot, or, for null data, a plus-sign slot that opens the car shop.
 * OnPlayScale and OnRecoverScale switch the selected look by replaying one TweenScale forwards or
 * with from and to swapped, and they show or hide the deploy button and the selection effect.
 * Update hides the effect while the slot's summed x lies outside ±150 and shows it again when it
 * comes back, but only if the slot is still selected. Start caches the tween endpoints, so it has
 * to run before the scale methods.
 */
using UnityEngine;

public class MyCarItem : MonoBehaviour {

    [SerializeField]
    GameObject NormalItem;
    [SerializeField]
    GameObject PlusSignItem;

    [SerializeField]
    private GameObject iconBase;
	[SerializeField]
    private GameObject iconSelected;
	[SerializeField]
	private UISprite iconcar;
    [SerializeField]
    private GameObject punchingbtn;//出战按钮
    [SerializeField]
    private GameObject alreadypunching;
    [SerializeField]
    private UILabel lblLevel;

    [SerializeField]
    private GameObject effect_ui_cheliangxuanze;
	[SerializeField]
	private GameObject redrot;

	/// <summary>
	/// Car id sent with the deploy request; set from the data in Init.
	/// </summary>
	private int carId;
    /// <summary>
    /// True when this car matches the player's current carID; it shows the already-deployed marker
    /// and blocks the deploy button.
    /// </summary>
    [HideInInspector]
    public bool bbattle = false;

    private stMyCar m_cardata;
    /// <summary>
    /// The tween's endpoints as captured in Start; the scale methods overwrite the tween's from/to,
    /// so these copies keep the original direction.
    /// </summary>
    private Vector3 m_from;
    private Vector3 m_to;
    private TweenScale m_TweenScale;

    /// <summary>
    /// Marks the slot as selected, so Update knows to bring the effect back when the slot scrolls
    /// into range.
    /// </summary>
    bool bShowEffect = false;

    float itemx;

    private UIScrollView ScrollView;

    /// <summary>
    /// Half-width, in local units, of the band around x = 0 in which the selection effect may show.
    /// </summary>
    float size = 150;

    void Start()
    {
        bShowEffect = false;
        m_TweenScale = gameObject.GetComponent<TweenScale>();
        m_from = m_TweenScale.from;
        m_to = m_TweenScale.to;
        // The parent scroll view is looked up once here; Update reads its position every frame.
        ScrollView = gameObject.GetComponentInParent<UIScrollView>();

        UIEventListener.Get(punchingbtn).onClick = OnPunchingbtn;
        UIEventListener.Get(PlusSignItem).onClick = OnPlusSignItem;

        // The deploy button and effect start hidden until OnPlayScale selects this slot.
        punchingbtn.SetActive( false );
        effect_ui_cheliangxuanze.SetActive( false );
    }

    void OnPlusSignItem(GameObject go)
    {
        // During guidance (CommonDefines.bGuidance), a player below level 5 or with guidestep
        // under 6 gets message 53 instead of the shop; outside guidance the shop always opens.
        if (CoreGame.Instance.ClientPlayerInstance.level < 5 || CoreGame.Instance.ClientPlayerInstance.guidestep < 6)
        {
            if (CommonDefines.bGuidance == true)
            {
                UISingleton<MessageCtrl>.Instance.Show(53);

                return;
            }
        }

        //点击区域跳转小车界面
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UICarsShopView);
    }

    public void SetCheliangxuanze(bool active)
    {
    }

    void Update()
    {
        // Example: parent x 0, scroll view x -400 and slot x 480 give 80, which is inside ±150, so
        // the effect may show; slot x 600 gives 200, and the effect is hidden.
        itemx = this.transform.parent.localPosition.x + ScrollView.transform.localPosition.x + transform.localPosition.x;
        if (itemx < -size || itemx > size)
        {
                if (effect_ui_cheliangxuanze.activeInHierarchy == true)
                {
                    effect_ui_cheliangxuanze.SetActive(false);
                }
        }
        else
        {
            // Only a selected slot gets its effect back; unselected slots stay without it.
            if (bShowEffect == true)
            {
                if (effect_ui_cheliangxuanze.activeInHierarchy == false)
                {
                    effect_ui_cheliangxuanze.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// true shows the base icon and hides the selected icon; false does the reverse.
    /// </summary>
    void SetActiveObj(bool active)
    {
        iconBase.SetActive(active) ;
        iconSelected.SetActive(!active);
    }

    /// <summary>
    /// Plays the grow tween from its start, shows the effect and the selected icon, and offers the
    /// deploy button unless this car is already in battle.
    /// </summary>
    public void OnPlayScale(UIScrollView ScrollView)
    {
        m_TweenScale.from = m_from;
        m_TweenScale.to = m_to;
        m_TweenScale.ResetToBeginning();
        m_TweenScale.PlayForward();

        effect_ui_cheliangxuanze.SetActive(true);
        SetActiveObj(false);
        SetPunchingbtn(true);
        bShowEffect = true;
    }

    /// <summary>
    /// Swaps from and to so the same tween shrinks back, then restores the unselected look.
    /// </summary>
    public void OnRecoverScale()
    {
        m_TweenScale.from = m_to;
        m_TweenScale.to = m_from;
        m_TweenScale.ResetToBeginning();
        m_TweenScale.PlayForward();

        effect_ui_cheliangxuanze.SetActive(false);
        SetActiveObj(true);
        SetPunchingbtn(false);
        bShowEffect = false;
    }

    void OnPunchingbtn(GameObject go)
    {
        // Only sends the deploy request; nothing on the slot changes here.
        ZalviTix.NetRequest.Send_GoBattlecar_Msg(carId);
    }

    public void Init(stMyCar cardata)
    {
        if (cardata != null)
        {
            NormalItem.SetActive(true);
            PlusSignItem.SetActive(false);

            m_cardata = cardata;
            carId = cardata.carid;

            // The car attribute row keyed by carid supplies the icon.
            BumperCarAttribute bumpercarAttribute = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(cardata.carid);
			iconcar.spriteName = bumpercarAttribute.UIItemIcon;
			SetUI(cardata);
        }
        else
        {
            NormalItem.SetActive(false);
            PlusSignItem.SetActive(true);
        }
    }

    void SetUI(stMyCar cardata)
    {
        // The level label is written only for the player's current car.
        if (CoreGame.Instance.ClientPlayerInstance.carID == cardata.carid)
        {
            bbattle = true;
            lblLevel.text = string.Format("{0}", cardata.level);
        }
        else
        {
            bbattle = false;
        }

        alreadypunching.SetActive(bbattle);

		// MyPersonalCarCtrl.GetCarRedRot decides whether this car's red dot shows.
		redrot.SetActive(UISingleton<MyPersonalCarCtrl>.Instance.GetCarRedRot(cardata));
    }

    /// <summary>
    /// Tests bbattle before SetUI recomputes it, so a car that was not the current one before this
    /// call is first shrunk back to unselected.
    /// </summary>
    public void SetBattle()
    {
        if (bbattle == false)
        {
            OnRecoverScale();
        }
		SetUI(m_cardata);
    }

    /// <summary>
    /// Ignored for the current car, so its deploy button is never shown.
    /// </summary>
    public void SetPunchingbtn(bool active)
    {
        if (bbattle == true)
            return;

        punchingbtn.SetActive(active);
    }

}
