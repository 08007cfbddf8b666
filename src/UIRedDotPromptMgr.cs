/// <summary>
/// Keeps at most one red-dot prompt for each UI object in a static map. AddRedDot loads the dot
/// prefab synchronously, creates it and attaches it near the object's widget corner; RemoveRedDot
/// destroys it at once.
/// </summary>
public class UIRedDotPromptMgr {  

	public static void LoadUICallback(UnityEngine.Object bundle, ParamData data)
    {
        if (null == bundle)
        {
            return;
        }

        UnityEngine.GameObject obj = UnityEngine.Object.Instantiate(bundle) as UnityEngine.GameObject;
        UnityEngine.GameObject triggerobj = data.Obj;
        // Add throws on a duplicate key, so AddRedDot checks the map before loading.
        reddotDic.Add(triggerobj, obj);
        SetRedDotPosition(triggerobj, reddotDic[triggerobj]);
	}
	
	private static void OnLoadAssetRedRot(UnityEngine.GameObject obj)
    {
		UnityEngine.GameObject o = ResourceManager.LoadResource(ResourceManager.ResourceType.ResourceType_UI, UIASSETS_ID.UI_RedDot.ToString().ToLower()) as UnityEngine.GameObject;
		LoadUICallback(o, new ParamData(obj));
	}
	
	public static void AddRedDot(UnityEngine.GameObject obj)
	{
		if(!reddotDic.ContainsKey(obj))
		{
			OnLoadAssetRedRot(obj);
		}
	}
    public static void RemoveRedDot(UnityEngine.GameObject obj)
    {
        if (reddotDic.ContainsKey(obj))
        {
			UnityEngine.GameObject o = reddotDic[obj];
            reddotDic.Remove(obj);
			UnityEngine.Object.DestroyImmediate(o);
        }
    }
	private static void SetRedDotPosition(UnityEngine.GameObject key, UnityEngine.GameObject value)
	{
		value.transform.parent = key.transform;
		value.transform.localScale = UnityEngine.Vector3.one;
		UIWidget uiwidget = key.GetComponentInChildren<UIWidget>();
		UnityEngine.Vector3[] cors = uiwidget.localCorners;
		// In NGUI's corner order, localCorners[2] is the top-right corner, so the dot sits 10
		// units left of it and 10 units below it.
		value.transform.localPosition = cors[2]-new UnityEngine.Vector3(10,10,0);
		// Depth 20 draws the dot above lower-depth widgets of its panel.
		value.GetComponent<UIWidget>().depth = 20;
	}
	/// <summary>
	/// Keyed by the trigger object and holding the dot instance created for it.
	/// </summary>
	private static System.Collections.Generic.Dictionary<UnityEngine.GameObject, UnityEngine.GameObject> reddotDic = new System.Collections.Generic.Dictionary<UnityEngine.GameObject, UnityEngine.GameObject>();
	
}
