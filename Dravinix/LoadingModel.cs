/*
 * Bindable data for a loading screen. SetLoading fills every field except progress in one call. It
 * sets a layout name from the loading root's size, localized text for the given key, a random tip
 * and an icon. A warning is shown only on the China App Store channel, and a version string only
 * in debug builds. Other branches write empty strings, so a reused model keeps no stale value.
 */
using UnityEngine;
using EZData;
using GameFramework;

public class LoadingModel : Context
{
    /// <summary>
    /// SetLoading leaves progress unchanged; it changes only through this property.
    /// </summary>
    private readonly Property<float> _privateLoadingProgressProperty = new Property<float>();
    public Property<float> LoadingProgressProperty { get { return this._privateLoadingProgressProperty; } }
    public float LoadingProgress
    {
        get { return this.LoadingProgressProperty.GetValue(); }
        set { this.LoadingProgressProperty.SetValue(value); }
    }

    private readonly Property<string> _privateLoadingTextProperty = new Property<string>();
    public Property<string> LoadingTextProperty { get { return this._privateLoadingTextProperty; } }
    public string LoadingText
    {
        get { return this.LoadingTextProperty.GetValue(); }
        set { this.LoadingTextProperty.SetValue(value); }
    }

    private readonly Property<string> _privateLoadingTipProperty = new Property<string>();
    public Property<string> LoadingTipProperty { get { return this._privateLoadingTipProperty; } }
    public string LoadingTip
    {
        get { return this.LoadingTipProperty.GetValue(); }
        set { this.LoadingTipProperty.SetValue(value); }
    }

    private readonly Property<string> _privateLoadingTip_ChinaProperty = new Property<string>();
    public Property<string> LoadingTip_ChinaProperty { get { return this._privateLoadingTip_ChinaProperty; } }
    public string LoadingTip_China
    {
        get { return this.LoadingTip_ChinaProperty.GetValue(); }
        set { this.LoadingTip_ChinaProperty.SetValue(value); }
    }

    private readonly Property<string> _privateLoadingIconNameProperty = new Property<string>();
    public Property<string> LoadingIconNameProperty { get { return this._privateLoadingIconNameProperty; } }
    public string LoadingIconName
    {
        get { return this.LoadingIconNameProperty.GetValue(); }
        set { this.LoadingIconNameProperty.SetValue(value); }
    }

    private readonly Property<string> _privateVersionProperty = new Property<string>();
    public Property<string> VersionProperty { get { return this._privateVersionProperty; } }
    public string Version
    {
        get { return this.VersionProperty.GetValue(); }
        set { this.VersionProperty.SetValue(value); }
    }

    private readonly Property<string> _privateLoadingNameProperty = new Property<string>();
    public Property<string> LoadingNameProperty { get { return this._privateLoadingNameProperty; } }
    public string LoadingName
    {
        get { return this.LoadingNameProperty.GetValue(); }
        set { this.LoadingNameProperty.SetValue(value); }
    }

    private readonly Property<Vector3> _privateLoadingIconScaleProperty = new Property<Vector3>();
    public Property<Vector3> LoadingIconScaleProperty { get { return this._privateLoadingIconScaleProperty; } }
    public Vector3 LoadingIconScale
    {
        get { return this.LoadingIconScaleProperty.GetValue(); }
        set { this.LoadingIconScaleProperty.SetValue(value); }
    }

    public void SetLoading(GameConfig config, string text)
    {
        // The layout name joins the root's width and height, so 1280 and 720 give
        // "Loading_1280X720".
        this.LoadingName = "Loading_" + MonoSingleton<LoadingRootManager>.inst.width + "X" + MonoSingleton<LoadingRootManager>.inst.heigh;
        // The text argument is a localization key, not the shown text.
        this.LoadingText = MonoBehaviourSingleton<LanguageManager>.inst.GetValue(text);
        this.LoadingTip = MonoBehaviourSingleton<LoadingTipManager>.inst.GetRandomLoadingTip();
        this.LoadingIconName = UIDataUtils.GetLoadingIcon();

        if (MonoBehaviourSingleton<ChannelManager>.inst.IsAppStoreChina())
        {
            this.LoadingTip_China = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Loading_ChinaWarning");
        }
        else
        {
            this.LoadingTip_China = string.Empty;
        }

        // The scale is reset to one on every call.
        this.LoadingIconScale = Vector3.one;

        // The config is read only in debug builds, where the version becomes
        // "displayVersion:channelName"; release builds never dereference it.
        if (MyDebug.Debug.isDebugBuild)
        {
            this.Version = config.CurrentConfig.displayVersion + ":" + MonoBehaviourSingleton<ChannelManager>.inst.GetChannelName();
        }
        else
        {
            this.Version = string.Empty;
        }
    }
}
