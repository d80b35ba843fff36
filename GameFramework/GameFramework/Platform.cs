namespace GameFramework
{
    /// <summary>
    /// The store or system a build is made for (GameConfig.Platform), and the sign-in platforms the
    /// account pages name after it.
    /// </summary>
    public enum Platform
    {
        Editor,
        Android,
        Android_vzdsw,
        MirrorAndroid,
        Amazon,
        GooglePlay,
        iOS,
        iOSTalkingDataAdmob,
        AppStore,
        appstore,
        GameCenter,
        WeiXin,
        QQ,
        Facebook,
        FB,
        EN,
        NoAd,
        Windows,
        WindowsPlayer,
        OSXEditor,
        OSXPlayer,
    }
}
