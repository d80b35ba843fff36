/*
 * Draws the HUD marker that follows one unit: a name label, a health bar, lock marks, and optional
 * score, rank, flag and network icons. InitTarget sets the look once from the game mode, the unit
 * type and the team. UpdateTargetRect then runs every frame from TargetRectMgr: it projects the
 * unit onto the screen and refreshes health, rank, flag and ping state, and it reports whether the
 * unit still lives. Locking, Locked and UnLock switch between the three lock visuals, and a hidden
 * marker is parked at InvisiablePos rather than deactivated.
 */
using Photon;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Dravinix;

public class TargetRect : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Shared parking spot far below the screen; moving a marker here hides it while its GameObject
    /// stays active.
    /// </summary>
    public static Vector3 InvisiablePos = new Vector3(0, -200000, 0);

    [FormerlySerializedAs("AliasText")] public Text AliasText;
    [FormerlySerializedAs("MateAliasColor")] public Color MateAliasColor = Color.white;
    [FormerlySerializedAs("OppoAliasColor")] public Color OppoAliasColor = Color.white;

    [FormerlySerializedAs("BloodBKG")] public Image BloodBKG;
    [FormerlySerializedAs("BloodBar")] public Image BloodBar;

    [FormerlySerializedAs("CannonBatteryColor")] public Color CannonBatteryColor = Color.yellow;

    /// <summary>
    /// _hasPeak latches an extrapolation spike so that the yellow wifi icon stays up for at least
    /// PeakFlagDuration seconds before the spike is checked again.
    /// </summary>
    private bool _hasPeak;
    [FormerlySerializedAs("LockRect")] public Image LockRect;
    /// <summary>
    /// Loaded in Awake; supplies PeakFlagDuration and WorsePing to UpdateNetworkState.
    /// </summary>
    private NetworkDisplayParams _networkDisplayParams;
    [FormerlySerializedAs("LockRectMove")] public LockRectMove LockRectMove;

    [FormerlySerializedAs("MateColor")] public Color MateColor = new Color32(65, 160, 215, 255);

    [FormerlySerializedAs("OppoColor")] public Color OppoColor = new Color32(255, 0, 0, 255);
    private float _peakDuration;
    /// <summary>
    /// Set only in online games, through BattlefieldMgr; offline it stays null and the wifi icon
    /// stays hidden.
    /// </summary>
    private PlayerAgent _playerAgent;

    [FormerlySerializedAs("RankObj")] public GameObject RankObj;
    [FormerlySerializedAs("RankText")] public Text RankText;
    [FormerlySerializedAs("ScoreBoxObj")] public GameObject ScoreBoxObj;
    [FormerlySerializedAs("ScoreText")] public Text ScoreText;

    private Vector3 _screenPosition;
    private Transform _targetTransform;
    private UnitManager _unitManager;

    [FormerlySerializedAs("UnlockedMark")] public Image UnlockedMark;
    [FormerlySerializedAs("MateUnlockedMarkColor")] public Color MateUnlockedMarkColor = new Color32(65, 160, 215, 255);

    [FormerlySerializedAs("OppoUnlockedMarkColor")] public Color OppoUnlockedMarkColor = new Color32(255, 0, 0, 255);

    [FormerlySerializedAs("WhatBg")] public Image WhatBg;
    [FormerlySerializedAs("WhatIcon")] public Image WhatIcon;
    [FormerlySerializedAs("Wifi")] public Image Wifi;
    private bool _visiable;

    private void Awake()
    {
        _networkDisplayParams = Loader.ScriptableConfigLoader<NetworkDisplayParams>("NetworkDisplayParams");

        // Falls back to a child search when the serialized reference was left empty.
        if (LockRectMove == null)
        {
            LockRectMove = GetComponentInChildren<LockRectMove>();
        }
    }

    public void InitTarget(UnitManager unitManager)
    {
        _unitManager = unitManager;

        // Only in the editor, the object is renamed with the unit's hash code and camp so it can
        // be found in the hierarchy.
        if (Application.isEditor)
        {
            gameObject.name = "TargetRect_(" + unitManager.HashCode + ")(" + unitManager.Camp + ")";
        }

        transform.localScale = Vector3.one;
        // Follows the keeper's root when the unit has a keeper, else the unit's own transform.
        _targetTransform = unitManager.Keeper != null ? unitManager.Keeper.Root : unitManager.transform;

        var gameMode = BattleContext.GameMode;
        _visiable = true;

        var planeAction = unitManager.Action as AIPlaneAction;

        // Every optional widget starts hidden, so a pooled marker reused for a new unit drops the
        // previous unit's score, rank or icon.
        ScoreBoxObj.SetActive(false);
        RankObj.SetActive(false);
        WhatBg.gameObject.SetActive(false);

        // 设置分数图标
        switch (gameMode)
        {
            // Race mode shows a score only for AI planes with a BindScore above zero; a BindScore
            // of 0 leaves the box hidden.
            case GameMode.LEVEL_RACE_X2:
                if (planeAction != null && planeAction.BindScore > 0)
                {
                    ScoreBoxObj.SetActive(true);
                    ScoreText.text = planeAction.BindScore.ToString();
                }

                break;
            // Both Photon action modes show the rank badge, and UpdateRank fills in its text each
            // frame.
            case GameMode.PHOTON_ACT_SC:
            case GameMode.PHOTON_ACT_MELEE:
                RankObj.SetActive(true);
                break;
        }

        // 是否友军
        var isTeamate = BattleContext.IsPlayerTeamate(unitManager.Camp);

        switch (_unitManager.UnitType)
        {
            case Dravinix.UnitType.Plane:
                // Mark_2 appears only on a boss NPC plane whose UnitFlag is 1, and it always takes
                // the opponent color whatever the team.
                if (planeAction != null && PropertyCfg.IsBossNpcPlane(planeAction.AiID) &&
                    _unitManager.UnitFlag == 1)
                {
                    // 特殊标记
                    SetLockSprite("Mark_2", OppoUnlockedMarkColor);
                }
                else
                {
                    SetLockSprite("Mark_1", isTeamate ? MateUnlockedMarkColor : OppoUnlockedMarkColor);
                }

                // In the tutorial every plane is labelled with the localized EnemyPlane text in
                // the opponent color, teammates included.
                if (BattleContext.GameMode == GameMode.TUTORIAL)
                {
                    SetAlias(LanguageManager.GetValue("EnemyPlane"));
                    SetAliasColor(OppoAliasColor);
                }
                else
                {
                    SetAlias(unitManager.NickName);
                    SetAliasColor(isTeamate ? MateAliasColor : OppoAliasColor);
                }


                SetBloodScale(1f);
                break;
            case Dravinix.UnitType.Building:
                 
                // Buildings get the base icon on a team-colored radar background; a teammate's
                // label is blank and an enemy's reads the localized Target string.
                SetIcon("Icon_Base", isTeamate ? "Radar_Teammate_2" : "Radar_Enemy_2");
                SetLockSprite("Mark_4", isTeamate ? MateUnlockedMarkColor : OppoUnlockedMarkColor);
                SetAlias(isTeamate ? string.Empty : LanguageManager.GetValue("Target"));
                SetAliasColor(isTeamate ? MateAliasColor : OppoAliasColor);
                SetBloodScale(1f);
                break;
            case Dravinix.UnitType.CannonBattery:
                // In the naval labs mode, batteries use CannonBatteryColor instead of team colors;
                // WhatBg is hidden in both branches.
                if (BattleContext.GameMode != GameMode.LABS_NAVAL_BATTLE)
                {
                    WhatBg.gameObject.SetActive(false);
                    SetLockSprite("Mark_3", isTeamate ? MateUnlockedMarkColor : OppoUnlockedMarkColor);
                }
                else
                {
                    WhatBg.gameObject.SetActive(false);
                    SetLockSprite("Mark_3", CannonBatteryColor);
                }


                SetAlias(string.Empty);
                // Battery health bars are drawn at 0.65 of the scale used for planes and
                // buildings.
                SetBloodScale(.65f);
                break;
            case Dravinix.UnitType.MissileBattery:
                if (BattleContext.GameMode != GameMode.LABS_NAVAL_BATTLE)
                {
                    WhatBg.gameObject.SetActive(false);
                    SetLockSprite("Mark_3", isTeamate ? MateUnlockedMarkColor : OppoUnlockedMarkColor);
                }
                else
                {
                    WhatBg.gameObject.SetActive(false);
                    SetLockSprite("Mark_3", CannonBatteryColor);
                }

                SetAlias(string.Empty);
                SetBloodScale(.65f);
                break;
        }

        // Offline games turn the wifi icon off and leave _playerAgent null.
        if (GameRoomMgr.Inst.IsOnlineGame() == false)
        {
            Wifi.enabled = false;
        }
        else
        {
            _playerAgent = BattlefieldMgr.Inst.GetUnit(unitManager.HashCode) as PlayerAgent;
        }

        BloodBar.color = isTeamate ? MateColor : OppoColor;

        // The marker ends in the unlocked state, with the lock frame off and the unlocked mark on.
        UnLock();
    }

    private void SetBloodScale(float scale)
    {
        if (BloodBKG != null)
        {
            BloodBKG.transform.localScale = new Vector3(scale, scale, scale);
        }
    }

    private void SetLockSprite(string unlockSprte, Color color)
    {
        UnlockedMark.color = color;
        UnlockedMark.sprite = SpriteCache.Inst.GetSprite(unlockSprte);
        // Resizes the image to the new sprite's native size, because the mark sprites are not all
        // the same size.
        UnlockedMark.SetNativeSize();
    }

    public void SetIcon(string icon, string iconBg)
    {
        WhatBg.gameObject.SetActive(true);

        var bgSprite = SpriteCache.Inst.GetSprite(iconBg);

        // Sprite and size are reassigned only when they change, because UpdateFlagState calls
        // SetIcon every frame while a plane carries the flag.
        if (WhatBg.sprite != bgSprite)
        {
            WhatBg.sprite = bgSprite;
            WhatBg.SetNativeSize();
        }

        var iconSprite = SpriteCache.Inst.GetSprite(icon);

        if (WhatIcon.sprite != iconSprite)
        {
            WhatIcon.sprite = iconSprite;
            WhatIcon.SetNativeSize();
        }
    }

    /// <summary>
    /// The icon is gray when the agent is inactive, yellow when a peak is latched or the ping
    /// exceeds WorsePing, and hidden otherwise. Example: with PeakFlagDuration 2, one extrapolating
    /// frame keeps the icon yellow for just over 2 seconds; after that _hasPeak is read again from
    /// IsExtrapolation.
    /// </summary>
    public void UpdateNetworkState()
    {
        if (_playerAgent != null)
        {
            if (_playerAgent.IsInactive)
            {
                Wifi.enabled = true;
                Wifi.sprite = SpriteCache.Inst.GetSprite("Wifi_Gray");
            }
            else
            {
                if (_hasPeak == false)
                {
                    _hasPeak = _playerAgent.IsExtrapolation;

                    if (_hasPeak) _peakDuration = 0;
                }
                else
                {
                    _peakDuration += Time.deltaTime;

                    if (_peakDuration > _networkDisplayParams.PeakFlagDuration)
                    {
                        _hasPeak = _playerAgent.IsExtrapolation;
                    }
                }


                // GetPing gives the local client's round trip to the Photon server, so every
                // marker sees the same value.
                var ping = PhotonNetwork.GetPing();

                if (_hasPeak || ping > _networkDisplayParams.WorsePing)
                {
                    Wifi.enabled = true;
                    Wifi.sprite = SpriteCache.Inst.GetSprite("Wifi_Yellow");
                }
                else
                {
                    Wifi.enabled = false;
                }
            }
        }
        else
        {
            Wifi.enabled = false;
        }
    }

    private void UpdateFlagState()
    {
        if (_unitManager != null && _unitManager.UnitType == Dravinix.UnitType.Plane)
        {
            if (_unitManager.CaptureFlag)
            {
                // Here a teammate carrier gets the Radar_Enemy_2 background and an enemy carrier
                // gets Radar_Teammate_2.
                SetIcon("Icon_Flag", BattleContext.IsPlayerTeamate(_unitManager.Camp) ? "Radar_Enemy_2" : "Radar_Teammate_2");
            }
            else
            {
                // Hiding WhatBg also hides the flag icon once the plane no longer carries the
                // flag.
                WhatBg.gameObject.SetActive(false);
            }
        }
    }

    private void UpdateRank()
    {
        // RankObj is active only in the modes where InitTarget turned it on, so in other modes the
        // rank text is skipped.
        if (_unitManager != null && _unitManager.UnitType == Dravinix.UnitType.Plane && RankObj.activeInHierarchy)
        {
            RankText.text = "#" + _playerAgent.Rank;
        }
    }
    /// <summary>
    /// 更新UI跟随敌方单位
    /// </summary>
    /// <returns></returns>
    public bool UpdateTargetRect()
    {
        // During a movie the marker is hidden but reported alive, so the manager keeps it.
        if (BattleManager.Inst.IsInMovie)
        {
            transform.position = InvisiablePos;
            return true;
        }

        // Returning false tells TargetRectMgr to deactivate this marker and return it to the pool.
        if (_targetTransform == null || _unitManager == null || !_unitManager.Action.IsAlive)
        {
            transform.position = InvisiablePos;
            return false;
        }

        if (_visiable)
        {
            if (MonoSingleton<CameraManager>.Exist() && MonoSingleton<CameraManager>.Inst.CurrentCamera != null &&
                _targetTransform != null
                && _unitManager != null && _unitManager.Action.IsAlive)
            {
                _screenPosition = MonoSingleton<CameraManager>.Inst.CurrentCamera.WorldToScreenPoint(
                    _targetTransform.position);
                // A point with non-positive z lies behind the camera and is hidden instead of
                // projected.
                if (_screenPosition.z > 0.0f)
                {
                    transform.localPosition =
                        MonoSingleton<ScreenHelper>.Inst.ScreenToUISpace(_screenPosition);

                    // GetHpProgress feeds the bar's fill amount directly, and it is refreshed only
                    // while the marker is on screen.
                    SetBlood(_unitManager.Action.GetHpProgress());
                }
                else
                {
                    transform.position = InvisiablePos;
                }
            }
            else
            {
                transform.position = InvisiablePos;
            }

            // Rank, flag and network state are updated whenever the marker is visible, even while
            // the unit is off screen.
            UpdateRank();

            UpdateFlagState();

            UpdateNetworkState();
        }
        else
        {
            transform.position = InvisiablePos;
        }


        return true;
    }


    public void SetVisiable(bool visiable)
    {
        _visiable = visiable;
    }

    private void SetBlood(float blood)
    {
        BloodBar.fillAmount = blood;
    }

    private void SetAlias(string alias)
    {
        AliasText.text = alias;
    }

    public void SetAliasColor(Color col)
    {
        AliasText.color = col;
    }
    ///<summary>
    ///显示前面红色的锁定框
    ///</summary>
    public void Locking(float distance, float time)
    {
        if (LockRectMove != null)
        {
            LockRectMove.StartMove(distance, time);
        }

        LockRect.enabled = true;
        UnlockedMark.enabled = true;
    }

    ///<summary>
    ///隐藏前面红色的锁定框
    ///</summary>
    public void UnLock()
    {
        if (LockRectMove != null)
        {
            LockRectMove.ResetToNormal();
        }

        LockRect.enabled = false;
        UnlockedMark.enabled = true;
    }

    ///<summary>
    ///已锁定跟踪目标
    ///</summary>
    public void Locked()
    {
        if (LockRectMove != null)
        {
            LockRectMove.ResetToNormal();
        }

        LockRect.enabled = true;
        UnlockedMark.enabled = false;


        UnitsAudioHelper.PlayeUIClip("MissileLocked");
    }

    private void OnValidate()
    {
        // Re-reads the child LockRectMove whenever the component is validated in the editor,
        // keeping the serialized reference in step.
        LockRectMove = GetComponentInChildren<LockRectMove>();
    }
}
