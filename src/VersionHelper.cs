/*
 * Downloads and copies files with coroutines run on this MonoBehaviour. Each public method starts
 * a coroutine that fetches a URL with WWW and either writes the bytes to a local path or hands
 * back the text, then calls the caller's callback. Paths are joined by plain concatenation, so
 * source and destination prefixes must end in a separator. Only downAsFile publishes its request
 * in www, which progress readers poll.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class VersionHelper : MonoBehaviour 
{
    /// <summary>
    /// Holds the last request started by downAsFile, and stays set after that request is disposed.
    /// </summary>
    public WWW www;
    public string LoadPro = "0";

    public void DownLoadFile(bool bSplit, string srcpath, string despath, string fileName, System.Action<bool> callback)
    {
        StartCoroutine(downloadfile(bSplit, srcpath, despath, fileName, callback));
	}

    public void CopyFile(string filename, System.Action<bool> callback)
    {
        StartCoroutine(copy(filename, callback));
    }

	IEnumerator downloadfile(bool bUserFileNameSplit, string srcpath , string despath , string fileName, System.Action<bool> callback)
    {
        string src = srcpath + fileName;
        string des = despath + fileName;
        string dic;
        // When true, fileName may contain subfolders, and the directory of the full destination is
        // created; for example, "ui/main.ab" creates despath + "ui". When false, only despath is
        // created, so fileName must be a bare name or point into an existing folder.
        if (bUserFileNameSplit)
        {
            dic = Path.GetDirectoryName(des);
        }
        else
        {
            dic = despath;
        }

        WWW www = new WWW(src);
        yield return www;
        // On a request error the callback gets false and nothing is written.
        if (!string.IsNullOrEmpty(www.error))
        {
            if (callback != null)
            {
                callback(false);
            }
        }
            
        else
        {
            if (!Directory.Exists(dic))
                Directory.CreateDirectory(dic);
            // Any existing file is deleted and then recreated with the whole downloaded body.
            if (File.Exists(des))
                File.Delete(des);
            FileStream fs2 = File.Create(des);
            fs2.Write(www.bytes, 0, www.bytes.Length);
            fs2.Flush();
            fs2.Close();

            if (callback != null)
            {
                callback(true);
            }
        }
        www.Dispose();
    }
    /// <summary>
    /// 取得服务器文件下载到本地
    /// </summary>
    /// <param name="path"></param>
    /// <param name="filename"></param>
    /// <param name="callback"></param>
    public void DownLoadFile(string path ,string filename,_downloadCallback callback,string savepath)
    {
        StartCoroutine(downAsFile(path,filename,callback,savepath));
    }
    /// <summary>
    /// Reads a file through WWW from the AssetBundleAndroid folder in streaming assets and writes
    /// it to the same folder under persistentDataPath. The callback reports success or failure.
    /// </summary>
    IEnumerator copy(string fileName, System.Action<bool> callback)
    {
        string src = getStreamingPath_for_www() + fileName;
        string des = Application.persistentDataPath + "/AssetBundleAndroid/" + fileName;
        string dic = Path.GetDirectoryName(des);

        WWW www = new WWW(src);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            if (callback != null)
            {
                callback(false);
            }
        }

        else
        {
            if (!Directory.Exists(dic))
                Directory.CreateDirectory(dic);
            if (File.Exists(des))
                File.Delete(des);
            FileStream fs2 = File.Create(des);
            fs2.Write(www.bytes, 0, www.bytes.Length);
            fs2.Flush();
            fs2.Close();

            if (callback != null)
            {
                callback(true);
            }
        }
        www.Dispose();
    }

    private string getStreamingPath_for_www()
    {
        string prefix = "file://";
        string abFolder = string.Empty;
        // The prefix is cleared, so the result is streamingAssetsPath + "/AssetBundleAndroid/"
        // with no file scheme in front.
        prefix = string.Empty;
        abFolder = "/AssetBundleAndroid/";
        string streamingAssetsPath = prefix + Application.streamingAssetsPath + abFolder;
        return streamingAssetsPath;
    }

    public  IEnumerator downAsFile(string path,string filename, _downloadCallback callback,string savepath)
    {
        WWW www = new WWW(path + filename);//根据请求的string,创建一个WWW connection
        // Published before yielding, so other code can read progress while the download runs.
        this.www = www;
        yield return www;//等待链接请求完成
        
        // The callback takes no result and runs only on success. On error nothing is written and
        // the caller is not notified.
        if (www.error == null && www.isDone)//如果一切完好，并完成
        {
            // The directory under savepath is not created here, so it must already exist.
            string fileSavePath = savepath + "/" + filename;//构造文件路径
            if (File.Exists(fileSavePath))//如果有这个文件
            {
                File.Delete(fileSavePath);//删除这个文件
            }
            Debug.Log("下载完成");

            byte[] returnCrossDomain = www.bytes;//拿到字节数组数据

            //根据文件路径，创建文件流 FILE是无后缀文件
            FileStream fs = new FileStream(fileSavePath, FileMode.Create, FileAccess.ReadWrite, FileShare.None);

            //以字节的形式  读写 文件
            BinaryWriter bw = new BinaryWriter(fs);
            //写入 返回的字节数据
            bw.Write(returnCrossDomain);
            bw.Close();

            fs.Close();
            if (callback != null)
            {
                callback();
            }
        }
        www.Dispose();
    }


    /// <summary>
    /// 取得远程服务器的下载文件txt
    /// </summary>
    /// <param name="srcpath"></param>
    /// <param name="versiontxt"></param>
    /// <param name="callback"></param>
    public void Onwebadresstxt(string srcpath, string versiontxt, System.Action<string> callback)
    {
        StartCoroutine(webadresstxt(srcpath,versiontxt,callback));
    }
    

    /// <summary>
    /// Hands back the response text, or an empty string on error, so callers cannot tell an empty
    /// file from a failed request.
    /// </summary>
    public IEnumerator webadresstxt(string srcpath,string versiontxt,System.Action<string> callback)
    {
        WWW www = new WWW(srcpath + versiontxt);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            if (callback != null)
            {
                callback(string.Empty);
            }
        }
        else
        {
            if (callback != null)
            {
                callback(www.text);
            }
        }
    }
    public delegate void _downloadCallback();

}
