using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Wrong-answer panel: back to the picture, or the answer for a reward video.
/// </summary>
public class WrongPanel : MonoBehaviour
{
    Button closeBtn;
    Button answerBtn;
    void Start()
    {
        UIManager._instance.AddPanel(gameObject);
        closeBtn = transform.Find("bg/CloseBtn").GetComponent<Button>();
        answerBtn = transform.Find("bg/AnswerBtn").GetComponent<Button>();
        closeBtn.onClick.AddListener(OnCloseBtn);
        answerBtn.onClick.AddListener(OnAnswerBtn);
        gameObject.SetActive(false);
    }
    void OnCloseBtn()
    {
        gameObject.SetActive(false);
    }
    void OnAnswerBtn()
    {
        // Set before the video starts: OpenAnswer, run after the reward, opens SolvePanel only then.
        UIManager._instance.openAnswer = true;
        AdmobInterface.instance.ShowRewardVideo();
        gameObject.SetActive(false);
    }
}
