/// <summary>
/// One loaded asset and its reference count. Each delivery of the asset adds a reference and each
/// DeleteAssetBundle takes one away; once it has been used and no reference is left, Update marks
/// it to be freed. A loaded asset nobody has taken yet is kept.
/// </summary>
public class AssetInfo
{
    public string szName;

    public UnityEngine.Object _assetbunle;

    /// <summary>
    /// The last releaser's wish to unload the asset's objects too.
    /// </summary>
    public bool UnLoad;

    private int m_RefCount;
    private bool m_bUsed;
    private bool m_bDestroy;

    public AssetInfo(string name)
    {
        szName = name;
    }

    public void AddRef()
    {
        m_RefCount++;
        m_bUsed = true;
    }

    public void MinusRef()
    {
        if (m_RefCount > 0)
            m_RefCount--;
    }

    public bool bDestroy()
    {
        return m_bDestroy;
    }

    public void Update()
    {
        m_bDestroy = m_bUsed && m_RefCount <= 0;
    }
}
