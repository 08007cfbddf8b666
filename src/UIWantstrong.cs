/*
 * Window that lists entries for one of six categories chosen by toggles. A toggle click dispatches
 * an event named after the toggle; WantstrongCtrl handles it and calls InitData back with that
 * category's rows. InitData sets the title and the starting toggle, then reuses pooled
 * WantstrongItem rows, cloning more from the _item template when there are too few and hiding
 * extras when there are too many. It then re-lays out the grid and scrolls back to the start.
 * BeforeOnBack resets the controller's category, so the next opening shows level-up.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWantstrong : UIWindowViewBase
{
    [SerializeField]
    private UILabel lbl_title;

    [SerializeField]
    private UIToggle levelupbtn;

    [SerializeField]
    private UIToggle fittbtn;

    [SerializeField]
    private UIToggle combtn;

    [SerializeField]
    private UIToggle goldbtn;

    [SerializeField]
    private UIToggle wantstrongbtn;

    [SerializeField]
    private UIToggle carbtn;

    [HideInInspector]
    public List<WantstrongItem> _Items = new List<WantstrongItem>();//每一条

    [SerializeField]
    private GameObject _item;

    [SerializeField]
    private UIGrid Grid;

    [SerializeField]
    private UIScrollView m_UIScrollView;


    protected override void OnStart()
    {
        base.OnStart();
    }


    /// <summary>
    /// Names are compared ignoring case, and the first matching toggle wins, so toggle names must
    /// be unique.
    /// </summary>
    protected override void OnGetBtnClick(GameObject go)
    {

        if (levelupbtn != null && go.name.Equals(levelupbtn.name, System.StringComparison.CurrentCultureIgnoreCase))
        {

            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIWantstrong_levelupbtn");
        }
        else if (fittbtn != null && go.name.Equals(fittbtn.name, System.StringComparison.CurrentCultureIgnoreCase))
        {

            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIWantstrong_fittbtn");
        }
        else if (combtn != null && go.name.Equals(combtn.name, System.StringComparison.CurrentCultureIgnoreCase))
        {

            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIWantstrong_combtn");
        }
        else if (goldbtn != null && go.name.Equals(goldbtn.name, System.StringComparison.CurrentCultureIgnoreCase))
        {

            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIWantstrong_goldbtn");
        }
        else if (wantstrongbtn != null && go.name.Equals(wantstrongbtn.name, System.StringComparison.CurrentCultureIgnoreCase))
        {

            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIWantstrong_wantstrongbtn");
        }
        else if (carbtn != null && go.name.Equals(carbtn.name, System.StringComparison.CurrentCultureIgnoreCase))
        {

            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIWantstrong_carbtn");
        }

    }

    protected override void OnOpen()
    {
      

    }

    protected override void OnLateUpdate()
    {
        base.OnLateUpdate();

    }

    /// <summary>
    /// Resets the controller's remembered category so the window reopens on levelupbtn rather than
    /// the last tab viewed.
    /// </summary>
    protected override void BeforeOnBack()
    {
        base.BeforeOnBack();

        UISingleton<WantstrongCtrl>.Instance._wantstrongtype = Wantstrongtype.levelupbtn;
    }


    /// <summary>
    /// Clears every startsActive flag so that InitData leaves exactly one toggle marked, the one
    /// for the current category.
    /// </summary>
    void initToggle()
    {
        levelupbtn.startsActive = false;
        fittbtn.startsActive = false;
        combtn.startsActive = false;
        goldbtn.startsActive = false;
        wantstrongbtn.startsActive = false;
        carbtn.startsActive = false;
    }

    /// <summary>
    /// 初始化一级界面
    /// </summary>
    /// <param name="_datas"></param>
    /// <param name="_wantstrongtype"></param>
    public void InitData( List<WantstrongData> _datas ,  Wantstrongtype _wantstrongtype)
    {

        //初始化toggle
        initToggle();

        //顶部
        if (_wantstrongtype == Wantstrongtype.carbtn)
        {
            Setlbl_title("我要车辆");
            carbtn.startsActive = true;
      }
        else if (_wantstrongtype == Wantstrongtype.combtn)
        {
            Setlbl_title("我要组件");
            combtn.startsActive = true;
        }
        else if (_wantstrongtype == Wantstrongtype.fittbtn)
        {
            Setlbl_title("我要时装");
            fittbtn.startsActive = true;
        }
        else if (_wantstrongtype == Wantstrongtype.goldbtn)
        {
            Setlbl_title("我要金币");
            goldbtn.startsActive = true;
        }
        else if (_wantstrongtype == Wantstrongtype.levelupbtn)
        {
            Setlbl_title("我要升级");
            levelupbtn.startsActive = true;
        }
        else if (_wantstrongtype == Wantstrongtype.wantstrongbtn)
        {
            Setlbl_title("我要变强");
            wantstrongbtn.startsActive = true;
        }


        //列表
        if (_datas == null)
        {
            // Null data returns after the title and toggle are set; existing rows keep their old
            // content and visibility, and the grid is not repositioned.
            return;
        }

        // Rows are pooled in _Items; index i always shows _datas[i], and the three branches only
        // differ in whether rows are added or hidden.
        if (_Items.Count == _datas.Count)
        {
            //数量一致
            for (int i = 0; i < _datas.Count; i++)
            {
                _Items[i].gameObject.SetActive(true);

                _Items[i].Init(_datas[i]);

            }
        }
        else if (_Items.Count < _datas.Count)
        {

            // Clones only the missing rows. For example, 3 pooled rows and 5 data entries create 2
            // new rows, indices 3 and 4.
            for (int i = _Items.Count; i < _datas.Count; i++)
            {
                GameObject item = GameObject.Instantiate(_item);
                // Each clone is parented to the grid and given zero position and rotation and unit
                // scale; Grid.Reposition later places it in the layout.
                item.transform.parent = Grid.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localEulerAngles = Vector3.zero;
                item.transform.localScale = Vector3.one;

                WantstrongItem b = item.GetComponent<WantstrongItem>();
                if (b != null)
                {
                    _Items.Add(b);
                }
            }
            for (int i = 0; i < _datas.Count; i++)
            {
                _Items[i].gameObject.SetActive(true);

                _Items[i].Init(_datas[i]);

            }
        }
        else if(_Items.Count> _datas.Count)
        {
            for (int i = 0; i < _datas.Count; i++)
            {
                _Items[i].gameObject.SetActive(true);

                _Items[i].Init(_datas[i]);

            }
            // Surplus rows are hidden, not destroyed, so a later longer list reuses them. For
            // example, 5 rows and 2 entries hide indices 2 to 4.
            for (int i = _datas.Count; i < _Items.Count; i++)
            {
                _Items[i].gameObject.SetActive(false);
            }
        }

        // Repositioning runs after rows are shown or hidden so the layout skips inactive rows;
        // ResetPosition returns the scroll view to its start.
        Grid.Reposition();
        m_UIScrollView.ResetPosition();
    }


    public void Setlbl_title( string str)
    {
        lbl_title.text = str;
    }
}
