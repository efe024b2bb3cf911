/*
 * Lists the four sections of the current stage with their questions, showing answers only for
 * sections before the current one. The list is rebuilt from UIManager data each time the panel is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogPanel : MonoBehaviour
{
    public GameObject textPrefab;
    private GameObject[] gameObjects = new GameObject[4];
    public Transform content;

    Button closeBtn;


    void Start()
    {
        UIManager._instance.AddPanel(gameObject);
        closeBtn = transform.Find("bg/ShowTextBG/CloseBtn").GetComponent<Button>();
        closeBtn.onClick.AddListener(OnCloseBtn);

        gameObject.SetActive(false);
    }
    void Init()
    {
        // The four entries are created together, so a filled first slot means a previous build
        // whose entries must be destroyed before rebuilding.
        if (gameObjects[0]!= null)
        {
            for (int i = 0; i < 4; i++)
            {
                Destroy(gameObjects[i]);
            }
        }
        // Assumes the current stage has at least four sections.
        for (int i = 0; i < 4; i++)
        {
            GameObject text = Instantiate(textPrefab,content,false);
            text.GetComponent<Text>().text = string.Format("{0}:{1} {2}\n（{3}）\n", i + 1, UIManager._instance.currentStage.section[i].sectionName, UIManager._instance.currentStage.section[i].question, UIManager._instance.currentStage.section[i].answer);
            gameObjects[i] = text;
        }
        Hide();
    }
    private void OnEnable()
    {
        Init();
    }

    void Hide ()
    {
        for (int i = 0; i < 4; i++)
        {
            gameObjects[i].SetActive(true);

        }
        // With CurrentSectionId 2, entry 1 shows its answer, entry 2 shows only name and question,
        // and entries 3 and 4 are hidden.
        for (int i = 0; i < 4; i++)
        {
            if (i > UIManager._instance.CurrentSectionId - 1)
            {
                gameObjects[i].SetActive(false);
            }
            if (i == UIManager._instance.CurrentSectionId -1)
            {
                gameObjects[i].GetComponent<Text>().text = string.Format("{0}:{1} {2}", i + 1, UIManager._instance.currentStage.section[i].sectionName, UIManager._instance.currentStage.section[i].question);
            }
            
        }
    }

    void OnCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
