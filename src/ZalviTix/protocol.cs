namespace ZalviTix
{
	/// <summary>
	/// Protocol kind of every request except c2s_login, which sends 1007.
	/// </summary>
	public enum protocol
	{
		Kind = 1,
	}
}
