/*
 * Settings popup opened from the game screen's config button. Start registers it, wires share,
 * music and close, and hides both the buy panel and itself. The music toggle mutes or restores
 * both UIManager audio sources and keeps this icon and the start screen's icon in step. The
 * language methods store the choice in PlayerPrefs and reload the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class ConfigPanel : MonoBehaviour
{
    Button shareBtn;
    Button musicBtn;
    Button closeBtn;

    GameObject buyPanel;
    GameObject ads;

    public Image music;
    public GameImage _GameIamge;
    // Start is called before the first frame update
    void Start()
    {
        UIManager._instance.AddPanel(gameObject);
        shareBtn = transform.Find("bg/IsConfigBG/ShareBtn").GetComponent<Button>();
        musicBtn = transform.Find("bg/IsConfigBG/MusicBtn").GetComponent<Button>();
        closeBtn = transform.Find("bg/IsConfigBG/CloseBtn").GetComponent<Button>();
        ads = transform.Find("AdBG").gameObject;
        buyPanel = transform.Find("BuyBG").gameObject;

        shareBtn.onClick.AddListener(OnShareBtn);
        musicBtn.onClick.AddListener(OnMusicBtn);
        closeBtn.onClick.AddListener(OnCloseBtn);
        buyPanel.SetActive(false);
        gameObject.SetActive(false);
    }
    void OnShareBtn()
    {
        UIManager._instance.Share();
        OnCloseBtn();
    }
    void OnMusicBtn()
    {
        // Either source being audible counts as on, so one press always leaves both sources at the
        // same volume, 0 or 1.
        if (UIManager._instance.audioSource.volume>0|| UIManager._instance.btnAudio.volume >0)
        {
            UIManager._instance.audioSource.volume = 0;
            UIManager._instance.btnAudio.volume = 0;

            MusicOff();
            UIManager._instance.GetObj(PanelName.StartGamePanel).GetComponent<StartGamePanel>().MusicOff();
        }
        else
        {
            UIManager._instance.audioSource.volume = 1;
            UIManager._instance.btnAudio.volume = 1;

            MusicOn();
            UIManager._instance.GetObj(PanelName.StartGamePanel).GetComponent<StartGamePanel>().MusicOn();
           
        }
    }
    public void MusicOn()
    {
        music.sprite = Resources.Load<Sprite>("Texture/play/btn_music_on");

    }
    public void MusicOff()
    {
        music.sprite = Resources.Load<Sprite>("Texture/play/btn_music_off");

    }
    void OnCloseBtn()
    {
        ClosePanel();
    }
    void OnBuyBtn()
    {

    }
    void ClosePanel()
    {
        gameObject.SetActive(false);
    }
    public void CloseAds()
    {
        ads.SetActive(false);
    }
    public void ChangeCn()
    {
        // The cached json list is emptied and both keys are written, one a file name and one a
        // short code, before the active scene is reloaded by name.
        GameDataManager.Instance.jsonDataList.Clear();
        PlayerPrefs.SetString("Language", "Chinese.txt");
        PlayerPrefs.SetString("language", "Cn");
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void ChangeEn()
    {
        GameDataManager.Instance.jsonDataList.Clear();
        PlayerPrefs.SetString("Language", "English.txt");
        PlayerPrefs.SetString("language", "En");
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void  OnChangeClickWay()
    {
        _GameIamge.ChangeClickWay();
        ClosePanel();
    }
}
