/*
 * Prompt that GamePanel opens when the section's hint is not flagged and isBuy is not 1. The see
 * button and OnShowAdsBtn both set UIManager's openHit flag. The see button then just closes the
 * prompt, while OnShowAdsBtn also asks AdmobInterface for a rewarded video.
 */
using UnityEngine;
using UnityEngine.UI;
public class IsHintPanel : MonoBehaviour
{
    Button seeBtn;

    Button closeBtn;
    // Start is called before the first frame update
    void Start()
    {
        UIManager._instance.AddPanel(gameObject);
        seeBtn = transform.Find("bg/IsHintBG/SeeBtn").GetComponent<Button>();
        closeBtn = transform.Find("bg/IsHintBG/CloseBtn").GetComponent<Button>();

        seeBtn.onClick.AddListener(OnSeeBtn);
        closeBtn.onClick.AddListener(OnCloseBtn);

        gameObject.SetActive(false);
    }

    void OnCloseBtn()
    {
        gameObject.SetActive(false);
    }

    public void OnShowAdsBtn()
    {
        UIManager._instance.openHit = true;
        AdmobInterface.instance.ShowRewardVideo();

    }
    void OnSeeBtn()
    {
        UIManager._instance.openHit = true;
   

        gameObject.SetActive(false);
    }
}
