using System.Collections.Generic;
using UnityEngine;

public class Test : MonoBehaviour
{
    public JsonDataGrounp jsonData;

    public StageDataGrounp stageConfig;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        JsonData();
        StageConfig();
    }
    public void JsonData ()
    {
        List<JsonData> jsonData = GameDataManager.Instance.jsonDataList;
        // This assigns the same list object, so the asset reflects later additions to the
        // manager's list.
        this.jsonData.jsonDataGrounp = jsonData;
    }
    public void StageConfig ()
    {
        // Appends on every call, so repeated Init adds copies, and it adds null if no config has
        // been parsed yet.
        stageConfig.stageConfig.Add(GameDataManager.Instance.stageConfig);
    }
}
