/*
 * Static wrappers that pass the game's analytics calls on to the ReYunGame singleton. Custom
 * events go through SetEvent, which turns alternating key and value arguments into a dictionary.
 * Each event wrapper supplies its name from ReyuneventId and its fields as string pairs.
 */
using System.Collections.Generic;

/// <summary>
/// The game's analytics calls, forwarded to the ReYun SDK bridge (ReYunGame); custom events use the
/// names of ReyuneventId.
/// </summary>
public static class ReYunAnalytics
{
    /// <summary>
    /// The code holds no ReYun app key; the channel is the release channel.
    /// </summary>
    public static void Game_Init()
    {
        ReYunGame.Instance.Game_Init(string.Empty, CommonDefines._EchannelType.ToString());
    }

    public static void Game_Register(string account, ReYunGame.Gender gender, string age, string serverId, string accountType, string rolename)
    {
        ReYunGame.Instance.Game_Register(account, gender, age, serverId, accountType, rolename);
    }

    public static void Game_Login(string account, ReYunGame.Gender gender, string age, string serverId, int level, string rolename)
    {
        ReYunGame.Instance.Game_Login(account, gender, age, serverId, level, rolename);
    }

    public static void ReYun_SetPayment(string transactionId, string currencyType, string paymentType, float currencyAmount, float virtualCoinAmount, string iapName, int iapAmount, int level)
    {
        // paymentType is passed before currencyType here, the reverse of this method's own
        // parameter order.
        ReYunGame.Instance.Game_SetPayment(transactionId, paymentType, currencyType, currencyAmount, virtualCoinAmount, iapName, iapAmount, level);
    }

    public static void Game_SetEconomy(string itemName, int itemAmount, float itemTotalPrice)
    {
        ReYunGame.Instance.Game_SetEconomy(itemName, itemAmount, itemTotalPrice);
    }

    public static void Game_Quest(string questId, ReYunGame.QuestStatus questStatus, string questType)
    {
        ReYunGame.Instance.Game_Quest(questId, questStatus, questType);
    }

    public static void SetTaskParticipation(string type, string name, int count)
    {
        // The count is sent as text, because every event field is a string.
        SetEvent(ReyuneventId.taskparticipation, "type", type, "name", name, "count", count.ToString());
    }

    public static void SetActivityParticipation(string type, string name, string count)
    {
        SetEvent(ReyuneventId.activityparticipation, "type", type, "name", name, "count", count);
    }

    public static void SetStrengthenPartici(string type, string items, string counts)
    {
        SetEvent(ReyuneventId.strengthenpartici, "type", type, "items", items, "counts", counts);
    }

    public static void OnBattleStartGuide()
    {
        SetEvent(ReyuneventId.battlestartguide);
    }

    public static void OnBattleGuideEvent(int step)
    {
        SetEvent(ReyuneventId.battleguidestep, "step", step.ToString());
    }

    public static void OnBattleFinishGuide()
    {
        SetEvent(ReyuneventId.battlefinishguide);
    }

    public static void OnSystemStartGuide()
    {
        SetEvent(ReyuneventId.systemstartguide);
    }

    public static void OnSystemGuideEvent(int step, int childstep)
    {
        SetEvent(ReyuneventId.systemguidestep, "step", step.ToString(), "childstep", childstep.ToString());
    }

    private static void SetEvent(string eventName, params string[] keyValues)
    {
        // The dictionary stays null when no fields are given, so events such as the guide start
        // reach the bridge with null.
        Dictionary<string, string> dict = null;
        if (keyValues.Length > 0)
        {
            dict = new Dictionary<string, string>();
            // Example: ("step", "3", "childstep", "1") becomes {step: "3", childstep: "1"}. The i
            // + 1 bound drops an unpaired trailing key, and a repeated key keeps its last value.
            for (int i = 0; i + 1 < keyValues.Length; i += 2)
                dict[keyValues[i]] = keyValues[i + 1];
        }
        ReYunGame.Instance.Game_SetEvent(eventName, dict);
    }
}
