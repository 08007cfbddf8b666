/*
 * Reads the "EntertainmentModeMap" table and answers which map ids belong to a given mode type,
 * keeping the rows and the result list between calls.
 */
using System.Collections.Generic;

public class EntertainmentModeMapManager : TableManager<EntertainmentModeMap, EntertainmentModeMapManager>
{
    private EntertainmentModeMap[] alls;
    private List<int> mapIds;
    public EntertainmentModeMapManager()
        : base()
    {

    }

    public override string TableName()
    {
        return "EntertainmentModeMap";
    }

    public int[] GetMapIds(int type)
    {
        // Rows are fetched on the first call only and reused afterwards.
        if (alls == null)
        {
            alls = GetAllItem();
        }
        if (mapIds == null)
        {
            mapIds = new List<int>();
        }
        mapIds.Clear();
        for (int i = 0; i < alls.Length; i++)
        {
            if (type == alls[i].ModelType)
                mapIds.Add(alls[i].MapId);
        }
        // ToArray hands back a copy, because mapIds is cleared and refilled on the next call.
        return mapIds.ToArray();
    }

}
