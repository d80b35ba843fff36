/*
 * A bindable view model for the monthly reward page. It exposes a count and a left-days text as
 * EZData properties and lets the view close the page that owns it.
 */
using EZData;

public class MonthlyRewardModel : CommonModel
{
    #region Data field

    public BasePage basePage;
    #endregion

    #region Property field
    /// <summary>
    /// Bound widgets watch CountProperty, so writing through Count updates them.
    /// </summary>
    private readonly Property<int> _privateCountProperty = new Property<int>();
    /// <summary>
    /// expose the private property
    /// </summary>
    public Property<int> CountProperty
    {
        get { return _privateCountProperty; }
    }

    public int Count
    {
        get { return CountProperty.GetValue(); }
        set { CountProperty.SetValue(value); }
    }
    private readonly Property<string> _privateLeftDaysProperty = new Property<string>();
    /// <summary>
    /// expose the private property
    /// </summary>
    public Property<string> LeftDaysProperty
    {
        get { return _privateLeftDaysProperty; }
    }

    public string LeftDays
    {
        get { return LeftDaysProperty.GetValue(); }
        set { LeftDaysProperty.SetValue(value); }
    }
    #endregion

    /// <summary>
    /// Hides the attached page, and does nothing when no page has been attached.
    /// </summary>
    public void Cool()
    {
        if (basePage != null)
        {
            basePage.Hide();
        }
    }
}
