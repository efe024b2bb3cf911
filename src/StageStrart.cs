/*
 * Stage introduction panel. Start registers it with UIManager, caches its children, wires the
 * close button and hides the panel. ChangeAllText and ChangeStageStartImage read UIManager's
 * current stage and chapter id, so they need Start done and those values set. Closing only hides
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Stage introduction: the current stage's name over the current chapter's picture.
/// </summary>
public class StageStrart : MonoBehaviour
{
    Text stageNameText;
    Image stageImage;
    Button closeBtn;
    void Start()
    {
        UIManager._instance.AddPanel(gameObject);
        stageNameText = transform.Find("bg/StageNameText").GetComponent<Text>();
        stageImage = transform.Find("bg/StageImage").GetComponent<Image>();
        closeBtn = transform.Find("bg/CloseBtn").GetComponent<Button>();
        closeBtn.onClick.AddListener(OnCloseBtn);
        gameObject.SetActive(false);
    }
    public void ChangeAllText()
    {
        stageNameText.text = UIManager._instance.currentStage.stageName;
    }
    public void ChangeStageStartImage()
    {
        // The chapter id is appended to the path, so chapter 3 loads
        // Texture/Image/chapter/Chapter3.
        stageImage.sprite = Resources.Load<Sprite>("Texture/Image/chapter/Chapter" + UIManager._instance.CurrentJsonId);
    }
    void OnCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
