// Stand-in for Prime31's Etcetera Android plug-in: native dialogs; with no device screen the dialog is only logged and no button is pressed.
using System;
using UnityEngine;

public static class EtceteraAndroid
{
    public static void showAlert(string title, string message, string positiveButton, string negativeButton)
    {
        Debug.Log("Alert: " + title + " - " + message);
    }

    public static void showAlertPrompt(string title, string message, string promptHint, string promptText, string positiveButton, string negativeButton)
    {
        Debug.Log("Prompt: " + title + " - " + message);
    }
}

// The dialog events the game listens to.
public static class EtceteraAndroidManager
{
    public static Action<string> alertButtonClickedEvent;
    public static Action<string> promptFinishedWithTextEvent;
}
