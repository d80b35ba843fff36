/*
 * Reconciles the signed-in social account with the game's server account. CheckAccount runs the
 * check at most once per process, and only on iOS, Android or MirrorAndroid. The check signs in if
 * needed, runs itself again after a successful sign-in, and skips the server when the social id
 * already matches the profile. CheckAccountRequest sends that id to the server and, in its
 * continuation, may show a switch-account dialog and a binding dialog; Cancel in either one logs
 * out of the social account.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GameFramework;
using UnityEngine;
using Dravinix;
using VelviVo;

public class SocialAccountChecker : MonoSingleton<SocialAccountChecker>
{
    private static bool _isChecked = false;

    public void CheckAccount()
    {
        if (GameConfig.Platform == Platform.iOS || GameConfig.Platform == Platform.Android || GameConfig.Platform == Platform.MirrorAndroid)
        {
            if(_isChecked) return;
            
            CheckInternal();
            
            // The flag is set as soon as CheckInternal returns, even when it has only started an
            // asynchronous sign-in, so later calls never retry a failed sign-in.
            _isChecked = true;
        }
    }

    [InspectorButton]
    void CheckInternal()
    {
        Debug.Log("SocialManager Authed : " + Singleton<SocialManager>.Inst.Authed());
        
        if (Singleton<SocialManager>.Inst.Authed())
        {
            var userId = Singleton<SocialManager>.Inst.GetUserId();
            
            //如果是当前已经登陆的账号则不需要进行校验
            if(userId == Singleton<UserProfile>.Inst.SocialUserId)
                return ;
            
            // Passes false for showSwitch, so from here only the binding recommendation can open a
            // dialog.
            CheckAccountRequest(userId, false);
        }
        else
        {
            Singleton<SocialManager>.Inst.Authenticate((success, result) =>
            {
                if (success)
                {
                    CheckInternal();
                }
            });
        }
    }

    public static void CheckAccountRequest(string longUserId, bool showSwitch)
    {
        // Both continuations use the synchronization context that was current when the request was
        // made, so the dialogs and the broadcast run there.
        Client.Request("CheckAccount", longUserId)
            .ContinueWith(t =>
            {
                if(t.Result.Success)
                {
                    if (t.Result.ContainsKey("SwitchBindingData") && showSwitch)
                    {
                        var data = t.Result["SwitchBindingData"] as Dictionary<string, object>;
                        if (data != null)
                        {
                            var userAlias = DataUtil.TryGetString(data, "UserAlias");
                            var userId = DataUtil.TryGetString(data, "UserId");
                            var exp = DataUtil.TryGetInt(data, "Exp");
                            // The dialog shows the bound account's alias and the level derived
                            // from its experience; Ok reloads into that server user id through
                            // SwitchAccount.
                            var level = CfgDataCollection.GetExpCfgData().GetLevel(exp);

                            var platform = GameConfig.Platform;
                            ConfirmPage.Show(
                                LanguageManager.GetValue("Switch" + platform + "BindingDataWarnTitle"), 
                                LanguageManager.GetValue("Switch" + platform + "BindingDataWarnMsg", userAlias, level),
                                "Cancel", () =>
                            {
                                Singleton<SocialManager>.Inst.Logout();
                            },
                            "Ok", () =>
                            {
                                Dravinix.Utils.SwitchAccount(userId);
                            });
                        }
                    }
                    
                    // This check is independent of the switch dialog, so one response can open
                    // both dialogs.
                    if (t.Result.ContainsKey("RecommendToBinding"))
                    {
                        var platform = GameConfig.Platform;
                        ConfirmPage.Show(
                            "BindingAccount",
                            LanguageManager.GetValue("Binding" + platform + "Confirm"),
                            "Cancel", () =>
                            {
                                Singleton<SocialManager>.Inst.Logout();
                            },
                            "Ok", () =>
                            {
                                // The binding request is sent only if the social account is still
                                // signed in when Ok is pressed; success is announced with a
                                // BindingSuccess broadcast.
                                if (Singleton<SocialManager>.Inst.Authed())
                                {
                                    Client.Request("BindingAccount", Singleton<SocialManager>.Inst.GetUserId())
                                    .ContinueWith(d =>
                                    {
                                        if (d.Result.Success)
                                        {
                                            Messenger.Broadcast("BindingSuccess");
                                        }
                                    }, TaskScheduler.FromCurrentSynchronizationContext());
                                }
                            });
                    }
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
    }

    protected override void Construct()
    {
    }

    public override void Release()
    {
    }
}
