// Stand-in for the channel SDK inside the game's Android activity (UnityPlayer.currentActivity),
// which is outside code: its sign-in ("Login") answers no uid, and its billing ("pay") never
// completes: it answers the failure the way the SDK's Java side reaches the game, through
// UnityPlayer.UnitySendMessage to the game's callback object (SDKCallbakcManamger.PayCallBack).
namespace UnityEngine
{
	internal class ChannelActivity : AndroidJavaObject
	{
		public ChannelActivity() : base("com.unity3d.player.UnityPlayerActivity") { }

		public override void Call(string methodName, params object[] args)
		{
			if (methodName == "pay") UnitySendMessage("SDKCallbakcManamger", "PayCallBack", "fail");
		}

		// UnityPlayer.UnitySendMessage: the method of that name on the object of that name, with the text.
		static void UnitySendMessage(string gameObject, string method, string message)
		{
			GameObject go = GameObject.Find(gameObject);
			if (go != null) go.SendMessage(method, message);
		}
	}
}
