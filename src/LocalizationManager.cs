/*
 * Turns a key=value text file from StreamingAssets into a lookup table for UI strings. Init must
 * run first to pick the file name from a saved choice or the system language. Then the Read
 * coroutine loads the file, and only after that does GetValue return anything. State lives in one
 * lazily created shared instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

public class LocalizationManager
{
    public const string chinese = "Chinese.txt";
    public const string english = "English.txt";
    const string japanese = "Japanese.txt";
    const string russian = "Russian.txt";
    Dictionary<string, string> dic = new Dictionary<string, string>();

    public string language = null;

    private static LocalizationManager _instance = null;
	public static LocalizationManager GetInstance
    {
        get
        {
            if (_instance == null)
                _instance = new LocalizationManager();

            return _instance;
        }

    }
    /// <summary>
    /// 按系统语言返回语言文件：简体中文、英文、日文、俄文
    /// </summary>
    public static string GetLanguage ()
    {
        // ChineseTraditional is not matched here and falls through to English, like any language
        // not listed.
        if (Application.systemLanguage == SystemLanguage.Chinese )
        {
            return chinese;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            return chinese;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            return japanese;
        }
        else if (Application.systemLanguage == SystemLanguage.Russian)
        {
            return russian;
        }

        return english;
    }
    public void Init ()
    {
        dic.Clear();
        // PlayerPrefs.GetString returns an empty string for an unknown key, so an unsaved choice
        // falls back to the system language.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("Language")))
        {
            language = GetLanguage();
        }
        else
        {
            language = PlayerPrefs.GetString("Language");
        }
        Debug.Log(language);
    }

    public string GetValue (string key) 
    {
        if (!dic.ContainsKey(key))
        {
            return null;
        }
        string value = null;
        dic.TryGetValue(key, out value);
        return value;
    }

    public IEnumerator  Read ()
    {
        UnityWebRequest request = UnityWebRequest.Get(Application.streamingAssetsPath + "/" + language);
        yield return request.SendWebRequest();
        string[] lines = request.downloadHandler.text.Split('\n');
        request.Dispose();
  
        foreach (string line in lines)
        {
            if (line == null)
            {
                continue;
            }
            // A line such as start=Begin gives key start and value Begin; lines without '=' are
            // skipped, and a value stops at any second '='.
            string[] keys = line.Split('=');
            if (keys.Length < 2)
            {
                continue;
            }
            // The first line with a given key wins; later duplicates are ignored, and Read adds to
            // the table without clearing it.
            if (!dic.ContainsKey(keys[0]))
            {
                dic.Add(keys[0], keys[1].ToString());
            }
        }
    }
}
