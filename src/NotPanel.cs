/*
 * Result popup opened by GameImage when a tap misses the answer. Each time it is enabled, it
 * requests an interstitial unless isBuy is 1. Closing it opens WrongPanel, and CloseADS only hides
 * the Ad child.
 */
using UnityEngine;
using UnityEngine.UI;
public class NotPanel : MonoBehaviour
{
    Button closeBtn;
    GameObject ad;
    // Start is called before the first frame update
    void Start()
    {
        UIManager._instance.AddPanel(gameObject);
        closeBtn = transform.Find("CloseBtn").GetComponent<Button>();
        ad = transform.Find("Ad").gameObject;
        closeBtn.onClick.AddListener(OnCloseBtn);
        gameObject.SetActive(false);
    }
    public void OnEnable()
    {
        if(UIManager._instance.isBuy != 1)
        {
            AdmobInterface.instance.ShowInterstitialIE();
        }
        
    }
    void OnCloseBtn()
    {

        UIManager._instance.OpenPanel(PanelName.WrongPanel);
        gameObject.SetActive(false);
    }

    public void CloseADS()
    {
        ad.SetActive(false);
    }
}
