/*
 * Tracks the platform social login for the current player and decides whether to offer a bind or a
 * switch dialog. Each frame, Update compares the social ID with the cached one. When it changes,
 * Update resets state, records whether the local account is a guest (user id equals device id),
 * and requests "GetAuthedInfo" unless the MD5 of the social ID already equals the user id. The
 * "GetAuthedInfoSuccess" message runs UpdateWarnningInfo, which picks ShowType from AuthBinded and
 * AuthedOtherPlayerExist. ShowWarnning then opens the matching dialog at most once per social ID,
 * once ReadyToShow is set and the Rename tutorial stage is finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class AuthedInfoMgr : MonoSingleton<AuthedInfoMgr>
{
    private bool authBinded = false;
    private bool gcAuthed = false;
    private string authedID = string.Empty;
    private bool authedOtherPlayerExist = false;
    private string authedGameAlias = string.Empty;
    private int authGameLv = 0;

    //类变量
    private bool readyToShow = false;
    private AuthBindOrSwitch showType;
    /// <summary>
    /// Set when a dialog opens so that ShowWarnning, polled every frame, does not reopen it; only
    /// Clear resets it, which happens when the social ID changes.
    /// </summary>
    private bool curAuthShowed = false;

    public bool AuthBinded
    {
        set
        {
            authBinded = value;
        }
        get
        {
            return authBinded;
        }
    }

    public bool GCAuthed
    {
        set
        {
            gcAuthed = value;
        }
        get
        {
            return gcAuthed;
        }
    }

    public string AuthedID
    {
        set
        {
            authedID = value;
        }
        get
        {
            return authedID;
        }
    }

    public bool AuthedOtherPlayerExist
    {
        set
        {
            authedOtherPlayerExist = value;
        }
        get
        {
            return authedOtherPlayerExist;
        }
    }

    public string OtherPlayerAlias
    {
        set
        {
            authedGameAlias = value;
        }
        get
        {
            return authedGameAlias;
        }
    }

    public int OtherPlayerLv
    {
        set
        {
            authGameLv = value;
        }
        get
        {
            return authGameLv;
        }
    }

    public bool ReadyToShow
    {
        set
        {
            readyToShow = value;
        }
        get
        {
            return readyToShow;
        }
    }

    public AuthBindOrSwitch ShowType
    {
        set
        {
            showType = value;
        }
        get
        {
            return showType;
        }
    }

    /// <summary>
    /// Registers for the reply to the "GetAuthedInfo" request; OnDestroy removes the listener so
    /// the messenger never calls a destroyed instance.
    /// </summary>
    void Awake()
    {
        Messenger.AddListener("GetAuthedInfoSuccess", UpdateWarnningInfo);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("GetAuthedInfoSuccess", UpdateWarnningInfo);
    }

    /// <summary>
    /// Resets every cached value except readyToShow, so a ReadyToShow flag set earlier survives a
    /// change of social account.
    /// </summary>
    public void Clear()
    {
        authBinded = false;
        gcAuthed = false;
        authedID = string.Empty;
        authedOtherPlayerExist = false;
        authedGameAlias = string.Empty;
        authGameLv = 0;
        showType = AuthBindOrSwitch.none;
        curAuthShowed = false;
    }

    void Update()
    {
        // Comparing with AuthedID makes this block run once per new social identity; while
        // Authed() is false nothing is reset.
        if (SocialManager.inst.Authed() && SocialManager.inst.GetAuthedID() != AuthedID)
        {
            Clear();
            GCAuthed = true;
            AuthedID = SocialManager.inst.GetAuthedID();
            // A player whose user id is still the device id counts as a guest, that is, not yet
            // bound.
            if (Identifys.UserId == Identifys.DeviceId)
            {
                AuthBinded = false;
            }
            else
            {
                AuthBinded = true;
            }
            // Server accounts are keyed by the MD5 of the social ID; if that already equals the
            // user id, this account owns the social ID, no lookup is sent and ShowType stays none.
            string authMD5ID = Utils.Md5Sum(SocialManager.inst.GetAuthedID());
            if (authMD5ID != Identifys.UserId)
            {
                Client.inst.RequestWithoutMask("GetAuthedInfo", authMD5ID);
            }
        }
        // Polled every frame; NeedToShowWarnning keeps this from opening the same dialog twice.
        if (ReadyToShow && !TutorialMgr.Inst.IsWork && TutorialMgr.Inst.IsComplete(TutorialStage.Rename))
        {
            ShowWarnning();
        }
    }

    /// <summary>
    /// Chooses the dialog: another player on this social ID means switching whether bound or not; a
    /// guest with no other player gets binding; a bound account with no other player leaves
    /// ShowType unchanged.
    /// </summary>
    public void UpdateWarnningInfo()
    {
        if (AuthBinded)
        {
            if (AuthedOtherPlayerExist)
            {
                ShowType = AuthBindOrSwitch.swithcing;
            }
        }
        else
        {
            if (AuthedOtherPlayerExist)
            {
                ShowType = AuthBindOrSwitch.swithcing;
            }
            else
            {
                ShowType = AuthBindOrSwitch.bingding;
            }
        }
    }

    //第三方登陆认证
    public void Authenticate()
    {
        // The top mask goes up before the asynchronous sign-in; the callback's already-bound
        // branch and its failure branch take it down with ClickTopMask.
        PageController.inst.BringInTopMask(true);
        SocialManager.inst.Authenticate(AuthenticateCallback);
    }

    //第三方登陆回调函数
    private void AuthenticateCallback(bool success, string id)
    {
        if (success)
        {
            string md5UserID = Utils.Md5Sum(id);
            // An equal hash means the social ID already belongs to this account, so only a success
            // dialog is shown.
            if (md5UserID == Identifys.UserId)
            {
                Debug.Log("Binding sucess");
                PageController.inst.ClickTopMask();
                PageController.inst.ShowConfirmDialogPage("Info", "BindingSuccess", "OK", null);
            }
            else
            {
                Debug.Log("BindingAccount : " + md5UserID);
                // Sent as "0" when the user id equals the device id (guest) and "1" otherwise.
                int isGuest = 0;
                if (Identifys.UserId == Identifys.DeviceId)
                {
                    isGuest = 0;
                }
                else
                {
                    isGuest = 1;
                }
                Client.inst.Request("BindingAccountCheck", md5UserID, isGuest.ToString());
            }
        }
        else
        {
            Debug.LogError("Authenticate failed");
            PageController.inst.ClickTopMask();
            // Retry calls Authenticate again, which raises the mask and restarts sign-in.
            PageController.inst.ShowConfirmDialogPage("Error", "BindingFailed", "Cancel", null, "Retry", Authenticate);
        }
    }

    public void ClearShowType()
    {
        ShowType = AuthBindOrSwitch.none;
    }
    /// <summary>
    /// 显示授权警告
    /// </summary>
    public void ShowWarnning()
    {
        // curAuthShowed is set before opening so the per-frame poll in Update cannot stack
        // dialogs.
        if (NeedToShowWarnning())
        {
            curAuthShowed = true;
            if (ShowType == AuthBindOrSwitch.bingding)
            {
                AuthBindingWarnning(AuthedID);
            }
            else if (ShowType == AuthBindOrSwitch.swithcing)
            {
                AuthSwitchingWarnning(OtherPlayerAlias, OtherPlayerLv.ToString(), AuthedID);
            }
        }
    }
    /// <summary>
    /// 广播取消显示显示警告
    /// </summary>
    /// <param name="showType"></param>
    /// <param name="clickOK"></param>
    public void BoardCastDimissMsg(AuthBindOrSwitch showType, bool clickOK)
    {
        Messenger<AuthBindOrSwitch, bool>.Broadcast("AuthWarnningDismiss", showType, clickOK);
    }

    /// <summary>
    /// 绑定第三方账号警告框 idNeedMd5 当前状态
    /// </summary>
    public void AuthBindingWarnning(string toBindAuthedID, bool idNeedMd5 = true)
    {
        string content = string.Empty;
        string title = string.Empty;
        title = LanguageManager.inst.GetValue("GoogleBind");
        content = LanguageManager.inst.GetValue("GoogleBindInfo");
        PageController.inst.ClickThirdMask();
        // Cancel clears ShowType, so InShowWarnningProcess turns false, and broadcasts a dismiss
        // with clickOK false; OK sends "BindingAccount" with the id hashed unless idNeedMd5 is
        // false.
        PageController.inst.ShowConfirmDialogPage(title, content, "Cancel", () =>
        {
            ClearShowType();
            BoardCastDimissMsg(AuthBindOrSwitch.bingding, false);
        }, "OK", () =>
        {
            string md5UserID = toBindAuthedID;
            if (idNeedMd5)
            {
                md5UserID = Utils.Md5Sum(toBindAuthedID);
            }
            Client.inst.Request("BindingAccount", md5UserID);
        }, false);
    }

    /// <summary>
    /// 切换第三方账号警告框
    /// idNeedMd5:
    /// true  切换目标为进入游戏判断是否有老账号进来的id 从服务器上请求的id 数据库为md5的id 所以需要md5
    /// false 切换目标为登陆时的id 第三方登陆返回的已经是md5的id 所以不需要md5
    /// </summary>
    public void AuthSwitchingWarnning(string toSwitchAlias, string toSwitchLv, string toSwitchID, bool idNeedMd5 = true)
    {
        string content = string.Empty;
        string title = string.Empty;
        title = LanguageManager.inst.GetValue("GooglePlaySwitch");
        // The alias fills the first and third format arguments and the level the second.
        content = LanguageManager.inst.GetValue("GooglePlaySwitchInfo", toSwitchAlias, toSwitchLv, toSwitchAlias);
        PageController.inst.ClickThirdMask();
        // Same flow as the binding dialog, except that Cancel reports switching and the confirm
        // button is labelled "Load".
        PageController.inst.ShowConfirmDialogPage(title, content, "Cancel", () =>
        {
            ClearShowType();
            BoardCastDimissMsg(AuthBindOrSwitch.swithcing, false);
        }, "Load", () =>
        {
            string md5UserID = toSwitchID;
            if (idNeedMd5)
            {
                md5UserID = Utils.Md5Sum(toSwitchID);
            }
            Client.inst.Request("BindingAccount", md5UserID);
        }, false);
    }

    /// <summary>
    /// True only when a dialog type is pending and none has yet been shown for the current social
    /// ID.
    /// </summary>
    public bool NeedToShowWarnning()
    {
        if (!curAuthShowed && ShowType != AuthBindOrSwitch.none)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlike NeedToShowWarnning this ignores curAuthShowed, so it stays true while a dialog is
    /// open, until Cancel or Clear resets ShowType.
    /// </summary>
    public bool InShowWarnningProcess()
    {
        if (ShowType != AuthBindOrSwitch.none)
        {
            return true;
        }
        return false;
    }

    public override void Release()
    {

    }
}
