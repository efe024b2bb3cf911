using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene-wide singleton that holds the registered panels, the loaded question data and the player's
/// position (json, then stage, then section), plus the furthest position reached, all saved through
/// PlayerPrefs.
/// </summary>
public class UIManager : MonoBehaviour
{
    public Text text;
    public static UIManager _instance;
    [HideInInspector]
    public List<GameObject> panelList;
    public List<JsonData> jsonDataList;
    public AudioSource btnAudio;
    [HideInInspector]
    public AudioSource audioSource;
    [HideInInspector]
    public SectionData currentSection = null;
    [HideInInspector]
    public StageData currentStage = null;
    [HideInInspector]
    public JsonData currentJson = null;
    [HideInInspector]
    public string language;
    /// <summary>
    /// Every position is 1-based. The setters turn 0 or less into 1, so a 0 read from a missing
    /// PlayerPrefs key starts at the first item.
    /// </summary>
    int currentSectionId = 0, currentStageId = 0, currentJsonId = 0;
    [HideInInspector]
    public int maxJsonId, maxStageId, maxSectionId;
    [HideInInspector]
    public int newMaxJsonId;
    public int CurrentSectionId
    {
        get => currentSectionId;
        set
        {
            if (value <= 0)
            {
                value = 1;
            }
            // A stage holds four sections, so 5 rolls over. The stage advances, the newly entered
            // stage and its first section are marked open, the section resets to 1 and the
            // StageStrart panel is refreshed and shown.
            if (value > 4)
            {
                CurrentStageId++;
                playNum++;
                currentStage.isStageOpen = true;
                currentStage.section[0].isSectionOpen = true;
                value = 1;
                GetObj(PanelName.StageStrart).GetComponent<StageStrart>().ChangeAllText();
                _instance.OpenPanel(PanelName.StageStrart);
            }
                // Assigned after the rollover so UpdateSection reads the stage just entered.
                currentSectionId = value;
                UpdateSection();
                // The furthest section only rises while playing at the furthest stage. Json 1
                // records it in maxSectionId against maxStageId, json 2 in lastMaxSectionId
                // against lastMaxStageId.
                if (currentSectionId > maxSectionId && currentStageId == maxStageId && currentJsonId == 1)
                {
                    maxSectionId = currentSectionId;
                }
                if (currentSectionId > lastMaxSectionId && currentStageId == lastMaxStageId && currentJsonId == 2)
                {
                    lastMaxSectionId = currentSectionId;
                }
        }
    }
    public int CurrentStageId
    {
        get => currentStageId;
        set
        {
            if (value <= 0)
            {
                value = 1;
            }
            // Beyond the count from GetSectionNum, play moves to the next json and restarts at
            // stage 1.
            if (value > GetSectionNum(currentJsonId))
            {
                if (currentJsonId == 1)
                {
                    maxSectionId++;
                }
                CurrentJsonId++;
                GetObj(PanelName.StageStrart).GetComponent<StageStrart>().ChangeStageStartImage();
                value = 1;
            }
            currentStageId = value;
            UpdateStage();
            // Reaching a new furthest stage resets the furthest section to 1.
            if (currentStageId > maxStageId && currentJsonId == maxJsonId && currentJsonId == 1)
            {
                maxStageId = currentStageId;
                maxSectionId = 1;
            }
            if (currentStageId > lastMaxStageId && currentJsonId == maxJsonId && currentJsonId == 2)
            {
                lastMaxStageId = currentStageId;
                lastMaxSectionId = 1;
            }
        }
    }
    public int CurrentJsonId
    {
        get => currentJsonId;
        set
        {
            if (value <= 0)
            {
                value = 1;
            }
            currentJsonId = value;
            UpdateJson();
            // Entering a json past the furthest one raises maxJsonId. The furthest stage stays:
            // json 2 keeps its own in lastMaxStageId.
            if (currentJsonId > maxJsonId)
            {
                maxJsonId = currentJsonId;
            }
        }
    }
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(this);
        }
        // A saved language wins. Otherwise Chinese or ChineseSimplified selects "Cn" and anything
        // else selects "En".
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("language")))
        {
            if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
                language = "Cn";
            }
            else
            {
                language = "En";
            }
        }
        else
        {
            language = PlayerPrefs.GetString("language");
        }
        // Must run after the language is chosen, because Init picks the CN or EN data group from
        // it.
        Init();
        LocalizationManager.GetInstance.Init();
        ChangeLaug();
        isGDT = 1;
        
    }
    private void Start()
    {
        btnAudio = GameObject.Find("PlayButtonAudio").GetComponent<AudioSource>();
        audioSource = gameObject.AddComponent<AudioSource>();
        // The position setters look panels up by name, so the panels must already be registered
        // through AddPanel. OpenLevel relies on the maxima this call loads.
        UpdatePersonData();
        // Runs before OpenLevel, so it sees only the open and perfect flags already stored in the
        // data assets.
        if (isOverOne())
        {
            CurrentJsonId = 1;
        }
        OpenLevel();
        GetObj(PanelName.StageStrart).GetComponent<StageStrart>().ChangeStageStartImage();
        GetObj(PanelName.StageStrart).GetComponent<StageStrart>().ChangeAllText();
    }
    void Update()
    {
        // A key that clears the save while testing in the editor; a player's build has none.
#if UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.D))
        {
            PlayerPrefs.DeleteAll();
        }
#endif
    }
    void UpdatePersonData()
    {
        // A stored 0, which is also what a missing key returns, is read as 1. The maxima load
        // before the setters below because the setters compare against them and may raise them.
        maxJsonId = PlayerPrefs.GetInt("ZTAFXC6maxJsonId") == 0 ? 1 : PlayerPrefs.GetInt("ZTAFXC6maxJsonId");
        maxStageId = PlayerPrefs.GetInt("ZTAFXC6maxStageId") == 0 ? 1 : PlayerPrefs.GetInt("ZTAFXC6maxStageId");
        maxSectionId = PlayerPrefs.GetInt("ZTAFXC6maxSectionId") == 0 ? 1 : PlayerPrefs.GetInt("ZTAFXC6maxSectionId");

        CurrentJsonId = PlayerPrefs.GetInt("ZTAFXC6JsonId");
        CurrentStageId = PlayerPrefs.GetInt("ZTAFXC6StageId");
        CurrentSectionId = PlayerPrefs.GetInt("ZTAFXC6SectionId");
        isBuy = PlayerPrefs.GetInt("ZTAFXC6isBuy");
        isShow = PlayerPrefs.GetInt("ZTAFXC6isShow");

        // On the first run, the json 2 maxima are copied from the main maxima when maxJsonId is 2.
        // Later runs read the saved values, defaulting to 1.
        if (PlayerPrefs.GetInt("isFirst") == 0)
        {
            if (maxJsonId == 2)
            {
                lastMaxStageId = maxStageId;
                lastMaxSectionId = maxSectionId;
            }
            PlayerPrefs.SetInt("isFirst", 1);
        }
        else
        {
            lastMaxStageId = PlayerPrefs.GetInt("ZTAFXC6lastMaxStageId", 1);
            lastMaxSectionId = PlayerPrefs.GetInt("ZTAFXC6lastMaxSectionId", 1);
        }

    }
    public StageConfigData stageconfig;
    public int StageNum;
    public int SectionNum;
   
    string path;
    public void Init()
    {
        path = Application.streamingAssetsPath;
        // Only the first stage config entry is ever used.
        stageconfig = stageConfigs.stageConfig[0];
        if (language == "Cn")
        {
            jsonDataList = jsonDataGrounpCN.jsonDataGrounp;
        }
        else
        {
            jsonDataList = jsonDataGrounpEN.jsonDataGrounp;
        }
    }
    /// <summary>
    /// 添加面板到面板列表
    /// </summary>
    /// <param name="panel"></param>
    public void AddPanel(GameObject panel)
    {
        if (panelList == null)
        {
            panelList = new List<GameObject>();
        }
        if (panelList.Count != 0)
        {
            foreach (GameObject _panel in panelList)
            {
                if (_panel == panel)
                {
                    return;
                }
            }
        }
        panelList.Add(panel);
    }
    /// <summary>
    /// 按名字查找面板
    /// </summary>
    /// <param name="panelName">面板名</param>
    public GameObject GetObj(PanelName panelName)
    {
        foreach (GameObject obj in panelList)
        {
            if (obj.name == panelName.ToString())
            {
                return obj;
            }
        }
        return null;
    }
    /// <summary>
    /// 查找该面板并激活
    /// </summary>
    public void OpenPanel(PanelName panelName)
    {
        GetObj(panelName).SetActive(true);
    }
    /// <summary>
    /// 查找该面板并失活
    /// </summary>
    public void ClosePanel(PanelName panelName)
    {
        GetObj(panelName).SetActive(false);
    }
    /// <summary>
    /// 根据关卡子id查找子关卡信息
    /// </summary>
    /// <param name="sectionId">子关卡Id</param>
    /// <param name="stageId">关卡Id</param>
    /// <returns></returns>
    public SectionData GetSection(int sectionId, int stageId, int jsonId)
    {
        foreach (SectionData section in GetStage(stageId, jsonId).section)
        {
            if (section.sectionId == sectionId)
            {
                return section;
            }
        }
        return new SectionData();
    }
    /// <summary>
    /// 根据关卡id查找关卡信息
    /// </summary>
    /// <param name="stageId">关卡Id</param>
    /// <returns></returns>
    public StageData GetStage(int stageId, int jsonId)
    {
        foreach (StageData stage in GetJsonInfo(jsonId).stage)
        {
            if (stage.stageId == stageId)
            {
                return stage;
            }
        }
        return new StageData();
    }
    /// <summary>
    /// 根据jsonId查找Json信息
    /// </summary>
    /// <param name="jsonId">Json文件Id</param>
    /// <returns></returns>
    public JsonData GetJsonInfo(int jsonId)
    {
        // Ids are 1-based, so id 1 maps to index 0. Ids above Count give an empty JsonData.
        if (jsonId > jsonDataList.Count)
        {
            return new JsonData();
        }
        return jsonDataList[jsonId - 1];
    }
    /// <summary>
    /// 更新当前子关卡的信息，提示过答案等等
    /// </summary>
    public void UpdateSection()
    {
        currentSection = GetSection(CurrentSectionId, currentStageId, currentJsonId);
        GetObj(PanelName.QuestionPanel).GetComponent<QuestionPanel>().ChangeInfo();
        GetObj(PanelName.HintPanel).GetComponent<HintPanel>().ChanegeHintInfo();
        GetObj(PanelName.SolvePanel).GetComponent<SolvePanel>().ChangeRightImageAndText();
    }
    /// <summary>
    /// 更新当前关卡信息
    /// </summary>
    public void UpdateStage()
    {
        currentStage = GetStage(CurrentStageId, currentJsonId);
        GetObj(PanelName.GamePanel).GetComponent<GamePanel>().ChangeImage();
    }
    /// <summary>
    /// 更新当前Json信息
    /// </summary>
    public void UpdateJson()
    {
        currentJson = GetJsonInfo(currentJsonId);
    }
    /// <summary>
    /// 存储
    /// </summary>
    public void Save()
    {
        PlayerPrefs.SetInt("ZTAFXC6JsonId", CurrentJsonId);
        PlayerPrefs.SetInt("ZTAFXC6StageId", CurrentStageId);
        PlayerPrefs.SetInt("ZTAFXC6SectionId", CurrentSectionId);
        PlayerPrefs.SetInt("ZTAFXC6maxJsonId", maxJsonId);
        PlayerPrefs.SetInt("ZTAFXC6maxStageId", maxStageId);
        PlayerPrefs.SetInt("ZTAFXC6maxSectionId", maxSectionId);
        PlayerPrefs.SetInt("ZTAFXC6lastMaxStageId", lastMaxStageId);
        PlayerPrefs.SetInt("ZTAFXC6lastMaxSectionId", lastMaxSectionId);
    }

    /// <summary>
    /// Rebuilds the open and perfect flags from the saved maxima. Stages before the furthest are
    /// fully open and perfect. In the furthest stage, earlier sections are perfect and the furthest
    /// section is only open. For example, stage 3 and section 2 give stages 1–2 all perfect, stage
    /// 3 section 1 perfect and section 2 open.
    /// </summary>
    private void OpenLevel()
    {
        // The second json, index 1, is only touched once maxJsonId passes 1, and it uses the
        // lastMax values.
        if (maxJsonId > 1)
        {
            foreach (StageData stage in jsonDataList[1].stage)
            {
                if (stage.stageId < lastMaxStageId)
                {
                    stage.isStageOpen = true;
                    foreach (SectionData section in stage.section)
                    {
                        section.isPrefect = true;
                        section.isSectionOpen = true;
                    }
                }
                if (stage.stageId == lastMaxStageId)
                {
                    stage.isStageOpen = true;
                    foreach (SectionData section in stage.section)
                    {
                        if (section.sectionId < lastMaxSectionId)
                        {
                            section.isPrefect = true;
                            section.isSectionOpen = true;
                        }
                        if (section.sectionId == lastMaxSectionId)
                        {
                            section.isSectionOpen = true;
                        }
                    }

                }
            }
            foreach (StageData stage in jsonDataList[0].stage)
            {
                if (stage.stageId < maxStageId)
                {
                    stage.isStageOpen = true;
                    foreach (SectionData section in stage.section)
                    {
                        section.isPrefect = true;
                        section.isSectionOpen = true;
                    }
                }
                if (stage.stageId == maxStageId)
                {
                    stage.isStageOpen = true;
                    foreach (SectionData section in stage.section)
                    {
                        if (section.sectionId < maxSectionId)
                        {
                            section.isPrefect = true;
                            section.isSectionOpen = true;
                        }
                        if (section.sectionId == maxSectionId)
                        {
                            section.isSectionOpen = true;
                        }
                    }
                }
            }
        }
        else
        {
            foreach (StageData stage in jsonDataList[0].stage)
            {
                if (stage.stageId < maxStageId)
                {
                    stage.isStageOpen = true;
                    foreach (SectionData section in stage.section)
                    {
                        section.isPrefect = true;
                        section.isSectionOpen = true;
                    }
                }
                if (stage.stageId == maxStageId)
                {
                    print(stage.stageId);
                    stage.isStageOpen = true;
                    foreach (SectionData section in stage.section)
                    {
                        if (section.sectionId < maxSectionId)
                        {
                            section.isPrefect = true;
                            section.isSectionOpen = true;
                        }
                        if (section.sectionId == maxSectionId)
                        {
                            section.isSectionOpen = true;
                        }
                    }
                }
            }
        }

    }
    /// <summary>
    /// One-shot. It acts only if openHit was set and then clears it, so each grant opens the hint
    /// once.
    /// </summary>
    public void OpenHit()
    {
        if (openHit)
        {
            currentSection.isHint = true;
            OpenPanel(PanelName.HintPanel);
            openHit = false;
        }
    }
    /// <summary>
    /// One-shot like OpenHit: it clears openAnswer after switching from the hint panel to the solve
    /// panel.
    /// </summary>
    public void OpenAnswer()
    {
        if (openAnswer)
        {
            ClosePanel(PanelName.HintPanel);
            _instance.OpenPanel(PanelName.SolvePanel);
            openAnswer = false;
        }
    }
    [HideInInspector]
    public bool openHit;
    [HideInInspector]
    public bool openAnswer;
    [HideInInspector]
    public int isBuy;
    [HideInInspector]
    public int isShow;
    public int isGDT = 0;
    /// <summary>
    /// 当点击设置面板关闭按钮后触发
    /// </summary>
    public void CloseConfig()
    {
        ClosePanel(PanelName.ConfigPanel);
    }
    public void Share()
    {
        transform.GetComponent<NativeShare>().Share("https://www.taptap.com/app/YOUR_APP_ID", "", "", "");
    }
    public void Comment()
    {
        Application.OpenURL("https://www.taptap.com/app/YOUR_APP_ID");
        Debug.Log("这里是安卓设备");
    }
    public void OnBuy()
    {
        PlayerPrefs.SetInt(PersonData.isBuy, 1);
    }
    /// <summary>
    /// The argument is a 1-based index into stageconfig.stage.
    /// </summary>
    public int GetSectionNum(int stageId)
    {
        return stageconfig.stage[stageId - 1].sectionNum;
    }

    /// <summary>
    /// Opens every stage and section of every json without marking any of them perfect.
    /// </summary>
    public void Open()
    {
        foreach (JsonData json in jsonDataList)
        {
            foreach (StageData stage in json.stage)
            {
                stage.isStageOpen = true;
                foreach (SectionData section in stage.section)
                {
                    section.isSectionOpen = true;
                }
            }
        }
    }
    string _read;
    public JsonDataGrounp jsonDataGrounpCN;
    public JsonDataGrounp jsonDataGrounpEN;
    public StageDataGrounp stageConfigs;
    //关卡重置记录变量
    int lastMaxStageId, lastMaxSectionId;

    /// <summary>
    /// Reading runs as a coroutine, so localized text may only be ready on a later frame.
    /// </summary>
    public void ChangeLaug()
    {
        StartCoroutine(LocalizationManager.GetInstance.Read());
    }
    [HideInInspector]
    public int  playNum = 1;
    /// <summary>
    /// True only when every stage of the first json is open and all its sections are perfect. An
    /// empty stage list gives true.
    /// </summary>
    public bool isOverOne()
    {
        foreach (StageData stage in jsonDataList[0].stage)
        {
            if (stage.isStageOpen == false)
            {
                return false;
            }
            foreach (SectionData section in stage.section)
            {
                if (section.isPrefect == false)
                {
                    return false;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Marks every stage and section of the first json open and perfect.
    /// </summary>
    public void OpenOverOne()
    {
        foreach (StageData stage in jsonDataList[0].stage)
        {
            stage.isStageOpen = true;

            foreach (SectionData section in stage.section)
            {

                section.isSectionOpen = true;
                section.isPrefect = true;

            }
        }
    }
}
