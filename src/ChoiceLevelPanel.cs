/*
 * Builds the stage-selection screen and its "done/total" progress label. Start registers the panel
 * and creates one Stage prefab per configured stage under the scroll view content. The total comes
 * from the stage config, the done count comes from sections marked perfect in the json data, and
 * AddRigthNum raises the count later. OnEnable shows the scroll view again and refreshes every
 * built Stage each time the panel reopens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChoiceLevelPanel : MonoBehaviour
{
    Transform contentTrans;
    GameObject stageObj;
    Button backBtn;
    [HideInInspector] public int rightNum;
    int allRightNum;
    Text showRightNumText;
    [HideInInspector] public GameObject stageScrollView;
    [HideInInspector] public List<Stage> stageList;
    // Start is called before the first frame update
    void Start()
    {
        //注册
        UIManager._instance.AddPanel(gameObject);
        backBtn = transform.Find("BackBtn").GetComponent<Button>();
        backBtn.onClick.AddListener(OnBackBtn);
        contentTrans = transform.Find("Stage Scroll View/Viewport/Content");
        showRightNumText = transform.Find("RigthtNum/RightNumText").GetComponent<Text>();
        stageObj = Resources.Load<GameObject>("Prefab/Stage");
        stageList = new List<Stage>();
        // AllRightNumber must run before Init, because Init ends with ChangeRightNum, which prints
        // allRightNum.
        AllRightNumber();
        Init();
    }
    private void OnEnable()
    {
        // OnEnable can run before Start on first activation, so the scroll view is found lazily
        // here and stageList may still be null.
        if (stageScrollView == null)
        {
            stageScrollView = transform.Find("Stage Scroll View").gameObject;
        }
        stageScrollView.SetActive(true);
        if (stageList != null)
        {
            foreach (Stage item in stageList)
            {
                item.UpdateAllInfo();
            }
        }
    }
    /// <summary>
    /// 计算所有的section数量
    /// </summary>
    public void AllRightNumber()
    {
        foreach (var item in UIManager._instance.stageconfig.stage)
        {
            if (item.stageId <= UIManager._instance.stageconfig.stageNum)
            {
                // Only stages within stageNum count, and each adds four times its sectionNum: a
                // stage with sectionNum 10 adds 40. The sum adds onto allRightNum without
                // resetting it, so this runs once.
                allRightNum += item.sectionNum * 4;
            }
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < UIManager._instance.stageconfig.stageNum; i++)
        {
            GameObject obj = Instantiate(stageObj);
            obj.name = "Stage" + (i + 1);
            // worldPositionStays false keeps the prefab's own layout values under the content.
            // Names are 1-based, so i = 0 gives "Stage1".
            obj.transform.SetParent(contentTrans, false);
            Stage stage =obj.GetComponent< Stage>();
            stage.Init();
            stage.UpdateAllInfo();
            stageList.Add(stage);
        }

        for (int i = 0; i < UIManager._instance.jsonDataList.Count; i++)
        {
            for (int j = 0; j < UIManager._instance.jsonDataList[i].stage.Count; j++)
            {
                for (int k = 0; k < UIManager._instance.jsonDataList[i].stage[j].section.Count; k++)
                {
                    // Each section adds one when it is marked perfect and its stage's stageId does
                    // not exceed GetSectionNum(i + 1) for that json entry.
                    if (UIManager._instance.jsonDataList[i].stage[j].stageId<= UIManager._instance.GetSectionNum(i + 1) && UIManager._instance.jsonDataList[i].stage[j].section[k].isPrefect)
                    {
                        rightNum++;
                    }
                }
            }
        }
        ChangeRightNum();
    }
    void OnBackBtn()
    {
        // If the section panel is hidden and a question list is open, back only closes that list
        // and brings the stage scroll view back. Otherwise it leaves for the start screen.
        if (!UIManager._instance.GetObj(PanelName.SectionPanel).activeInHierarchy && UIManager._instance.GetObj(PanelName.ShowSectionQuestionPanel).activeInHierarchy)
        {
            stageScrollView.SetActive(true);
            UIManager._instance.ClosePanel(PanelName.ShowSectionQuestionPanel);
        }
        else
        {
            UIManager._instance.ClosePanel(PanelName.SectionPanel);
            UIManager._instance.OpenPanel(PanelName.StartGamePanel);
            gameObject.SetActive(false);
        }

    }
    public void AddRigthNum()
    {
        rightNum++;
        ChangeRightNum();
    }
    public void ChangeRightNum()
    {
        showRightNumText.text = $"{rightNum}/{allRightNum}";
    }
}
