/*
 * Data classes that JsonUtility fills from the stage JSON files: a JsonData holds stages, a stage
 * holds sections, and StageConfigData lists each stage with per-language file paths.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// JsonUtility only reads classes marked Serializable and matches keys to field names, so renaming
/// a field stops it loading the matching key.
/// </summary>
[System.Serializable]
public class JsonData
{
    [SerializeField]
    public List<StageData> stage;
}

[System.Serializable]
public class StageData
{
    public int stageId;
    public string stageName;
    public string illust;
    [SerializeField]
    public List<SectionData> section;
    public bool isStageOpen;
}

[System.Serializable]
public class SectionData
{
    public int sectionId;
    public string sectionName;
    public string question;
    public string answer;
    public string hint;
    public int answer_x;
    public int answer_y;
    public int answer_w;
    public int answer_h;
    public string answer_image;
    public bool isHint;
    public bool isSectionOpen;
    public bool isPrefect;
}
[System.Serializable]
public class StageConfigData
{
    public int stageNum;
    [SerializeField]
    public List<UseStageData> stage;
}
[System.Serializable]
public class UseStageData
{
    public int stageId;
    public string CnStagePath;
    public string EnStagePath;
    public string RuStagePath;
    public int sectionNum;
}
