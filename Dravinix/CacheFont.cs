/*
 * Coroutine that fills several labels for the chosen game mode, waits one frame, and then sets
 * every label's alpha to zero. In boss mode it also fills the rank list and the boss talk line for
 * the current mission index. The labels end up holding their text while not being visible.
 */
using UnityEngine;
using EZData;
using System.Collections;
using MyDebug;
using System.Collections.Generic;

public class CacheFont : MonoSingleton<CacheFont>
{
    /// <summary>
    /// 单机还是大乱斗
    /// </summary>
    public UILabel gameInfolabel;
    /// <summary>
    /// boss情报
    /// </summary>
    public UILabel bossLabel;
    /// <summary>
    ///  出场速度和出场高度
    /// </summary>
    public UILabel speedAndHeightLabel;
    public UILabel Label_BossTalk;
    public IEnumerator ShowGameMode()
    {
        this.gameInfolabel.text = UIDataUtils.GetGameModeName(BeforeGameInfo.inst.GameMode);
        if (BeforeGameInfo.inst.GameMode == GameModes.BOSS)
        {
            string[] strs = new string[] { "Military_Sergeant", "Military_Captain", "Military_Colonel", "Military_General" };
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string s in strs)
            {
                // Each rank name is followed by all ten digits, so the label's text contains every
                // digit a level number could use.
                sb.Append(LanguageManager.inst.GetValue(s) + " Lv0123456789");
                sb.Append("\n");
            }
            this.bossLabel.text = sb.ToString();
            int idx = BeforeGameInfo.inst.missionIndex;
            this.Label_BossTalk.text = LanguageManager.inst.GetValue("BossTalk_" + idx);
        }
        this.speedAndHeightLabel.text = "1234567890";
        MyDebug.Debug.Log(this.bossLabel.text + "\n" + this.gameInfolabel.text);
        yield return null;
        // Alpha is cleared only after one frame has passed with the text already set.
        this.gameInfolabel.alpha = 0;
        this.bossLabel.alpha = 0;
        this.speedAndHeightLabel.alpha = 0;
        this.Label_BossTalk.alpha = 0;
    }
    public override void Release()
    {
        
    }   
}
