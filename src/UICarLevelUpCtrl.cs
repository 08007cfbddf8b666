/*
 * Stores a car's id, current level and four stats, opens the car level-up window through
 * UIViewUtil, and fills the window's view once the loaded object arrives. SetData has to run
 * before the window finishes loading, because the load callback GetUIWindowViewBase passes the
 * stored values to InitData. InitData hands the view the player's materials, then passes the
 * result of GetCarCanLevelUp to SetLevelupredrot. GetCarCanLevelUp checks those materials and the
 * player's gold against the config row for the next level.
 */
using System;
using System.Linq;

public class UICarLevelUpCtrl : UISingleton<UICarLevelUpCtrl>, ISystemCtrl
{
    public UICarLevelUpView m_UICarLevelUpView;

    /// <summary>
    /// Only stores the values. Nothing on screen changes until InitData runs, either from the
    /// window callback or from a direct call.
    /// </summary>
    public void SetData(int carid, int curlevel, int hp, int mp, int power, int speed)
    {
        _levelupDataLogic.carid = carid;
        _levelupDataLogic.curlevel = curlevel;
        _levelupDataLogic.hp = hp;
        _levelupDataLogic.mp = mp;
        _levelupDataLogic.power = power;
        _levelupDataLogic.speed = speed;
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    /// <summary>
    /// Callback given to OpenWindow with the loaded window object. The view is taken from its
    /// UICarLevelUpView component and filled at once.
    /// </summary>
    private void GetUIWindowViewBase(UnityEngine.GameObject obj)
    {
        m_UICarLevelUpView = obj.GetComponent<UICarLevelUpView>();
        InitData();
    }

    public override void Dispose()
    {
    }

    public void InitData()
    {
        // Before the window has loaded there is no view, so an earlier call to InitData does
        // nothing.
        if (null != m_UICarLevelUpView)
        {
            m_UICarLevelUpView.InitData(_levelupDataLogic.carid, _levelupDataLogic.curlevel,
                _levelupDataLogic.hp, _levelupDataLogic.mp, _levelupDataLogic.power, _levelupDataLogic.speed,
                CoreGame.Instance.ClientPlayerInstance.GetAllMaterials().Values.ToArray());
            m_UICarLevelUpView.SetLevelupredrot(GetCarCanLevelUp(_levelupDataLogic.carid, _levelupDataLogic.curlevel));
        }
    }

    /// <summary>
    /// Reads the config row for curlevel + 1. Its materialA, materialB and materialC fields are
    /// each split on ',' into an id at index 0 and a required count at index 1. The owned count is
    /// the num of the player's material with that id, or 0 if there is none. Any shortfall, or gold
    /// below the row's gold, gives false. Example: with materialA "5,10" and 7 of material 5 owned,
    /// the result is false. Having no materials at all, or no row for the next level, also gives
    /// false.
    /// </summary>
    public bool GetCarCanLevelUp(int carid, int curlevel)
    {
        //需要升级所需材料
        stMaterial[] Materiallist = CoreGame.Instance.ClientPlayerInstance.GetAllMaterials().Values.ToArray();
        if (Materiallist == null || Materiallist.Length == 0)
        {
            return false;
        }
        //当前所属卡片需要升级到到下一层级的所需材料
        int uplevel = curlevel + 1;
        CarlevelConfig itemCount = SingletonTable<CarlevelDataManager>.Instance.GetItem(uplevel);
        if (itemCount == null)
        {
            return false;
        }

        string[] csvUplevelMaterialA = itemCount.materialA.Split(',');
        string[] csvUplevelMaterialB = itemCount.materialB.Split(',');
        string[] csvUplevelMaterialC = itemCount.materialC.Split(',');
        bool iscanup = true;
        string csvAcount = csvUplevelMaterialA[1];
        string AcarsCount = "0";
        // If several entries share the id, the num of the last one is kept.
        for (int j = 0; j < Materiallist.Length; j++)
        {
            if (Materiallist[j].id == int.Parse(csvUplevelMaterialA[0]))
            {
                AcarsCount = Materiallist[j].num.ToString();
            }
        }
        if (int.Parse(AcarsCount) < int.Parse(csvAcount)) iscanup = false;

        string csvBcount = csvUplevelMaterialB[1];
        string BcarsCount = "0";
        for (int j = 0; j < Materiallist.Length; j++)
        {
            if (Materiallist[j].id == int.Parse(csvUplevelMaterialB[0]))
            {
                BcarsCount = Materiallist[j].num.ToString();
            }
        }
        if (int.Parse(BcarsCount) < int.Parse(csvBcount)) iscanup = false;

        string csvccount = csvUplevelMaterialC[1];
        string ccarsCount = "0";
        for (int j = 0; j < Materiallist.Length; j++)
        {
            if (Materiallist[j].id == int.Parse(csvUplevelMaterialC[0]))
            {
                ccarsCount = Materiallist[j].num.ToString();
            }
        }
        if (int.Parse(ccarsCount) < int.Parse(csvccount)) iscanup = false;

        // Gold is checked after all three materials, so iscanup ends up true only when every check
        // passes.
        if (CoreGame.Instance.ClientPlayerInstance.gold < itemCount.gold)
        {
            iscanup = false;
        }

        return iscanup;
    }

    private levelupDataLogic _levelupDataLogic = new levelupDataLogic();

    public class levelupDataLogic
    {
        public int carid;
        public int curlevel;
        public int hp;
        public int mp;
        public int power;
        public int speed;
    }
}
