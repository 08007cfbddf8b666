/*
 * Holds process-wide client settings as static fields: build and connection-mode switches, login
 * and network defaults, and asset-bundle paths and URLs. The version properties persist through
 * PlayerPrefs, so a stored value outlives the built-in defaults. AssetsDownLoad reads and writes
 * ClientAssetsVersion to decide whether assets need updating. Three lookups map an asset type to
 * its folder with a slash, its bundle name and its bare folder name.
 */
using UnityEngine;


public class CommonDefines
{
    public static EchannelType _EchannelType = EchannelType.GuoPan;
    public static uint version = 20170921;
    private static int clientversion = 190;
    public static string clientassetsversion = "190";

    private enum EVersionDefines
    {
        VERSION_DEVELOPMENT,    //development, real server
        VERSION_RELEASE,      //release,then test address
        VERSION_MAX,
    }
    /// <summary>
    /// A compile-time constant, so IsDevVersion always returns false in this build.
    /// </summary>
    const EVersionDefines VERSION_BUILD = EVersionDefines.VERSION_RELEASE;

    private enum EConnectModeDfines
    {
        EConnectModeDfines_Single,      //single player
        EConnectModeDfines_Normal,      //normal        
    }
    /// <summary>
    /// Also constant, so IsSingleMode always returns false.
    /// </summary>
    const EConnectModeDfines CONNECTMODE = EConnectModeDfines.EConnectModeDfines_Normal;

    /// <summary>
    /// The setter writes ForUpdateVersion to PlayerPrefs, but the getter returns only the in-memory
    /// field, which starts at 190 on each launch.
    /// </summary>
    public static int ClientVersion
    {
        get { return clientversion; }
        set
        {
            clientversion = value;
            PlayerPrefs.SetInt("ForUpdateVersion", clientversion);
        }
    }

    public static string ClientAssetsVersion
    {
        // A saved value replaces the field on every read, so the default "190" holds only until
        // the first save. The value must stay a decimal integer, because AssetsDownLoad passes it
        // to int.Parse.
        get 
        {
            if (PlayerPrefs.HasKey("clientassetsversion"))
            {
                clientassetsversion = PlayerPrefs.GetString("clientassetsversion");
            }
            return clientassetsversion; 
        }
        set 
        {
            clientassetsversion = value;
            PlayerPrefs.SetString("clientassetsversion", clientassetsversion);
        }
    }

    public static bool RELEASE_VERSION_USE_DEV_RES = false;

    /// <summary>
    /// Replaces the login endpoint defaults below at runtime.
    /// </summary>
    public static void SetConfigInfo(string loginIp, int loginPort)
    {
        _loginIp = loginIp;
        _loginPort = loginPort;
    }


    public static string _loginIp = "203.0.113.10";
    public static int _loginPort = 17777;
    //发送接收数据时间
    public static float _SendRate = 0.1f;
    public static float _RecvRate = 0.1f;

    public static string _Account = string.Empty;
    public static string _PassWord = string.Empty;
    public static int _Server = 1;
    public static int _PingTimeOutLimitCount = 10;

    public static float _carposition_y = 0f;

    public static string ResourceVersion
    {
        get
        {
            // PlayerPrefs.GetString returns an empty string for a missing key, so a missing value
            // and an empty one both come back empty.
            string version = PlayerPrefs.GetString("ResVersion");
            if (version == string.Empty || version.Length == 0)
                return string.Empty;

            return version;
        }
        set
        {
            PlayerPrefs.SetString("ResVersion", value);
        }
    }

    public static bool bGuidance = true;

    public static bool IsDevVersion()
    {
        return (VERSION_BUILD == EVersionDefines.VERSION_DEVELOPMENT);
    }

    public static bool IsSingleMode()
    {
        return (CONNECTMODE == EConnectModeDfines.EConnectModeDfines_Single);
    }

    public static float GameOverResurgenceTime = 20f;

    #region AssetBundle

    /// <summary>
    /// URL form of the persistent bundle folder that AssetsDownLoad fills; assetsPathstreaming is
    /// the matching folder under StreamingAssets, as a plain path.
    /// </summary>
    public static string assetsPath = "file://"+ Application.persistentDataPath + "/AssetBundleAndroid/";
    public static string assetsPathstreaming = Application.streamingAssetsPath + "/AssetBundleAndroid/";

    /// <summary>
    /// Base URL that AssetsDownLoad hands to VersionHelper for both the list files and the assets.
    /// </summary>
    public static string WebAdress = "http://www.gameassets.example:18888/Resources/";
    public static string WebadresstxtUrl = "http://www.gameassets.example:18888/Resources/";

    /// <summary>
    /// Folder with a trailing slash for each asset type; any other value yields an empty string.
    /// </summary>
    public static string GetPathName(EAssetType type)
    {
        string name = string.Empty;
        switch (type)
        {
            case EAssetType.EAssetType_Car:
                name = "car/";
                break;
            case EAssetType.EAssetType_Effect:
                name = "effect/";
                break;
            case EAssetType.EAssetType_Role:
                name = "role/";
                break;
            case EAssetType.EAssetType_Sound:
                name = "sound/";
                break;
            case EAssetType.EAssetType_Parts:
                name = "parts/";
                break;
            case EAssetType.EAssetType_Txt:
                name = "txt/";
                break;
            case EAssetType.EAssetType_Noticetex:
                name = "noticetex/";
                break;
        }
        return name;
    }

    /// <summary>
    /// Folder name plus "obj", e.g. EAssetType_Car gives carobj; types not listed give an empty
    /// string.
    /// </summary>
    public static string GetAssetBundleName(EAssetType type)
    {
        string name = string.Empty;
        switch (type)
        {
            case EAssetType.EAssetType_Car:
                name = "carobj";
                break;
            case EAssetType.EAssetType_Effect:
                name = "effectobj";
                break;
            case EAssetType.EAssetType_Role:
                name = "roleobj";
                break;
            case EAssetType.EAssetType_Sound:
                name = "soundobj";
                break;
            case EAssetType.EAssetType_Parts:
                name = "partsobj";
                break;
            case EAssetType.EAssetType_Txt:
                name = "txtobj";
                break;
            case EAssetType.EAssetType_Noticetex:
                name = "noticetexobj";
                break;
        }
        return name;
    }

    /// <summary>
    /// Same names as GetPathName, without the trailing slash.
    /// </summary>
    public static string GetMainPathName(EAssetType type)
    {
        string name = string.Empty;
        switch (type)
        {
            case EAssetType.EAssetType_Car:
                name = "car";
                break;
            case EAssetType.EAssetType_Effect:
                name = "effect";
                break;
            case EAssetType.EAssetType_Role:
                name = "role";
                break;
            case EAssetType.EAssetType_Sound:
                name = "sound";
                break;
            case EAssetType.EAssetType_Parts:
                name = "parts";
                break;
            case EAssetType.EAssetType_Txt:
                name = "txt";
                break;
            case EAssetType.EAssetType_Noticetex:
                name = "noticetex";
                break;
        }
        return name;

    }

    /// <summary>
    /// Lowercases and adds the bundle extension, e.g. "Car" gives "car.assetbundle".
    /// </summary>
    public static string GetLower(string str)
    {
        return str.ToLower() + ".assetbundle";
    }
    #endregion
}
