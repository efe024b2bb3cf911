/*
 * Replaces plain spaces in the attached Text with non-breaking spaces whenever its vertices are
 * marked dirty.
 */
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(Text))]
public class TextHelp : MonoBehaviour
{
    public static readonly string no_breaking_space = "\u00A0";
    protected Text mytext;
    void Start()
    {
        mytext = GetComponent<Text>();
        mytext.RegisterDirtyVerticesCallback(SetMyText);
    }
    public void SetMyText()
    {
        // Assigning text re-dirties the Text and re-enters this callback. The check stops that
        // once no plain space remains.
        if (mytext.text.Contains(" "))
        {
            mytext.text = mytext.text.Replace(" ", no_breaking_space);
        }
    }
}
