/*
 * The window view of the parts shop, holding the category buttons, the category icons, the item
 * grid and the car model. Clicks are matched by name and sent to the dispatcher as
 * "UIPartsShopView_" plus the button name, for handlers elsewhere to pick up. Dragging the car
 * model is passed on to PartsShopCtrl's car model controller. The window also runs PartsShopCtrl:
 * OnUpdate calls its Update every frame, and BeforeOnDestroy calls its Destroy.
 */
using System;
using UnityEngine;

public class UIPartsShopView : UIWindowViewBase
{
    /// <summary>
    /// Public, unlike most buttons here, so other code can reach it directly.
    /// </summary>
    [SerializeField]
    public GameObject Btn_meCatpark;
    [SerializeField]
    public GameObject Btn_PartsShop;
    [SerializeField]
    GameObject Btn_new;
    [SerializeField]
    GameObject Btn_Engine;
    [SerializeField]
    GameObject Btn_Character;
    [SerializeField]
    public GameObject Btn_Balloon;
    [SerializeField]
    GameObject Btn_Accelerate;
    [SerializeField]
    GameObject Btn_Decorate;
    [SerializeField]
    GameObject Btn_Headdress;
    [SerializeField]
    GameObject Btn_Refresh;
    [SerializeField]
    GameObject Btn_Left;
    [SerializeField]
    GameObject Btn_Right;    
    [SerializeField]
    UISprite sp_Charactermaskicon;   
    [SerializeField]
    UISprite sp_Enginemaskicon;
    [SerializeField]
    UISprite sp_Balloonmaskicon;
    [SerializeField]
    UISprite sp_Accelerateicon;
    [SerializeField]
    UISprite sp_Decorateicon;
    [SerializeField]
    UISprite sp_Headdresskicon;

    /// <summary>
    /// Declared as a UIGrid even though its name says wrap content.
    /// </summary>
    public UIGrid m_UIWrapContent;
    public UIScrollView m_UIScrollView;
    public GameObject m_CarRoot;
    public PartsShopCar CarItemParent;

    //完成新手引导
    public GameObject guideClickItem;
    public GameObject guideunequipment;
    public GameObject guideDefaultObj;
    
    public GameObject pos;

    [SerializeField]
    GameObject DragCarModel;

    /// <summary>
    /// Each icon setter below works the same way: the first argument shows or hides the sprite, and
    /// a non-null name replaces its sprite. Leaving the name null keeps the current sprite.
    /// </summary>
    public void Setsp_Accelerateicon(bool boo, string str = null)
    {
        sp_Accelerateicon.gameObject.SetActive(boo);
        if (str != null)
        {
            sp_Accelerateicon.spriteName = str;
        }
    }

    public void Setsp_Decorateicon(bool boo, string str = null)
    {
        sp_Decorateicon.gameObject.SetActive(boo);
        if (str != null)
        {
            sp_Decorateicon.spriteName = str;
        }
    }

    public void Setsp_Headdresskicon(bool boo, string str = null)
    {
        sp_Headdresskicon.gameObject.SetActive(boo);
        if (str != null)
        {
            sp_Headdresskicon.spriteName = str;
        }
    }

    public void Setsp_Charactermask(bool boo, string str = null)
    {
        sp_Charactermaskicon.gameObject.SetActive(boo);
        if (str != null)
        {
            sp_Charactermaskicon.spriteName = str;
        }
    }

    public void Setsp_Enginemask(bool boo, string str = null)
    {
        sp_Enginemaskicon.gameObject.SetActive(boo);
        if (str != null)
        {
            sp_Enginemaskicon.spriteName = str;
        }
    }

    public void Setsp_Balloonmask(bool boo, string str = null)
    {
        sp_Balloonmaskicon.gameObject.SetActive(boo);
        if (str != null)
        {
            sp_Balloonmaskicon.spriteName = str;
        }
    }

    protected override void OnStart()
    {
        base.OnStart();
        UIEventListener.Get(DragCarModel).onDrag = OnUIDragCarModel;
        // Registers with the guidance manager so guide steps can find this window by its asset id.
        UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UIPartsShopView, this);
    }

    /// <summary>
    /// delta is the NGUI drag offset in screen pixels, passed on unchanged.
    /// </summary>
    private void OnUIDragCarModel(GameObject go, Vector2 delta)
    {
        UISingleton<PartsShopCtrl>.Instance.m_PartsShopCarModeCtrl.OnDragCarModel(go, delta);
    }

    /// <summary>
    /// Owned mode shows Btn_PartsShop for going to the shop. Shop mode shows Btn_meCatpark and
    /// Btn_Refresh.
    /// </summary>
    public void SetBtn(bool isme)
    {
        if (isme)
        {
            Btn_meCatpark.SetActive(false);
            Btn_PartsShop.SetActive(true);
            Btn_Refresh.SetActive(false);
        }
        else
        {
            Btn_meCatpark.SetActive(true);
            Btn_PartsShop.SetActive(false);
            Btn_Refresh.SetActive(true);
        }
    }

    /// <summary>
    /// Buttons are matched by GameObject name, ignoring case, and checked in the order written.
    /// Only the first match dispatches, so two buttons with the same name would both fire the
    /// earlier event. A button left null is skipped. A click on an object matching none of them
    /// does nothing.
    /// </summary>
    protected override void OnGetBtnClick(GameObject go)
    {
        if (Btn_meCatpark != null && go.name.Equals(Btn_meCatpark.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPartsShopView_Btn_meCatpark");
        }
        else if (Btn_PartsShop != null && go.name.Equals(Btn_PartsShop.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPartsShopView_Btn_PartsShop");
        }
        else if (Btn_new != null && go.name.Equals(Btn_new.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPartsShopView_Btn_new");
        }
        else if (Btn_Engine != null && go.name.Equals(Btn_Engine.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPartsShopView_Btn_Engine");
        }
        else if (Btn_Character != null && go.name.Equals(Btn_Character.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPartsShopView_Btn_Character");
        }
        else if (Btn_Balloon != null && go.name.Equals(Btn_Balloon.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPartsShopView_Btn_Balloon");
        }
        else if (Btn_Accelerate != null && go.name.Equals(Btn_Accelerate.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPartsShopView_Btn_Accelerate");
        }
        else if (Btn_Decorate != null && go.name.Equals(Btn_Decorate.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPartsShopView_Btn_Decorate");
        }
        else if (Btn_Refresh != null && go.name.Equals(Btn_Refresh.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPartsShopView_Btn_Refresh");
        }
        else if (Btn_Left != null && go.name.Equals(Btn_Left.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPartsShopView_Btn_Left");
        }
        else if (Btn_Right != null && go.name.Equals(Btn_Right.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPartsShopView_Btn_Right");
        }
        else if (Btn_Headdress != null && go.name.Equals(Btn_Headdress.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPartsShopView_Btn_Headdress");
        }
    }


    /// <summary>
    /// PartsShopCtrl's state is torn down here, when its window is destroyed.
    /// </summary>
    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();
        UISingleton<PartsShopCtrl>.Instance.Destroy();
    }

    /// <summary>
    /// PartsShopCtrl has no frame loop of its own, so its Update runs only while this window is
    /// updating.
    /// </summary>
    protected override void OnUpdate()
    {
        base.OnUpdate();
        UISingleton<PartsShopCtrl>.Instance.Update();
    }

    /// <summary>
	/// 处理界面打开
	/// </summary>
	protected override void OnOpen()
    {
  
    }
}
