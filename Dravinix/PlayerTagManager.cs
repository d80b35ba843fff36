/*
 * Converts numeric player IDs to and from a short alphanumeric tag, and stores the tag in
 * PlayerPrefs. Encode writes the decimal ID with at least 9 digits and replaces each digit with
 * one of that digit's listed characters, chosen from its position and the ID. Decode maps each
 * character back to a digit and parses the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class PlayerTagManager
{
    static Dictionary<char, List<char>> EncodeArray = new Dictionary<char, List<char>>
    {
        {'0',new List<char>{'1','3','8','Z','C','V','U'}},
        {'1',new List<char>{'B','X','S','Q'}},
        {'2',new List<char>{'E','R','T'}},
        {'3',new List<char>{'K','Y','O'}},
        {'4',new List<char>{'4','2','0'}},
        {'5',new List<char>{'5','7'}},
        {'6',new List<char>{'6','9'}},
        {'7',new List<char>{'G','D','W','P'}},
        {'8',new List<char>{'F', 'N', 'A'}},
        {'9',new List<char>{'M','L'}},
    };

    public static int MaxLength = 9;

    public static int Decode(string playTag)
    {
        var charArray = playTag.ToCharArray();
        for (int i = 0; i < charArray.Length; i++)
        {
            foreach (var item in EncodeArray)
            {
                if (item.Value.Contains(charArray[i]))
                {
                    charArray[i] = item.Key;
                    // Each character maps to the first digit whose list contains it, matching
                    // case-sensitively. A character found in no list stays unchanged, which makes
                    // TryParse fail and leave id at 0.
                    break;
                }
            }
        }

        var str = new string(charArray);
        int id = 0;
        int.TryParse(str, out id);
        return id;
    }

    public static string Encode(int id)
    {
        string idStr = id.ToString();
        // IDs with 9 or more digits are used as they are, so the tag length grows with the ID.
        if (idStr.Length < MaxLength)
        {
            idStr = idStr.PadLeft(MaxLength, '0');
        }
        var charArray = new char[idStr.Length];
        for (int i = 0; i < idStr.Length; i++)
        {
            List<char> charList = EncodeArray[idStr[i]];
            // For example, id 5 pads to "000000005"; at i = 0 the digit '0' has 7 choices, and (0
            // + 7 + 5) % 7 = 5 selects the sixth one.
            int index = (i * 9 + 7 + id) % charList.Count;
            charArray[i] = (charList[index]);
        }
        return new string(charArray);
    }

    /// <summary>
    /// The tag kept on this device; empty when none is kept.
    /// </summary>
    public static string GetPlayerTag()
    {
        return UnityEngine.PlayerPrefs.GetString("PlayerTag", string.Empty);
    }

    public static void SavePlayerTag(string playerTag)
    {
        UnityEngine.PlayerPrefs.SetString("PlayerTag", playerTag);
        // Save writes the prefs to storage now rather than waiting for the application to quit.
        UnityEngine.PlayerPrefs.Save();
    }
}
