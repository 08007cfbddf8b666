/*
 * Message id 1 that sets a fixed protokind rather than protocol.Kind, carrying version, channel
 * and token.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_login : IMessage
{
	public c2s_login(){
	        protokind = 1007;
		msgid = 1;
	}
public uint version;

public int channel;

public uint tokenlen;

public string token;
}
}
