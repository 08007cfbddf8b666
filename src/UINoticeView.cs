/*
 * Displays a single notice and reports the player's actions to NoticeCtrl. Type 0 shows a text
 * notice; other types show a picture loaded from an asset bundle named after the icon. The prompt
 * toggle is stored in NoticeCtrl.BPrompt, and the close button dispatches the event NoticeCtrl
 * listens for.
 */
using UnityEngine;

public class UINoticeView : UIWindowViewBase
{
    [SerializeField]
    private UILabel lb_NoTiceName;
    [SerializeField]
    private UILabel lb_content;
    [SerializeField]
    private UITexture NoTiceBg;

    [SerializeField]
    public GameObject Btn_Close;

    [SerializeField]
    private GameObject Btn_Prompt;
    [SerializeField]
    private GameObject Prompt;
    [SerializeField]
    private GameObject label;
    [SerializeField]
    UILabel title_Lb;
    protected override void OnStart()
    {
        base.OnStart();
        UIEventListener.Get(Btn_Prompt).onClick = PromptClick;
        UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UINoticeView, this);
    }

    void PromptClick(GameObject go)
    {
        // The flag lives in NoticeCtrl, which reads it when the window closes; SetPrompt keeps the
        // flag and the Prompt object in step.
        if (UISingleton<NoticeCtrl>.Instance.BPrompt)
        {
            SetPrompt(false);
        }
        else
        {
            SetPrompt(true);
        }
    }
    public  void SetPrompt(bool boo)
    {
        UISingleton<NoticeCtrl>.Instance.BPrompt = boo;
        Prompt.SetActive(boo);
    }
    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();
    }

    protected override void OnOpen()
    {
    }

    protected override void OnGetBtnClick(GameObject go)
    {
        if (Btn_Close != null && go.name.Equals(Btn_Close.name, System.StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UINoticeView_Btn_Close");
        }
    }
   public void InitData(NoticeInfo _noticeInfo)
    {
        if (_noticeInfo.type ==0)
        {
            label.SetActive(true);
            title_Lb.text = "公告";
            // Text notices start with the prompt cleared; the picture branch leaves the previous
            // state as it is.
            SetPrompt(false);
            // Table text holds a literal backslash followed by n, which is turned into a real line
            // break.
            string tt = _noticeInfo.content.Replace("\\n", "\n");

            string ss = _noticeInfo.name.Replace("\\n", "\n");
            lb_content.text = tt;
            lb_NoTiceName.text = ss;
            NoTiceBg.gameObject.SetActive(false);
            RefreshBox();
        }
        else
        {
            label.SetActive(false);
            title_Lb.text = "活动";
            NoTiceBg.gameObject.SetActive(true);

          
            string assetsManifestFileFullPath = CommonDefines.assetsPath + CommonDefines.GetPathName(EAssetType.EAssetType_Noticetex) + _noticeInfo.iconname + ".assetbundle";
            assetsManifestFileFullPath = assetsManifestFileFullPath.Replace("file://", string.Empty);
            UnityEngine.AssetBundle myLoadedAssetBundle = UnityEngine.AssetBundle.LoadFromFile(assetsManifestFileFullPath);
            // If the bundle or texture cannot be loaded, NoTiceBg keeps whatever texture it had.
            if (myLoadedAssetBundle == null)
            {
                return;
            }
            Texture pp = myLoadedAssetBundle.LoadAsset<Texture>(_noticeInfo.iconname);
            // Unload(false) frees the bundle but keeps the texture just loaded from it usable.
            myLoadedAssetBundle.Unload(false);
            if (pp == null)
            {
                return;
            }
            NoTiceBg.mainTexture = pp;
           
        }
       

        

    }
    void RefreshBox()
    {
        lb_content.transform.GetComponent<BoxCollider>().size = new Vector3(lb_content.width, lb_content.height, 0);
    }
}
