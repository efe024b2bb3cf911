/*
 * Game screen toolbar. Start registers the panel, binds the back, hint, question and config
 * buttons, and hides it; the handlers open other panels through UIManager. ChangeImage forwards to
 * the GameImage child so the picture follows the current stage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class GamePanel : MonoBehaviour
{

    Button backBtn;
    Button hintBtn;
    Button questionBtn;
    Button configBtn;



    GameImage gameImage;
    // Start is called before the first frame update


    void Start()
    {
        //注册
        UIManager._instance.AddPanel(gameObject);

        backBtn = transform.Find("UI/BackBtn").GetComponent<Button>();
        hintBtn = transform.Find("UI/HintBtn").GetComponent<Button>();
        questionBtn = transform.Find("UI/QuestionBtn").GetComponent<Button>();
        configBtn = transform.Find("UI/ConfigBtn").GetComponent<Button>();
        gameImage = transform.Find("UI/GameImageMask/GameImage").GetComponent<GameImage>();
        backBtn.onClick.AddListener(OnBackBtn);
        hintBtn.onClick.AddListener(OnHintBtn);
        questionBtn.onClick.AddListener(OnQuestionBtn);
        configBtn.onClick.AddListener(OnConfigBtn);

        gameObject.SetActive(false);
    }
    public void OnBackBtn()
    {
        UIManager._instance.OpenPanel(PanelName.ChoiceLevelPanel);
        // The marker and answer button are hidden before leaving, so they are not still shown when
        // this panel opens again.
        gameImage.GetComponent<GameImage>().CloseRedPoint();
        gameObject.SetActive(false);
    }
    public void OnHintBtn()
    {
        // The hint opens directly when the current section is marked isHint or isBuy is 1;
        // otherwise IsHintPanel is shown first.
        if (UIManager._instance.currentSection.isHint || UIManager._instance.isBuy == 1)
        {
            UIManager._instance.OpenPanel(PanelName.HintPanel);
        }
        else
        {
            UIManager._instance.OpenPanel(PanelName.IsHintPanel);
        }

    }

    public void OnQuestionBtn()
    {
        UIManager._instance.OpenPanel(PanelName.QuestionPanel);
    }

    public void OnConfigBtn()
    {
        UIManager._instance.OpenPanel(PanelName.ConfigPanel);
    }

    public void ChangeImage()
    {
        gameImage.ChangeImage();
    }
}
