/*
 * Reads the "material" table and returns its rows of type 0, caching both the full row array and
 * the filtered list on first use.
 */
using System.Collections.Generic;

public class MaterialDataManager : TableManager<MaterialData, MaterialDataManager>
{
    private MaterialData[] allmaterialDataList;
    private List<MaterialData> lst;
    public override string TableName()
    {
        return "material";
    }

    public MaterialData[] GetMaterials()
    {
        if (allmaterialDataList == null)
        {
            // Rows are read through SingletonTable<MaterialDataManager>.Instance and kept for
            // every later call.
            allmaterialDataList = SingletonTable<MaterialDataManager>.Instance.GetAllItem();
        }
        // The filter runs only once; later calls reuse lst, and ToArray gives each caller its own
        // array.
        if (lst == null)
        {
            lst = new List<MaterialData>();
            for (int i = 0; i < allmaterialDataList.Length; i++)
            {
                if (allmaterialDataList[i].type == 0)
                {
                    lst.Add(allmaterialDataList[i]);
                }
            }
        }
        return lst.ToArray();
    }
}
