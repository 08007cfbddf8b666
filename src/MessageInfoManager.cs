/// <summary>
/// Binds MessageInfo rows to the "MessageInfo" table through TableName().
/// </summary>
public class MessageInfoManager : TableManager<MessageInfo, MessageInfoManager>
{	
public override string TableName()
	{
		return "MessageInfo";
	}
}
