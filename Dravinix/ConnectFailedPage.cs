/*
 * A one-button dialog page: Show packs title, message, button text and callback into the page data
 * and opens it as a pop page.
 */
using System.Collections;
using UnityEngine;

public class ConnectFailedPage : DialogPage
{
    /// <summary>
    /// 显示单个按钮的confirmDialog页面
    /// </summary>
    public static void Show(string _title, string _message, string _centerBtnTxt, System.Action _btnEvtHandle, Hashtable pageData = null)
    {
        string pageName = "ConnectFailedPage";

        // A Hashtable passed in by the caller is filled in place, and its pageName entry, if
        // present, replaces the default page name.
        if (pageData == null) { pageData = new Hashtable(); }
        if (pageData.ContainsKey("pageName")) { pageName = (string)pageData["pageName"]; }

        pageData["title"] = _title;
        pageData["message"] = _message;
        pageData["centerBtnTxt"] = _centerBtnTxt;
        pageData["centerbtnEvtHandle"] = _btnEvtHandle;

        MonoSingleton<PageController>.inst.ShowPopPage(pageName, pageData);
    }

    void OnDestroy()
    {
        if (!gameQuit && centerBtnEvtHandle != null)
        {
            centerBtnEvtHandle();
            centerBtnEvtHandle = null;
        }
    }
}
