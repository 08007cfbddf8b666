namespace ZalviTix
{
	/// <summary>
	/// System message ids. The heartbeat is the ping (c2s_ping, msgid 6), which does not advance
	/// the sequence index.
	/// </summary>
	public enum E_SYS_MSG_ID : ushort
	{
		HEART = 6,
	}
}
