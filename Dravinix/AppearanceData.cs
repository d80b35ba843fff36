/*
 * Holds a project asset of color and range tables, keyed either by a style name or by an integer
 * index, all built through UIDataUtils. EngineColor, EngineAlpha and ColorAnim share the same four
 * string keys, so a key added to one of them and not the others leaves the tables out of step.
 * ColorSmokeColor is indexed separately by number.
 */
using UnityEngine;
using Dravinix;

/// <summary>
/// Adds a Create menu entry that makes this asset under the given default file name, using the same
/// order value as ACTModeOpenTimeData.
/// </summary>
[CreateAssetMenu(fileName = "AppearanceData.asset", menuName = "AppearanceData", order = 2100)]
public class AppearanceData : ScriptableObject
{
    /// <summary>
    /// Each color comes from UIDataUtils.ConvertColor with four numbers, and the last one differs
    /// per key.
    /// </summary>
    public StringColorDictionary EngineColor = new StringColorDictionary()
    {
        { "Agility", UIDataUtils.ConvertColor(38.6f, 85.2f, 131.3f, 90) },
        { "Defense" , UIDataUtils.ConvertColor(183.8f, 124, 68.9f, 70)},
        { "Attack" , UIDataUtils.ConvertColor(211.9f, 74.6f, 51.4f, 80)},
        { "Blance" , UIDataUtils.ConvertColor(195,108,193, 80)},
    };
    /// <summary>
    /// All four entries hold the same pair, with both parts scaled by UIDataUtils.CX.
    /// </summary>
    public StringVector2Dictionary EngineAlpha = new StringVector2Dictionary()
    {
        {"Agility", new Vector2(40 * UIDataUtils.CX, 140 * UIDataUtils.CX)},
        {"Defense", new Vector2(40 * UIDataUtils.CX, 140 * UIDataUtils.CX)},
        {"Attack", new Vector2(40 * UIDataUtils.CX, 140 * UIDataUtils.CX)},
        {"Blance", new Vector2(40 * UIDataUtils.CX, 140 * UIDataUtils.CX)},
    };

    /// <summary>
    /// Keys run from 0 to 12 without gaps, and every entry passes 102 as its last argument.
    /// </summary>
    public IntColorDictionary ColorSmokeColor = new IntColorDictionary()
    {
        {0,UIDataUtils.ConvertColor(140,188,102,102)},
        {1,UIDataUtils.ConvertColor(230,230,25,102)},
        {2,UIDataUtils.ConvertColor(20,230,20,102)},
        {3,UIDataUtils.ConvertColor(95,159,159,102)},
        {4,UIDataUtils.ConvertColor(0,102,255,102)},
        {5,UIDataUtils.ConvertColor(128,128,128,102)},
        {6,UIDataUtils.ConvertColor(15,15,15,102)},
        {7,UIDataUtils.ConvertColor(234,234,234,102)},
        {8,UIDataUtils.ConvertColor(128,64,0,102)},
        {9,UIDataUtils.ConvertColor(240,23,23,102)},
        {10,UIDataUtils.ConvertColor(255,102,0,102)},
        {11,UIDataUtils.ConvertColor(153,50,205,102)},
        {12,UIDataUtils.ConvertColor(215,112,112,102)},
    };

    /// <summary>
    /// Every array holds five colors, and the first three keys share identical arrays. Blance
    /// differs from them only in its first two entries.
    /// </summary>
    public StringColorArrayDictionary ColorAnim = new StringColorArrayDictionary()
    {
        { "Agility", new Color[]{ UIDataUtils.ConvertColor(180, 180, 180, 86), UIDataUtils.ConvertColor(188, 188, 188, 115), UIDataUtils.ConvertColor(188, 188, 188, 43), UIDataUtils.ConvertColor(188, 188, 188, 37), UIDataUtils.ConvertColor(188, 188, 188, 41) } },
        { "Defense" , new Color[]{  UIDataUtils.ConvertColor(180, 180, 180, 86), UIDataUtils.ConvertColor(188, 188, 188, 115), UIDataUtils.ConvertColor(188, 188, 188, 43), UIDataUtils.ConvertColor(188, 188, 188, 37), UIDataUtils.ConvertColor(188, 188, 188, 41) }},
        { "Attack" , new Color[]{  UIDataUtils.ConvertColor(180, 180, 180, 86), UIDataUtils.ConvertColor(188, 188, 188, 115), UIDataUtils.ConvertColor(188, 188, 188, 43), UIDataUtils.ConvertColor(188, 188, 188, 37), UIDataUtils.ConvertColor(188, 188, 188, 41) }},
        { "Blance" , new Color[]{ UIDataUtils.ConvertColor(62, 163, 234, 86), UIDataUtils.ConvertColor(105, 167, 219, 115), UIDataUtils.ConvertColor(188, 188, 188, 43), UIDataUtils.ConvertColor(188, 188, 188, 37), UIDataUtils.ConvertColor(188, 188, 188, 41) }},
    };
}
