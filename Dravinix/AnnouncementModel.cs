/********************************************************************

 * File name:   AnnouncementModel.cs
 * Description: 系统公告页面模型类

*********************************************************************/
using System;
using EZData;


/// <summary>
/// Model for the announcement page: Info holds the text through a bindable property, and both
/// buttons close the page by name through PageController.
/// </summary>
public class AnnouncementModel : CommonModel
{
    #region 字段
    private readonly Property<string> _privateInfoProperty = new Property<string>();

    #endregion

    #region Properties

    public Property<string> InfoProperty
    {
        get
        {
            return _privateInfoProperty;
        }
    }

    /// <summary>
    /// 公告信息
    /// </summary>
    public String Info
    {
        get { return InfoProperty.GetValue(); }
        set { InfoProperty.SetValue(value); }
    }

    #endregion

    #region 功能逻辑

    /// <summary>
    /// 点击按钮事件,OK 按钮
    /// </summary>
    public void ClickOK()
    {
        // Only OK clears AnnouncementManager's ShowAnnouncement flag; ClickClose hides the page
        // and leaves the flag as it was.
        Singleton<AnnouncementManager>.inst.ShowAnnouncement = false;    //置为已显示
        ExitPage();
    }

    /// <summary>
    /// 点击按钮事件，关闭按钮
    /// </summary>
    public void ClickClose()
    {
        ExitPage();
    }

    /// <summary>
    ///  退出当前页面
    /// </summary>
    private void ExitPage()
    {
        PageController.inst.HidePage("AnnouncementPage", null);
    }

    #endregion
}
