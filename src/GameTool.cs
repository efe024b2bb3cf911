/*
 * Saves any JsonUtility-serializable value as JSON text in a file and reads it back; Save creates
 * the file if needed, while GetData needs it to exist.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// 游戏工具类，提供一些基本的游戏相关的工具
/// </summary>
public class GameTool
{
    /// <summary>
    /// 保存数据
    /// </summary>
    public static void Save<T>(string path,T data)
    {
        if (!File.Exists(path))
        {
            File.Create(path).Dispose();
        }
        string jsonText = JsonUtility.ToJson(data);
        File.WriteAllText(path, jsonText);
    }

    /// <summary>
    /// 读取数据
    /// </summary>
    public static T GetData<T>(string path)
    {
        string jsonText= File.ReadAllText(path);
        return JsonUtility.FromJson<T>(jsonText);
    }
}
