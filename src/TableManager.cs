using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Rows of the table Resources/Table/&lt;TableName()&gt;.txt, read on first use: tab-separated, the
/// first line names the row class's fields, one row a line. Cells are parsed into the field's type
/// (int, uint, float, string, bool); a multi-value cell stays a string, which the game splits.
/// Rows are kept in file order and indexed by Key().
/// </summary>
public abstract class TableManager<TItem, TManager> where TItem : ITableItem, new()
{
    private TItem[] m_Items;
    private Dictionary<int, TItem> m_ItemDic;

    public abstract string TableName();

    /// <summary>
    /// The row whose Key() is key, or null.
    /// </summary>
    public TItem GetItem(int key)
    {
        Load();
        TItem item;
        m_ItemDic.TryGetValue(key, out item);
        return item;
    }

    public TItem[] GetAllItem()
    {
        Load();
        return m_Items;
    }

    private void Load()
    {
        if (m_Items != null)
            return;

        List<TItem> items = new List<TItem>();
        m_ItemDic = new Dictionary<int, TItem>();
        TextAsset asset = Resources.Load<TextAsset>("Table/" + TableName());
        if (asset == null)
        {
            ClientLog.Instance.LogError("table not found: " + TableName());
            m_Items = items.ToArray();
            return;
        }

        string[] lines = asset.text.Replace("\r", "").Split('\n');
        FieldInfo[] fields = null;
        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i].Length == 0)
                continue;
            string[] cells = lines[i].Split('\t');
            if (fields == null)
            {
                fields = new FieldInfo[cells.Length];
                for (int c = 0; c < cells.Length; c++)
                    fields[c] = typeof(TItem).GetField(cells[c].Trim(), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                continue;
            }

            TItem item = new TItem();
            for (int c = 0; c < cells.Length && c < fields.Length; c++)
            {
                if (fields[c] != null)
                    fields[c].SetValue(item, ParseCell(cells[c].Trim(), fields[c].FieldType));
            }
            items.Add(item);
            // A repeated key keeps the first row.
            if (!m_ItemDic.ContainsKey(item.Key()))
                m_ItemDic.Add(item.Key(), item);
        }
        m_Items = items.ToArray();
    }

    private static object ParseCell(string cell, Type type)
    {
        if (type == typeof(string))
            return cell;
        if (cell.Length == 0)
            return Activator.CreateInstance(type);
        if (type == typeof(bool))
            return cell == "1" || cell.Equals("true", StringComparison.OrdinalIgnoreCase);
        return Convert.ChangeType(cell, type, CultureInfo.InvariantCulture);
    }
}
