/// <summary>
/// Defines one row of the "sound" table, keyed by id, with a resource path, float volume and
/// integer loop mode; the manager only names the table.
/// </summary>
public class SoundConfigData : ITableItem
{
	public int id;          //编号，唯一ID
	public string resource;        //	路径
	public float volume;        //音量
	public int loop;        //	循环模式

	public int Key() { return id; }
}

public class SoundDataManager : TableManager<SoundConfigData, SoundDataManager>
{
	public override string TableName() { return "sound"; }

}
