/// <summary>
/// Row of connection and version settings: login address and port, protocol and file versions, and
/// version strings; keyed by Id.
/// </summary>
public class Gameversion : ITableItem
{
	public int Id;

	public string loginIp;

	public int loginPort;

	public int protocolversion;

	public int fileversion;

	public string assetsversion;

	public string gameversion;

	public string versioncode;


	public int Key()
	{
		return Id;
	}
}
