/*
 * Keeps a three-slot lineup of car ids, with 0 marking an empty slot, in step with the lineup
 * adjustment window. Opening the window loads the server's lineup and the player's cars. Each
 * click toggles a car in or out of the lineup, and every change redraws both the car list and the
 * slots through Refresh. Confirm sends the three slots and closes the window.
 */
using System.Collections.Generic;
using UnityEngine;
using ZalviTix;

/// <summary>
/// Career lineup (UILineupAdjustmentView): up to three of the player's cars for the levels. A
/// car clicked in the list joins the first free slot, or leaves the lineup if it is in it; the
/// confirm button sends c2s_cpylevel_cars, answered by s2c_copylevel_cars.
/// </summary>
public class LineupAdjustmentCtrl : UISingleton<LineupAdjustmentCtrl>, ISystemCtrl
{
    private UILineupAdjustmentView m_UILineupAdjustmentView;

    /// <summary>
    /// A car id appears in at most one slot, because OnMyItem removes a car already present instead
    /// of adding it again.
    /// </summary>
    private int[] m_Lineup = new int[3];
    private List<stMyCar> m_Cars = new List<stMyCar>();

    public LineupAdjustmentCtrl()
    {
        // Listeners are added once, here, and removed in Dispose.
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UILineupAdjustmentView_myItem", OnMyItem);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UILineupAdjustmentView_Btn_confirm", OnConfirm);
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    private void GetUIWindowViewBase(GameObject obj)
    {
        m_UILineupAdjustmentView = obj.GetComponent<UILineupAdjustmentView>();
        UpdateLineupAdjustmentMyItem();
    }

    /// <summary>
    /// The lineup the server holds (s2c_copylevel_cars) is shown again.
    /// </summary>
    public void UpdateLineupAdjustmentMyItem()
    {
        if (m_UILineupAdjustmentView == null)
        {
            return;
        }
        s2c_copylevel_cars cars = CoreGame.Instance.ClientPlayerInstance.GetcCopylevelCars();
        // Without a lineup from the server, all three slots start empty.
        m_Lineup = cars != null ? new int[] { cars.car1, cars.car2, cars.car3 } : new int[3];
        m_Cars = new List<stMyCar>(CoreGame.Instance.ClientPlayerInstance.GetAllCars().Values);
        Refresh();
    }

    private void OnMyItem(object[] p)
    {
        // ClickedIndex is a position in m_Cars, the same order that Refresh passes to SetMyItems.
        int index = m_UILineupAdjustmentView.ClickedIndex;
        if (index < 0 || index >= m_Cars.Count)
        {
            return;
        }
        int carid = m_Cars[index].carid;
        int slot = System.Array.IndexOf(m_Lineup, carid);
        if (slot >= 0)
        {
            m_Lineup[slot] = 0;
        }
        else
        {
            // Example: with lineup {5, 0, 7}, clicking car 9 fills slot 1 and gives {5, 9, 7};
            // when no slot holds 0, the click is ignored.
            slot = System.Array.IndexOf(m_Lineup, 0);
            if (slot < 0)
            {
                return;
            }
            m_Lineup[slot] = carid;
        }
        Refresh();
    }

    private void OnConfirm(object[] p)
    {
        // Empty slots are sent as 0.
        NetRequest.Send_CpyLevel_Cars(m_Lineup[0], m_Lineup[1], m_Lineup[2]);
        m_UILineupAdjustmentView.CloseSecondLevelUI();
    }

    private void Refresh()
    {
        string[] names = new string[m_Cars.Count];
        bool[] inLineup = new bool[m_Cars.Count];
        for (int i = 0; i < m_Cars.Count; i++)
        {
            names[i] = CarName(m_Cars[i].carid);
            inLineup[i] = System.Array.IndexOf(m_Lineup, m_Cars[i].carid) >= 0;
        }
        string[] slots = new string[m_Lineup.Length];
        for (int i = 0; i < m_Lineup.Length; i++)
        {
            slots[i] = m_Lineup[i] != 0 ? CarName(m_Lineup[i]) : string.Empty;
        }
        m_UILineupAdjustmentView.SetMyItems(names, inLineup);
        m_UILineupAdjustmentView.SetSlots(slots);
    }

    private string CarName(int carid)
    {
        BumperCarAttribute car = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(carid);
        // When the car table has no row for the id, the id itself is shown as text.
        return car != null ? car.name : carid.ToString();
    }

    public override void Dispose()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UILineupAdjustmentView_myItem", OnMyItem);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UILineupAdjustmentView_Btn_confirm", OnConfirm);
        base.Dispose();
    }
}
