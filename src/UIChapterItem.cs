/*
 * Drives one chapter entry in the chapter list: Init fills its sprite, name, lock, selection,
 * level-limit and mark visuals and stores the open and level-limit flags. Later the click handler
 * checks those flags before selecting the chapter through UICpyLevelCtrl, requesting its info and
 * asking the view to restyle the chapter backgrounds.
 */
using UnityEngine;
public class UIChapterItem : MonoBehaviour {
    [SerializeField]
    private UISprite _spImg;
    [SerializeField]
    private UILabel _lblChapterName;
    [SerializeField]
    private GameObject _objSuo;
    [SerializeField]
    private GameObject _objSelect;
    [SerializeField]
    private GameObject _btnClick;
    [SerializeField]
    private GameObject _objLevelLimit;
    [SerializeField]
    private UILabel _lblLevelLimit;
    [SerializeField]
    private GameObject _objMark;

    bool _bOpen;
    public int _chapterID;
    bool _bLevel;
	void Start () {
        UIEventListener.Get(_btnClick).onClick = OnClickBtn;

	}
    void OnClickBtn(GameObject go)
    {
        // The level limit is checked before the open flag, so a chapter that is both locked and
        // level-limited shows message 1012.
        if (_bLevel)
        {
            UISingleton<MessageCtrl>.Instance.Show(1012);
            return;
        }
        if (!_bOpen)
        {
            UISingleton<MessageCtrl>.Instance.Show(1014);
            return;
        }
        UISingleton<UICpyLevelCtrl>.Instance._CurSelectChapterID = _chapterID;
        ZalviTix.NetRequest.Send_ChapterInfo(_chapterID);
        UISingleton<UICpyLevelCtrl>.Instance.m_UICpyLevelView.ChangeChapterItemBg(_chapterID);
    }
    public void Init(int chapterID,string imgName,string chapterName,bool bOpen,bool bLevel,int level)
    {
        // Each missing widget stops Init at that point, so the flags and chapter ID set further
        // down keep their earlier values.
        if (null == _spImg)
        {
            return;
        }
        _spImg.spriteName = imgName;
        if (null == _lblChapterName)
        {
            return;
        }
        _lblChapterName.text = chapterName;
        if (null == _objSuo)
        {
            return;
        }
        _objSuo.SetActive(!bOpen);
        _bOpen = bOpen;
        _chapterID = chapterID;
        bool bSelect = UISingleton<UICpyLevelCtrl>.Instance._CurSelectChapterID == chapterID;
        _objSelect.SetActive(bSelect);
        _objLevelLimit.SetActive(bLevel);
        // The label text is built with the level number placed inside it.
        _lblLevelLimit.text = "角色达到" + level + "解锁";
        _bLevel = bLevel;
        // The mark shows whenever the chapter cannot be entered: locked, level-limited, or both.
        if (!bOpen || bLevel)
        {
            _objMark.SetActive(true);
        }
        else
        {
            _objMark.SetActive(false);
        }
       

    }
    public void SetSelect(bool bSelect)
    {
        if (null == _objSelect)
        {
            return;
        }
        _objSelect.SetActive(bSelect);

    }
}
