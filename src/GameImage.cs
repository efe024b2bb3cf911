/*
 * Runs the puzzle picture. Tapping places a red marker with an answer button beside it, and
 * pressing that button checks the marker against the current section's answer. Update calls
 * OnTouch every frame for panning and pinch zoom, while OnPointerClick handles single taps only.
 * isClick links the answer steps: OnAnswerBtn sets it and ShowResult clears it a second later, so
 * taps are ignored while a result is pending. Zoom and pan live in the transform itself and are
 * reset to scale 1 at the origin before each check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class GameImage : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// These are world-space drag samples. A zero last position means there is no previous sample,
    /// so the first moving frame only records a baseline.
    /// </summary>
    Vector3 tempStartPosition = Vector3.zero;
    Vector3 tempLastPosition = Vector3.zero;
    int useClick1 = 1;
    Transform redPointTrans;
    Button answerBtn;
    Button backBtn;
    GameObject resultEffect;
    bool isClick;

    #region 缩放部分
    bool isZoom;
    float DoubleTouchCurrDis = 0f;
    /// <summary>
    /// Finger distance from the previous pinch frame; zero means there is no baseline yet.
    /// </summary>
    float DoubleTouchLastDis = 0f;
    bool isDrag = false;
    #endregion
    // Start is called before the first frame update
    void Start()
    {
        redPointTrans = transform.Find("RedPoint");
        answerBtn = transform.Find("AnswerBtn").GetComponent<Button>();
        resultEffect = transform.Find("ResultEffect").gameObject;

        answerBtn.onClick.AddListener(OnAnswerBtn);

        CloseRedPoint();
        print(transform.position);
        resultEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// 关闭红点
    /// </summary>
    public void CloseRedPoint()
    {
        redPointTrans.gameObject.SetActive(false);
        answerBtn.gameObject.SetActive(false);
    }
    float timer;
    public void OnPointerClick(PointerEventData eventData)
    {   
       
        // Only a single touch that is not moving places the marker, and nothing happens while an
        // answer is being checked. A mouse click has touchCount 0, so it is ignored.
        if (!isClick&&Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase != TouchPhase.Moved)
            {

                Vector3 clickPostion = Camera.main.ScreenToWorldPoint(eventData.position);

                // The converted point is flattened to z 0 so the marker sits on the image plane.
                clickPostion.z = 0;

                redPointTrans.position = clickPostion;

                redPointTrans.gameObject.SetActive(true);


                // The button sits 75 units diagonally toward the centre from the marker, flipped
                // per quadrant, with its Text reset to identity rotation. A marker at local (120,
                // 80) puts the button at (45, 5). A marker on an axis falls to the last branch and
                // gets +75 on both.
                if (redPointTrans.localPosition.x > 0 && redPointTrans.localPosition.y > 0)
                {

                    answerBtn.transform.rotation = Quaternion.Euler(0, 180, 180);
                    answerBtn.transform.Find("Text").rotation = Quaternion.Euler(0, 0, 0);
                    answerBtn.transform.localPosition = new Vector3(redPointTrans.localPosition.x - 75, redPointTrans.localPosition.y - 75);
                }
                else if (redPointTrans.localPosition.x > 0 && redPointTrans.localPosition.y < 0)
                {
                    answerBtn.transform.rotation = Quaternion.Euler(180, 180, 180);
                    answerBtn.transform.Find("Text").rotation = Quaternion.Euler(0, 0, 0);
                    answerBtn.transform.localPosition = new Vector3(redPointTrans.localPosition.x - 75, redPointTrans.localPosition.y + 75);
                }
                else if (redPointTrans.localPosition.x < 0 && redPointTrans.localPosition.y > 0)
                {
                    answerBtn.transform.rotation = Quaternion.Euler(180, 180, 0);
                    answerBtn.transform.Find("Text").rotation = Quaternion.Euler(0, 0, 0);
                    answerBtn.transform.localPosition = new Vector3(redPointTrans.localPosition.x + 75, redPointTrans.localPosition.y - 75);
                }
                else
                {
                    answerBtn.transform.rotation = Quaternion.Euler(0, 180, 0);
                    answerBtn.transform.Find("Text").rotation = Quaternion.Euler(0, 0, 0);
                    answerBtn.transform.localPosition = new Vector3(redPointTrans.localPosition.x + 75, redPointTrans.localPosition.y + 75);
                }

                answerBtn.gameObject.SetActive(true);
            }
        }

    }


 
    private void Update()
    {
        OnTouch();
    }
    public void OnAnswerBtn()
    {
        isClick = true;
        answerBtn.gameObject.SetActive(false);
        resultEffect.transform.localPosition = redPointTrans.localPosition;
        resultEffect.SetActive(true);
        StartCoroutine(ShowResult());
    }

    IEnumerator ShowResult()
    {


        yield return new WaitForSeconds(1.0f);
        redPointTrans.gameObject.SetActive(false);
        resultEffect.SetActive(false);
        Vector2 answerPosition = new Vector2((float)UIManager._instance.currentSection.answer_x, (float)UIManager._instance.currentSection.answer_y);
        // Zoom and pan are undone before the check. The marker's local position is relative to
        // this image, so the reset leaves it unchanged.
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
        // A tap closer than 70 units counts as correct. Answer (100, 200) and marker (140, 230)
        // are 50 apart, so RigthtPanel opens; at 70 or more, NotPanel opens.
        if (Vector2.Distance(answerPosition, new Vector2(redPointTrans.localPosition.x, redPointTrans.localPosition.y)) < 70)
        {

            redPointTrans.localPosition = new Vector3(answerPosition.x, answerPosition.y, redPointTrans.localPosition.z);
            UIManager._instance.OpenPanel(PanelName.RigthtPanel);
        }
        else
        {

            UIManager._instance.OpenPanel(PanelName.NotPanel);
        }
        // isClick is cleared last, so new taps are accepted only after a result panel has been
        // opened.
        isClick = false;
    }
    public void ChangeImage()
    {
        // Resources.Load takes paths without extensions, so ".png" is removed: an illust of
        // "Stage1_2.png" loads "Texture/Image/illust/Stage1_2".
        string path = "Texture/Image/illust/" + UIManager._instance.currentStage.illust.Replace(".png", "");
        GetComponent<Image>().sprite = Resources.Load<Sprite>(path);
    }
    public void OnTouch()
    {

        Input.GetMouseButtonDown(0);
        // Returning here ensures every later GetTouch(0) has a touch to read.
        if (Input.touchCount == 0)
        {
            return;
        }
        Touch oneTouch = Input.GetTouch(0);
        if (oneTouch.phase == TouchPhase.Moved && Input.touchCount == 1)
        {
            isDrag = true;
            // Panning works only while zoomed in. The image moves by the world-space change
            // between this frame's pointer and the last one.
            if (transform.localScale.x > 1) {
                tempStartPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                if (tempLastPosition != Vector3.zero)
                {

                    Vector3 temp = tempStartPosition - tempLastPosition;
                    Vector3 v = new Vector3();
                    v.x = transform.position.x + temp.x;
                    v.y = transform.position.y + temp.y;
                    v.z = transform.position.z;
                    transform.position = v;

                    // Pan limits grow with zoom. At scale 2, x stays within ±300 and y within
                    // ±400; at scale 1.5, the limits are ±150 and ±200.
                    transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x, -300 * (transform.localScale.x - 1), 300 * (transform.localScale.x - 1)),
                   Mathf.Clamp(transform.localPosition.y, -400 * (transform.localScale.y - 1), 400 * (transform.localScale.y - 1)), transform.localPosition.z);
                    print(transform.position);
                }

                tempLastPosition = tempStartPosition;
            }
            
        }

        if (Input.touchCount == 2) //双指触碰屏幕
        {
            oneTouch = Input.GetTouch(0);
            if (oneTouch.phase == TouchPhase.Moved)
            {
                oneTouch = Input.GetTouch(1);
                if (oneTouch.phase == TouchPhase.Moved)
                {
                    isDrag = true;
                    //两指同时向前或向后移动执行缩放
                    Touch temp1 = Input.GetTouch(0);
                    Touch temp2 = Input.GetTouch(1);
                    DoubleTouchCurrDis = Vector2.Distance(temp1.position, temp2.position);
                    if (Mathf.Abs(DoubleTouchLastDis) > 0)
                    {
                        
                        // Every 100 pixels of change in finger distance changes scale by 1, so
                        // fingers moving from 200 to 250 apart add 0.5. Scale is then held between
                        // 1 and 2.5, and z scale is set to 0.
                        float temp = (DoubleTouchCurrDis - DoubleTouchLastDis) / 100;
                        transform.localScale += new Vector3(temp, temp, 0);
                        transform.localScale = new Vector3(Mathf.Clamp(transform.localScale.x, 1, 2.5f),
                        Mathf.Clamp(transform.localScale.y, 1, 2.5f), 0);
                        // When shrinking, v starts at zero. An axis still inside its new range
                        // snaps to 0, and an axis outside it snaps to the nearest edge.
                        Vector3 v = Vector3.zero;
                        if (temp < 0)
                        {
                            if (transform.localPosition.x < -300 * (transform.localScale.x - 1))
                            {
                                v.x = -300 * (transform.localScale.x - 1);
                            }
                            else if (transform.localPosition.x > 300 * (transform.localScale.x - 1))
                            {
                                v.x = 300 * (transform.localScale.x - 1);
                            }
                            if (transform.localPosition.y < -400 * (transform.localScale.y - 1))
                            {
                                v.y = -400 * (transform.localScale.y - 1);
                            }
                            else if (transform.localPosition.y > 400 * (transform.localScale.y - 1))
                            {
                                v.y = 400 * (transform.localScale.y - 1);
                            }
                            v.z = transform.localPosition.z;
                            transform.localPosition = v;
                        }
                      
                        if (transform.localScale == Vector3.one)
                        {
                            transform.localPosition = Vector3.zero;
                        }
                    }
                    DoubleTouchLastDis = DoubleTouchCurrDis;
                }
            }
        }
        oneTouch = Input.GetTouch(0);
        // Touch 0 ending resets the drag and pinch baselines for the next gesture; touch 1 ending
        // resets the pinch baseline, so a new second finger starts a new pinch.
        if (oneTouch.phase == TouchPhase.Ended)
        {
            tempLastPosition = Vector3.zero;
            DoubleTouchLastDis = 0;
            isDrag = false;
        }
        if (Input.touchCount == 2 && Input.GetTouch(1).phase == TouchPhase.Ended)
        {
            DoubleTouchLastDis = 0;
        }
    }



    public void ChangeClickWay()
    {
        redPointTrans.gameObject.SetActive(false);
        answerBtn.gameObject.SetActive(false);
        // Flips useClick1 between 0 and 1 after hiding the marker and answer button.
        if (useClick1 == 0)
        {
            useClick1 = 1;
        }
        else
        {
            useClick1 = 0;
        }
    }
}
