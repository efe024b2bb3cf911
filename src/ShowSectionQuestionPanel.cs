using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// The four questions of the current stage, refreshed on every opening.
/// </summary>
public class ShowSectionQuestionPanel : MonoBehaviour
{
    List<Question> questionList;
    void Start()
    {
        UIManager._instance.AddPanel(gameObject);
        Transform contentTrans = transform.Find("Content");
        GameObject questionObj = Resources.Load<GameObject>("Prefab/Question");
        questionList = new List<Question>();
        for (int i = 1; i <= 4; i++)
        {
            GameObject obj = Instantiate(questionObj, contentTrans, false);
            obj.name = "Question" + i;
            Question question = obj.GetComponent<Question>();
            question.questionId = i;
            question.Init();
            questionList.Add(question);
        }
        gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        // questionList is null until Start creates it, so the first enable skips the refresh.
        if (questionList == null)
        {
            return;
        }
        foreach (Question item in questionList)
        {
            item.ChangeContentText();
            item.ChangeQuestionImage();
        }
    }
}
