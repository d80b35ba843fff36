/// <summary>
/// Holds the avatar picker's state for a team. One numeric code string stores background * 100 +
/// foreground, and each part is stepped through 1 to 18 with wraparound by the four tap handlers.
/// Each handler parses the code, splits it with / and %, steps one part, rebuilds the code and
/// refreshes the matching two-digit index string the bound view displays. After TeamAvatar is
/// assigned from outside, UpdateIndex must run so both index strings match the code. OnTapEditIcon
/// closes this popup and hands the current code back to the team edit page.
/// </summary>
public class EditTeamAvatarModel : CommonModel
{
    private readonly EZData.Property<string> _privateForegroundIndexProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateBackgroundIndexProperty = new EZData.Property<string>();
    /// <summary>
    /// TeamAvatar is the single source of truth here; ForegroundIndex and BackgroundIndex are only
    /// derived from it for display.
    /// </summary>
    private readonly EZData.Property<string> _privateTeamAvatarProperty = new EZData.Property<string>();
    public void OnTapSwitchAvatarForegroundLeftHandler()
    {
       // For example "1205" parses to 1205, giving background 12 and foreground 5; int.Parse
       // throws if TeamAvatar is null or not numeric.
       int teamAvatar = int.Parse(TeamAvatar);
       int background = teamAvatar / 100;
       int foreground = teamAvatar % 100;
       // Wraps at the low end: foreground 1 becomes 18, any other value drops by one, so 5 becomes
       // 4.
       if (foreground == 1)
       {
            foreground = 18;
       } else
       {
            foreground--;
       }
       // Multiplying the unchanged background by 100 preserves it; background 12 with new
       // foreground 4 rebuilds the code as "1204".
       TeamAvatar = (background * 100 + foreground).ToString();
       ForegroundIndex = ToStringIndex(foreground);
    }
    public void OnTapSwitchAvatarForegroundRightHandler()
    {
        int teamAvatar = int.Parse(TeamAvatar);
        int background = teamAvatar / 100;
        int foreground = teamAvatar % 100;
        // Wraps at the high end: 18 goes back to 1, any other value rises by one.
        if (foreground == 18)
        {
            foreground = 1;
        }
        else
        {
            foreground ++;
        }
        TeamAvatar = (background * 100 + foreground).ToString();
        ForegroundIndex = ToStringIndex(foreground);
    }
    public void OnTapSwitchAvatarBackgroundLeftHandler()
    {
       int teamAvatar = int.Parse(TeamAvatar);
       int background = teamAvatar / 100;
       int foreground = teamAvatar % 100;
       // This handler steps the background up: 18 wraps to 1, and any other value rises by one, so
       // "1205" becomes "1305".
       if (background == 18)
       {
            background = 1;
       } else
       {
            background ++;
       }
       TeamAvatar = (background * 100 + foreground).ToString();
       BackgroundIndex = ToStringIndex(background);
    }
    public void OnTapSwitchAvatarBackgroundRightHandler()
    {
        int teamAvatar = int.Parse(TeamAvatar);
        int background = teamAvatar / 100;
        int foreground = teamAvatar % 100;
        // This handler steps the background down: 1 wraps to 18, and any other value drops by one.
        if (background == 1)
        {
            background = 18;
        }
        else
        {
            background --;
        }
        TeamAvatar = (background * 100 + foreground).ToString();
        BackgroundIndex = ToStringIndex(background);
    }
    public EZData.Property<string> ForegroundIndexProperty
    {
        get
        {
            return this._privateForegroundIndexProperty;
        }
    }
    public string ForegroundIndex
    {
        get
        {
            return this.ForegroundIndexProperty.GetValue();
        }
        set
        {
            this.ForegroundIndexProperty.SetValue(value);
        }
    }
    public EZData.Property<string> BackgroundIndexProperty
    {
        get
        {
            return this._privateBackgroundIndexProperty;
        }
    }
    public string BackgroundIndex
    {
        get
        {
            return this.BackgroundIndexProperty.GetValue();
        }
        set
        {
            this.BackgroundIndexProperty.SetValue(value);
        }
    }
    public EZData.Property<string> TeamAvatarProperty
    {
        get
        {
            return this._privateTeamAvatarProperty;
        }
    }
    public string TeamAvatar
    {
        get
        {
            return this.TeamAvatarProperty.GetValue();
        }
        set
        {
            this.TeamAvatarProperty.SetValue(value);
        }
    }
    public void OnTapEditIcon()
    {
        // The popup is hidden first, then the edit page is shown with the current code under
        // "TeamAvatar", which EditTeamPageLogic.OnBringIn reads back into its model.
        ClickClose();
        MonoSingleton<PageController>.inst.ShowPopPage("EditTeamPage", iTween.Hash(new object[]
        {
            "TeamAvatar",TeamAvatar
        }));
    }
    public void ClickClose()
    {
        MonoSingleton<PageController>.inst.HidePage("EditTeamAvatarPage", null);
    }
    /// <summary>
    /// Recomputes both display indices from the stored code; "1807" gives BackgroundIndex "18" and
    /// ForegroundIndex "07".
    /// </summary>
    public void UpdateIndex()
    {
        int teamAvatar = int.Parse(TeamAvatar);
        BackgroundIndex = ToStringIndex(teamAvatar / 100);
        ForegroundIndex = ToStringIndex(teamAvatar % 100);
    }
    /// <summary>
    /// Pads to two digits: 5 becomes "05", while 10 and above are returned unchanged, so 12 stays
    /// "12".
    /// </summary>
    private string ToStringIndex(int index)
    {
        if (index >= 10) {
            return index.ToString();
        } else {
            return "0" + index;
        }
    }
}
