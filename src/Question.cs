/*
 * One entry in a section list. questionId must be set before Init, which finds the child widgets,
 * titles the entry and leaves its button disabled. ChangeQuestionImage and ChangeContentText then
 * read the section for questionId under UIManager's current stage and json ids. Pressing an
 * unlocked entry selects that section and switches to the game screen.
 */
using UnityEngine;
using UnityEngine.UI; 
public class Question : MonoBehaviour
{
    Text titleText;
    Text content;
    Image lockImage;
    Image prefectImage;
    Button questionBtn;
    [HideInInspector] public int questionId;
    public void Init()
    {
        titleText = transform.Find("TitleText").GetComponent<Text>();
        // A questionId of 3 gives the title "QUESTION.3".
        titleText.text = "QUESTION." + questionId;
        content = transform.Find("Conent").GetComponent<Text>();
        lockImage = transform.Find("LockImage").GetComponent<Image>();
        prefectImage = transform.Find("PrefectImage").GetComponent<Image>();
        questionBtn = GetComponent<Button>();
        questionBtn.onClick.AddListener(OnQuestionBtn);
        questionBtn.enabled = false;
    }
    public void OpenLock()
    {
        questionBtn.enabled = true;
        lockImage.gameObject.SetActive(false);
    }
    public void OpenPrefectImage()
    {
        prefectImage.gameObject.SetActive(true);
    }

    public void ChangeQuestionImage()
    {
        // A section that is not open shows the lock, hides the badge and disables the button; an
        // open one is unlocked. After that, the perfect badge is shown whenever the section is
        // marked isPrefect.
        if (!UIManager._instance.
            GetSection(questionId, UIManager._instance.CurrentStageId,UIManager._instance.CurrentJsonId).isSectionOpen)
        {
            lockImage.gameObject.SetActive(true);
            prefectImage.gameObject.SetActive(false);
            GetComponent<Button>().enabled = false;
        }
        else
        {
            OpenLock();
        }
        if (!UIManager._instance.GetSection(questionId, UIManager._instance.CurrentStageId,UIManager._instance.CurrentJsonId).isPrefect)
        {
            prefectImage.gameObject.SetActive(false);
            return;
        }
        OpenPrefectImage();
    }

    public void ChangeContentText()
    {
        content.text = UIManager._instance.GetSection(questionId, UIManager._instance.CurrentStageId, UIManager._instance.CurrentJsonId).sectionName;
    }

    public void OnQuestionBtn()
    {
        UIManager._instance.CurrentSectionId = questionId;
        UIManager._instance.OpenPanel(PanelName.GamePanel);
        UIManager._instance.OpenPanel(PanelName.QuestionPanel);
        // The first question also refreshes StageStrart's text before opening that panel, so it
        // shows the current stage.
        if(questionId == 1)
        {
            UIManager._instance.GetObj(PanelName.StageStrart).GetComponent<StageStrart>().ChangeAllText();
            UIManager._instance.OpenPanel(PanelName.StageStrart);
        }
        UIManager._instance.ClosePanel(PanelName.ShowSectionQuestionPanel);
        UIManager._instance.ClosePanel(PanelName.ChoiceLevelPanel);
    }

}
