/*
 * Builds a one-line rich-text chat header from a team name, a user alias and a millisecond
 * timestamp shown as local time. Each name is cut one character at a time until the width measured
 * by the Text component's layout text generator fits its limit, and the result is written back to
 * the same Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatHeaderInfoLayout : MonoBehaviour
{
    public Text Text;

    public float MaxTeamNameWidth = 400f;
    public float MaxUserAliasWidth = 400f;

    [InspectorButton]
    public void Set(string teamName, string userAlias, long time)
    {
        string teamNameEll = GetTruncateText(teamName, MaxTeamNameWidth, out _);
        string userAliasEll = GetTruncateText(userAlias, MaxUserAliasWidth, out _);
        // The timestamp is read as milliseconds counted from DateTime's zero point (year 1, UTC),
        // not from the Unix epoch.
        System.DateTime dt = new System.DateTime(time * System.TimeSpan.TicksPerMillisecond, System.DateTimeKind.Utc);
        var sb = new System.Text.StringBuilder();
        // An empty or fully cut team name drops the bracketed, coloured part altogether.
        if (!string.IsNullOrEmpty(teamNameEll))
        {
            sb.AppendFormat("<color=#ECCA42FF>【{0}】</color> ", teamNameEll);
        }
        sb.AppendFormat("{0} <color=#B2BBC8FF>{1:HH:mm:ss}</color>", userAliasEll, dt.ToLocalTime());
        Text.text = sb.ToString();
    }

    private float GetPreferredWidth(string text)
    {
        if (Text != null)
        {
            // Dividing by pixelsPerUnit turns the generator's pixel width into the same units as
            // the width limits.
            return Text.cachedTextGeneratorForLayout.GetPreferredWidth(text, Text.GetGenerationSettings(Vector2.zero)) / Text.pixelsPerUnit;
        }
        return 0;
    }

    private string GetTruncateText(string text, float maxWidth, out float preferredWidth)
    {
        preferredWidth = 0f;
        if (Text != null)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            preferredWidth = GetPreferredWidth(text);
            // No ellipsis is added; a single character that is still too wide is kept as is.
            while (preferredWidth > maxWidth)
            {
                if (text.Length > 1)
                {
                    text = text.Substring(0, text.Length - 1);
                    preferredWidth = GetPreferredWidth(text);
                }
                else
                {
                    break;
                }
            }
            return text;
        }
        // Without a Text to measure, the name is dropped rather than shown uncut.
        return string.Empty;
    }

    void OnValidate()
    {
        if (Text == null)
        {
            Text = GetComponent<Text>();
        }
    }
}
