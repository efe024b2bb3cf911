/*
 * Registers its GameObject with UIManager, starts hidden, and hides itself again when the button
 * at bg/CloseBtn is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ad2Panel : MonoBehaviour
{
    Button closeBtn;

    void Start()
    {
        UIManager._instance.AddPanel(gameObject);
        closeBtn = transform.Find("bg/CloseBtn").GetComponent<Button>();
        closeBtn.onClick.AddListener(OnCloseBtn);
        gameObject.SetActive(false);
    }

    void OnCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
