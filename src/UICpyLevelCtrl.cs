/*
 * Holds the chapter and level model for the copy-level screen. Init builds it once from the
 * chapter and level tables and picks the starting chapter from the player's current level. SetData
 * later merges star counts and per-level star states from a chapter-info message, and the lookups
 * read the model by ID. OpenView opens the window and, once it loads, stores the view and draws
 * chapters, levels and rewards; the Update methods redraw those parts and do nothing until the
 * view has been stored.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalviTix;
public class UICpyLevelCtrl : UISingleton<UICpyLevelCtrl>,ISystemCtrl
{
    public class LevelData
    {
        public int _levelID;
        public string _levelname;
        public int _starstate;
    }
    public class ChapterData
    {
        public int _chapterID;
        public int _starcount;
        public string _iconname;
        public string _chapterName;
        public int _starPrize;

        public List<LevelData> _levelinfos;
    }
    /// <summary>
    /// The chapter shown as selected; chapter items compare against it in their Init and overwrite
    /// it when clicked.
    /// </summary>
    public int _CurSelectChapterID = 0;
    public LevelData _CurSelectLevelDatas = null;
    public List<ChapterData> _ChapterDatas = new List<ChapterData>();

    public int _addStarCount = 0;
    public float _LastStarSliderValue = 0;
    public bool bFrist = false;
    public bool bLevel1Finish = false;
  public  UICpyLevelView m_UICpyLevelView;
    public bool _bInit = false;
    public void Init()
    {
        // The _bInit guard builds the model only once, so later calls keep any star data already
        // merged by SetData.
        if (_bInit)
        {
            return;
        }
        _bInit = true;
        _ChapterDatas.Clear();
        CopylevelInfo copyinfo = SingletonTable<CopylevelInfoMabager>.Instance.GetItem(CoreGame.Instance.ClientPlayerInstance.curlevelID);
        UISingleton<UICpyLevelCtrl>.Instance._CurSelectChapterID = copyinfo.chapter;
        int level = copyinfo.level;
        // When the current level's level value is above the player's level, the previous chapter
        // is selected: with chapter 3, a level value of 20 and a player at level 15, chapter 2 is
        // selected.
        if (level > CoreGame.Instance.ClientPlayerInstance.level)
        {
            UISingleton<UICpyLevelCtrl>.Instance._CurSelectChapterID--;
        }
        ChapterInfo[] chapters = SingletonTable<ChapterInfoManager>.Instance.GetAllItem();

        if (chapters == null)
        {
            return;
        }
        for (int i = 0; i < chapters.Length; i++)
        {
            ChapterData chapterdata = new ChapterData();
            chapterdata._levelinfos = new List<LevelData>();
            chapterdata._chapterID = chapters[i].id;
            chapterdata._iconname = chapters[i].iconname;
            chapterdata._chapterName = chapters[i].chaptername;
            // The table stores a chapter's level IDs as a comma-separated string such as
            // "101,102,103"; int.Parse throws on any entry that is not a number, including an
            // empty one from a trailing comma.
            string[] levels = chapters[i].levels.Split(',');

            for (int j = 0; j < levels.Length; j++)
            {
                LevelData leveldata = new LevelData();
                leveldata._levelID = int.Parse(levels[j]);
                CopylevelInfo copylevel = SingletonTable<CopylevelInfoMabager>.Instance.GetItem(leveldata._levelID);
                leveldata._levelname = copylevel.name;
                chapterdata._levelinfos.Add(leveldata);
            }
            _ChapterDatas.Add(chapterdata);

        }

    }
    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }
    void GetUIWindowViewBase(GameObject obj)
    {
        // The view is stored before the Init calls because the Update methods below, and chapter
        // items on click, reach it through this field.
        m_UICpyLevelView= obj.GetComponent<UICpyLevelView>();
        m_UICpyLevelView.InitChapter();
        m_UICpyLevelView.InitLevel();
        m_UICpyLevelView.InitRewards();

    }
    #region 释放
    public override void Dispose()
    {

    }
    #endregion
    #region request
    public void SetData(s2c_chapter_info info)
    {
        // Only levels already listed in the chapter get a star state; level IDs in the message
        // that the chapter does not list are ignored, and listed levels missing from the message
        // keep their previous state.
        ChapterData chapterdata = GetChapterItem(info.chapterId);
        chapterdata._starcount = info.starNum;
        chapterdata._starPrize = info.starPrize;
        for (int i = 0; i < info.levelInfo.Length; i++)
        {
            for (int j = 0; j < chapterdata._levelinfos.Count; j++)
            {
                if (info.levelInfo[i].levelID == chapterdata._levelinfos[j]._levelID)
                {
               
                        chapterdata._levelinfos[j]._starstate = info.levelInfo[i].starState;
             
                   
                }
            }
        }
      
    }
    #endregion

    #region 公用方法
    /// <summary>
    /// 得到章节信息
    /// </summary>
    /// <param name="chapterID"></param>
    /// <returns></returns>
    public ChapterData GetChapterItem(int chapterID)
    {
        for (int i = 0; i < _ChapterDatas.Count; i++)
        {
            if (chapterID == _ChapterDatas[i]._chapterID)
            {
                return _ChapterDatas[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 得到关卡星级
    /// </summary>
    /// <param name="LevelID"></param>
    /// <returns></returns>
    public int GetLevelStar(int LevelID)
    {
        for (int i = 0; i < _ChapterDatas.Count; i++)
        {
            for (int j = 0; j <_ChapterDatas[i]._levelinfos.Count; j++)
            {
                if (_ChapterDatas[i]._levelinfos[j]._levelID == LevelID)
                {
                    return _ChapterDatas[i]._levelinfos[j]._starstate;
                }
            }
        }

        // Zero is returned both for an unknown level and for a level whose star state was never
        // set.
        return 0;
    }
    /// <summary>
    /// 得到关卡
    /// </summary>
    /// <param name="LevelID"></param>
    /// <returns></returns>
    public LevelData GetLevel(int LevelID)
    {
        for (int i = 0; i < _ChapterDatas.Count; i++)
        {
            for (int j = 0; j < _ChapterDatas[i]._levelinfos.Count; j++)
            {
                if (_ChapterDatas[i]._levelinfos[j]._levelID == LevelID)
                {
                    // This is the same LevelData instance held in the model, so changes to it show
                    // up in later lookups.
                    return _ChapterDatas[i]._levelinfos[j];
                }
            }
        }

        return null;
    }
    /// <summary>
    /// 更新章节奖励信息
    /// </summary>
    public void UpdateChapterRewards()
    {
        if (null == m_UICpyLevelView )
        {
            return;
        }
        m_UICpyLevelView.InitRewards();
    }
    /// <summary>
    /// 更新整体章节信息
    /// </summary>
    public void UpdateChapter()
    {
        if (null == m_UICpyLevelView)
        {
            return;
        }
        m_UICpyLevelView.InitChapter();
    }
    /// <summary>
    /// 更新单个关卡信息
    /// </summary>
    public  void UpdateItem()
    {
        if (null == m_UICpyLevelView)
        {
            return;
        }
        m_UICpyLevelView.InitLevel();
    }
    #endregion
}
