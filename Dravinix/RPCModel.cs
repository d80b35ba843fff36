/*
 * Turns server RPC responses into client state and dialogs on a singleton MonoBehaviour. A profile
 * payload starts a coroutine that first waits for an asset bundle version check when "UpdateList"
 * is present. It then copies matching keys onto UserProfile properties by reflection, loads local
 * user data and broadcasts "UserProfileUpdated". Error payloads carry a code and a message: the
 * code is logged, "DefinedResponseError" is broadcast, and a switch picks the confirm dialog and
 * its button action. A skipped upgrade passes a JSON call that is sent by reflection to a public
 * method on this class.
 */
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using System.Collections.Generic;
using CYBEVIO;
using MiniJSON;
using Debug = MyDebug.Debug;
using GameFramework;

public class RPCModel : MonoSingleton<RPCModel>
{
	/// <summary>
	/// Read only inside the upgrade button lambdas, so Store_url is looked up when the button is
	/// pressed, not when the dialog opens.
	/// </summary>
	public GameConfig config;

	#region LoginResponse

	/// <summary>
	/// A payload that is not a string-keyed dictionary is only logged: no import runs and no update
	/// is broadcast.
	/// </summary>
	public void UpdateProfile(object obj)
	{
		var dict = obj as Dictionary<string, object>;
		if (dict != null) {
			StartCoroutine(ImportData(dict));
		} else
			Debug.LogError("params not correct");
	}

	/// <summary>
	/// All steps run in order on one coroutine, so "UserProfileUpdated" listeners see data only
	/// after the version check and both imports have finished; ImportGameData currently does
	/// nothing.
	/// </summary>
	IEnumerator ImportData(Dictionary<string, object> dict)
	{
		if (dict.ContainsKey("UpdateList")) {
			// Yielding on the nested coroutine holds the import until the bundle check completes.
			yield return StartCoroutine(AssetBundleManager.inst.CheckAssetBundleVersion(dict["UpdateList"]));
		}
		ImportUserData(dict);
		LocalUserProfileManager.inst.ImportLocalUserData();
		ImportGameData(dict);
        Messenger.Broadcast("UserProfileUpdated");

    }

    void ImportUserData(Dictionary<string, object> dict)
    {
        // Keys with no property of the same name are ignored, and properties with no key keep
        // their current value; each value goes through Utils.ReadType with the property's type
        // before assignment.
        var properties = UserProfile.inst.GetType().GetProperties();
        foreach (var property in properties)
        {
            if (dict.ContainsKey(property.Name))
            {
                property.SetValue(UserProfile.inst, Utils.ReadType(dict[property.Name], property.PropertyType), null);
            }
        }
    }

    void ImportGameData(Dictionary<string, object> dict)
    {
    }

    #endregion

    #region ErrorResponse

    /// <summary>
    /// The list must hold the code at index 0 and the message at index 1. Codes are matched as
    /// strings, so a numeric -32096 matches "-32096" through ToString.
    /// </summary>
    public void ProcessError(object obj)
    {
        var list = obj as List<object>;
        if (list != null)
        {
            var code = list[0].ToString();
            var errorMsg = list[1].ToString();
            Debug.Log(string.Format("{0}:{1}", code, errorMsg));
            Messenger.Broadcast("DefinedResponseError");
            switch (code)
            {
                case "-32096":
                    PageController.inst.ShowConfirmDialogPage("Info", code, "Reload", () => Utils.LoadToLevel1(), true, false, true);
                    break;
                case "-32097":
                    // Only this case offers Skip, and for it the message field holds a JSON call
                    // for SkipUpgrade rather than display text.
                    PageController.inst.ShowConfirmDialogPage("Info", code, "Upgrade", () => Application.OpenURL(config.Store_url), "Skip", () => SkipUpgrade(errorMsg), false, false, true);
                    break;
                case "-32098":
                    PageController.inst.ShowConfirmDialogPage("Info", code, "Upgrade", () => Application.OpenURL(config.Store_url), true, false, true);
                    break;
                // This code is logged and broadcast but shows no dialog.
                case "-32099":
                    break;
                case "-32100":
                    PageController.inst.ShowConfirmDialogPage("Error", code, "Quit", () => Application.Quit(), true, false, true);
                    break;
                case "-32000":
                    PageController.inst.ShowConfirmDialogPage("Error", code, "Quit", () => Application.Quit(), true, false, true);
                    break;
                case "-32059":
                case "-32060":
                case "-32061":
                case "-32062":
                case "-32063":
                    PageController.inst.ShowConfirmDialogPage("Error", code, "OK", null, false, false, true);
                    break;
                case "-32052":
                    PageController.inst.ShowConfirmDialogPage("Error", code, "OK", null, false, false, true);
                    break;
                case "-32053":
                    PageController.inst.ShowConfirmDialogPage("Error", code, "OK", () =>
                        {
                            // The transaction file is per user and is deleted only when OK is
                            // pressed.
                            var file = Application.persistentDataPath + "/Transaction_" + Identifys.UserId;
                            if (File.Exists(file))
                                File.Delete(file);
                        }, false, false, true);
                    break;
                case "-32199":
                    // Unlike most cases, which show the raw code, the text comes from
                    // LanguageManager keyed by the code, with the server message also passed in.
                    PageController.inst.ShowConfirmDialogPage("Info", LanguageManager.inst.GetValue(code, errorMsg), "Quit", () => Application.Quit(), true, false, true);
                    break;
                case "-40005":
                    PageController.inst.ShowConfirmDialogPage("Error", LanguageManager.inst.GetValue(code, errorMsg), "Quit", () => Application.Quit(), true, false, true);
                    break;
                case "0":
                    PageController.inst.ShowConfirmDialogPage("Error", "TryitLater", "OK", null, false, false, true);
                    break;
                case "-40006":
                    PageController.inst.ShowConfirmDialogPage("Error", errorMsg, "Quit", () =>
                        {
                            // The stored user id is cleared before quitting.
                            Identifys.UserId = null;
                            Application.Quit();
                        }, true, false, true);
                    break;
                case "-40007":
                    PageController.inst.ShowConfirmDialogPage("Error", errorMsg, "Quit", () => Application.Quit(), true, false, true);
                    break;
                case "-32009":
                    PageController.inst.ShowConfirmDialogPage("Error", errorMsg, "OK", null, false, false, true);
                    break;

                case "-32500":
                case "-32501":
                case "-32502":
                case "-32503":
                case "-32504":
                case "-32505":
                case "-32506":
                case "-32507":
                case "-32508":
                case "-32509":
                case "-32510":
                case "-32511":
                case "-32512":
                case "-32513":
                case "-32514":
                case "-32515":
                case "-32516":
                case "-32517":
                case "-32518":
                case "-32519":
                    PageController.inst.ShowConfirmDialogPage("Error", LanguageManager.inst.GetValue(code, errorMsg), "OK", null, false, false, true);
                    break;

                default:
                    // Any code not listed above falls back to a Reload dialog.
                    PageController.inst.ShowConfirmDialogPage("Error", code, "Reload", () => Utils.LoadToLevel1(), true, false, true);
                    break;
            }
        }
        else
            Debug.LogError("params not correct");
    }

    /// <summary>
    /// The JSON needs "method" and "params" keys. For example,
    /// {"method":"UpdateProfile","params":{...}} finds UpdateProfile(object) and invokes it with
    /// the params dictionary. The target must be public, an instance method declared on RPCModel,
    /// take one object and return void; otherwise "No Such Method" is logged.
    /// </summary>
    void SkipUpgrade(string json)
    {
        var dict = Json.Deserialize(json) as Dictionary<string, object>;
        var param = dict["params"];
        var method = GetType().GetMethod(dict["method"].ToString(),
            BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly,
            null, new[] { typeof(object) }, null);
        if (method != null && method.ReturnType != typeof(void))
            method = null;
        if (method != null)
            method.Invoke(this, new [] { param });
        else
            Debug.LogError("No Such Method");
    }

    #endregion

    public override void Release()
    {
    }
}
