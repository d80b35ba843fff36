// Stand-in for the PlatformTools native binding: device dialogs and the store key; with no device the dialog is only logged and no key is handed out.
using System;
using UnityEngine;

public static class PlatformToolsBinding
{
    public static void ShowAlert(string title, string message, string cancelButton, string confirmButton)
    {
        Debug.Log("Alert: " + title + " - " + message);
    }

    // The store licence key lives in the native app; none is handed out here.
    public static string GetGoogleKey()
    {
        return string.Empty;
    }
}

// The dialog events the game listens to.
public static class PlatformToolsManager
{
    public static Action<string> alertButtonClickedEvent;
}
