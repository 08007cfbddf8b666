/*
 * Drives the car shop window, which has three pages (cars, materials and components) chosen by
 * mshoptype. The constructor registers handlers for the view's button events on the UI dispatcher,
 * and Dispose removes the same ten. OpenView opens the window; its callback stores the view and
 * sends two network requests. The server messages handed to GetMyCarInfo and RefreshComponent then
 * re-render the current page through OnEnter and OnSwitchpagebtn. The car list is not held here
 * but read from MyPersonalCarCtrl.m_OwnCarshopdatas, which the arrows, the first selection and
 * SetEmpty all use; red dots come from CarExchangeCtrl material counts and the refresh cost table.
 */
using System.Collections.Generic;
using UnityEngine;
using ZalviTix;

public class CarsShopCtrl : UISingleton<CarsShopCtrl>, ISystemCtrl
{
    public UICarsShopView m_UICarsShopView = null;
    CarShop[] m_CarDatas = null;
    CarTable[] m_CarTables = null;
    CarShop m_CurrCarShop = null;
    /// <summary>
    /// Page currently shown. OnSwitchpagebtn sets it, and the init methods check it, so page data
    /// is pushed to the view only when it matches.
    /// </summary>
    shoptype mshoptype ;
    /// <summary>
    /// Cost of the next component refresh, supplied through SetComponentCostData; while it is null
    /// the refresh button does nothing.
    /// </summary>
    RefreshCostData m_componentCostData = null;
    MaterialData[] m_materialDataList = null;
    enum performance
    {
        none,
        power,
        blood,
        balance,
    }
    public CarsShopCtrl()
    {
        // Each registration here pairs with a RemoveEventListener in Dispose, so adding or
        // renaming a button event means changing both lists.
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(
            "UICarsShopView_purchasebtn", OnPurchase);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(
            "UICarsShopView_carmanagebtn", OnCarManage);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(
            "UICarsShopView_assemblebtn", OnAssemble);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(
            "UICarsShopView_leftArrowbtn", OnLeftArrow);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(
            "UICarsShopView_rightArrowbtn", OnRightArrow);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(
            "UICarsShopView_carsbtn", OnAllCars);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(
            "UICarsShopView_materialsbtn", OnAllMaterials);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(
            "UICarsShopView_componentbtn", OnAllAssembly);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(
            "UICarsShopView_freshenbtn", OnFreshenComponet);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(
            "UICarsShopView_activehuodebtn", OnActivehuode);
    }
    void OnActivehuode(params object[] p)
    {
        // Only shows message 1024 with an OK button; no shop state changes.
        UISingleton<MessageCtrl>.Instance.Show(1024, UIMessageType.OKBtn);
    }
    void OnFreshenComponet(params object[] p)
    {
        // Without cost data the price is unknown, so the click is ignored.
        if (m_componentCostData == null)
        {
            return;
        }
        // Too few diamonds opens the prompt box with SetData(0, 0), the same call OnPurchase uses
        // for a diamond shortage. Otherwise the spend is reported to ReYun analytics and the
        // refresh request is sent.
        if (CoreGame.Instance.ClientPlayerInstance.diamond < m_componentCostData.cost)
        {
            UISingleton<PromptboxCtrl>.Instance.SetData(0, 0);
            UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
        }
        else
        {
            ReYunAnalytics.Game_SetEconomy("刷新组件商城", 1, m_componentCostData.cost);
            NetRequest.Send_Refresh_Material_Shop();
        }
    }
    public void SetComponentCostData(RefreshCostData _componentCostData)
    {
        m_componentCostData = _componentCostData;
    }
    void OnAllAssembly(params object[] p)
    {
        // Clicking the tab of the page already shown is ignored, so the page is not rebuilt; the
        // materials and cars tabs below do the same.
        if(mshoptype== shoptype.componet)
        {
            return;
        }
        else
        {
            OnSwitchpagebtn(shoptype.componet);
        }
    }
    void OnAllMaterials(params object[] p)
    {
        if (mshoptype == shoptype.material)
        {
            return;
        }
        else
        {
            OnSwitchpagebtn(shoptype.material);
        }
    }
    void OnAllCars(params object[] p)
    {
        if (mshoptype == shoptype.carshop)
        {
            return;
        }
        else
        {
            OnSwitchpagebtn(shoptype.carshop);
        }
    }
    void OnRightArrow(params object[] p)
    {
        // Moves one car right, clamped to the last entry of m_OwnCarshopdatas: with 4 cars and
        // carIndex 3, the target 4 is clamped to 3, so the last car stays selected.
        int currCarIndex = carIndex + 1;
        int maxCarCount = UISingleton<MyPersonalCarCtrl>.Instance.m_OwnCarshopdatas.Count;
        if (currCarIndex >= maxCarCount - 1)
        {
            currCarIndex = maxCarCount - 1;
        }
        UpdateCarShopIndex(currCarIndex);
    }
    void OnLeftArrow(params object[] p)
    {
        // Moves one car left, clamped at 0, so the first car stays selected.
        int currCarIndex = carIndex - 1;
        if (currCarIndex < 0)
        {
            currCarIndex = 0;
        }
        UpdateCarShopIndex(currCarIndex);
    }
    /// <summary>
    /// Position of the selected car in MyPersonalCarCtrl.m_OwnCarshopdatas, used by the arrow
    /// buttons; BeforeOnBack resets it to 0.
    /// </summary>
    int carIndex = 0;
   public void SetCarIndex(int index)
    {
        carIndex = index;
    }
    void SetCarIdToIndex(int carId)
    {
        // Car id 0 maps to the first position. Otherwise the position comes from searching
        // MyPersonalCarCtrl.m_CarTables, and if no entry matches, carIndex keeps its previous
        // value.
        if(carId == 0)
        {
            carIndex = 0;
            return;
        }
        for (int i = 0;i<UISingleton<MyPersonalCarCtrl>.Instance.m_CarTables.Length; i++)
        {
            if(UISingleton<MyPersonalCarCtrl>.Instance.m_CarTables[i].carId == carId)
            {
                carIndex = i;
                break;
            }
        }
    }

    public OwnCarShop GetCarItem(int Id)
    {
        // Matches on data.id, not data.carid. When nothing matches, a new empty OwnCarShop is
        // returned, so callers get an empty object rather than null.
        for(int i = 0; i< UISingleton<MyPersonalCarCtrl>.Instance.m_OwnCarshopdatas.Count; i++)
        {
            if(UISingleton<MyPersonalCarCtrl>.Instance.m_OwnCarshopdatas[i].data.id == Id)
            {
                return UISingleton<MyPersonalCarCtrl>.Instance.m_OwnCarshopdatas[i];
            }
        }
        return new OwnCarShop();
    }
    void UpdateCarShopIndex(int index)
    {
        // The index must lie inside m_OwnCarshopdatas; both arrow handlers clamp it before
        // calling. CurrCarId is stored here because OnAssemble later reads it.
        OwnCarShop car = UISingleton<MyPersonalCarCtrl>.Instance.m_OwnCarshopdatas[index];
        CurrCarId = car.data.carid;
        m_UICarsShopView.OnCarItemSelectedCallBack(CurrCarId);
        SetCarIndex(index);
    }
    void OnAssemble(params object[] p)
    {
        // Passes the selected car to CarExchangeCtrl before opening its window.
        UISingleton<CarExchangeCtrl>.Instance.SetData(CurrCarId);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UICarExchangeView);
    }
    public void SetUISystemGuide(int carId)
    {
        SetCarIdToIndex(carId);
    }
    void OnCarManage(params object[] p)
    {
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIMyPersonalCarView);
    }

    CarTable[] GetCarIds(List<OwnCarShop> _CarDatas)
    {
        // Builds one CarTable per entry in input order, copying only carid and have.
        CarTable[] carIds = new CarTable[_CarDatas.Count];
        for (int i = 0; i < _CarDatas.Count; i++)
        {
            CarTable table = new CarTable();
            table.carId = _CarDatas[i].data.carid;
            table.have = _CarDatas[i].have;
            carIds[i] = table;
        }
        return carIds;
    }

    /// <summary>
    /// Stores the shop entry that OnPurchase reads, refreshes the material red dot for that car and
    /// looks up its attribute row. It must run before a purchase click, since OnPurchase
    /// dereferences m_CurrCarShop.
    /// </summary>
    public void GetCurrCarShop(CarShop _CurrCarShop)
    {
        m_CurrCarShop = _CurrCarShop;
        SetMaterialSlot(_CurrCarShop.carid);
        _currAttribute = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(m_CurrCarShop.carid);
    }
    void OnPurchase(params object[] p)
    {
        // tokenType 0 prices in gold, and any other value prices in diamonds. discount is a
        // percentage, and 100 means full price. Example: price 999 at discount 85 gives 999 * 85 /
        // 100f = 849.15, which the cast truncates to 849.
        if (m_CurrCarShop.tokenType == 0)
        {
            int price = m_CurrCarShop.price;
            if(m_CurrCarShop.discount!= 100)
            {
                price = (int)(m_CurrCarShop.price * m_CurrCarShop.discount / 100f);
            }

            // Both outcomes open the prompt box: SetData(1, 0) when gold is short, otherwise
            // SetData(2, carid). The purchase itself is not sent from here.
            if (CoreGame.Instance.ClientPlayerInstance.gold < price)
            {
                UISingleton<PromptboxCtrl>.Instance.SetData(1, 0);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            }
            else
            {
                UISingleton<PromptboxCtrl>.Instance.SetData(2, m_CurrCarShop.carid);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            }
        }
        else
        {
            int price = m_CurrCarShop.price;
            if (m_CurrCarShop.discount != 100)
            {
                price = (int)(m_CurrCarShop.price * m_CurrCarShop.discount / 100f);
            }
            // Same flow for diamonds, with SetData(0, 0) for a shortage.
            if (CoreGame.Instance.ClientPlayerInstance.diamond < price )
            {
                UISingleton<PromptboxCtrl>.Instance.SetData(0, 0);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            }
            else
            {
                UISingleton<PromptboxCtrl>.Instance.SetData(2, m_CurrCarShop.carid);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            }
        }
    }

    BumperCarAttribute _currAttribute;

    public void SetShopType(shoptype _shoptype)
    {
        mshoptype = _shoptype;
    }
    /// <summary>
    /// 0 means no car is selected. InitCarsData and OnEnter fill it from the first owned entry or
    /// from the player's current car.
    /// </summary>
    int CurrCarId = 0;
    int CurrHave = 0;
    public void SetCurrCarId(int carId,int have)
    {
        CurrCarId = carId;
        CurrHave = have;
    }
    public int GetCurrCarId()
    {
        return CurrCarId;
    }
    public void OpenView(UIASSETS_ID type)
    {
        // The view reference becomes available only when GetUIWindowViewBase runs as the open
        // callback.
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }
    private void GetUIWindowViewBase(GameObject obj)
    {
        // Clears the purchase flag and keeps the view, then requests car info and the material
        // shop. GetMyCarInfo and RefreshComponent do nothing to the view until this reference is
        // set.
        bbuysucceed = false;
        m_UICarsShopView = obj.GetComponent<UICarsShopView>();
        NetRequest.Send_GetMecar_Msg();
        NetRequest.Send_Get_Material_Shop();
    }

    private void OnEnter()
    {
        // Renders the current page. For any page other than cars it then makes sure a car is
        // selected, falling back to the player's carID, and tells the view to select it.
        OnSwitchpagebtn(mshoptype);
        if (mshoptype!= shoptype.carshop)
        {
            if(CurrCarId == 0)
            {
                CurrCarId = CoreGame.Instance.ClientPlayerInstance.carID;
            }
            m_UICarsShopView.OnCarItemSelectedCallBack(CurrCarId);
        }
    }
    private void OnSwitchpagebtn(shoptype _shoptype)
    {
        // Before the window is open there is nothing to render, so the page type is not even
        // recorded.
        if(m_UICarsShopView == null)
        {
            return;
        }
        SetShopType(_shoptype);
        if (_shoptype == shoptype.carshop)
        {
            InitCarsData();
        }
        else if (_shoptype == shoptype.material)
        {
            InitMaterialsdata();
        }
        else if (_shoptype == shoptype.componet)
        {
            // Uses the last message kept by RefreshComponent; if none has come, InitComponentdata
            // returns without drawing.
            InitComponentdata(mcomponet_cSyn);
        }
    }

    private void InitCarsData()
    {
        // With no selection the first owned entry is chosen, so m_OwnCarshopdatas must not be
        // empty here.
        if (CurrCarId == 0)
        {
            SetCurrCarId(UISingleton<MyPersonalCarCtrl>.Instance.m_OwnCarshopdatas[0].data.carid, UISingleton<MyPersonalCarCtrl>.Instance.m_OwnCarshopdatas[0].have);
        }
        m_UICarsShopView.OnUpdateCarsData(UISingleton<MyPersonalCarCtrl>.Instance.m_OwnCarshopdatas, true);
    }

    s2c_syn_my_car m_my_car = null;
    public void GetMyCarInfo(ZalviTix.s2c_syn_my_car msg)
    {
        // 没有打开UI
        if (m_UICarsShopView == null)
            return;
        // The message is kept only while the view is open.
        m_my_car = msg;
        if (bbuysucceed)
        {
            bbuysucceed = false;
        }

        OnEnter();
    }

    private s2c_syn_material_shop mcomponet_cSyn;

    public void RefreshComponent(ZalviTix.s2c_syn_material_shop _cSyn)
    {
        // The message is stored before the view check, so GetComponentRedRot can answer even while
        // the window is closed.
        mcomponet_cSyn = _cSyn;
        if (m_UICarsShopView == null)
        {
            return;
        }
        if (m_UICarsShopView != null)
        {
            OnComponentRedRot();
        }
        // The page is re-rendered only while the component page is showing.
        if(mshoptype == shoptype.componet)
        {
            OnEnter();
        }
    }

    void InitComponentdata(ZalviTix.s2c_syn_material_shop _cSyn)
    {
        if (m_UICarsShopView == null)
        {
            return;
        }
        if (_cSyn == null || _cSyn.items == null)
        {
            return;
        }
        // A message that comes while another page is shown is kept but not drawn.
        if (mshoptype != shoptype.componet)
            return;
        
        m_UICarsShopView.OnUpdateComponentData(_cSyn, true);
    }

    public bool OnComponentRedRot()
    {
        // Computes the dot and shows it when the window is open. The value is returned either way,
        // so callers outside the window can use it.
        bool bred = GetComponentRedRot();
        if (m_UICarsShopView != null)
            m_UICarsShopView.SetComponentRedRot(bred);

        return bred;
    }
    public bool GetComponentRedRot()
    {
        if (mcomponet_cSyn == null)
        {
            return false;
        }
        // Looks up the cost row for the next refresh, refreshNum + 1. If there is none, the row
        // keyed by the table's item count is used: with 5 rows and refreshNum 7, row 8 is missing
        // and row 5 is read. The dot lights only when that cost is 0.
        RefreshCostData refresh = SingletonTable<RefreshCostDataManager>.Instance.GetItem(mcomponet_cSyn.refreshNum + 1);
        if (refresh == null)
        {
            RefreshCostData[] mRefreshCostData = SingletonTable<RefreshCostDataManager>.Instance.GetAllItem();
            refresh = SingletonTable<RefreshCostDataManager>.Instance.GetItem(mRefreshCostData.Length);
        }
        if (refresh.cost == 0)
        {
            return true;
        }
        return false;
    }
    public void OnRefreshMaterial()
    {
        InitMaterialsdata();
    }

    void InitMaterialsdata()
    {
        if (mshoptype != shoptype.material)
            return;
        if (m_materialDataList == null)
        {
            // The material list is loaded from the table once and reused on later calls, including
            // those from OnRefreshMaterial.
            m_materialDataList = SingletonTable<MaterialDataManager>.Instance.GetMaterials();
        }
       
        m_UICarsShopView.OnUpdateMaterialsData(m_materialDataList, true);
    }

    public void SetBatchBuyBox(bool active)
    {
        if (m_UICarsShopView == null)
            return;
        m_UICarsShopView.SetBatchBuyBox(active);
    }

    public bool OnBHaveRedRot(List<OwnCarShop> _CarDatas)
    {
        // Returns true at the first car whose materials are all present; an empty list gives
        // false.
        bool ok = false;
        for (int i = 0; i < _CarDatas.Count; i++)
        {
            ok = OnBMaterial(_CarDatas[i].data.carid);
            if (ok == true)
                return ok;
        }

        return ok;
    }

    private void SetMaterialSlot(int carId)
    {
        if (m_UICarsShopView != null)
        {
            // Touches the view only when it is open, and OnBMaterial is not evaluated otherwise.
            m_UICarsShopView.SetRedRot(OnBMaterial(carId));
        }
    }
    private bool OnBMaterial(int carId)
    {
        // A car without a conversion row never lights the dot.
        CarConvert CarMaterialID = SingletonTable<CarConvertManager>.Instance.GetItem(carId);
        if (CarMaterialID == null)
        {
            return false;
        }
        // Starts true and is cleared by any of the six parts (head, body, tail, chair, tire, lamp)
        // whose CarExchangeCtrl material count is 0 or less. All six counts are queried even after
        // one fails.
        bool bRedRot = true;
        int headUseMaterial = CarMaterialID.convertHead;
        int headMateria = UISingleton<CarExchangeCtrl>.Instance.GetMaterial(headUseMaterial);

        if (headMateria <= 0)
        {
            bRedRot = false;
        }
        int bodyUseMaterial = CarMaterialID.convertBody;
        int bodyMateria = UISingleton<CarExchangeCtrl>.Instance.GetMaterial(bodyUseMaterial);

        if (bodyMateria <= 0)
        {
            bRedRot = false;
        }

        int tailUseMaterial = CarMaterialID.convertTail;
        int tailMateria = UISingleton<CarExchangeCtrl>.Instance.GetMaterial(tailUseMaterial);

        if (tailMateria <= 0)
        {
            bRedRot = false;
        }

        int chairUseMaterial = CarMaterialID.convertChair;
        int chairMateria = UISingleton<CarExchangeCtrl>.Instance.GetMaterial(chairUseMaterial);

        if (chairMateria <= 0)
        {
            bRedRot = false;
        }

        int tireUseMaterial = CarMaterialID.convertTire;
        int tireMateria = UISingleton<CarExchangeCtrl>.Instance.GetMaterial(tireUseMaterial);

        if (tireMateria <= 0)
        {
            bRedRot = false;
        }

        int lampUseMaterial = CarMaterialID.convertLamp;
        int lampMateria = UISingleton<CarExchangeCtrl>.Instance.GetMaterial(lampUseMaterial);

        if (lampMateria <= 0)
        {
            bRedRot = false;
        }
        return bRedRot;
    }

    

    /// <summary>
    /// Set by OnBuySucceed, and cleared when the window opens and when car info is synced.
    /// </summary>
    bool bbuysucceed = false;
    public void OnBuySucceed()
    {
        // The flag is set before the view check, so it is recorded even while the window is
        // closed.
        bbuysucceed = true;
        if(m_UICarsShopView == null)
        {
            return;
        }
        // On the car page the bought car is shown through CarShowCtrl; on other pages message 7 is
        // shown instead.
        if (mshoptype == shoptype.carshop)
        {
            UISingleton<CarShowCtrl>.Instance.OnShowCar(CurrCarId);
        }
        else
        {
            UISingleton<MessageCtrl>.Instance.Show(7, UIMessageType.none);
        }

    }

    public void BeforeOnBack()
    {
        // Clears the selection and returns to the car page. The next opening then goes through
        // InitCarsData with CurrCarId 0 and starts from the first owned car.
        CurrCarId = 0;
        CurrHave = 0;

        carIndex = 0;
        SetShopType(shoptype.carshop);
    }

    public void SetEmpty()
    {
        // Clears the list owned by MyPersonalCarCtrl itself, which the arrows, InitCarsData and
        // GetCarItem all read, so it must be refilled before the car page is drawn again.
        m_CarDatas = null;
        UISingleton<MyPersonalCarCtrl>.Instance.m_OwnCarshopdatas.Clear();
    }
    
    public override void Dispose()
    {
        base.Dispose();

        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(
            "UICarsShopView_purchasebtn", OnPurchase);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(
            "UICarsShopView_carmanagebtn", OnCarManage);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(
            "UICarsShopView_assemblebtn", OnAssemble);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(
            "UICarsShopView_leftArrowbtn", OnLeftArrow);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(
            "UICarsShopView_rightArrowbtn", OnRightArrow);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(
            "UICarsShopView_carsbtn", OnAllCars);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(
            "UICarsShopView_materialsbtn", OnAllMaterials);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(
            "UICarsShopView_componentbtn", OnAllAssembly);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(
            "UICarsShopView_freshenbtn", OnFreshenComponet);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(
            "UICarsShopView_activehuodebtn", OnActivehuode);
    }

    public void SetSystemGuideBtn(GameObject plusBtn, GameObject confirmBtn)
    {
        // Needs the window to be open, since m_UICarsShopView is used without a null check.
        m_UICarsShopView.guideplusBtn = plusBtn;
        m_UICarsShopView.guideconfirmBtn = confirmBtn;
    }
}
