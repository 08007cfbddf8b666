/*
 * Caches assets loaded from Resources with a reference count per name. LoadResource builds the
 * path from a per-type folder prefix, or reuses a cached object and counts the extra reference.
 * DeleteResource drops one reference, forgets the entry at zero and asks Unity to unload unused
 * assets.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourceManager {
	public enum ResourceType
	{
		ResourceType_UI=0,
		ResourceType_CAR,       //缓存车辆,需要销毁
        ResourceType_VIRTUALCAR,
		ResourceType_PERSON,    //缓存人物，需要销毁
		ResourceType_EFFECT,
		ResourceType_AUDIO,
		ResourceType_MAP,
		ResourceType_GEMSTONEP,
		ResourceType_Music,
		ResourceType_Icon,
		ResourceType_Max
	}

	/// <summary>
	/// Cache entry: the loaded asset and the number of LoadResource calls that currently hold it.
	/// </summary>
	public class ResInfo
	{
		public Object ResObj;
		public int iRef;
		public ResInfo()
		{
			ResObj = null;
			iRef = 0;
		}
		public ResInfo(Object obj,int iCount)
		{
			ResObj = obj;
			iRef = iCount;
		}
	}
	static string[] m_ResourceTypeName = null;

	static Dictionary<string,ResInfo>  m_ResourceDic = null;
	
	private static bool bInit = false;

	static void Init()
	{
		m_ResourceDic = new Dictionary<string, ResInfo>();

		// Indexed by enum value, so ResourceType_Max gives the array size. A type with no prefix
		// set here loads its name with no folder, because concatenating a null string adds
		// nothing.
		m_ResourceTypeName = new string[(int)ResourceType.ResourceType_Max];
		m_ResourceTypeName[(int)ResourceType.ResourceType_UI] = "ui/";
		m_ResourceTypeName[(int)ResourceType.ResourceType_CAR] = "CarModelPrefabs/";
        m_ResourceTypeName[(int)ResourceType.ResourceType_PERSON] = "CarModelPrefabs/PersonPrefabs/";
        m_ResourceTypeName[(int)ResourceType.ResourceType_VIRTUALCAR] = "CarModelPrefabs/BumperCardVirtual/";
        
        m_ResourceTypeName[(int)ResourceType.ResourceType_EFFECT] = "Effect/";
		m_ResourceTypeName[(int)ResourceType.ResourceType_AUDIO] = "Audio/";
		m_ResourceTypeName[(int)ResourceType.ResourceType_MAP] = "Map/";
		m_ResourceTypeName[(int)ResourceType.ResourceType_GEMSTONEP] = "Gemstone/"; //Card轮轮子和排气管
        m_ResourceTypeName[(int)ResourceType.ResourceType_Music] = "sound/";  //声音
        m_ResourceTypeName[(int)ResourceType.ResourceType_Icon] = "icon/";

    }
    
    /// <summary>
    /// 资源加载
    /// </summary>
    public static Object LoadResource(ResourceType type,string name)
    {
        if (!bInit)
        { 
            Init();
            bInit = true;
        }
        // The cache lookup uses the name alone, not type plus name, so the same name under two
        // types returns whichever object was loaded first.
        Object obj = FindResource (name);
		if(null != obj)
		{
			return obj;
		}

        // For example, ResourceType_EFFECT with "Spark" loads "Effect/Spark". An asset that is not
        // found is not cached, and null is returned.
        string str = m_ResourceTypeName[(int)type] + name;
            obj = Resources.Load(str);
		if (obj == null)
		{
			return null;
		}
        
        ResInfo info = new ResInfo(obj,1);
        m_ResourceDic.Add(name,info);
        return obj;
	}

	static Object FindResource(string name)
	{
		if(!m_ResourceDic.ContainsKey(name))
			return null;

		m_ResourceDic[name].iRef ++;
		return m_ResourceDic[name].ResObj;
	}

	public static bool DeleteResource(string name)
	{
		if(null == m_ResourceDic) return false;

		if(!m_ResourceDic.ContainsKey(name))
			return false;

		// Loading twice and deleting once leaves iRef at 1 and keeps the entry cached. The entry
		// is removed only when the count drops to 0 or below.
		m_ResourceDic[name].iRef --;
		if(m_ResourceDic[name].iRef <= 0)
		{
            m_ResourceDic[name].ResObj = null;
            m_ResourceDic.Remove(name);
        }
        Resources.UnloadUnusedAssets();
        return true;
	}

}
