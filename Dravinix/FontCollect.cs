/*
 * Records which characters were shown for each font name, style and size. The record is kept as
 * JSON in a per-language file under the persistent data path. Awake loads any earlier file into a
 * three-level dictionary and subscribes to the CollectFont message. Each message merges its text
 * into that dictionary, and on quit the whole dictionary is written back.
 */
using UnityEngine;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using MiniJSON;
using System.Linq;

public class FontCollect : MonoSingleton<FontCollect>
{
    private StreamWriter sw;
    private StreamReader sr;
    /// <summary>
    /// Created on first use. File.CreateText overwrites the file, and here it is touched only at
    /// quit, after Init has already read the old content.
    /// </summary>
    private StreamWriter SW
    {
        get
        {
            if (sw == null)
            {
                string fileName = "FontCollect_" + LanguageManager.inst.Language + ".txt";
                sw = File.CreateText(Path.Combine(Application.persistentDataPath, fileName));
            }
            return sw;
        }
    }
    /// <summary>
    /// Returns null when no file exists for the current language, so Init skips loading.
    /// </summary>
    private StreamReader SR
    {
        get
        {
            if (sr == null)
            {                
                string fileName = "FontCollect_" + LanguageManager.inst.Language + ".txt";
                if (File.Exists(Path.Combine(Application.persistentDataPath, fileName)))
                {
                    sr = File.OpenText(Path.Combine(Application.persistentDataPath, fileName));
                }
                else
                {
                    return null;
                }
            }
            return sr;
        }
    }
    /// <summary>
    /// Keyed by font name, then FontStyle name, then font size as a string. The innermost value
    /// holds the collected characters.
    /// </summary>
    private Dictionary<string, Dictionary<string, Dictionary<string, string>>> textDict = new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();
    /// <summary>
    /// Matches strings made only of digits, including the empty string.
    /// </summary>
    private Regex reg = new Regex("^[0-9]*$");
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Messenger<Font, string, int, FontStyle>.AddListener("CollectFont", CollectFont);
        Init();
    }

    void Init()
    {
        if (SR != null)
        {
            // Expects JSON with the same three nesting levels. Values at the innermost level are
            // kept as strings.
            string str = SR.ReadToEnd();
            Debug.Log(str);
            Dictionary<string, object> dict = Json.Deserialize(str) as Dictionary<string, object>;
            if (dict != null)
            {
                   
                foreach (var pair in dict)
                {                    
                    Dictionary<string, object> data = pair.Value as Dictionary<string, object>;
                    Dictionary<string, Dictionary<string, string>> tmpStyleDict = new Dictionary<string, Dictionary<string, string>>();
                    foreach (var pair1 in data)
                    {
                        Dictionary<string, string> tmpdict = new Dictionary<string, string>();
                        Dictionary<string, object> data1 = pair1.Value as Dictionary<string, object>;
                        foreach (var pair2 in data1)
                        {
                            tmpdict.Add(pair2.Key, pair2.Value.ToString());
                        }
                        tmpStyleDict.Add(pair1.Key, tmpdict);
                    }
                    textDict.Add(pair.Key, tmpStyleDict);
                }
            }
            SR.Close();
        }
    }

    private void CollectFont(Font font, string text, int fontSize, FontStyle fontStyle)
    {
        text = text.Replace("\r\n", string.Empty).Replace("\n", string.Empty);
        // Digit-only text gets all ten digits appended, so a label showing 42 records 0 through 9.
        if (reg.IsMatch(text))
        {
            text = text + "0123456789";
        }
        if (textDict.ContainsKey(font.name))
        {
            Dictionary<string, Dictionary<string, string>> styleDict = textDict[font.name];
            if (styleDict.ContainsKey(fontStyle.ToString()))
            {
                Dictionary<string, string> dict = styleDict[fontStyle.ToString()];
                if (dict.ContainsKey(fontSize.ToString()))
                {
                    string value = dict[fontSize.ToString()];
                    value = value + text;
                    // Distinct keeps the first occurrence of each character in order: abc plus cad
                    // becomes abcd. New entries are stored without this step, so they can hold
                    // repeats.
                    value = new string(value.Distinct().ToArray());
                    dict[fontSize.ToString()] = value;
                }
                else
                {
                    dict.Add(fontSize.ToString(), text);
                }
            }
            else
            {
                styleDict.Add(fontStyle.ToString(), new Dictionary<string, string>() { { fontSize.ToString(), text } });
            }
        }
        else
        {
            Dictionary<string, Dictionary<string, string>> tmpStyleDict = new Dictionary<string, Dictionary<string, string>>();
            tmpStyleDict.Add(fontStyle.ToString(), new Dictionary<string, string>() { { fontSize.ToString(), text } });
            textDict.Add(font.name, tmpStyleDict);
        }
    }

    void OnApplicationQuit()
    {
        // Serialises the whole dictionary as one line, replacing the file's previous content.
        SW.WriteLine(Json.Serialize(textDict));
        SW.Flush();
    }
    public override void Release()
    {
        Messenger<Font, string, int, FontStyle>.RemoveListener("CollectFont", CollectFont);
    }
}
