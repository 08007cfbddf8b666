/*
 * Runs the on-screen guidance overlay. On Start it registers itself with UISystemGuidanceMgr, and
 * its own Update ticks that manager every frame, so the manager only advances while this view
 * exists. Through its public setters the view places an arrow and an explanation box, toggles a
 * translucent shade and a constraint blocker, and reveals explanation text one character at a
 * time. Clicks on anyArea go back to the manager, while clicks on the constraint object run a
 * two-second tap timer that can clear the manager's m_bNextguidance flag.
 */
using System;
using UnityEngine;

public class UISystemGuidanceView : MonoBehaviour
{
	public Action<GameObject> OnConfirmCallBack;
    
    [SerializeField]
    private GameObject OperateExplain;
    [SerializeField]
    private UILabel lblExplain;

    [SerializeField]
    public GameObject PointTo;

    [SerializeField]
    public GameObject anyArea;
    
    public UIPanel UIRoot;

    public UIPanel UIGuidanceParent;
    public Transform GuidanceParent;
    public GameObject translucenceshade;

    private float rightpos = 490f;
    private float bottompos = -240f;
    
    /// <summary>
    /// Registration happens here, so the manager cannot reach this view before Start has run; both
    /// click handlers are wired here too.
    /// </summary>
    void Start()
    {
        bconstraint = false;
        UIWidget widget = OperateExplain.GetComponent<UIWidget>();
        halfWidth = widget.width * 0.5f;
        halfHeight = widget.height * 0.5f;
        UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UISystemGuidanceView, this);
        UIEventListener.Get(anyArea).onClick = OntAnyArea;
        UIEventListener.Get(constraint).onClick = OnConstraint;
    }

    public void SetAnyArea(bool active)
    {
        anyArea.SetActive(active);
    }

    private float constrainttime;
    /// <summary>
    /// The constraint timer is checked first, then the text is advanced, and the manager's Update
    /// runs last.
    /// </summary>
    void Update()
    {
        if (bconstraint)
        {
            if (Time.time > constrainttime)
            {
                // When the two seconds pass with the shade hidden, the next constraint tap will
                // hide the blocker.
                if(!translucenceshade.activeInHierarchy)
                    bhideconstraint = true;
                bconstraint = false;
            }
        }

        UpdateDialog();
        UISystemGuidanceMgr.Instance.Update();
    }
    
    private string[] dialogs;
    private string updatedialog;
    private bool bupdatedialog = false;
    private float _updatetime = 0f;
    private int index;
    /// <summary>
    /// Resets the reveal and splits the text into one string per char, so "Go" becomes {"G","o"}
    /// and appears over two ticks about 0.02 s apart. Calling this mid-reveal restarts from an
    /// empty label.
    /// </summary>
    public void SetlblExplain(string ExplainContent)
    {
        index = 0;
        updatedialog = string.Empty;
        dialogs = new string[ExplainContent.Length];
        char[] mychar = ExplainContent.ToCharArray();
        for (int i = 0; i < mychar.Length; i++)
        {
            dialogs[i] = mychar[i].ToString();
        }

        bupdatedialog = true;
        lblExplain.text = string.Empty;
    }

    private void UpdateDialog()
    {
        if (bupdatedialog)
        {
            if (Time.time > _updatetime)
            {
                // This runs before appending, so an empty string ends the reveal on its first
                // tick.
                if (index >= dialogs.Length)
                {
                    bupdatedialog = false;
                    return;
                }

                updatedialog += dialogs[index];
                // Text keeps building while the label is inactive, and the next tick after it is
                // active again writes all of it.
                if (lblExplain.gameObject.activeInHierarchy) lblExplain.text = updatedialog;
                ++index;
                _updatetime = Time.time + 0.02f;
            }
        }
    }

    public void SetPointTo(bool show)
    {
        if (null != PointTo)
        {
            PointTo.SetActive(show);
        }
    }

    public void SetUIPanelSortOrder(int order)
    {
        UIRoot.sortingOrder = order;
        // Both panels take the same order so the guidance layer sorts with its root.
        UIGuidanceParent.sortingOrder = order;
    }

    public void SetPointToLocalPosition(Vector3 position)
    {
        // z is zeroed so the arrow stays in the panel's plane.
        position.z = 0;
        PointTo.transform.localPosition = position;
        GetPosition(position);
    }

    /// <summary>
    /// Picks the arrow rotation by quadrant against rightpos 490 and bottompos -240: (600, 0) gives
    /// 270 and (100, -300) gives 90. A point exactly on either bound matches no branch and keeps
    /// its old rotation.
    /// </summary>
    private void GetPosition(Vector3 position)
    {
        if (position.x > rightpos && position.y > bottompos)
        {
            PointTo.transform.localEulerAngles = new Vector3(0, 0, 270);
        }
        else if (position.x > rightpos && position.y < bottompos)
        {
            PointTo.transform.localEulerAngles = new Vector3(0, 0, 180);
        }else if (position.x < rightpos && position.y < bottompos)
        {
            PointTo.transform.localEulerAngles = new Vector3(0, 0,90);
        }else if (position.x < rightpos && position.y > bottompos)
        {
            PointTo.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
    }

    public void SetOperateExplain(bool show)
    {
        OperateExplain.SetActive(show);
    }

    public void SetOperateExplainLocalPosition(Vector3 position)
    {
        position.z = 0;
        OperateExplain.transform.localPosition = position;
    }

    public void SetTranslucenceshade(bool show)
    {
        translucenceshade.SetActive(show);
        // Any shade change also hides the constraint blocker.
        SetConstraint(false);
    }
    
    public GameObject constraint;
    public void SetConstraint(bool show)
    {
        constraint.SetActive(show);
    }
    private bool bconstraint = false;
    public bool bhideconstraint = false;

    /// <summary>
    /// Taps are ignored while the shade is active or a timer is running. A first tap only starts
    /// the timer; a tap after Update has set bhideconstraint also clears m_bNextguidance and hides
    /// the blocker.
    /// </summary>
    private void OnConstraint(GameObject go)
    {
        if (translucenceshade.activeInHierarchy)
        {
            return;
        }
        
        if (!bconstraint)
        {
            if (bhideconstraint)
            {
                UISystemGuidanceMgr.Instance.m_bNextguidance = false;
                SetConstraint(false);
                bhideconstraint = false;
            }
            bconstraint = true;
            constrainttime = Time.time + 2f;
        }
    }
    
    private float halfWidth;
    private float halfHeight;
    private void OntAnyArea(GameObject go)
    {
        UISystemGuidanceMgr.Instance.OnClickShade();
    }
    
    public void OnOverGuide()
    {
        Destroy(gameObject);
    }
}
