/*
 * Stores and reads small text files under Application.persistentDataPath: CreatFile appends a
 * line, LoadFile reads all lines, LoadFiletick reads only the first, and DeleFile removes the
 * file. Each method joins the directory and name with "//".
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System;

public class  PlayerPrefsData : UISingleton<PlayerPrefsData>
{
	private string m_path = Application.persistentDataPath;

	private ArrayList m_aArray = null;

	public void CreatFile(string flieName, string nData)
	{
		StreamWriter sw;
		FileInfo t = new FileInfo(m_path + "//" + flieName);
		// A missing file is created and an existing one is appended to, so repeated calls keep
		// growing the file.
		if (!t.Exists)
		{
			//如果此文件不存在则创建
			sw = t.CreateText();
		}
		else
		{
			//如果此文件存在则打开
			sw = t.AppendText();
		}
		//以行的形式写入信息
		sw.WriteLine(nData);
		//关闭流
		sw.Close();
		//销毁流
		sw.Dispose();
	}
	public ArrayList LoadFile(string flieName)
	{
		StreamReader sr = null; ;
		try
		{
			sr = File.OpenText(m_path + "//" + flieName);
		}
		catch (Exception)
		{
			// Any failure to open, such as a missing file, returns null rather than an empty list.
			return null;
		}
		string line;
		ArrayList array = new ArrayList();
		while ((line = sr.ReadLine()) != null)
		{
			array.Add(line);
		}
		//关闭流
		sr.Close();
		//销毁流
		sr.Dispose();
		return array;
	}
	/// <summary>
	/// 获取文件中的时间
	/// </summary>
	/// <param name="flieName"></param>
	/// <returns></returns>
	public string LoadFiletick(string flieName)
	{
		StreamReader sr = null;
		try
		{
			sr = File.OpenText(m_path + "//" + flieName);
		}
		catch (Exception)
		{
			return null;
		}
		string tick;
		// Only the first line is read; an empty file gives null.
		tick = sr.ReadLine();
		//关闭流
		sr.Close();
		//销毁流
		sr.Dispose();
		return tick;
	}

	public void DeleFile(string flieName)
	{
		File.Delete(m_path + "//" + flieName);
	}
}
