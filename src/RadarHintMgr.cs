/*
 * Shows an edge-of-screen indicator for each tracked car while that car is off screen, and hides
 * it while the car is on screen. RadarHintMgr is a singleton that creates one indicator per car
 * under the UI center container and wraps it in a RadarHintBehaviour. An outside caller must drive
 * RadarHintMgr.Update every frame. Each behaviour projects its car through the main camera, picks
 * the edge or corner it lies beyond, and places the indicator there through the UI camera. UnLoad
 * tears all of this down and releases the prefab.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Links one car to one indicator instance. SetData must run before OnUpdate does anything, because
/// OnUpdate returns early while the car, the chosen sub-object or its transforms are still null.
/// </summary>
public class RadarHintBehaviour
{
    GameObject CarGameObj;
    /// <summary>
    /// Red or blue child of the indicator, chosen in SetData.
    /// </summary>
    GameObject obj;
    /// <summary>
    /// Arrow transform, rotated about z to point toward the car's side of the screen.
    /// </summary>
    Transform rot;
    /// <summary>
    /// Parent of the arrow and the label. It is shifted 24 units along an edge or 36 units per axis
    /// at a corner, each time toward the screen centre.
    /// </summary>
    Transform pos;
    UILabel ItemName;
    public GameObject RadarHintObj;

    public int playerID;
    /// <summary>
    /// Last projection of the car, possibly pushed outward when the car is behind the camera.
    /// </summary>
    Vector3 _screenPos;
    /// <summary>
    /// Inset in screen pixels applied at every edge placement.
    /// </summary>
    float itemmove;
    float constz = 1.0f;

    /// <summary>
    /// Stores the car and indicator references and resolves the child transforms for the chosen
    /// colour. Find and GetComponent are called without null checks, so the prefab must contain the
    /// Itemred or Itemblue hierarchy with pos, rot and itemname children.
    /// </summary>
    public void SetData(GameObject _CarGameObj, GameObject _RadarHintObj, int teamid, int _playerId, string itemname)
    {
        CarGameObj = _CarGameObj;
        RadarHintObj = _RadarHintObj;
        playerID = _playerId;

        // Limit, gold and career modes always use the red prefab whatever the team; other modes use
        // red for team 0 and blue for every other team.
        if (CoreGame.Instance.GameMode == battletype.BATTLETYPE_LIMIT || CoreGame.Instance.GameMode == battletype.BATTLETYPE_GOLDMODE || CoreGame.Instance.GameMode == battletype.BATTLETYPE_CareerMode)
        {
            obj = RadarHintObj.transform.Find("Itemred").gameObject;
            rot = RadarHintObj.transform.Find("Itemred/pos/rot");
            pos = RadarHintObj.transform.Find("Itemred/pos");
            ItemName = RadarHintObj.transform.Find("Itemred/pos/itemname").GetComponent<UILabel>();
        }
        else
        {
            if (teamid == 0)
            {
                obj = RadarHintObj.transform.Find("Itemred").gameObject;
                rot = RadarHintObj.transform.Find("Itemred/pos/rot");
                pos = RadarHintObj.transform.Find("Itemred/pos");
                ItemName = RadarHintObj.transform.Find("Itemred/pos/itemname").GetComponent<UILabel>();
            }
            else
            {
                obj = RadarHintObj.transform.Find("Itemblue").gameObject;
                rot = RadarHintObj.transform.Find("Itemblue/pos/rot");
                pos = RadarHintObj.transform.Find("Itemblue/pos");
                ItemName = RadarHintObj.transform.Find("Itemblue/pos/itemname").GetComponent<UILabel>();
            }
        }

        // Only the chosen colour is switched on here. The other child keeps whatever state the
        // prefab gave it.
        obj.gameObject.SetActive(true);

        // Names longer than three characters become their first four characters plus "...". For
        // example, "Rocket" is shown as "Rock...".
        if (itemname.Length > 3)
        {
            itemname = itemname.Substring(0,4) + "...";
        }
        ItemName.text = itemname;
    }

    /// <summary>
    /// Per-frame entry called from RadarHintMgr.Update. It skips the work until SetData has filled
    /// every reference.
    /// </summary>
    public void OnUpdate()
    {
        if (CarGameObj == null || obj == null || pos == null || rot == null)
        {
            return;
        }

        ShowDirection();
    }

    /// <summary>
    /// Returns early until the UI scene view and its camera exist, because every placement converts
    /// through that camera.
    /// </summary>
    void ShowDirection()
    {
        if (RadarHintObj == null || obj == null)
        {
            return;
        }
        if (UISceneViewBase.Insance == null)
        {
            return;
        }
        if (UISceneViewBase.Insance.uiCamera == null)
        {
            return;
        }

        // Screen-space projection. A negative z means the car is behind the main camera.
        _screenPos = Camera.main.WorldToScreenPoint(CarGameObj.transform.position);
        Vector3 worldPos = new Vector3();

        // A car behind the camera can project inside the screen, so its point is moved outward past the edges.
        if (_screenPos.z < 0 && _screenPos.x > 0 && _screenPos.x < Screen.width && _screenPos.y > 0 && _screenPos.y < Screen.height)
        {
            // The direction from the screen centre is normalised and pushed out by width plus
            // height, which always lands beyond an edge. For example, on 1920x1080 a point at
            // (1000,540) gives dir (1,0) and becomes x = 960 + 3000 = 3960. Zero length falls back
            // to straight up.
            Vector2 dir = new Vector2(_screenPos.x - Screen.width * 0.5f, _screenPos.y - Screen.height * 0.5f);
            float len = dir.magnitude;
            dir = len > 0 ? dir / len : new Vector2(0, 1);
            _screenPos.x = Screen.width * 0.5f + dir.x * (Screen.width + Screen.height);
            _screenPos.y = Screen.height * 0.5f + dir.y * (Screen.width + Screen.height);
        }

        // A point strictly inside the screen hides the indicator, and anything else shows it.
        // SetActive is called only when the state actually changes.
        if (_screenPos.x > 0 && _screenPos.x < Screen.width && _screenPos.y > 0 && _screenPos.y < Screen.height)
        {
            if (RadarHintObj.activeInHierarchy)
            {
                RadarHintObj.SetActive(false);
            }
        }
        else
        {
            float angle = GlobalFunc.TurnAngle(Camera.main.transform, CarGameObj.transform);
            if (!RadarHintObj.activeInHierarchy)
            {
                RadarHintObj.SetActive(true);
            }
            // Above 90, every case mirrors the projected point across both axes (x becomes
            // Screen.width - x, y becomes Screen.height - y), so the hint appears on the opposite
            // side. For example, a car projected left of the screen gets its hint on the right
            // edge, with the arrow at 90 degrees and the label shifted 24 units left.
            if (angle > 90)
            {
                //左边
                if (_screenPos.x < 0 && _screenPos.y < Screen.height && _screenPos.y > 0)
                {
                    // The UI camera converts at the car's projected depth. The resulting z is then
                    // discarded, and the indicator is set at z = 0.
                    worldPos = UISceneViewBase.Insance.uiCamera.ScreenToWorldPoint(new Vector3(Screen.width - itemmove, Screen.height - _screenPos.y, _screenPos.z));
                    rot.localEulerAngles = new Vector3(0, 0, 90);
                    pos.localPosition = new Vector3(-24, 0, 0);
                    RadarHintObj.transform.position = new Vector3(worldPos.x, worldPos.y, 0.0f);
                }
                //右边
                if (_screenPos.x > Screen.width && _screenPos.y < Screen.height && _screenPos.y > 0)
                {
                    worldPos = UISceneViewBase.Insance.uiCamera.ScreenToWorldPoint(new Vector3(itemmove, Screen.height - _screenPos.y, _screenPos.z));
                    rot.localEulerAngles = new Vector3(0, 0, -90);
                    pos.localPosition = new Vector3(24, 0, 0);
                    RadarHintObj.transform.position = new Vector3(worldPos.x, worldPos.y, 0.0f);
                }
                //下面
                if (_screenPos.y < 0 && _screenPos.x < Screen.width && _screenPos.x > 0)
                {
                    worldPos = UISceneViewBase.Insance.uiCamera.ScreenToWorldPoint(new Vector3(Screen.width - _screenPos.x, Screen.height - itemmove, _screenPos.z));
                    rot.localEulerAngles = new Vector3(0, 0, 180);
                    pos.localPosition = new Vector3(0, -24, 0);
                    RadarHintObj.transform.position = new Vector3(worldPos.x, worldPos.y, 0.0f);
                }
                //上面
                if (_screenPos.y > Screen.height && _screenPos.x < Screen.width && _screenPos.x > 0)
                {
                    worldPos = UISceneViewBase.Insance.uiCamera.ScreenToWorldPoint(new Vector3(Screen.width - _screenPos.x, -itemmove, _screenPos.z));
                    rot.localEulerAngles = new Vector3(0, 0, 0);
                    pos.localPosition = new Vector3(0, 24, 0);
                    RadarHintObj.transform.position = new Vector3(worldPos.x, worldPos.y, 0.0f);
                }
                //左下
                if (_screenPos.x <= 0 && _screenPos.y <= 0)
                {
                    worldPos = UISceneViewBase.Insance.uiCamera.ScreenToWorldPoint(new Vector3(Screen.width - itemmove, Screen.height - itemmove, _screenPos.z));
                    rot.localEulerAngles = new Vector3(0, 0, 115);
                    pos.localPosition = new Vector3(-36, -36, 0);
                    RadarHintObj.transform.position = new Vector3(worldPos.x, worldPos.y, 0.0f);
                }
                //右下
                if (_screenPos.x >= Screen.width && _screenPos.y <= 0)
                {
                    worldPos = UISceneViewBase.Insance.uiCamera.ScreenToWorldPoint(new Vector3(itemmove, Screen.height - itemmove, _screenPos.z));
                    rot.localEulerAngles = new Vector3(0, 0, -115);
                    pos.localPosition = new Vector3(36, -36, 0);
                    RadarHintObj.transform.position = new Vector3(worldPos.x, worldPos.y, 0.0f);
                }
                //左上
                if (_screenPos.x <= 0 && _screenPos.y >= Screen.height)
                {
                    worldPos = UISceneViewBase.Insance.uiCamera.ScreenToWorldPoint(new Vector3(Screen.width - itemmove, itemmove, _screenPos.z));
                    rot.localEulerAngles = new Vector3(0, 0, 60);
                    pos.localPosition = new Vector3(-36, 36, 0);
                    RadarHintObj.transform.position = new Vector3(worldPos.x, worldPos.y, 0.0f);
                }
                //右上
                if (_screenPos.x >= Screen.width && _screenPos.y >= Screen.height)
                {
                    worldPos = UISceneViewBase.Insance.uiCamera.ScreenToWorldPoint(new Vector3(itemmove, itemmove, _screenPos.z));
                    rot.localEulerAngles = new Vector3(0, 0, -60);
                    pos.localPosition = new Vector3(36, 36, 0);
                    RadarHintObj.transform.position = new Vector3(worldPos.x, worldPos.y, 0.0f);
                }
            }
            else
            {
                //左边
                if (_screenPos.x < 0 && _screenPos.y < Screen.height && _screenPos.y > 0)
                {
                    worldPos = UISceneViewBase.Insance.uiCamera.ScreenToWorldPoint(new Vector3(itemmove, _screenPos.y, _screenPos.z));
                    rot.localEulerAngles = new Vector3(0, 0, -90);
                    pos.localPosition = new Vector3(24, 0, 0);
                    RadarHintObj.transform.position = new Vector3(worldPos.x, worldPos.y, 0.0f);
                }
                //右边
                if (_screenPos.x > Screen.width && _screenPos.y < Screen.height && _screenPos.y > 0)
                {
                    worldPos = UISceneViewBase.Insance.uiCamera.ScreenToWorldPoint(new Vector3(Screen.width - itemmove, _screenPos.y, _screenPos.z));
                    rot.localEulerAngles = new Vector3(0, 0, 90);
                    pos.localPosition = new Vector3(-24, 0, 0);
                    RadarHintObj.transform.position = new Vector3(worldPos.x, worldPos.y, 0.0f);
                }
                //下面
                if (_screenPos.y < 0 && _screenPos.x < Screen.width && _screenPos.x > 0)
                {
                    worldPos = UISceneViewBase.Insance.uiCamera.ScreenToWorldPoint(new Vector3(_screenPos.x, itemmove, _screenPos.z));
                    rot.localEulerAngles = new Vector3(0, 0, 0);
                    pos.localPosition = new Vector3(0, 24, 0);
                    RadarHintObj.transform.position = new Vector3(worldPos.x, worldPos.y, 0.0f);
                }
                //上面
                if (_screenPos.y > Screen.height && _screenPos.x < Screen.width && _screenPos.x > 0)
                {
                    worldPos = UISceneViewBase.Insance.uiCamera.ScreenToWorldPoint(new Vector3(_screenPos.x, Screen.height - itemmove, _screenPos.z));
                    rot.localEulerAngles = new Vector3(0, 0, 180);
                    pos.localPosition = new Vector3(0, -24, 0);
                    RadarHintObj.transform.position = new Vector3(worldPos.x, worldPos.y, 0.0f);
                }
                //左下
                if (_screenPos.x <= 0 && _screenPos.y <= 0)
                {
                    // Each corner case pins both coordinates to the inset and turns the arrow
                    // diagonally (±60 or ±115 degrees) with a 36-unit diagonal label offset.
                    worldPos = UISceneViewBase.Insance.uiCamera.ScreenToWorldPoint(new Vector3(itemmove, itemmove, _screenPos.z));
                    rot.localEulerAngles = new Vector3(0, 0, -60);
                    pos.localPosition = new Vector3(36, 36, 0);
                    RadarHintObj.transform.position = new Vector3(worldPos.x, worldPos.y, 0.0f);
                }
                //右下
                if (_screenPos.x >= Screen.width && _screenPos.y <= 0)
                {
                    worldPos = UISceneViewBase.Insance.uiCamera.ScreenToWorldPoint(new Vector3(Screen.width - itemmove, itemmove, _screenPos.z));
                    rot.localEulerAngles = new Vector3(0, 0, 60);
                    pos.localPosition = new Vector3(-36, 36, 0);
                    RadarHintObj.transform.position = new Vector3(worldPos.x, worldPos.y, 0.0f);
                }
                //左上
                if (_screenPos.x <= 0 && _screenPos.y >= Screen.height)
                {
                    worldPos = UISceneViewBase.Insance.uiCamera.ScreenToWorldPoint(new Vector3(itemmove, Screen.height - itemmove, _screenPos.z));
                    rot.localEulerAngles = new Vector3(0, 0, -115);
                    pos.localPosition = new Vector3(36, -36, 0);
                    RadarHintObj.transform.position = new Vector3(worldPos.x, worldPos.y, 0.0f);
                }
                //右上
                if (_screenPos.x >= Screen.width && _screenPos.y >= Screen.height)
                {
                    worldPos = UISceneViewBase.Insance.uiCamera.ScreenToWorldPoint(new Vector3(Screen.width - itemmove, Screen.height - itemmove, _screenPos.z));
                    rot.localEulerAngles = new Vector3(0, 0, 115);
                    pos.localPosition = new Vector3(-36, -36, 0);
                    RadarHintObj.transform.position = new Vector3(worldPos.x, worldPos.y, 0.0f);
                }
            }
        }
    }
}

/// <summary>
/// Owns every indicator and its behaviour.
/// </summary>
public class RadarHintMgr
{
    /// <summary>
    /// Eagerly created single instance shared by the whole process.
    /// </summary>
    private static readonly RadarHintMgr s_Insance = new RadarHintMgr();
    /// <summary>
    /// UnLoad sets this to null, and CreatRadarHint recreates it on the next call.
    /// </summary>
    public List<RadarHintBehaviour> _HintBehaviours = new List<RadarHintBehaviour>();

    public static RadarHintMgr Instance
    {
        get
        {
            return s_Insance;
        }
    }

    /// <summary>
    /// Indicator prefab, loaded lazily on first use and released in UnLoad.
    /// </summary>
    GameObject objRes;
    string objResName = "Item";

    /// <summary>
    /// Loads the prefab if needed and instantiates a copy under
    /// UISceneViewBase.Insance.Container_Center, which must already exist. It then binds the copy
    /// to the car. Duplicate player IDs are not checked, so each call adds another entry.
    /// </summary>
    public void CreatRadarHint(GameObject _curObj, int playerId, int team, string itemname)
    {
        if(objRes == null)
        {
            objRes = ResourceManager.LoadResource(ResourceManager.ResourceType.ResourceType_UI, objResName) as GameObject;
        }

        if (_HintBehaviours == null)
        {
            _HintBehaviours = new List<RadarHintBehaviour>();
        }
        
        GameObject obj = GameObject.Instantiate(objRes);
        obj.transform.parent = UISceneViewBase.Insance.Container_Center;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;
        // World position stays at (1,1,1) until the next OnUpdate moves or hides the indicator.
        obj.transform.position = Vector3.one;
        obj.name = "RadarHint" + playerId.ToString();

        RadarHintBehaviour hintBehaviour = new RadarHintBehaviour();
        if (hintBehaviour != null)
        {
            hintBehaviour.SetData(_curObj, obj, team, playerId, itemname);
            _HintBehaviours.Add(hintBehaviour);
        }
    }

    /// <summary>
    /// Updates the behaviours in list order. It must be called once per frame from outside for the
    /// indicators to follow their cars.
    /// </summary>
    public void Update()
    {
        if (_HintBehaviours == null || _HintBehaviours.Count <= 0)
        {
            return;
        }

        for (int i = 0; i <_HintBehaviours.Count; i++)
        {
            _HintBehaviours[i].OnUpdate();
        }
    }

    /// <summary>
    /// Destroys the indicator object of entries whose playerID matches and removes those entries
    /// from the list.
    /// </summary>
    public void OnDestroyObjRadarHint(int playerId)
    {
        if (_HintBehaviours == null)
        {
            return;
        }

        for (int i = 0; i < _HintBehaviours.Count; i++)
        {
            if (_HintBehaviours[i].playerID == playerId)
            {
                GameObject.Destroy(_HintBehaviours[i].RadarHintObj);
                _HintBehaviours.Remove(_HintBehaviours[i]);
            }
        }
    }

    /// <summary>
    /// Destroys the indicator objects, drops the list and deletes the prefab resource by name.
    /// </summary>
    public void UnLoad()
    {
        if (_HintBehaviours!=null)
        {
            for(int i = 0; i < _HintBehaviours.Count; i++)
            {
                if (_HintBehaviours[i].RadarHintObj != null)
                {
                    GameObject.Destroy(_HintBehaviours[i].RadarHintObj);
                    _HintBehaviours.Remove(_HintBehaviours[i]);
                    // Removal shifts the next entry into slot i, so stepping back keeps that entry
                    // from being skipped. Entries whose object is already null stay in the list
                    // until Clear.
                    i--;
                }
            }
            _HintBehaviours.Clear();
            _HintBehaviours = null;
        }
        objRes = null;
        // The cached reference is dropped before the resource is deleted, so the next
        // CreatRadarHint loads it again.
        ResourceManager.DeleteResource(objResName);
    }

}
