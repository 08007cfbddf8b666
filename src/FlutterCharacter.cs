/*
 * Spawns floating text labels for world targets by cloning a hidden template child and handing the
 * clone to LableItemMove. Awake records the single instance and hides the template. Start looks up
 * the UI camera and UIRoot in the parents, and every label receives them, so labels spawned before
 * Start get null for both.
 */
using UnityEngine;

public class FlutterCharacter : MonoBehaviour {

    /// <summary>
    /// Set in Awake; with several instances, the last one awakened wins.
    /// </summary>
    public static FlutterCharacter Instance;
    [SerializeField]
    GameObject AddLable;

    Camera UICamera;
    UIRoot mUIRoot;

    float Fomat = 16f;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
        if (AddLable == null)
        {
            // Falls back to a child named AddLable when the field was not assigned in the
            // inspector.
            AddLable = transform.Find("AddLable").gameObject;
        }
        AddLable.SetActive(false);      
    }

    void Start()
    {
        UICamera = transform.GetComponentInParent<Camera>();
        mUIRoot = transform.GetComponentInParent<UIRoot>();
    }

    /// <summary>
    /// 添加飘字
    /// </summary>
    /// <param name="target"> 飘字目标 </param>
    /// <param name="offset">  Y距离中心偏移 </param>
    /// <param name="number"> 飘字文本 </param>
    ///  type 0:PK标记的飘字 1：伤血飘字
    public void AddText(Transform target, float offset, string number, int type,int numbertype = 0)
    {
        // The target's world x and y, raised by offset, become the label's local position under
        // this transform, with z at 0.
        Vector3 _pos = new Vector3(target.transform.position.x,target.transform.position.y + offset,0f);

        GameObject _game_obj = GameObject.Instantiate(AddLable.gameObject);
        if (_game_obj == null)
            return;
        _game_obj.SetActive(true);
        _game_obj.transform.parent = this.transform;
        _game_obj.transform.localPosition = _pos;
        _game_obj.transform.localEulerAngles = Vector3.zero;
        // Fomat divided by the distance to Camera.main (not UICamera), e.g. 16 / 8 units = 2; a
        // nearer target gives a larger factor.
        float _dis_factor = Fomat / Vector3.Distance(target.position, Camera.main.transform.position);
        // Scale stays 1 here; the distance factor goes to LableItemMove instead.
        _game_obj.transform.localScale = Vector3.one;
        LableItemMove _move = _game_obj.GetComponent<LableItemMove>();
        _move.Init(target,offset,this.UICamera,this.mUIRoot, number,type, _dis_factor, numbertype);


    }

    /// <summary>
    /// 倒计时飘字
    /// </summary>
    /// <param name="target"></param>
    /// <param name="offset"></param>
    /// <param name="number"></param>
    public void AddCountDownText(Transform target, float offset,int number)
    {
        // Count-down variant: placed the same way, but no distance factor is computed.
        Vector3 _pos = new Vector3(target.transform.position.x, target.transform.position.y + offset, 0f);
        GameObject _game_obj = GameObject.Instantiate(AddLable.gameObject);
        if (_game_obj == null)
            return;
        _game_obj.SetActive(true);
        _game_obj.transform.parent = this.transform;
        _game_obj.transform.localPosition = _pos;
        _game_obj.transform.localEulerAngles = Vector3.zero;
        _game_obj.transform.localScale = Vector3.one;
        LableItemMove _move = _game_obj.GetComponent<LableItemMove>();
        _move.InitCountDown(target, offset, this.UICamera, this.mUIRoot, number);
    }

    /// <summary>
    /// 倒计时飘字
    /// </summary>
    /// <param name="target"></param>
    /// <param name="offset"></param>
    /// <param name="number"></param>
    public void AddCountDownText(Transform target,float scale, float offset, int number,string colorstr)
    {
        Vector3 _pos = new Vector3(target.transform.position.x, target.transform.position.y + offset, 0f);
        GameObject _game_obj = GameObject.Instantiate(AddLable.gameObject);
        if (_game_obj == null)
            return;
        _game_obj.SetActive(true);
        _game_obj.transform.parent = this.transform;
        _game_obj.transform.localPosition = _pos;
        _game_obj.transform.localEulerAngles = Vector3.zero;
        // Uniform scale from the caller, e.g. 1.5 makes the label half again as large; the colour
        // string is passed on unchanged.
        _game_obj.transform.localScale = Vector3.one*scale;
        LableItemMove _move = _game_obj.GetComponent<LableItemMove>();
        _move.InitCountDown(target, offset, this.UICamera, this.mUIRoot, number, colorstr);
    }
}
