public class TaskData : ITableItem
{
    public int id;          //编号，唯一ID
    public string name;
    public string finish;
    public int gold;
    public int diamond;
    public int car;
    public int exp;




    /// <summary>
    /// Keyed by id; each reward amount has its own column.
    /// </summary>
    public int Key() { return id; }
}

public class TaskDataManager : TableManager<TaskData, TaskDataManager>
{
    public override string TableName() { return "task"; }
}
