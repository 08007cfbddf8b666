/*
 * Resolves the web address and the game server for the running app version from two remote text
 * files. Init must find the CommScript object with its VersionHelper, then fetches webadress.txt.
 * That callback may override CommonDefines.WebAdress, and it always goes on to fetch
 * gameversion.txt from that address and to start the version check. The second callback sets the
 * server host and port only for an entry whose version matches.
 */
using UnityEngine;
using System;

public class WebadressLogic
{
    private VersionHelper _helper;
	private static readonly WebadressLogic s_Insance = new WebadressLogic();
	
	/// <summary>
	/// 获取实例
	/// </summary>
	public static WebadressLogic Instance
	{
		get
		{
			return s_Insance;
		}
	}


    public WebadressLogic()
    {
    }

    public void Init()
    {
		GameObject comGame = GameObject.Find("CommScript");															
		_helper = comGame.GetComponent<VersionHelper>();

        CheckWebAdressTxt();
    }

    private void CheckWebAdressTxt()
    {
        string filename = "webadress.txt";

        _helper.Onwebadresstxt(CommonDefines.WebadresstxtUrl, filename, WebAdressTxt_CallBack);
    }

    private void WebAdressTxt_CallBack(string str)
    {
        if (str != null && str.Length > 0)
        {
            // Expects exactly two version,url entries separated by ';'. Each entry that matches
            // Application.version sets the address, so if both match the second wins. For example,
            // with version 1.0, "1.0,A;2.0,B" selects A.
            string[] strs = str.Split(';');
            if (strs.Length == 2)
            {
                string[] urls = strs[0].Split(',');
                if (urls.Length == 2 && string.Equals(urls[0], Application.version))
                {
                    CommonDefines.WebAdress = urls[1];
                }
                urls = strs[1].Split(',');
                if (urls.Length == 2 && string.Equals(urls[0], Application.version))
                {
                    CommonDefines.WebAdress = urls[1];
                }
            }
        }
        // Runs even when the file is empty or malformed, keeping the address that was already set.
        GetServerIp();
        ForceUpdateLogic.Instance.CheckVersion();
    }

    private void GetServerIp()
    {
        string filename = "gameversion.txt";

        _helper.Onwebadresstxt(CommonDefines.WebAdress, filename, GetServer_CallBack);
    }

    private void GetServer_CallBack(string str)
    {
        if (str != null && str.Length > 0)
        {
            string[] strs = str.Split('|');
            if (strs.Length == 2)
            {
                // Of the two '|' parts, the first contributes its first ';' half and the second
                // contributes its second half.
                string[] serverids = strs[0].Split(';');
                if (serverids.Length == 2)
                {
                    string[] url = serverids[0].Split(',');
                    SetConfigInfo(url);
                }

                serverids = strs[1].Split(';');
                if (serverids.Length == 2)
                {
                    string[] url = serverids[1].Split(',');
                    SetConfigInfo(url);
                }
            }
        }
    }

    private void SetConfigInfo(string[] urls)
    {
        // Needs exactly version,host,port. A port that fails to parse falls back to 17777.
        if (urls.Length == 3 && string.Equals(urls[0], Application.version))
        {
            int port = 17777;
            if (!int.TryParse(urls[2], out port))
                port = 17777;
            CommonDefines.SetConfigInfo(urls[1], port);
        }
    }
}
