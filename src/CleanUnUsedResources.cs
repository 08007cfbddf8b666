/*
 * Unloads assets that are no longer referenced, then forces a full garbage collection.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 清理游戏内存
/// </summary>
public class CleanUnUsedResources 
{
    /// <summary>
    /// 卸载内存+垃圾回收
    /// </summary>
    public static void dealclean()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

  

}
