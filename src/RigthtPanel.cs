/*
 * Result popup opened by GameImage when a tap lands on the answer; closing it opens SolvePanel.
 */
using UnityEngine;
using UnityEngine.UI; 
public class RigthtPanel : MonoBehaviour
{
    Button closeBtn;
    GameObject ad;
    public int AdOnSuccess;
    // Start is called before the first frame update
    void Start()
    {
        UIManager._instance.AddPanel(gameObject);
        closeBtn = transform.Find("CloseBtn").GetComponent<Button>();
        ad = transform.Find("AdBG").gameObject;
        closeBtn.onClick.AddListener(OnCloseBtn);
        gameObject.SetActive(false);
    }
    void OnCloseBtn()
    {
        if(UIManager._instance.isBuy != 1)
        {
            // Random.Range with int arguments excludes 9, giving 1 to 8. An interstitial is
            // therefore requested on about one close in eight when isBuy is not 1.
            if (Random.Range(1, 9) >= 8)
            {
                AdmobInterface.instance.ShowInterstitialIE();
            }
        }
        UIManager._instance.OpenPanel(PanelName.SolvePanel);
        gameObject.SetActive(false);
    }
    public void CloseADS()
    {
        ad.SetActive(false);
    }
}
