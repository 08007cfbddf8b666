/*
 * Forwards game analytics events from Unity to a Java SDK class over the Android JNI bridge. A
 * single component is found in the scene or created on first Instance access, and it is kept
 * across scene loads. It offers one method per event. Each method opens the Java class, turns enum
 * arguments into their member names, calls the matching static method and then disposes the class
 * wrapper. Game_Init passes the Android application context together with the app and channel ids.
 */
using UnityEngine;

public class ReYunGame : MonoBehaviour
{
    private static ReYunGame _instance = null;
    /// <summary>
    /// Resolves the singleton lazily. An existing component in the scene is reused; otherwise a new
    /// GameObject named after the class is created to host one.
    /// </summary>
    public static ReYunGame Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(ReYunGame)) as ReYunGame;
                if (!_instance)
                {
                    GameObject obj = new GameObject ("ReYunGame");
                    _instance = obj.AddComponent(typeof(ReYunGame)) as ReYunGame;
                }
            }
            return _instance;
        }
    }
	void Awake () {
        // Keeps the host object alive across scene loads, so the cached singleton stays valid.
        DontDestroyOnLoad(this);
	}
	
	

    public enum Gender
    {
        reyun_m,
        reyun_f,
        reyun_o
    }
    public enum QuestStatus
    {
        reyun_start,
        reyun_done,
        reyun_fail
    }

    public struct strutDict
    {
        public string key;
        public string value;
    }

    /// <summary>
    /// Reads the current activity from the Unity player class and returns its application context.
    /// The class and activity wrappers are disposed on return; the returned context object is left
    /// to the caller.
    /// </summary>
    public static AndroidJavaObject getApplicationContext() {
        using (AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject currentActivity = jcUnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity"))
        {
            return currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        }
    }

    public void Game_Init(string appId, string channelId)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
        {
            jc.CallStatic("initWithKeyAndChannelId", getApplicationContext(),appId,channelId);
        }
    }

    public void Game_Register(string account, Gender gender, string age, string serverId, string accountType, string rolename)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
        {
            // The Java side receives the enum member's identifier as text, so renaming a Gender
            // member changes the value sent.
            string sex = System.Enum.GetName(typeof(Gender),gender);
            // Argument order follows the Java method, not the C# parameter list: account type
            // comes second and gender third.
            jc.CallStatic("setNRegisterWithAccountID", account, accountType, sex, age, serverId, rolename);
        }
    }

    public void Game_Login(string account, Gender genders, string age, string serverId, int level, string rolename)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
        {
            string sex = System.Enum.GetName(typeof(Gender),genders);
            // The Java method takes level second and gender and age last, unlike the C# parameter
            // order.
            jc.CallStatic("setNLoginWithAccountID", account, level, serverId, rolename, sex, age);
        }
    }

    public void Game_SetPaymentStart(string transactionId, string paymentType, string currencyType, float currencyAmount, float virtualCoinAmount, string iapName, int iapAmount)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
        {
            jc.CallStatic("setPaymentStart", transactionId, paymentType, currencyType, currencyAmount, virtualCoinAmount, iapName, iapAmount);
        }
    }

    public void Game_SetPayment(string transactionId, string paymentType, string currencyType, float currencyAmount, float virtualCoinAmount, string iapName, int iapAmount, int level)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
        {
            jc.CallStatic("setPayment", transactionId, paymentType, currencyType, currencyAmount, virtualCoinAmount, iapName, iapAmount, level);
        }
    }

    public void Game_SetEconomy(string itemName, int itemAmount, float itemTotalPrice)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
        {
            jc.CallStatic("setEconomy", itemName, itemAmount, itemTotalPrice);
        }
    }

    public void Game_Quest(string questId, QuestStatus questStatu, string questType)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
        {
            // Quest status travels as its QuestStatus member name, in the same way as gender.
            string questStatus = System.Enum.GetName(typeof(QuestStatus),questStatu);
            jc.CallStatic("setNQuest", questId, questStatus, questType);
        }
    }

    public void Game_SetEvent(string eventName ,System.Collections.Generic.Dictionary<string, string> dict)
    {
        // With no dictionary the event is sent with a null map, not an empty one.
        if (dict == null)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
            {
                jc.CallStatic("setEvent", eventName, null);
            }
        }
        else
        {
        
            using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
            using (AndroidJavaObject javaHashMap = new AndroidJavaObject("java.util.HashMap"))
            {
                // The put method ID is looked up once and reused for every entry. Each put is
                // called through raw JNI on the HashMap.
                System.IntPtr putMethod = AndroidJNIHelper.GetMethodID(javaHashMap.GetRawClass(), "put",
                 "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
                // One argument array is reused for every entry. Each key and value is wrapped in a
                // java.lang.String that is disposed after its put.
                object[] args = new object[2];
                foreach (var item in dict)
                {
                    using (AndroidJavaObject k = new AndroidJavaObject("java.lang.String", item.Key))
                    using (AndroidJavaObject v = new AndroidJavaObject("java.lang.String", item.Value))
                    {
                        args[0] = k;
                        args[1] = v;
                        AndroidJNI.CallObjectMethod(javaHashMap.GetRawObject(),
                        putMethod, AndroidJNIHelper.CreateJNIArgArray(args));
                    }
                }
                jc.CallStatic("setEvent", eventName, javaHashMap);
            }
        }
    }

    public string Game_getDeviceId()
    {
        string deviceId = "unkonow";
        using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
        {
            // Returns whatever string the Java SDK reports as the device id.
            deviceId = jc.CallStatic<string>("getDeviceId");
            return deviceId;
        }
    }

    public void Game_setPrintLog(bool print)
    {
    }
}
