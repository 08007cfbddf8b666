/*
 * Holds an Excel reading helper and a generic lazily shared singleton holder.
 */
using System;
using UnityEngine;

/// <summary>
/// 用于加载excel配置表内容的处理类
/// </summary>
public static class ExcelTableParser
{
    public static string ExcelName = "Book.xlsx";
    public static string[] SheetNames = { "sheet1", "sheet2", "sheet3", "sheet4" };

    /// <summary>
    /// Builds the path "&lt;Application.dataPath&gt;/Table/&lt;TableName&gt;.xlsx", reads it
    /// through WWW and logs the text.
    /// </summary>
    private static void ReadExcel(string TableName)
    {
        WWW www = new WWW(Application.dataPath+"/Table/"+TableName+".xlsx");
        string s = www.text;
        Debug.Log("textAsset = " + s);
    }

}

/// <summary>
/// The static readonly field is created once per T through Activator.CreateInstance, and Instance
/// returns that object every time.
/// </summary>
public class SingletonTable<T> 
{
    protected SingletonTable() { }
    protected static readonly T ms_instance = System.Activator.CreateInstance<T>();
    
    public static T Instance
    {
        get 
        {
            return ms_instance;
        }
    }
};
