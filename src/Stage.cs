using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// One chapter entry in the level list. ChoiceLevelPanel names it Stage1..StageN, so its chapter
/// (json) id follows the name; Init must run after the name is set.
/// </summary>
public class Stage : MonoBehaviour
{
    Text titleText;
    Text numText;
    Image lockImage;
    Button stageBtn;
    int jsonId;
    public void Init()
    {
        jsonId = int.Parse(name.Replace("Stage", ""));
        titleText = transform.Find("TitleText").GetComponent<Text>();
        titleText.text = "STAGE." + jsonId;
        numText = transform.Find("NumText").GetComponent<Text>();
        lockImage = transform.Find("LockImage").GetComponent<Image>();
        stageBtn = GetComponent<Button>();
        stageBtn.onClick.AddListener(OnStageBtn);
    }
    /// <summary>
    /// Locked until the chapter's first stage is open; the count is its perfect sections out of
    /// four per stage.
    /// </summary>
    public void UpdateAllInfo()
    {
        JsonData json = UIManager._instance.GetJsonInfo(jsonId);
        int sectionNum = UIManager._instance.GetSectionNum(jsonId);
        int num = 0;
        foreach (StageData stage in json.stage)
        {
            foreach (SectionData section in stage.section)
            {
                if (stage.stageId <= sectionNum && section.isPrefect)
                {
                    num++;
                }
            }
        }
        numText.text = $"{num}/{sectionNum * 4}";
        bool open = json.stage[0].isStageOpen;
        stageBtn.enabled = open;
        lockImage.gameObject.SetActive(!open);
    }
    void OnStageBtn()
    {
        UIManager._instance.CurrentJsonId = jsonId;
        UIManager._instance.OpenPanel(PanelName.SectionPanel);
    }
}
