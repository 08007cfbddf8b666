/*
 * Reads the "prompt" table and collects its row IDs in table order into a new array.
 */
using System.Collections.Generic;

public class  PromptDataManager : TableManager<PromptData,PromptDataManager>
{
	public override string TableName()
	{
		return "prompt";
	}

    /// <summary>
    /// 获得全部的ID
    /// </summary>
    /// <returns></returns>
    public int[] GetAllID()
    {
        PromptData[] datas = GetAllItem();

        List<int> lst = new List<int>();
        for (int i = 0; i < datas.Length; i++)
        {
            // Rows whose ID is 0 are left out of the result.
            if (datas[i].ID != 0)
            {
                lst.Add(datas[i].ID);
            }
        }

        return lst.ToArray();
    }
}
