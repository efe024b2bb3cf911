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
        // Adds the parsed config once, as the first entry that UIManager reads; repeated calls add
        // no copies, and nothing is added before a config is parsed.
        if (stageConfig.stageConfig.Count == 0 && GameDataManager.Instance.stageConfig != null)
        {
            stageConfig.stageConfig.Add(GameDataManager.Instance.stageConfig);
        }
    }
}
