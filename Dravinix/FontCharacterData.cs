/*
 * Asset holding one block of text, edited in a text area of 20 to 80 lines.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "FontCharacterData.asset", menuName = "FontCharacterData", order = 2100)]
public class FontCharacterData : ScriptableObject
{
    [TextArea(20, 80)]
    public string Text = string.Empty;
}
