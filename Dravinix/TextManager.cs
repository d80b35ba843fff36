/*
 * A singleton that holds the battle HUD's current texts as read-only properties that only its own
 * methods assign. A null text, or a countdown of 0, means nothing is shown. DFMTip and WarningTime
 * each store an end time, and Update clears them on the first frame at or after that time.
 */
using UnityEngine;

/// <summary>
/// The texts of the battle screen: mode title, tips, warnings, countdown, kill feed and rewards.
/// Each Show sets a text, which the HUD shows; a timed one (sustain, DFM tip) clears itself.
/// </summary>
public class TextManager : MonoSingleton<TextManager>
{
    /// <summary>
    /// Seconds a DFM tip stays up; set in the Inspector.
    /// </summary>
    public float TipTime = 2f;

    public string GameTitle { get; private set; }
    public string GameSubTitle { get; private set; }
    public string TaskInfo { get; private set; }
    public string CommandInfo { get; private set; }
    public string DFMTip { get; private set; }
    public string AutoPilotInfo { get; private set; }
    public string WarningTime { get; private set; }
    public float CountdownTime { get; private set; }
    public string KillInfo { get; private set; }
    public string FlagInfo { get; private set; }
    public string RewardInfo { get; private set; }
    public string BossText { get; private set; }
    public string NavalBattleTitle { get; private set; }

    /// <summary>
    /// Time.time deadlines, checked only while the matching text is non-null.
    /// </summary>
    float _dfmTipEnd;
    float _warningEnd;

    public void ShowGameInfo(string title, string subTitle = "")
    {
        GameTitle = title;
        GameSubTitle = subTitle;
    }

    public void ShowTaskInfo(string text)
    {
        TaskInfo = text;
    }

    public void ShowCommandInfo(string text)
    {
        CommandInfo = text;
    }

    public void ShowDFMTip(string text)
    {
        DFMTip = text;
        // Showing a tip again restarts its full TipTime.
        _dfmTipEnd = Time.time + TipTime;
    }

    public void ShowAutoPilotInfo(string text)
    {
        AutoPilotInfo = text;
    }

    public void DismissAutoPilotInfo()
    {
        AutoPilotInfo = null;
    }

    public void ShowWarningTime(string text, float sustain)
    {
        WarningTime = text;
        // At Time.time 10 with sustain 3, the text is cleared on the first frame at or after 13; a
        // sustain of 0 clears it on the next frame.
        _warningEnd = Time.time + sustain;
    }

    public void HideWarningTime()
    {
        WarningTime = null;
    }

    public void ShowCountdownTime(float time)
    {
        CountdownTime = time;
    }

    public void HideCountdownTime()
    {
        // 0 stands for no countdown.
        CountdownTime = 0;
    }

    /// <summary>
    /// Mates' names show in one colour, enemies' in another.
    /// </summary>
    public void ShowKillInfo(string killer, string dead, bool killerIsMate, bool deadIsMate, bool deadIsPlane)
    {
        // For example, "A" killing "B" gives "<color=…>A</color> > <color=…>B</color>", with each
        // colour chosen by that side's mate flag.
        KillInfo = Colored(killer, killerIsMate) + " > " + Colored(dead, deadIsMate);
    }

    public void ShowFlagInfo(string text)
    {
        FlagInfo = text;
    }

    /// <summary>
    /// E.g. ("xp", 20) shows "+20 xp".
    /// </summary>
    public void ShowRewardInfo(string type, float amount)
    {
        // The float is concatenated unformatted, so 20.5 shows as "+20.5 xp".
        RewardInfo = "+" + amount + " " + type;
    }

    public void ShowBossText(string bossName)
    {
        BossText = bossName;
    }

    public void ShowNavalBattleTitle(string title)
    {
        NavalBattleTitle = title;
    }

    static string Colored(string name, bool mate)
    {
        // A rich-text colour tag: mates get the first colour, others the second.
        return string.Format("<color={0}>{1}</color>", mate ? "#4FA3FF" : "#FF5A4F", name);
    }

    void Update()
    {
        // Checked once per frame, so a text can last up to one frame past its deadline.
        if (DFMTip != null && Time.time >= _dfmTipEnd)
        {
            DFMTip = null;
        }
        if (WarningTime != null && Time.time >= _warningEnd)
        {
            WarningTime = null;
        }
    }
}
