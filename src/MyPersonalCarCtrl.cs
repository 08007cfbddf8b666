/*
 * Keeps the player's garage screen in step with server data. Opening the window requests the car
 * list, and the reply goes to GetMyCarInfo. GetMyCarInfo always rebuilds the owned/unowned shop
 * list and the CarTable array, and also fills the view when it is open. SetData puts the car in
 * use first and selects it through OnClickMyCar. That method caches the id, level, base stats and
 * skill levels that the upgrade, skill and assemble handlers pass to their own controllers. The
 * red-dot checks ask the level-up and skill controllers whether any owned car can be improved.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZalviTix;
//// 
//// 我的车辆控制处理类
//// 

public class MyPersonalCarCtrl : UISingleton<MyPersonalCarCtrl>, ISystemCtrl
{
    private UIMyPersonalCarView m_UIMyPersonalCarView;
    /// <summary>
    /// Last car list handed to SetData, replayed by OnGobattleSucceed.
    /// </summary>
    private s2c_syn_my_car m_s2c_syn_my_car;
    stMyCar CurrStMyCar;
	int CurrCarid;
	int CurrLevel;
    float baseHP;
    float baseMP;
    float baseHurt;
    float baseSpeed;
    int skillId1;
    int skillId2;

    public CarTable[] m_CarTables;
    CarShop[] m_CarDatas;
    public bool isPlayAnimation = true;

    /// <summary>
    /// Built by OnAllData: owned cars (have = 1) first, then shop cars not owned (have = 0).
    /// </summary>
    public List<OwnCarShop> m_OwnCarshopdatas = new List<OwnCarShop>();

    public MyPersonalCarCtrl()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMyPersonalCar_Carupgradebtn", CarUpgrade);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMyPersonalCar_Skillstrengthenbtn", SkillStrengthen);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMyPersonalCar_carassemblebtn", OnCarassembleBtn);
    }

    void OnCarassembleBtn(object[] p)
    {
        UISingleton<CarExchangeCtrl>.Instance.SetData(CurrCarid);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UICarExchangeView);
    }

    void SkillStrengthen(object[] p)
    {
        // The skill levels cached by OnClickMyCar are passed as the two skill arguments.
        UISingleton<UICarSkillLevelUpCtrl>.Instance.SetData(skillId1, skillId2, CurrCarid);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UICarSkillLevelUp);
    }

    void CarUpgrade(object[] p)
    {
		// Base stats are floats here and are truncated to int for the level-up controller, so 12.8
		// becomes 12.
		UISingleton<UICarLevelUpCtrl>.Instance.SetData(CurrCarid, CurrLevel,(int)baseHP,(int)baseMP,(int)baseHurt,(int)baseSpeed);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UICarLevelUp);
    }

    public void SetPlayCheliangxuanze(bool active)
    {
        if (m_UIMyPersonalCarView != null)
        {
            m_UIMyPersonalCarView.SetPlayCheliangxuanze(active);
        }
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type,GetUIWindowViewBase);
    }
    private void GetUIWindowViewBase(GameObject obj)
    {
        m_UIMyPersonalCarView = obj.GetComponent<UIMyPersonalCarView>();
        // Nothing is drawn here. The reply to this request arrives in GetMyCarInfo.
        NetRequest.Send_GetMecar_Msg();
    }

    public void GetMyCarInfo(s2c_syn_my_car msg)
    {
        // Runs even with the view closed, so the shop list stays current. It also sorts msg.cars
        // in place, so SetData below sees the cars newest-bought first.
        OnAllData(msg.cars);
        if (null == m_UIMyPersonalCarView)
        {
            return;
        }
        SetData(msg);
    }

    public void ReceiveSkillUpgrade()
    {
        if (null == m_UIMyPersonalCarView)
        {
            return;
        }

        // Refetches the whole car list to redraw after a skill upgrade, but only while the view is
        // open.
        NetRequest.Send_GetMecar_Msg();
    }

    public void OnClickMyCar(stMyCar mycar)
    {
        // These cached fields are what the button handlers read, so a click before any selection
        // passes zeros.
        CurrStMyCar = null;
        CurrStMyCar = mycar;
		CurrCarid = CurrStMyCar.carid;
		CurrLevel = CurrStMyCar.level;
		baseHurt = CurrStMyCar.baseHurt;
		baseHP = CurrStMyCar.baseHP;
		baseMP = CurrStMyCar.baseMP;
		baseSpeed = CurrStMyCar.baseSpeed;
		skillId1 = CurrStMyCar.skill1Level;
		skillId2 = CurrStMyCar.skill2Level;
    }


    private void SetData(s2c_syn_my_car msg)
    {
        if (null == msg || null == msg.cars)
        {
            return;
        }
        m_s2c_syn_my_car = msg;
        var cars = msg.cars;
        List<stMyCar> newList = new List<stMyCar>();

        // The first pass finds the car in use and puts it at the front. The second pass adds every
        // other car in its current order.
        for (int i = 0; i < cars.Length; i++)
        {
            if (CoreGame.Instance.ClientPlayerInstance.carID == cars[i].carid)
            {
                CurrStMyCar = null;
                CurrStMyCar = cars[i];
                newList.Add(CurrStMyCar);
                break;
            }
        }

        for (int i = 0; i < cars.Length; i++)
        {
            if (CoreGame.Instance.ClientPlayerInstance.carID != cars[i].carid)
            {
                newList.Add(cars[i]);
            }
        }

        m_UIMyPersonalCarView.SetUI(newList.ToArray());
        // If no car matches the player's carID, CurrStMyCar still holds the previous selection,
        // and that car is selected again.
        if (CurrStMyCar != null)
        {
            OnClickMyCar(CurrStMyCar);
        }
    }


    public void OnGobattleSucceed(syn_car_out msg)
    {
        if (null == m_UIMyPersonalCarView)
        {
            return;
        }


        // Redraws from the cached message so the new car in use moves to the front. SetData does
        // nothing if no list has been received yet.
        SetData(m_s2c_syn_my_car);

        int carid = msg.carid;

        m_UIMyPersonalCarView.OnGobattleSucceed(carid);
    }

    public void Close()
    {
        // Requires an open view.
        m_UIMyPersonalCarView.Close();
    }

    public void SetOpenNext(bool _saveOpen)
    {
        isPlayAnimation = !_saveOpen;
    }



    public bool GetMyCarRedRot()
    {
        // Reads the cars held by the player instance, not the last server message.
        stMyCar[] carslist = CoreGame.Instance.ClientPlayerInstance.GetAllCars().Values.ToArray();
        if (null == carslist || carslist.Length == 0)
        {
            return false;
        }

        bool bcanrot = false;
        // There is no early exit: every car is checked, and the result is true if any one of them
        // qualifies.
        for (int i = 0; i < carslist.Length; i++)
        {
            if (GetCarRedRot(carslist[i]))
            {
                bcanrot = true;
            }
        }

        return bcanrot;
    }

    public bool GetCarRedRot(stMyCar car) {
        bool bcanrot = false;
        // A car gets a dot if it can level up or if either of its skill levels can be raised.
        if (UISingleton<UICarLevelUpCtrl>.Instance.GetCarCanLevelUp(car.carid, car.level)) {
            bcanrot = true;
        }

        if (UISingleton<UICarSkillLevelUpCtrl>.Instance.GetCanLevelUp(car.skill1Level)) {
            bcanrot = true;
        }

        if (UISingleton<UICarSkillLevelUpCtrl>.Instance.GetCanLevelUp(car.skill2Level)) {
            bcanrot = true;
        }
        return bcanrot;
    }

    public void OnAllData(stMyCar[] cars)
    {
        m_OwnCarshopdatas.Clear();
        // Owned cars are sorted by buy time. A car needs both a shop row and an attribute row to
        // be listed, and one lacking either is left out.
        stMyCar[] tempcars = GetSortCarsData(cars);
        for (int i = 0; i < tempcars.Length; i++)
        {
            if(SingletonTable<CarShopManager>.Instance.ContainCarId(tempcars[i].carid))
            {
                CarShop tempCarshopdata = SingletonTable<CarShopManager>.Instance.GetItemByCarId(tempcars[i].carid);
                if (tempCarshopdata != null)
                {
                    OwnCarShop tempData = new OwnCarShop();
                    tempData.have = 1;
                    tempData.data = tempCarshopdata;
                    BumperCarAttribute tempbumpercarattributedata = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(tempcars[i].carid);
                    if (null == tempbumpercarattributedata)
                    {
                        continue;
                    }

                    m_OwnCarshopdatas.Add(tempData);
                }
            }
        }
        m_CarDatas = SingletonTable<CarShopManager>.Instance.GetAllItem();
        // Shop cars already listed as owned are skipped by carid, so each car appears once.
        // Unowned cars keep the shop table order.
        for (int i = 0; i < m_CarDatas.Length; i++)
        {
            if (ContainOwnCarShop(m_OwnCarshopdatas, m_CarDatas[i].carid))
            {
                continue;
            }

            BumperCarAttribute tempbumpercarattributedata = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(m_CarDatas[i].carid);
            if (null == tempbumpercarattributedata)
            {
                continue;
            }

            OwnCarShop tempData = new OwnCarShop();
            tempData.have = 0;
            tempData.data = m_CarDatas[i];
            m_OwnCarshopdatas.Add(tempData);
        }

        SetCarTables(m_OwnCarshopdatas);
    }

    /// <summary>
    /// Exchange sort in place, largest buytime first, returning the same array it was given.
    /// Buytimes 3, 7, 5 become 7, 3, 5 after i = 0 and 7, 5, 3 after i = 1.
    /// </summary>
    private stMyCar[] GetSortCarsData(stMyCar[] cars)
    {
        stMyCar[] _cars = cars;
        stMyCar temData = null;
        for (int i = 0; i < _cars.Length - 1; i++)
        {
            for (int j = i + 1; j < _cars.Length; j++)
            {
                if (OnCompare(_cars[i].buytime, _cars[j].buytime))
                {
                    temData = _cars[i];
                    _cars[i] = _cars[j];
                    _cars[j] = temData;
                }
            }
        }
        return _cars;
    }

    //获取车的索引
    public int GetIndexCars(int carId)
    {
        // Zero also comes back for an unknown id or before OnAllData, so it cannot be told apart
        // from the first entry.
        if (m_CarTables == null)
        {
            return 0;
        }

        for (int i = 0; i < m_CarTables.Length; i++)
        {
            if (m_CarTables[i].carId == carId)
            {
                return i;
            }
        }
        return 0;
    }

    private bool ContainOwnCarShop(List<OwnCarShop> carDatas, int carId)
    {
        for (int i = 0; i < carDatas.Count; i++)
        {
            if (carDatas[i].data.carid == carId)
            {
                return true;
            }
        }
        return false;
    }


    public void SetCarTables(List<OwnCarShop> _OwnCarShops)
    {
        m_CarTables = GetCarIds(_OwnCarShops);
    }

    private bool OnCompare(int value1, int value2)
    {
        // True means value1 is smaller, which makes the sort move it behind value2.
        if (value1 < value2) { return true; }
        return false;
    }

    private CarTable[] GetCarIds(List<OwnCarShop> _CarDatas)
    {
        // One CarTable per list entry, in the same order, copying only carid and have.
        CarTable[] _CarIds = new CarTable[_CarDatas.Count];
        for (int i = 0; i < _CarDatas.Count; i++)
        {
            CarTable tempitem = new CarTable();
            tempitem.carId = _CarDatas[i].data.carid;
            tempitem.have = _CarDatas[i].have;
            _CarIds[i] = tempitem;
        }
        return _CarIds;
    }


    public OwnCarShop GetCarItem(int Id)
    {
        // Matches data.id, not carid. When nothing matches, a newly constructed OwnCarShop is
        // returned instead of null.
        for (int i = 0; i < m_OwnCarshopdatas.Count; i++)
        {
            if (m_OwnCarshopdatas[i].data.id == Id)
            {
                return m_OwnCarshopdatas[i];
            }
        }
        return new OwnCarShop();
    }

    public override void Dispose()
    {
        base.Dispose();
        // Removes the three listeners added in the constructor.
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMyPersonalCar_Carupgradebtn", CarUpgrade);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMyPersonalCar_Skillstrengthenbtn", SkillStrengthen);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMyPersonalCar_carassemblebtn", OnCarassembleBtn);
    }
}
