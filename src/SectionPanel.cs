using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// The chosen chapter's stages, one button each, locked while the stage is not open.
/// </summary>
public class SectionPanel : MonoBehaviour
{
    Transform contentTrans;
    GameObject stageBtnObj;
    void Start()
    {
        UIManager._instance.AddPanel(gameObject);
        contentTrans = transform.Find("Content");
        stageBtnObj = Resources.Load<GameObject>("Prefab/StageBtn");
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Rebuilt on every opening for the current chapter. OnEnable runs before Start on the first
    /// activation, when there is nothing to list yet.
    /// </summary>
    private void OnEnable()
    {
        if (contentTrans == null)
        {
            return;
        }
        for (int i = contentTrans.childCount - 1; i >= 0; i--)
        {
            Destroy(contentTrans.GetChild(i).gameObject);
        }
        foreach (StageData stage in UIManager._instance.currentJson.stage)
        {
            GameObject obj = Instantiate(stageBtnObj, contentTrans, false);
            obj.name = "StageBtn" + stage.stageId;
            obj.transform.Find("Text").GetComponent<Text>().text = stage.stageName;
            Button stageBtn = obj.GetComponent<Button>();
            stageBtn.enabled = stage.isStageOpen;
            int stageId = stage.stageId;
            stageBtn.onClick.AddListener(() => OnStageBtn(stageId));
        }
    }
    void OnStageBtn(int stageId)
    {
        UIManager._instance.CurrentStageId = stageId;
        gameObject.SetActive(false);
        // With the chapter list hidden, ChoiceLevelPanel's Back returns to it from the questions.
        UIManager._instance.GetObj(PanelName.ChoiceLevelPanel).GetComponent<ChoiceLevelPanel>().stageScrollView.SetActive(false);
        UIManager._instance.OpenPanel(PanelName.ShowSectionQuestionPanel);
    }
}
