/*
 * Popup showing the current section's name and question text. Start registers and hides it, and
 * ChangeInfo fills it from UIManager's CurrentSectionId and currentSection.
 */
using UnityEngine;
using UnityEngine.UI;
public class QuestionPanel : MonoBehaviour
{
    Text questionText;
    Text titleText;
    Button closeBtn;
    string str;
    private void Start()
    {
        UIManager._instance.AddPanel(gameObject);
        questionText = transform.Find("bg/ShowTextBG/ShowText/Viewport/Content/QuestionText").GetComponent<Text>();
        titleText = transform.Find("bg/ShowTextBG/TitleText").GetComponent<Text>();
        closeBtn = transform.Find("bg/ShowTextBG/CloseBtn").GetComponent<Button>();
        closeBtn.onClick.AddListener(OnCloseBtn);
        gameObject.SetActive(false);
    }
   
    public void ChangeInfo()
    {
        // The title is the id, a dot and the section name: id 12 and name Key give "12.Key".
        if (UIManager._instance.CurrentSectionId > 10)
        {
            titleText.text = UIManager._instance.CurrentSectionId.ToString() + "." + UIManager._instance.currentSection.sectionName;
        }
        else
        {
            titleText.text = UIManager._instance.CurrentSectionId + "." + UIManager._instance.currentSection.sectionName;
        }
        questionText.text = UIManager._instance.currentSection.question;
    }


    void OnCloseBtn()
    {
        gameObject.SetActive(false);
    }

}
