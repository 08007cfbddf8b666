/*
 * Reads the "BumperCarPosition" table and turns its rows into Unity Vector3 positions.
 * GetCarPositionLst builds a fresh list on every call, in the order GetAllItem returns the rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class BumperCarPositionManager : TableManager<BumperCarPosition, BumperCarPositionManager>
{
    public override string TableName()
    {
        return "BumperCarPosition";
    }

    /// <summary>
    /// 车开始的位置 (刷新的点不算进去)
    /// </summary>
    /// <returns></returns>
    public List<Vector3> GetCarPositionLst()
    {
        List<Vector3> posLst = new List<Vector3>();

        BumperCarPosition[] allPosition = GetAllItem();
        for (int i = 0; i < allPosition.Length; i++)
        {
            // Only rows with Priority exactly 1 are kept; any other value, including 0, is skipped
            // and never reaches the list.
            if (allPosition[i].Priority == 1)//开始出现
            {
                posLst.Add(new Vector3(allPosition[i].PositionX, allPosition[i].PositionY, allPosition[i].PositionZ));
            }
        }
        return posLst;
    }
}
