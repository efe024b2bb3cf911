using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// The first screen: its start button leads to the level list, and its music icon follows ConfigPanel.
/// </summary>
public class StartGamePanel : MonoBehaviour
{
    Button startBtn;
    Image music;
    void Start()
    {
        UIManager._instance.AddPanel(gameObject);
        startBtn = transform.Find("StartBtn").GetComponent<Button>();
        music = transform.Find("MusicImage").GetComponent<Image>();
        startBtn.onClick.AddListener(OnStartBtn);
        // The level list opens only from here, so it stays hidden behind the first screen.
        UIManager._instance.ClosePanel(PanelName.ChoiceLevelPanel);
    }
    void OnStartBtn()
    {
        UIManager._instance.OpenPanel(PanelName.ChoiceLevelPanel);
        gameObject.SetActive(false);
    }
    public void MusicOn()
    {
        music.sprite = Resources.Load<Sprite>("Texture/play/btn_music_on");
    }
    public void MusicOff()
    {
        music.sprite = Resources.Load<Sprite>("Texture/play/btn_music_off");
    }
}
