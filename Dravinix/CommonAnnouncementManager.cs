/*
 * Requests an announcement from a server and shows it in a confirm dialog. GetCommonAnnouncement
 * posts the config version and platform, the current language and the channel id as form fields.
 * Connect then waits for the reply, parses it as JSON and hands its title and message to
 * ShowLoginAnnouncement. The object survives scene loads, and config must be assigned before a
 * request is made.
 */
#region
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using GameFramework;
#endregion

public class CommonAnnouncementManager : MonoSingleton<CommonAnnouncementManager>
{
    private string url = "http://203.0.113.10/Announcement/index.php";
    public GameConfig config;

    public string URL
    {
        get { return url; }
        set { url = value; }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void GetCommonAnnouncement()
    {
        var form = new WWWForm();
        form.AddField("version", config.CurrentConfig.version);
        form.AddField("platform", config.CurrentConfig.platform.ToString());
        form.AddField("language", MonoBehaviourSingleton<LanguageManager>.inst.Language.ToString());
        form.AddField("channel",MonoBehaviourSingleton<ChannelManager>.inst.GetChannelId());
        StartCoroutine(Connect(form));
    }

    IEnumerator Connect(WWWForm form)
    {
        var www = new WWW(URL, form);
        yield return www;
        // On a request error the message is only logged and no dialog appears.
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            Debug.Log(string.IsNullOrEmpty(www.text));
            if (!string.IsNullOrEmpty(www.text))
            {
                Dictionary<string, object> contentDic = Json.Deserialize(www.@text) as Dictionary<string, object>;
                // A reply that is not a JSON object is ignored; an object lacking title or message
                // throws at the dictionary lookup.
                if (contentDic != null)
                {
                    ShowLoginAnnouncement(contentDic["title"].ToString(), contentDic["message"].ToString(),null);
                }
            }
        }
    }

    public void ShowLoginAnnouncement(string title, string message, Action onDismissCallback)
    {
		MonoSingleton<PageController>.inst.ShowConfirmDialogPage(title, message, "OK", onDismissCallback,true,false,true);
    }

    #region implement MonoSingleton
    public override void Release()
    {
    }
    #endregion
}
