/*
 * Shares a picture to Facebook with an optional message. RefreshPage stores the texture and sizes
 * the frame to the screen, and OnInputClicked opens a native Android text prompt whose reply sets
 * the message. ClickShare raises the top mask and then initialises, logs in or posts as needed;
 * each callback re-enters the chain. The post callback clears the top mask, shows a result dialog
 * and, on the first successful share, sends a request to the server.
 */
using EZData;
using UnityEngine;
using MiniJSON;
using System.Collections.Generic;
using System;

public class FBSharePageLogic : MonoBehaviourContext
{
    /// <summary>
    /// The picture handed to RefreshPage. It is encoded to JPEG when posting and released in
    /// OnDisable.
    /// </summary>
    private Texture2D img;

    public UITexture texture;
    public UISprite bg;
    public UISprite textBg;
    public UILabel text;
    public UIInput input;

    public Transform top;
    public Transform bottom;

    private readonly Property<string> _privatemessageProperty = new Property<string>();
    public Property<string> messageProperty
    {
        get { return _privatemessageProperty; }
    }
    public string message
    {
        get { return messageProperty.GetValue(); }
        set { messageProperty.SetValue(value); }
    }

    private readonly Property<int> _privateSharedProperty = new Property<int>();
    public Property<int> SharedProperty
    {
        get { return _privateSharedProperty; }
    }
    public int Shared
    {
        get { return SharedProperty.GetValue(); }
        set { SharedProperty.SetValue(value); }
    }
    
    public void OnInputClicked()
    {
        Debug.Log("OnInputClicked");
        // The handler subscribes here and unsubscribes itself when it runs, so each prompt reply
        // is handled once.
        EtceteraAndroidManager.promptFinishedWithTextEvent += promptFinishedWithTextEvent;
        EtceteraAndroid.showAlertPrompt(LanguageManager.inst.GetValue("Message"), string.Empty, "Message", message, LanguageManager.inst.GetValue("OK"), LanguageManager.inst.GetValue("Cancel"));
    }

    private void promptFinishedWithTextEvent(string newMessage)
    {
        EtceteraAndroidManager.promptFinishedWithTextEvent -= promptFinishedWithTextEvent;
        // An empty reply restores the placeholder text in a lighter grey. FBPostPhotos skips the
        // placeholder, so it is never posted.
        if (string.IsNullOrEmpty(newMessage))
        {
            message = LanguageManager.inst.GetValue("WriteAMessage");
            text.color = new Color(155 / 255f, 155 / 255f, 155 / 255f, 1);
        }
        else
        {
            message = newMessage;
            text.color = new Color(80 / 255f, 80 / 255f, 80 / 255f, 1);
        }
    }

    public void RefreshPage(Texture2D pic)
    {
        img = pic;

        Shared = UserProfile.inst.SharedPlane;
        // Sizes are screen pixels scaled by the root's pixel size adjustment. For example, a
        // screen width of 1000 with r 1 gives text width 590, bg width 610 and texture width 600.
        float r = UIRoot.GetPixelSizeAdjustment(gameObject);
        Debug.Log(r);
		texture.mainTexture = img;

        text.width = Mathf.RoundToInt(Screen.width * 0.6f * r - 10);
        bg.width = Mathf.RoundToInt(Screen.width * 0.61f * r);
        bg.height = Mathf.RoundToInt(Screen.height * 0.61f * r);
        texture.width = bg.width - 10;
        texture.height = bg.height - 10;
        textBg.width = bg.width;
        // The top and bottom anchors sit just outside the frame: for a bg height of 400, top is at
        // y 250 and bottom at y -280.
        top.localPosition = new Vector3(0, bg.height / 2 + 50, top.localPosition.z);
        bottom.localPosition = new Vector3(0, -80 - bg.height / 2, bottom.localPosition.z);

        input.defaultText = LanguageManager.inst.GetValue("WriteAMessage");
    }

    public void ClickShare()
    {            
        // The top mask stays up until a login or post callback clicks it away.
        PageController.inst.BringInTopMask(true, true);
        if (FB.IsInitialized)
        {
            if (FB.IsLoggedIn)
            {
                FBPostPhotos();
            }
            else
            {
                FBLogin();
            }
        }
        else
        {
            // Once initialised, ClickShare runs again and goes on to login or posting.
            FB.Init(ClickShare, null);
        }
    }

    private void FBLogin()
    {
        FB.Login("email,publish_actions,user_friends,user_photos", FBLoginCallBack);
        Debug.Log("Login");
    }

    private void FBLoginCallBack(FBResult result)
    {   
        // An error, or a login that ends without a session, clears the top mask and stops. Only a
        // logged-in result goes on to post.
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            PageController.inst.ClickTopMask();
        }
        else if (!FB.IsLoggedIn)
        {
            Debug.LogWarning("FaceBook Login Failed");
            PageController.inst.ClickTopMask();
        }
        else
        {
            FBPostPhotos();
        }
    }

    private void FBPostPhotos()
    {        
        byte[] imgData = img.EncodeToJPG();
        WWWForm wwwForm = new WWWForm();
		wwwForm.AddBinaryData("image", imgData, "AirCombat"+DateTime.Now.ToString("MMddHHmm") + ".jpg");
		if(!string.IsNullOrEmpty(message) && message != LanguageManager.inst.GetValue("WriteAMessage"))
		{
			wwwForm.AddField("message", message);
			Debug.Log(message);
		}
        FB.API("me/photos", Facebook.HttpMethod.POST, PostCallBack, wwwForm);
        Debug.Log("Post");
    }

    private void PostCallBack(FBResult result)
    {
        PageController.inst.ClickTopMask();
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
        }
        else if (result.Text != null)
        {
            Debug.Log(result.Text);
            Dictionary<string, object> values = (Dictionary<string, object>)Json.Deserialize(result.Text);
            // A reply body with an error key counts as a failure even when there is no transport
            // error.
            if (values.ContainsKey("error"))
            {
                PageController.inst.ShowConfirmDialogPage(string.Empty, "PostFail", "OK", null, true, false, true);
            }
            else
            {
                PageController.inst.ClickFirstMask();
                PageController.inst.ShowConfirmDialogPage(string.Empty, "PostSuccess", "OK", null, true, false, true);
                // The server request is sent only when the profile records no earlier share.
                if (UserProfile.inst.SharedPlane == 0)
                {
                    Client.inst.Request("SharedPlaneSuccess");
                }
            }
        }
    }


    void OnDisable()
    {
        // Drops the page's references to the picture when it is disabled.
        texture.mainTexture = null;
        img = null;
    }
}
