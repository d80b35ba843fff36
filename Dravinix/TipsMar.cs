using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Short messages shown over the pages for ShowTime seconds, under PageMgr.TextTipParent (or
/// UIParent). The text is a language key or text ready to show.
/// </summary>
public class TipsMar : MonoSingleton<TipsMar>
{
    public float ShowTime = 2f;

    public void Create(string text, TipsType type = TipsType.Common)
    {
        var tip = new GameObject("Tips_" + type);
        tip.transform.SetParent(PageMgr.TextTipParent != null ? PageMgr.TextTipParent : PageMgr.UIParent, false);
        tip.AddComponent<Text>().text = LanguageManager.ContainsKey(text) ? LanguageManager.GetValue(text) : text;
        Destroy(tip, ShowTime);
    }
}
