/*
 * Replaces a Text's content, used as the key, with its localized value.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationText : MonoBehaviour
{
    void Start ()
    {
        string txt = GetComponent<Text>().text;
        GetComponent<Text>().text = LocalizationManager.GetInstance.GetValue(txt);
    }
}
