using System;
using System.Reflection;
using Xunit;
using ZalviTix;

// MyNetWork.OnRecvOK: the error-code paths that the login and ping rest on.
public class NetErrorCodeTests
{
	static NetErrorCodeTests()
	{
		// Init registers the UDP ids with Dictionary.Add, so a second call in the same process
		// throws once the TCP maps are already filled.
		try { MyNetWork.Init(); } catch (ArgumentException) { }
	}

	[Fact]
	public void ErrorFramesSkipTheBodyAndPingRepliesResetThePingCount()
	{
		ClientPlayer player = CoreGame.Instance.ClientPlayerInstance;
		byte[] body = GenericBuilder.GenericsEncode(new s2c_player_token { gold = 321, diamond = 12, badge = 3 });

		// err 0: the body is decoded and handed to the registered callback.
		MyNetWork.OnRecvOK(10014, 0, body);
		Assert.Equal((321, 12), (player.gold, player.diamond));

		// err 8888, the header-only ping reply: the unanswered-ping count goes back to 0 and the
		// body is not decoded.
		FieldInfo unanswered = typeof(ClientNetWork).GetField("sendnetworkIndex", BindingFlags.NonPublic | BindingFlags.Instance);
		unanswered.SetValue(ClientNetWork.Instance(), 3);
		MyNetWork.OnRecvOK(10014, 8888, GenericBuilder.GenericsEncode(new s2c_player_token { gold = 999 }));
		Assert.Equal(0, unanswered.GetValue(ClientNetWork.Instance()));
		Assert.Equal(321, player.gold);

		// A code with no branch is swallowed, and an id that nothing registered is dropped.
		MyNetWork.OnRecvOK(10014, 9000, body);
		MyNetWork.OnRecvOK(424242, 0, body);
		Assert.Equal(321, player.gold);
	}
}
