/*
 * Review prompt whose two buttons both close it. The review button calls UIManager.Comment only
 * while isShow is 0, then stores isShow as 1 in PlayerPrefs under PersonData.isShow. Later presses
 * then just close the prompt.
 */
using UnityEngine;
using UnityEngine.UI;
public class ReviewPanel : MonoBehaviour
{
    Button noThanksBtn;
    Button reviewBtn;
    int num;
    // Start is called before the first frame update
    void Start()
    {
        UIManager._instance.AddPanel(gameObject);
        noThanksBtn = transform.Find("bg/NoThanksBtn").GetComponent<Button>();
        reviewBtn = transform.Find("bg/ReviewBtn").GetComponent<Button>();
        noThanksBtn.onClick.AddListener(OnNoThanksBtn);
        reviewBtn.onClick.AddListener(OnReviewBtn);
        gameObject.SetActive(false);
    }

    void OnNoThanksBtn()
    {
        gameObject.SetActive(false);
    }
    void OnReviewBtn()
    {
        if (UIManager._instance.isShow == 0)
        {
            UIManager._instance.Comment();
            UIManager._instance.isShow = 1;
            PlayerPrefs.SetInt(PersonData.isShow, UIManager._instance.isShow);
        }
        gameObject.SetActive(false);
    }
}
