using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Shows the current section's answer; its next button records the solve and moves on.
/// </summary>
public class SolvePanel : MonoBehaviour
{
    Text answerText;
    Image answerImage;
    Button nextBtn;
    void Start()
    {
        UIManager._instance.AddPanel(gameObject);
        answerText = transform.Find("bg/AnswerText").GetComponent<Text>();
        answerImage = transform.Find("bg/AnswerImage").GetComponent<Image>();
        nextBtn = transform.Find("bg/NextBtn").GetComponent<Button>();
        nextBtn.onClick.AddListener(OnNextBtn);
        gameObject.SetActive(false);
    }
    public void ChangeRightImageAndText()
    {
        answerText.text = UIManager._instance.currentSection.answer;
        // Stored with ".png" like the illustrations, which Resources.Load paths must not include.
        answerImage.sprite = Resources.Load<Sprite>("Texture/Image/illust/" + UIManager._instance.currentSection.answer_image.Replace(".png", ""));
    }
    void OnNextBtn()
    {
        // Only the first solve of a section marks it perfect and raises the count.
        if (!UIManager._instance.currentSection.isPrefect)
        {
            UIManager._instance.currentSection.isPrefect = true;
            UIManager._instance.GetObj(PanelName.ChoiceLevelPanel).GetComponent<ChoiceLevelPanel>().AddRigthNum();
        }
        // The setter rolls over into the next stage and chapter and shows StageStrart there.
        UIManager._instance.CurrentSectionId++;
        UIManager._instance.currentSection.isSectionOpen = true;
        UIManager._instance.Save();
        UIManager._instance.GetObj(PanelName.GamePanel).transform.Find("UI/GameImageMask/GameImage").GetComponent<GameImage>().CloseRedPoint();
        gameObject.SetActive(false);
        UIManager._instance.OpenPanel(PanelName.QuestionPanel);
    }
}
