/*
 * Popup showing the current section's hint. Start registers and hides it, and ChanegeHintInfo must
 * run after Start because it writes to the Text found there.
 */
using UnityEngine;
using UnityEngine.UI;
public class HintPanel : MonoBehaviour
{
    Text hintText;
    Button closeBtn;
    private void Start()
    {
        UIManager._instance.AddPanel(gameObject);
        hintText = transform.Find("bg/HintBg/ShowTextBG/HintText").GetComponent<Text>();
        closeBtn = transform.Find("bg/HintBg/ShowTextBG/CloseBtn").GetComponent<Button>();
        closeBtn.onClick.AddListener(OnCloseBtn);
        gameObject.SetActive(false);
    }

    public void ChanegeHintInfo()
    {
        hintText.text = UIManager._instance.currentSection.hint;
    }

    void OnCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
