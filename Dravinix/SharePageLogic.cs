/*
 * Shows a captured image with a message box and posts the image and message through FBHelper.
 * OnBringIn shows the texture from the page parameters. ClickShare encodes the texture from the
 * page's data table as JPG and posts it behind a blocking mask page, then reports the result in a
 * dialog. HasShared is refreshed from UserProfile when the page is brought in, and on each
 * "UserProfileUpdated" message while the component is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Data;

public class SharePageLogic : BasePage
{
    // 玩家输入的短语
    public UIInput input;
    // 图片
    public UITexture texture;
    
    /// <summary>
    /// Each bindable value is an EZData.Property in a readonly field, with a plain accessor that
    /// goes through GetValue/SetValue.
    /// </summary>
    private readonly EZData.Property<bool> _privateHasSharedProperty = new EZData.Property<bool>();
    /// <returns>是否已经分享过飞机</returns>
    public EZData.Property<bool> HasSharedProperty
    {
        get { return _privateHasSharedProperty; }
    }
    public bool HasShared
    {
        get { return HasSharedProperty.GetValue(); }
        set { HasSharedProperty.SetValue(value); }
    }
    
    private readonly EZData.Property<int> _privateCountProperty = new EZData.Property<int>();
    /// <returns>分享一次给多少钻石</returns>
    public EZData.Property<int> CountProperty
    {
        get { return _privateCountProperty; }
    }
    public int Count
    {
        get { return CountProperty.GetValue(); }
        set { CountProperty.SetValue(value); }
    }
    
    private readonly EZData.Property<string> _privateShareIconProperty = new EZData.Property<string>();
    /// <returns>分享按钮图标</returns>
    public EZData.Property<string> ShareIconProperty
    {
        get { return _privateShareIconProperty; }
    }
    public string ShareIcon
    {
        get { return ShareIconProperty.GetValue(); }
        set { ShareIconProperty.SetValue(value); }
    }

    /// <summary>
    /// Set when a post starts and cleared in its callback; ClickShare returns early while it is
    /// set, so repeated taps start only one post.
    /// </summary>
    private bool inPost;

    public override void OnCreate (Hashtable param)
	{
        input.defaultText = LanguageManager.inst.GetValue("WriteAMessage");
        ShareIcon = "Icon_FB";
        // Read once at creation, so it does not follow later configuration changes.
        Count = DataMgrSingleton<GameEtcCfgMgr>.Inst.SharePlaneReward;
    }
	
	public override void OnBringIn(Hashtable param)
	{
        UpdatePage();
        
        // The message is cleared on every bring-in, but the texture is replaced only when the
        // parameters contain "texture".
        input.value = string.Empty;
        if(param.ContainsKey("texture"))
        {
            Texture2D t2d = (Texture2D)param["texture"];
            texture.mainTexture = t2d;
        }
    }
    
    void OnEnable()
	{
        // Paired with the removal in OnDisable, so the listener exists only while the component is
        // enabled.
        Messenger.AddListener("UserProfileUpdated", UpdatePage);
    }
    
    void OnDisable()
	{
        Messenger.RemoveListener("UserProfileUpdated", UpdatePage);
    }
    
    private void UpdatePage()
	{
        // Any nonzero SharedPlane counts as shared: 0 gives false, while 1 or 3 gives true.
        HasShared = UserProfile.inst.SharedPlane == 0 ? false : true;
    }
    
    public override void OnFinishDismiss(Hashtable param)
	{
        // The UI reference is dropped before UnloadUnusedAssets so the texture is no longer held
        // by the page.
        texture.mainTexture = null;
        Resources.UnloadUnusedAssets();
    }

	public void ClickClose()
	{
        if(data.ContainsKey("texture"))
        {
            data.Remove("texture");
        }
        
        Hide();
    }
	
	public void ClickShare()
	{
        if(inPost)
        {
            return;
        }

        Debug.Log("ClickShare");
        
        if(data.ContainsKey("texture"))
        {
            Texture2D t = (Texture2D)data["texture"];
            byte[] imgBytes = t.EncodeToJPG();
            
            inPost = true;
            PageController.inst.ShowPopPage("MaskPage", 
                UIDataUtils.Hash("depth", 1000, "block", true));
            // Both outcomes hide the mask and clear inPost. The server request is sent only while
            // SharedPlane is still 0, but the success dialog appears on every successful post.
            FBHelper.PostImage(imgBytes, t.width, t.height, input.value, string.Empty, (bool success, string result) => {
                    PageController.inst.HidePage("MaskPage");
                    inPost = false;
                    if(success)
                    {
                        if(UserProfile.inst.SharedPlane == 0)
                        {
                            Client.inst.Request("SharedPlaneSuccess");
                        }
                        
                        ConfirmDialogPage.Show(
                            "Info",
                            "PostSuccess", "Ok", null);
                    }
                    else
                    {
                        ConfirmDialogPage.Show(
                            "Error",
                            "PostFail", "Ok", null);
                    }
                });
        }
        // Runs whether or not a texture was found, so the page drops the texture from data and
        // hides right after starting the post.
        ClickClose();
    }
}
