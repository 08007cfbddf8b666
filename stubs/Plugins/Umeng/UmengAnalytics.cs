// Stand-in for the Umeng analytics SDK (outside service, not served by any registry): records and sends nothing.
public static class UmengAnalytics
{
    public static void GetGem(string reason, int num) { }
    public static void GetGold(string reason, int num) { }
    public static void SetGoodsconsume(string type, string item, string amount, string currency, int price) { }
    public static void Setbuyfashion(string currency, string item, int amount, int price) { }
    public static void SetTaskGemOutput(string task, string name, string state, int num, string source) { }
    public static void SetTaskGoldOutput(string task, string name, int num) { }
    public static void SetTaskParticipation(string task, int num) { }
}
