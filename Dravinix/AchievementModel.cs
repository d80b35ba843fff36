/*
 * Holds two bindable values for the achievement button, its visibility and icon name, each wrapped
 * by a plain accessor that reads or writes the same EZData property, and forwards the button
 * action to the social manager's achievement view.
 */
using UnityEngine;

public class AchievementModel : CommonModel
{
    EZData.Property<bool> _privateAchievementButtonVisibleProperty = new EZData.Property<bool>();

    EZData.Property<string> _privateAchievementIconNameProperty = new EZData.Property<string>();


    /// <summary>
    /// Expose the property object itself so views can bind to it, while the plain accessor beneath
    /// changes the same stored value.
    /// </summary>
    public EZData.Property<bool> AchievementButtonVisibleProperty
    {
        get { return _privateAchievementButtonVisibleProperty; }
    }
    public bool AchievementButtonVisible
    {
        get { return AchievementButtonVisibleProperty.GetValue(); }
        set { AchievementButtonVisibleProperty.SetValue(value); }
    }

    public EZData.Property<string> AchievementIconNameProperty
    {
        get { return _privateAchievementIconNameProperty; }
    }
    public string AchievementIconName
    {
        get { return AchievementIconNameProperty.GetValue(); }
        set { AchievementIconNameProperty.SetValue(value); }
    }

    public void ShowAchievement()
    {
        Singleton<SocialManager>.Inst.ShowAchievement();
    }
}
