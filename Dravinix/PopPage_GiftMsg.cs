/*
 * A pop-up that shows a gift title and message through bound UI properties and closes on either OK
 * or close. When it is dismissed, it checks for a received plane or coat id. If one is set and the
 * main page is active, it tells the main page to welcome the new item. It then broadcasts a
 * new-message event.
 */
using UnityEngine;
using XLua;
using LC = LeanCloud;

[Hotfix]
public class PopPage_GiftMsg : AbstractPage
{
    // 页面头
    public string Title
    {
        get { return _privateTitleProperty.GetValue(); }
        set { _privateTitleProperty.SetValue(value, false); }
    }
    private readonly UIBinding.Property<string> _privateTitleProperty = new UIBinding.Property<string>();

    // 文本
    public string Msg
    {
        get { return _privateMsgProperty.GetValue(); }
        set { _privateMsgProperty.SetValue(value, false); }
    }
    private readonly UIBinding.Property<string> _privateMsgProperty = new UIBinding.Property<string>();

    Dravinix.GiftMsg _msg;

    /// <summary>
    /// Id of a plane received from the gift. A positive value makes OnDismiss welcome the plane on
    /// the main page.
    /// </summary>
    int gotPlaneId = 0;

    int gotCoatId = 0;

    public void OnTapOK()
    {
        Hide();
    }
    public void OnTapClose()
    {
        OnTapOK();
    }

    public override void OnCreate()
    {

    }

    public override void OnDismiss()
    {
        if (gotPlaneId > 0)
        {
            if (PageMgr.IsPageActice("MainPage"))
            {
                var page = PageMgr.GetPage("MainPage") as VelviVo.MainPage;
                page.WelcomeNewPlane();
            }

            // The id is reset even when MainPage is not active, so the welcome is dropped rather
            // than kept for later.
            gotPlaneId = 0;
        }

        if (gotCoatId > 0)
        {
            if (PageMgr.IsPageActice("MainPage"))
            {
                var page = PageMgr.GetPage("MainPage") as VelviVo.MainPage;
                // The coat id is recorded on the main page before the welcome runs.
                page.RecordNewCoat(gotCoatId);
                page.WelcomeNewCoat();
            }

            gotCoatId = 0;
        }

        // Broadcast on every dismissal, whether or not a plane or coat was received.
        Messenger.Broadcast("MSG_HasNewMessager");
    }
}
