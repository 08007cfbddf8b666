using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Career chapter window (UICpyLevelList, UICpyLevelCtrl): the chapter list, the levels of the
/// chosen chapter with their stars, and the chapter's three star-reward boxes (12, 18 and 24
/// stars in star_reward).
/// </summary>
public class UICpyLevelView : UIWindowViewBase
{
    public List<UIChapterItem> chapterItems;

    /// <summary>
    /// One button a level of the chosen chapter; the label shows its name and stars.
    /// </summary>
    public List<UILabel> levelItems;

    public UILabel lb_starNum;

    /// <summary>
    /// The star-reward boxes, index = the starIndex sent with c2s_get_star_prize.
    /// </summary>
    public List<GameObject> rewardBoxes;

    protected override void OnOpen()
    {
    }

    /// <summary>
    /// A chapter is open up to the chapter of the player's current level; one whose level limit is
    /// above the player's level is limited.
    /// </summary>
    public void InitChapter()
    {
        List<UICpyLevelCtrl.ChapterData> chapters = UISingleton<UICpyLevelCtrl>.Instance._ChapterDatas;
        CopylevelInfo cur = SingletonTable<CopylevelInfoMabager>.Instance.GetItem(CoreGame.Instance.ClientPlayerInstance.curlevelID);
        int openChapter = cur != null ? cur.chapter : 0;
        for (int i = 0; i < chapterItems.Count; i++)
        {
            if (i >= chapters.Count)
            {
                chapterItems[i].gameObject.SetActive(false);
                continue;
            }
            ChapterInfo info = SingletonTable<ChapterInfoManager>.Instance.GetItem(chapters[i]._chapterID);
            int levellimit = info != null ? info.levellimit : 0;
            chapterItems[i].gameObject.SetActive(true);
            chapterItems[i].Init(chapters[i]._chapterID, chapters[i]._iconname, chapters[i]._chapterName,
                chapters[i]._chapterID <= openChapter, CoreGame.Instance.ClientPlayerInstance.level < levellimit, levellimit);
        }
    }

    public void InitLevel()
    {
        UICpyLevelCtrl.ChapterData chapter = UISingleton<UICpyLevelCtrl>.Instance.GetChapterItem(UISingleton<UICpyLevelCtrl>.Instance._CurSelectChapterID);
        for (int i = 0; i < levelItems.Count; i++)
        {
            if (chapter == null || i >= chapter._levelinfos.Count)
            {
                levelItems[i].gameObject.SetActive(false);
                continue;
            }
            UICpyLevelCtrl.LevelData level = chapter._levelinfos[i];
            levelItems[i].gameObject.SetActive(true);
            levelItems[i].text = level._levelname + " " + CountStars(level._starstate) + "/3";
        }
    }

    public void InitRewards()
    {
        UICpyLevelCtrl.ChapterData chapter = UISingleton<UICpyLevelCtrl>.Instance.GetChapterItem(UISingleton<UICpyLevelCtrl>.Instance._CurSelectChapterID);
        lb_starNum.text = chapter != null ? chapter._starcount.ToString() : "0";
    }

    public void ChangeChapterItemBg(int chapterID)
    {
        for (int i = 0; i < chapterItems.Count; i++)
        {
            chapterItems[i].SetSelect(chapterItems[i]._chapterID == chapterID);
        }
    }

    /// <summary>
    /// A level opens its checkpoint window; a reward box asks for that box's prize.
    /// </summary>
    protected override void OnGetBtnClick(GameObject go)
    {
        base.OnGetBtnClick(go);
        int chapterID = UISingleton<UICpyLevelCtrl>.Instance._CurSelectChapterID;
        UICpyLevelCtrl.ChapterData chapter = UISingleton<UICpyLevelCtrl>.Instance.GetChapterItem(chapterID);
        for (int i = 0; i < levelItems.Count; i++)
        {
            if (go == levelItems[i].gameObject && chapter != null && i < chapter._levelinfos.Count)
            {
                UISingleton<UICpyLevelCtrl>.Instance._CurSelectLevelDatas = chapter._levelinfos[i];
                UISingleton<CheckpointInfoCtrl>.Instance.SetLevel(chapter._levelinfos[i]);
                return;
            }
        }
        for (int i = 0; i < rewardBoxes.Count; i++)
        {
            if (go == rewardBoxes[i])
            {
                ZalviTix.NetRequest.Send_GetStar_Prize(chapterID, i);
                return;
            }
        }
    }

    /// <summary>
    /// The star state is a bit mask, one bit a star.
    /// </summary>
    private int CountStars(int state)
    {
        int n = 0;
        while (state != 0)
        {
            state &= state - 1;
            n++;
        }
        return n;
    }
}
