/*
 * Message id 9999 carrying cmd text, with cnt preset to 64 by the constructor.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_gm_commond : IMessage
{
	public c2s_gm_commond(){
    protokind = (ushort)protocol.Kind;  
		msgid = 9999;
		cnt = 64;
	}	
public uint cnt;
public string cmd;
}
}
