/*
 * Keeps parsed game data in one lazily created shared instance: UpdateData appends each parsed
 * question file to jsonDataList, and UpdateStageNum replaces the single stage configuration.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 数据管理器，用来读取游戏JsoN数据
/// </summary>
public class GameDataManager
{
    private static GameDataManager m_instance = null;

    public static GameDataManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GameDataManager();
            }

            return m_instance;
        }
    }

    /// <summary>
    /// 存储JsonData的集合
    /// </summary>
    [SerializeField]
    public List<JsonData> jsonDataList = new List<JsonData>();

    #region 解析存储JsonData数据
    /// <summary>
    /// 临时存储JsonData数据
    /// </summary>
    private JsonData jsonData = new JsonData();

    /// <summary>
    /// 存储StageConfigData数据
    /// </summary>
    [SerializeField]
    public StageConfigData stageConfig;

    /// <summary>
    /// JsonData数据更新
    /// </summary>
    public int UpdateData(string json)
    {
        // Null or empty text returns 0 and adds nothing; any other text is parsed and appended, so
        // passing the same file twice leaves two entries.
        if (string.IsNullOrEmpty(json)) return 0;

        string jsonText = json;
        jsonData = JsonUtility.FromJson<JsonData>(jsonText);
        jsonDataList.Add(jsonData);
        return 1;
    }
    #endregion


    #region 解析StageConfig.Json数据
    /// <summary>
    /// 解析存储StageConfigData数据
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    public int UpdateStageNum (string json)
    {
        if (string.IsNullOrEmpty(json)) return 0;

        string jsonText = json;
        // Each call replaces the previous configuration instead of adding to it.
        stageConfig = JsonUtility.FromJson<StageConfigData>(jsonText);
        return 1;
    }

    #endregion
}
