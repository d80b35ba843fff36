/*
 * Drives the in-battle HUD: every frame Update looks up the player's PlayerPlaneAction once it
 * exists and copies its speed, height, health, energy, ammo, reload state and speed mode into
 * bindable properties that the page's UI reads. Button and swipe handlers run the other way and
 * turn player input into FightOperateController calls, most of them only while the plane is alive.
 * Colored smoke is tracked separately: per-id stock sits in a local dictionary, one id is selected
 * at a time, and a polling flag set on release or switch keeps its amount and remaining-time bar
 * current. OnCreate sets the flags that depend on game mode and profile once. OnBringIn subscribes
 * to swipe, setting, armor-damage and unit-destroy events, and OnDismiss must undo every one of
 * those subscriptions.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using VelviVo;

namespace VelviVo
{
    using Dravinix;
/// <summary>
/// A page with the lifecycle OnCreate, then OnBringIn, then OnDismiss; Update keeps running per
/// frame while the component is enabled.
/// </summary>
public class HUDPage : AbstractPage
{
    /// <summary>
    /// Each public property below wraps one of these binding fields. Getters cast to
    /// UIBinding.Property&lt;T&gt; to reach GetValue, and every setter passes false as the second
    /// argument of SetValue.
    /// </summary>
    private readonly UIBinding.BoolProperty _privateIsControlPadProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.FloatProperty _privateLifeProgressProperty = new UIBinding.FloatProperty();
    private readonly UIBinding.FloatProperty _privateEnergyProgressProperty = new UIBinding.FloatProperty();
    private readonly UIBinding.IntProperty _privateSpeedProperty = new UIBinding.IntProperty();
    private readonly UIBinding.IntProperty _privateHeightProperty = new UIBinding.IntProperty();
    private readonly UIBinding.BoolProperty _privateInSpeedUpProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.BoolProperty _privateInSpeedDownProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.BoolProperty _privateDFMVisibleProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.BoolProperty _privateCanDFMProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.BoolProperty _privateMissileReloadedProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.BoolProperty _privateMissileGrReloadedProperty = new UIBinding.BoolProperty();
    /// <summary>
    /// The string-typed properties are already UIBinding.Property&lt;string&gt;, so their accessors
    /// call GetValue and SetValue without a cast.
    /// </summary>
    private readonly UIBinding.Property<string> _privatePingProperty = new UIBinding.Property<string>();
    private readonly UIBinding.ColorProperty _privatePingColorProperty = new UIBinding.ColorProperty();
    private readonly UIBinding.BoolProperty _privateEnableMissileProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.BoolProperty _privateEnableMissileGrProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.IntProperty _privateMissileLeftAmountProperty = new UIBinding.IntProperty();
    private readonly UIBinding.IntProperty _privateMissileGrLeftAmountProperty = new UIBinding.IntProperty();
    private readonly UIBinding.IntProperty _privateCannonLeftAmountProperty = new UIBinding.IntProperty();
    private readonly UIBinding.Property<string> _privateMissileSpriteProperty = new UIBinding.Property<string>();
    private readonly UIBinding.Property<string> _privateMissileGrSpriteProperty = new UIBinding.Property<string>();
    private readonly UIBinding.Property<string> _privateCannonSpriteProperty = new UIBinding.Property<string>();
    private readonly UIBinding.BoolProperty _privateIsBDBProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.IntProperty _privateRedKillProperty = new UIBinding.IntProperty();
    private readonly UIBinding.IntProperty _privateBlueKillProperty = new UIBinding.IntProperty();
    private readonly UIBinding.FloatProperty _privateCannonHeatBarValProperty = new UIBinding.FloatProperty();
    private readonly UIBinding.BoolProperty _privateYGVisibleProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.Property<string> _privateYGIconProperty = new UIBinding.Property<string>();
    private readonly UIBinding.IntProperty _privateYGAmtProperty = new UIBinding.IntProperty();
    private readonly UIBinding.FloatProperty _privateYGHeatValProperty = new UIBinding.FloatProperty();
    private readonly UIBinding.BoolProperty _privateCanChangeYGProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.BoolProperty _privateShowPingProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.IntProperty _privateLeftLifeAmtProperty = new UIBinding.IntProperty();
    private readonly UIBinding.BoolProperty _privateLifeVisibleProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.BoolProperty _privateDecoyReloadedProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.IntProperty _privateDecoyLeftAmountProperty = new UIBinding.IntProperty();
    private readonly UIBinding.BoolProperty _privateRecordingProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.BoolProperty _privateInWatchingProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.BoolProperty _privateInLongTimeWatchingProperty = new UIBinding.BoolProperty();
    /// <summary>
    /// Slots are filled by InitCommandList and reused on later calls; slots beyond the current
    /// instruction count are hidden rather than removed.
    /// </summary>
    private readonly UIBinding.Collection<CommandContext> _privateCommandList = new UIBinding.Collection<CommandContext>();
    private readonly UIBinding.BoolProperty _privateExpActiveProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.BoolProperty _privateGoldActiveProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.BoolProperty _privateAttackActiveProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.BoolProperty _privateArmorActiveProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.BoolProperty _privateCommandListVisibleProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.BoolProperty _privateSecTipsVisibleProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.BoolProperty _privateCanShowDataProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.BoolProperty _privateEnergyAnimEnableProperty = new UIBinding.BoolProperty();
    /// <summary>
    /// Animated by EnableArmorAnim from the pre-damage health fraction down to the post-damage one,
    /// separately from LifeProgress.
    /// </summary>
    private readonly UIBinding.FloatProperty _privateLastLifeProgressProperty = new UIBinding.FloatProperty();
    private readonly UIBinding.BoolProperty _privateForbiddenUseProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.BoolProperty _privateReviveTipVisibleProperty = new UIBinding.BoolProperty();
    private readonly UIBinding.IntProperty _privateReviveTimeProperty = new UIBinding.IntProperty();

    /// <summary>
    /// Colored smoke ids run from 1 to this value inclusive; InitColorSmoke scans that range and
    /// ChangYG wraps inside it.
    /// </summary>
    private static int MaxColorSmokeId = 12;

    private Dravinix.GameMode _gameMode;

    /// <summary>
    /// Optional; OnCreate initialises it with the game mode only when it is assigned.
    /// </summary>
    public HUDTopDataAdapter TopDataAdapter;

    [Header("血条动画")]
    public RectTransform armorTweenRect;

    /// <summary>
    /// Delay and duration in seconds of the LastLifeProgress tween started in EnableArmorAnim.
    /// </summary>
    public float delay_armor = 0.5f;
    public float duration_armor = 0.25f;

    [Space]
    public KeyPostionAdapter[] keyButtons;

    /// <summary>
    /// ResetBtnClickMask turns off any of these images that are enabled.
    /// </summary>
    public Image[] btnClickMask;

    /// <summary>
    /// Enabled by ClickMissile after a launch and disabled again by ReleasMissile.
    /// </summary>
    public Image MissileClickMask;

    /// <summary>
    /// Found lazily in Update with FindObjectOfType and kept once found; most input handlers do
    /// nothing while it is null.
    /// </summary>
    private PlayerPlaneAction _planeAction;

    /// <summary>
    /// Selected colored smoke id; 0 means none selected, and InitColorSmoke sets it to the lowest
    /// id with stock.
    /// </summary>
    private int currentYGId = 0;
    /// <summary>
    /// Stock per smoke id read from the repository, then decremented locally on each successful
    /// release. It does not count a smoke that is currently burning; GetColorSmokeDisplayAmount
    /// adds that one.
    /// </summary>
    private Dictionary<int, int> colorSmokeAmoumtDic = new Dictionary<int, int>();
    /// <summary>
    /// Divisor for the smoke bar: remaining time divided by this value gives YGHeatVal.
    /// </summary>
    private float colorSmokeSustain = 0;

    /// <summary>
    /// Last weapon ids seen, so the weapon sprite is looked up only when the id changes; starting
    /// at 0 means the first nonzero id triggers a lookup.
    /// </summary>
    private int lastCannonId = 0;
    private int lastMissileId = 0;
    private int lastMissileGrId = 0;
    /// <summary>
    /// Ammo counts carry over between frames and are not reset when the plane dies; they start at
    /// int.MaxValue until a plane supplies real values.
    /// </summary>
    private int missileLeftCount = int.MaxValue;
    private int missileGrLeftCount = int.MaxValue;
    private int cannonLeftCount = int.MaxValue;
    private int decoyLeftCount = int.MaxValue;

    /// <summary>
    /// Multiplier from the misc config applied to the raw plane speed before rounding.
    /// </summary>
    private float planeSpeedDisplayScale = 1;
    /// <summary>
    /// Persists across frames; Update changes it only when a source for it is available.
    /// </summary>
    private int lifeCount = 1;
    private LevelRaceController _levelRaceController;
    private NavalBattleController _navalBattleController;

    /// <summary>
    /// Applied to the cannon AudioSource on every PlayCannonFireSound call, so a change in the
    /// Inspector takes effect on the next frame.
    /// </summary>
    public float CannonAudioPitch = 1.6f;

    /// <summary>
    /// Created on first use and reused; _lastFireCannonId holds the cannon id whose clip is loaded,
    /// with 0 meaning none yet.
    /// </summary>
    AudioSource _cannonAudioSource;
    int _lastFireCannonId;
    /// <summary>
    /// Smoke being watched by UpdateColorSmokeInfo; checkingColorSmoke turns that polling on and
    /// off.
    /// </summary>
    ColorSmoke activeColorSmoke;
    bool checkingColorSmoke;

    /// <summary>
    /// Filled by OnValidate; its RestrictRect keeps swipes that start inside the joystick area from
    /// reaching the plane.
    /// </summary>
    public TouchJoyStick TouchJoyStick;

    /// <summary>
    /// Update copies this from the local user profile every frame; a change raises OnChange, which
    /// AddListener routes to IsControlPadPropertyChange.
    /// </summary>
    public bool IsControlPad
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateIsControlPadProperty).GetValue();
        }
        set
        {
            ((UIBinding.Property<bool>)_privateIsControlPadProperty).SetValue(value, false);
        }
    }

    public float LifeProgress
    {
        get
        {
			return ((UIBinding.Property<float>)_privateLifeProgressProperty).GetValue();
        }
        set
        {
            ((UIBinding.Property<float>)_privateLifeProgressProperty).SetValue(value, false);
        }
    }

    public float EnergyProgress
    {
        get
        {
			return ((UIBinding.Property<float>)_privateEnergyProgressProperty).GetValue();
        }
        set
        {
            ((UIBinding.Property<float>)_privateEnergyProgressProperty).SetValue(value, false);
        }
    }

    public int Speed
    {
        get
        {
			return ((UIBinding.Property<int>)_privateSpeedProperty).GetValue();
        }
        set
        {
            ((UIBinding.Property<int>)_privateSpeedProperty).SetValue(value, false);
        }
    }

    public int Height
    {
        get
        {
			return ((UIBinding.Property<int>)_privateHeightProperty).GetValue();
        }
        set
        {
            ((UIBinding.Property<int>)_privateHeightProperty).SetValue(value, false);
        }
    }

    public bool InSpeedUp
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateInSpeedUpProperty).GetValue();
        }
        set
        {
            ((UIBinding.Property<bool>)_privateInSpeedUpProperty).SetValue(value, false);
        }
    }

    public bool InSpeedDown
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateInSpeedDownProperty).GetValue();
        }
        set
        {
            ((UIBinding.Property<bool>)_privateInSpeedDownProperty).SetValue(value, false);
        }
    }

    public bool DFMVisible
    {
        get
        {
            return ((UIBinding.Property<bool>)_privateDFMVisibleProperty).GetValue();
        }
        set
        {
            ((UIBinding.Property<bool>)_privateDFMVisibleProperty).SetValue(value, false);
        }
    }

    public bool CanDFM
    {
        get
        {
            return ((UIBinding.Property<bool>)_privateCanDFMProperty).GetValue();
        }
        set
        {
            ((UIBinding.Property<bool>)_privateCanDFMProperty).SetValue(value, false);
        }
    }

    public bool MissileReloaded
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateMissileReloadedProperty).GetValue();
        }
        set
        {
            ((UIBinding.Property<bool>)_privateMissileReloadedProperty).SetValue(value, false);
        }
    }

    public bool MissileGrReloaded
    {
        get
        {
            return ((UIBinding.Property<bool>)_privateMissileGrReloadedProperty).GetValue();
        }
        set
        {
            ((UIBinding.Property<bool>)_privateMissileGrReloadedProperty).SetValue(value, false);
        }
    }

    public string Ping
    {
        get
        {
			return _privatePingProperty.GetValue();
        }
        set
        {
            _privatePingProperty.SetValue(value, false);
        }
    }

    public Color PingColor
    {
        get
        {
			return ((UIBinding.Property<Color>)_privatePingColorProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<Color>)_privatePingColorProperty).SetValue(value, false);
        }
    }

    public bool EnableMissile
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateEnableMissileProperty).GetValue();
        }
        set
        {
            ((UIBinding.Property<bool>)_privateEnableMissileProperty).SetValue(value, false);
        }
    }

    public bool EnableMissileGr
    {
        get
        {
            return ((UIBinding.Property<bool>)_privateEnableMissileGrProperty).GetValue();
        }
        set
        {
            ((UIBinding.Property<bool>)_privateEnableMissileGrProperty).SetValue(value, false);
        }
    }

    public int MissileLeftAmount
    {
        get
        {
			return ((UIBinding.Property<int>)_privateMissileLeftAmountProperty).GetValue();
        }
        set
        {
            ((UIBinding.Property<int>)_privateMissileLeftAmountProperty).SetValue(value, false);
        }
    }

    public int MissileGrLeftAmount
    {
        get
        {
            return ((UIBinding.Property<int>)_privateMissileGrLeftAmountProperty).GetValue();
        }
        set
        {
            ((UIBinding.Property<int>)_privateMissileGrLeftAmountProperty).SetValue(value, false);
        }
    }

    public int CannonLeftAmount
    {
        get
        {
			return ((UIBinding.Property<int>)_privateCannonLeftAmountProperty).GetValue();
        }
        set
        {
            ((UIBinding.Property<int>)_privateCannonLeftAmountProperty).SetValue(value, false);
        }
    }

    public string MissileSprite
    {
        get
        {
			return _privateMissileSpriteProperty.GetValue();
        }
        set
        {
            _privateMissileSpriteProperty.SetValue(value, false);
        }
    }

    public string MissileGrSprite
    {
        get
        {
            return _privateMissileGrSpriteProperty.GetValue();
        }
        set
        {
            _privateMissileGrSpriteProperty.SetValue(value, false);
        }
    }

    public string CannonSprite
    {
        get
        {
			return _privateCannonSpriteProperty.GetValue();
        }
        set
        {
            _privateCannonSpriteProperty.SetValue(value, false);
        }
    }

    public bool IsBDB
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateIsBDBProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<bool>)_privateIsBDBProperty).SetValue(value, false);
        }
    }

    public int RedKill
    {
        get
        {
			return ((UIBinding.Property<int>)_privateRedKillProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<int>)_privateRedKillProperty).SetValue(value, false);
        }
    }

    public int BlueKill
    {
        get
        {
			return ((UIBinding.Property<int>)_privateBlueKillProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<int>)_privateBlueKillProperty).SetValue(value, false);
        }
    }

    public float CannonHeatBarVal
    {
        get
        {
			return ((UIBinding.Property<float>)_privateCannonHeatBarValProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<float>)_privateCannonHeatBarValProperty).SetValue(value, false);
        }
    }

    public bool YGVisible
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateYGVisibleProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<bool>)_privateYGVisibleProperty).SetValue(value, false);
        }
    }

    public string YGIcon
    {
        get
        {
			return _privateYGIconProperty.GetValue();
        }
        set
        {
			_privateYGIconProperty.SetValue(value, false);
        }
    }

    public int YGAmt
    {
        get
        {
			return ((UIBinding.Property<int>)_privateYGAmtProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<int>)_privateYGAmtProperty).SetValue(value, false);
        }
    }

    public float YGHeatVal
    {
        get
        {
			return ((UIBinding.Property<float>)_privateYGHeatValProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<float>)_privateYGHeatValProperty).SetValue(value, false);
        }
    }

    public bool CanChangeYG
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateCanChangeYGProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<bool>)_privateCanChangeYGProperty).SetValue(value, false);
        }
    }

    public bool ShowPing
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateShowPingProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<bool>)_privateShowPingProperty).SetValue(value, false);
        }
    }

    public int LeftLifeAmt
    {
        get
        {
            return ((UIBinding.Property<int>)_privateLeftLifeAmtProperty).GetValue();
        }
        set
        {
            ((UIBinding.Property<int>)_privateLeftLifeAmtProperty).SetValue(value, false);
        }
    }

    public bool LifeVisible
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateLifeVisibleProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<bool>)_privateLifeVisibleProperty).SetValue(value, false);
        }
    }

    public bool DecoyReloaded
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateDecoyReloadedProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<bool>)_privateDecoyReloadedProperty).SetValue(value, false);
        }
    }

    public int DecoyLeftAmount
    {
        get
        {
			return ((UIBinding.Property<int>)_privateDecoyLeftAmountProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<int>)_privateDecoyLeftAmountProperty).SetValue(value, false);
        }
    }

    public bool Recording
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateRecordingProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<bool>)_privateRecordingProperty).SetValue(value, false);
        }
    }

    public bool InWatching
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateInWatchingProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<bool>)_privateInWatchingProperty).SetValue(value, false);
        }
    }

    public bool InLongTimeWatching
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateInLongTimeWatchingProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<bool>)_privateInLongTimeWatchingProperty).SetValue(value, false);
        }
    }

    /// <summary>
    /// Read-only: callers change the items in the collection, never the collection itself.
    /// </summary>
    public UIBinding.Collection<CommandContext> CommandList
    {
        get
        {
			return _privateCommandList;
        }
    }

    public bool ExpActive
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateExpActiveProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<bool>)_privateExpActiveProperty).SetValue(value, false);
        }
    }

    public bool GoldActive
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateGoldActiveProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<bool>)_privateGoldActiveProperty).SetValue(value, false);
        }
    }

    public bool AttackActive
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateAttackActiveProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<bool>)_privateAttackActiveProperty).SetValue(value, false);
        }
    }

    public bool ArmorActive
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateArmorActiveProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<bool>)_privateArmorActiveProperty).SetValue(value, false);
        }
    }

    public bool CommandListVisible
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateCommandListVisibleProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<bool>)_privateCommandListVisibleProperty).SetValue(value, false);
        }
    }

    public bool SecTipsVisible
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateSecTipsVisibleProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<bool>)_privateSecTipsVisibleProperty).SetValue(value, false);
        }
    }

    public bool CanShowData
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateCanShowDataProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<bool>)_privateCanShowDataProperty).SetValue(value, false);
        }
    }

    public bool EnergyAnimEnable
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateEnergyAnimEnableProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<bool>)_privateEnergyAnimEnableProperty).SetValue(value, false);
        }
    }

    /// <summary>
    /// Tweened through this setter by the DOTween lambda in EnableArmorAnim.
    /// </summary>
    public float LastLifeProgress
    {
        get
        {
			return ((UIBinding.Property<float>)_privateLastLifeProgressProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<float>)_privateLastLifeProgressProperty).SetValue(value, false);
        }
    }

    public bool ForbiddenUse
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateForbiddenUseProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<bool>)_privateForbiddenUseProperty).SetValue(value, false);
        }
    }

    public bool ReviveTipVisible
    {
        get
        {
			return ((UIBinding.Property<bool>)_privateReviveTipVisibleProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<bool>)_privateReviveTipVisibleProperty).SetValue(value, false);
        }
    }

    public int ReviveTime
    {
        get
        {
			return ((UIBinding.Property<int>)_privateReviveTimeProperty).GetValue();
        }
        set
        {
			((UIBinding.Property<int>)_privateReviveTimeProperty).SetValue(value, false);
        }
    }


    /// <summary>
    /// The steps run in order: the raycaster and the reusable PointerEventData for swipe hit tests,
    /// then the game mode, then every mode-dependent flag, and only after that InitColorSmoke,
    /// which reads _gameMode.
    /// </summary>
    public override void OnCreate()
    {
        // Looks up the parent Canvas's raycaster; the swipe handler skips its UI check when this
        // is null.
        _graphicRaycaster = GetComponentInParent<GraphicRaycaster>();
        eventData = new PointerEventData(EventSystem.current);

        _gameMode = MonoSingletonAC<Photon.GameRoomMgr>.Inst.GameMode;

        // Missiles are enabled unless the mode is cannon-only; ground missiles, ping display and
        // the life counter each follow their own mode check.
        EnableMissile = !GameModeHelper.CannonOnlyMode(_gameMode);
        EnableMissileGr = GameModeHelper.MissileGrEnableMode(_gameMode);
		ShowPing = GameModeHelper.IsOnlineMode(_gameMode);
        LifeVisible = GameModeHelper.IsMultiLife(_gameMode);

        var premiumSnapshot = ProfileMgr.PremiumProfile.Snapshot;
        var is_vip = ProfileMgr.VipProfile.IsVip();
        // VIP status turns on the exp and gold indicators, while the attack and armor indicators
        // come only from the premium snapshot.
        ExpActive = premiumSnapshot.exp || is_vip;
        GoldActive = premiumSnapshot.gold || is_vip;
        AttackActive = premiumSnapshot.attack;
        ArmorActive = premiumSnapshot.armor;

        armorTweenRect.gameObject.SetActive(false);
		// Every mode except PHOTON_FREE_FLIGHT can show the game data popup.
		CanShowData = _gameMode != Dravinix.GameMode.PHOTON_FREE_FLIGHT;
        DFMVisible = true;

        InitCommandList();

        if (TopDataAdapter != null)
        {
            TopDataAdapter.Init(_gameMode);
        }

        // Read once here; changing the config during a battle has no effect until the page is
        // created again.
        planeSpeedDisplayScale = CfgDataCollection.GetMiscCfgData().Get<float>(@"PlaneSpeedDisplayScale");

        InitColorSmoke();
    }

    /// <summary>
    /// When the control mode changes and forcechange is false, any active speed toggle is cleared.
    /// ClickSpeedDown cancels speed-up, then cancels speed-down if it is active, and ClickSpeedUp
    /// does the mirror. Because both calls require a living plane, nothing changes while the plane
    /// is dead.
    /// </summary>
    private void IsControlPadPropertyChange(bool forcechange)
    {
        if (forcechange)
            return;

        if (InSpeedDown)
            ClickSpeedDown();

        if (InSpeedUp)
            ClickSpeedUp();
    }

    /// <summary>
    /// Re-reads stock for ids 1 to 12 and selects the lowest id that has stock. For example, with 2
    /// of id 3 and 5 of id 7, it selects id 3, count becomes 2, CanChangeYG is true and YGAmt shows
    /// 2. It is also called again when the player's unit is destroyed.
    /// </summary>
    private void InitColorSmoke()
    {
        colorSmokeSustain = CfgDataCollection.GetMiscCfgData().ColorSmokeSustain;

        int count = 0;
        // Reset first so that the lowest id with stock is chosen again rather than an earlier
        // selection being kept.
        currentYGId = 0;
        for (int i = 1; i <= MaxColorSmokeId; i++)
        {
            string resId = GetColorSmokeResId(i);
            int amount = ProfileMgr.RepositoryProfile.GetAmount(resId);
            if(currentYGId <= 0 && amount > 0)
            {
                currentYGId = i;
            }
            if(amount > 0)
            {
                count++;
            }
            colorSmokeAmoumtDic[i] = amount;
        }
        
        // Outside modes that display colored smoke, the widget stays hidden even when the player
        // owns some.
        if(GameModeHelper.DisplayColorSmokeMode(_gameMode))
        {
            YGVisible = currentYGId > 0;
            CanChangeYG = count > 1;
        }
        else
        {
            YGVisible = false;
            CanChangeYG = false;
        }

        // Runs only when a smoke is selected, so the dictionary lookup below always finds
        // currentYGId.
        if(YGVisible)
        {
            string resId = GetColorSmokeResId(currentYGId);
            YGIcon = UIDataUtils.GetRespositoryResIcon(resId);
            YGAmt = colorSmokeAmoumtDic[currentYGId];
            YGHeatVal = 0;
        }

        // Clearing this means that, if a check is still pending, the next UpdateColorSmokeInfo
        // zeroes the bar and stops polling.
        activeColorSmoke = null;
    }

    /// <summary>
    /// Builds the repository key, for example id 3 gives "YG_3".
    /// </summary>
    private static string GetColorSmokeResId(int colorSmokeId)
    {
        return "YG_" + colorSmokeId;
    }

    /// <summary>
    /// Binds instruction i from local settings to slot i of CommandList. For example, 3
    /// instructions with 5 existing slots fill slots 0 to 2 and hide slots 3 and 4.
    /// </summary>
    public void InitCommandList()
    {
        var commandList = ProfileMgr.LocalSettings.GetInstructionList();

        for (var i = 0; i < commandList.Count; i++)
        {
            var command = commandList[i];
            var context = UIBinding.UIBindingHelper.GetItem(i, CommandList);
            context.SetUp(command, this);
        }

        for (var i = commandList.Count; i < CommandList.Count; i++)
        {
            CommandList.GetItem(i).Visible = false;
        }
    }

    /// <summary>
    /// Must be paired with OnDismiss; the listeners added here are the ones RemoveListener takes
    /// away.
    /// </summary>
    public override void OnBringIn()
    {
        AddListener();
        RefreshKeyPos();

    }

    public override void OnDismiss()
    {
        RemoveListener();
        base.OnDismiss();
    }

    /// <summary>
    /// Everything is gathered into locals first and written to the bindings together further down.
    /// With no plane, the defaults apply: zero speed, height and bars, and every reload indicator
    /// set to ready.
    /// </summary>
    void Update()
    {
        IsControlPad = ProfileMgr.LocalUserProfile.IsControlPad;

        if (_planeAction == null)
        {
            _planeAction = GameObject.FindObjectOfType<PlayerPlaneAction>();
        }

        int speed = 0;
        int height = 0;
        float lifePercent = 0f;
        float energyPercent = 0f;
        float cannonPercent = 0f;
        bool missileReady = true;
        bool missileGrReady = true;
        bool decoyReady = true;
        bool inSpeedUp = false;
        bool inSpeedDown = false;
        bool canDFM = false;

		if (_planeAction != null)
		{
            lifeCount = (int)_planeAction.LifeCount;

            if (_planeAction.IsAlive)
            {
                // Uses the plane's normal speed while the enter animation plays, otherwise its
                // current speed, then scales and truncates it to an int.
                speed = (int)((EnterAnimMgr.IsAnimPlaying ? (float)_planeAction.PlaneProperty.NormalSpeed : _planeAction.GetSpeed()) * planeSpeedDisplayScale);
                // Rounds to the nearest 10: 237 becomes 23.7, which rounds to 24 and shows 240.
                // Mathf.Round sends halves to the even integer, so 245 gives 24.5, which rounds to
                // 24 and shows 240.
                speed = (int)Mathf.Round(speed / 10f) * 10;

                float height_check = _planeAction.UnitManager.Keeper.Root.position.y;
                // Snaps the rounded y to a multiple of 5: a remainder of 0 to 4 rounds down to the
                // ten, and 5 to 9 lands on the five. For example, 123.4 becomes 123 and shows 120,
                // and 127.8 becomes 128 and shows 125. A negative y gives a negative remainder and
                // takes the else branch: -7 gives 5.
                int reminder = Mathf.RoundToInt(height_check) % 10;
                if (reminder >= 0 && reminder <= 4)
                {
                    height = Mathf.RoundToInt(height_check) - reminder;
                }
                else
                {
                    height = Mathf.RoundToInt(height_check) - reminder + 5;
                }

                lifePercent = _planeAction.GetHpProgress();
                energyPercent = _planeAction.GetEnergyProgress();

                if (_planeAction.MissilePropertyToAir != null)
                {
                    if (lastMissileId != (int)_planeAction.MissilePropertyToAir.Id)
                    {
                        lastMissileId = (int)_planeAction.MissilePropertyToAir.Id;
                        MissileSprite = UIDataUtils.GetWeaponSprite(lastMissileId);
                    }
                    // Weapon ids whose last decimal digit is 1 show a count of 0; every other id
                    // shows the property's Count.
                    missileLeftCount = (int)_planeAction.MissilePropertyToAir.Id % 10 == 1 ? 0 : _planeAction.MissilePropertyToAir.Count.ToInt();
                }

                if (_planeAction.CannonProperty != null)
                {
                    if (lastCannonId != (int)_planeAction.CannonProperty.Id)
                    {
                        lastCannonId = (int)_planeAction.CannonProperty.Id;
                        CannonSprite = UIDataUtils.GetWeaponSprite(lastCannonId);
                    }
                    cannonLeftCount = (int)_planeAction.CannonProperty.Id % 10 == 1 ? 0 : _planeAction.CannonProperty.Count.ToInt();
                }

                if (_planeAction.MissilePropertyToGround != null)
                {
                    if (lastMissileGrId != (int)_planeAction.MissilePropertyToGround.Id)
                    {
                        lastMissileGrId = (int)_planeAction.MissilePropertyToGround.Id;
                        MissileGrSprite = UIDataUtils.GetWeaponSprite(lastMissileGrId);
                    }
                    missileGrLeftCount = (int)_planeAction.MissilePropertyToGround.Id % 10 == 1 ? 0 : _planeAction.MissilePropertyToGround.Count.ToInt();
                }

                if (_planeAction.DecoyProperty != null)
                {
                    // Same rule for decoys, except that other ids show at least 1, so a count of 0
                    // displays as 1.
                    decoyLeftCount = (int)_planeAction.DecoyProperty.Id % 10 == 1 ? 0 : Mathf.Max(1, (int)_planeAction.DecoyProperty.Count);
                }

                missileReady = _planeAction.IsMissileReady;
                missileGrReady = _planeAction.IsMissileGrReady;
                decoyReady = _planeAction.IsDecoyReady;
                cannonPercent = _planeAction.GetCannonProgress();

                inSpeedUp = _planeAction.InSpeedUp;
                inSpeedDown = _planeAction.InSpeedDown;
                canDFM = _planeAction.CanDFM();
            }
            else
            {
                // A dead plane shows empty bars and closes the command list; its ammo values keep
                // whatever they held last frame.
                lifePercent = 0f;
                energyPercent = 0f;
                CommandListVisible = false;
            }
        }
        else if(BattleContext.IsOnlineMode)
        {
            // In online mode with no plane found, no lives are shown; offline, the previous count
            // stays.
            lifeCount = 0;
        }

        // These modes override lifeCount with the controller's remaining plane count. Each
        // controller is searched for only while it is still null.
        if(BattleContext.GameMode == Dravinix.GameMode.LABS_NAVAL_BATTLE)
        {
            if(_navalBattleController == null)
            {
                _navalBattleController = GameObject.FindObjectOfType<NavalBattleController>();
            }
            if(_navalBattleController != null)
            {
                lifeCount = _navalBattleController.canUsePlaneCount;
            }
        }
        else if(BattleContext.GameMode == Dravinix.GameMode.LEVEL_RACE)
        {
            if(_levelRaceController == null)
            {
                _levelRaceController = GameObject.FindObjectOfType<LevelRaceController>();
            }
            if(_levelRaceController != null)
            {
                lifeCount = _levelRaceController.canUsePlaneCount;
            }
        }
        else if(BattleContext.GameMode == Dravinix.GameMode.PHOTON_ACT_BDB || BattleContext.GameMode == Dravinix.GameMode.PHOTON_ACT_CFB)
        {
            if(_planeAction != null && !_planeAction.IsAlive)
            {
                ReviveTipVisible = true;
                // Whole seconds rounded up and never negative: 2.1 shows 3, and -1.5 gives -1,
                // which is clamped to 0.
                int second = Mathf.CeilToInt(_planeAction.ReviveLeftTime);
                if(second < 0)
                {
                    second = 0;  
                }
                ReviveTime = second;
            }
            else
            {
                ReviveTipVisible = false;
            }
        }
        else
        {
            ReviveTipVisible = false;
        }

        LeftLifeAmt = lifeCount;
        Height = height;
        Speed = speed;
        LifeProgress = lifePercent;
        EnergyProgress = energyPercent;
        // The tutorial always shows zero ammo, whatever the plane reports.
        if(BattleContext.GameMode == Dravinix.GameMode.TUTORIAL)
        {
            MissileLeftAmount = 0;
            MissileGrLeftAmount = 0;
            CannonLeftAmount = 0;
            DecoyLeftAmount = 0;
        }
        else
        {
            MissileLeftAmount = missileLeftCount;
            MissileGrLeftAmount = missileGrLeftCount;
            CannonLeftAmount = cannonLeftCount;
            DecoyLeftAmount = decoyLeftCount;
        }
        MissileReloaded = missileReady;
        MissileGrReloaded = missileGrReady;
        DecoyReloaded = decoyReady;
        CannonHeatBarVal = cannonPercent;

        InSpeedDown = inSpeedDown;
        InSpeedUp = inSpeedUp;
        CanDFM = canDFM;

        // Both flags follow the secondary camera; ForbiddenUse is what stops ClickDFM while it is
        // active.
        ForbiddenUse = CameraManager.Inst.IsCurCam(CameraType.SecCam);

        UpdatePing();

        Recording = Everyplay.IsRecording();
        SecTipsVisible = CameraManager.Inst.IsCurCam(CameraType.SecCam);

        // The cannon sound and the smoke bar update after the bindings are written, so they see
        // this frame's _planeAction.
        PlayCannonFireSound();

        UpdateColorSmokeInfo();
    }

    /// <summary>
    /// Set from outside; UpdatePing uses it to grey the ping even while Photon reports a
    /// connection.
    /// </summary>
    public bool IsOutOfPhotonRoom { get; set; }

    /// <summary>
    /// Runs only in modes where OnCreate turned ShowPing on. For example, 250 ms shows "250" in
    /// green, 450 shows yellow, 720 shows "600+" in red, and a disconnected client or one outside
    /// the room shows grey.
    /// </summary>
    public void UpdatePing()
    {
        if (ShowPing)
        {
            int value = PhotonNetwork.GetPing();
            Ping = value > 600 ? "600+" : $"{value}";
            if (PhotonNetwork.connected && !IsOutOfPhotonRoom)
            {
                if (value <= 300)
                {
                    PingColor = Color.green;
                }
                else if (value <= 600)
                {
                    PingColor = Color.yellow;
                }
                else
                {
                    PingColor = Color.red;
                }
            }
            else
            {
                PingColor = Color.gray;
            }
        }
    }

    /// <summary>
    /// Loops the clip of the current cannon while it fires. Once firing stops, clearing loop lets
    /// the clip end on its own instead of cutting it off.
    /// </summary>
    void PlayCannonFireSound()
    {
        // With sound off it returns before any other check and stops nothing.
        if(!ProfileMgr.LocalSettings.SoundOn)
        {
            return;
        }

        // Game over, a closed room, or a missing or dead plane stops the sound outright.
        if(BattleManager.IsGameOver || MonoSingletonAC<Photon.GameRoomMgr>.Inst.GameClosed ||
            _planeAction == null || !_planeAction.IsAlive)
        {
            StopCannonAudio();
            return;
        }

        if(_cannonAudioSource == null)
        {
            // A standalone GameObject holds the AudioSource, so its playback does not depend on
            // the HUD's own GameObject.
            _cannonAudioSource = new GameObject("CannonAudioSource").AddComponent<AudioSource>();
            _cannonAudioSource.playOnAwake = false;
        }
        _cannonAudioSource.pitch = CannonAudioPitch;

        if(_planeAction.IsCannonFiring)
        {
            // A new cannon id swaps the clip. The previous clip is stopped only if one was ever
            // loaded, which is why 0 stands for none.
            if(_lastFireCannonId != (int)_planeAction.CannonProperty.Id)
            {
                if(_lastFireCannonId != 0)
                {
                    _cannonAudioSource.loop = false;
                    _cannonAudioSource.Stop();
                }
                // Clip and volume are both looked up by "Cannon_fire_" followed by the cannon id.
                var clip = UnitsAudioHelper.GetAudioClip("Cannon_fire_" + _planeAction.CannonProperty.Id);
                var vol = UnitsAudioHelper.GetAudioVolume("Cannon_fire_" + _planeAction.CannonProperty.Id);

                _cannonAudioSource.clip = clip;
                _cannonAudioSource.volume = vol;
                _cannonAudioSource.loop = true;
                _lastFireCannonId = (int)_planeAction.CannonProperty.Id;
            }

            // Play is called only when the source is idle, so a looping clip is not restarted
            // every frame.
            if(!_cannonAudioSource.isPlaying)
            {
                _cannonAudioSource.loop = true;
                _cannonAudioSource.Play();
            }
        }
        else
        {
            _cannonAudioSource.loop = false;
        }
    }

    /// <summary>
    /// Does nothing when the source was never created or is already silent.
    /// </summary>
    void StopCannonAudio()
    {
        if(_cannonAudioSource != null && _cannonAudioSource.isPlaying)
        {
            _cannonAudioSource.Stop();
            _cannonAudioSource.loop = false;
        }
    }

    public void RefreshKeyPos()
    {
        if (TutorialMgr.Inst.IsWork)
        {
            // 引导过程中，位置属于特定状态，不应刷新。
            return;
        }

        // Each key button applies its stored position settings; this also runs on the
        // "RefreshSetting" message.
        for (int i = 0, len = keyButtons.Length; i < len; i++)
        {
            KeyPostionAdapter btn = keyButtons[i];
            btn.ApplySettings();
        }

        // Found by scene search rather than through the TouchJoyStick field, so it works even if
        // that field is unassigned.
        var js = GameObject.FindObjectOfType<TouchJoyStick>();
        if (js != null)
        {
            js.UpdateRect();
        }
    }

    public void ResetBtnClickMask()
    {
        for (int i = 0, len = btnClickMask.Length; i < len; i++)
        {
            var obj = btnClickMask[i];
            if (obj.enabled)
                obj.enabled = false;
        }
    }

    /// <summary>
    /// Switching smoke first releases a different smoke that is still active. With no stock left,
    /// it continues only if the selected smoke is already burning. Only a return code of 1 spends
    /// one unit: the local count drops, the use is reported to FightConsumeMgr, and the shown
    /// amount is recomputed.
    /// </summary>
    public void ClickYG()
    {
        if(_planeAction != null && _planeAction.IsAlive)
        {
            var oriColorSmoke = _planeAction.FindActiveColorSmoke();
            if(oriColorSmoke != null && oriColorSmoke.Id != currentYGId)
            {
                _planeAction.DoReleaseColorSmoke(oriColorSmoke.Id);
            }

            int amount;
            if(!colorSmokeAmoumtDic.TryGetValue(currentYGId, out amount))
            {
                amount = 0;
            }
            if(amount <= 0)
            {
                var colorSmoke = _planeAction.GetActiveColorSmoke(currentYGId);
                if(colorSmoke == null || !colorSmoke.IsActive)
                {
                    return;
                }
            }

            var retcode = _planeAction.DoReleaseColorSmoke(currentYGId);
            if(retcode == 1)
            {
                if(colorSmokeAmoumtDic.TryGetValue(currentYGId, out amount))
                {
                    amount -= 1;
                }
                FightConsumeMgr.ConsumeColorSmoke(currentYGId, 1);
                colorSmokeAmoumtDic[currentYGId] = amount;
                YGAmt = GetColorSmokeDisplayAmount(currentYGId);
            }
            // Tracks the selected smoke afterwards, whatever the return code, so the bar starts or
            // stops polling.
            activeColorSmoke = _planeAction.GetActiveColorSmoke(currentYGId);
            StartCheckActiveColorSmoke();
        }
    }

    /// <summary>
    /// Steps forward through at most 12 ids, wrapping 13 back to 1, and stops at the first id whose
    /// display amount is positive. For example, from 11 with stock only at 2, it tries 12, then 1,
    /// then selects 2. With no stock anywhere, the scan ends back on the current id and shows 0;
    /// from 0 it ends on 12.
    /// </summary>
    public void ChangYG()
    {
        int nextId = currentYGId;
        int amount = 0;
        for(int i=0;i<MaxColorSmokeId;++i)
        {
            nextId += 1;
            if (nextId > MaxColorSmokeId)
            {
                nextId %= MaxColorSmokeId;
            }

            var n = GetColorSmokeDisplayAmount(nextId);
            if (n > 0)
            {
                amount = n;
                break;
            }
        }
        if(nextId > 0)
        {
            currentYGId = nextId;
            string resId = GetColorSmokeResId(currentYGId);
            YGIcon = UIDataUtils.GetRespositoryResIcon(resId);
            YGAmt = amount;
            StartCheckActiveColorSmoke();
        }
    }

    /// <summary>
    /// Stock plus one when the plane has that smoke burning: 2 in stock with one active shows 3. An
    /// id not in the dictionary counts as 0.
    /// </summary>
    int GetColorSmokeDisplayAmount(int id)
    {
        int amount;
        if(!colorSmokeAmoumtDic.TryGetValue(id, out amount))
        {
            amount = 0;
        }
        if(_planeAction != null)
        {
            var activeColorSmoke = _planeAction.GetActiveColorSmoke(id);
            if(activeColorSmoke != null && activeColorSmoke.IsActive)
            {
                amount += 1;
            }
        }

        return amount;
    }

    /// <summary>
    /// Takes a snapshot of the plane's smoke for the selected id and turns polling on;
    /// UpdateColorSmokeInfo does the rest each frame.
    /// </summary>
    void StartCheckActiveColorSmoke()
    {
        activeColorSmoke = _planeAction == null ? null : _planeAction.GetActiveColorSmoke(currentYGId);
        checkingColorSmoke = true;
    }

    /// <summary>
    /// While the tracked smoke burns, the bar is its remaining time over the sustain time, clamped
    /// to 0 to 1; for example, 3 of 10 seconds left gives 0.3. When it stops, the amount is
    /// refreshed once, the bar is zeroed and polling ends.
    /// </summary>
    void UpdateColorSmokeInfo()
    {
        if(!checkingColorSmoke)
        {
            return;
        }
        if(activeColorSmoke != null)
        {
            if(activeColorSmoke.IsActive)
            {
                YGAmt = GetColorSmokeDisplayAmount(activeColorSmoke.Id);
                var remain = activeColorSmoke.Remain;
                YGHeatVal = Mathf.Clamp01(remain / colorSmokeSustain);
            }
            else
            {
                YGAmt = GetColorSmokeDisplayAmount(activeColorSmoke.Id);
                YGHeatVal = 0;
                checkingColorSmoke = false;
            }
        }
        else
        {
            YGHeatVal = 0;
            checkingColorSmoke = false;
        }
    }

    /// <summary>
    /// Ignored in cannon-only modes. A ready missile is launched and the click mask is shown;
    /// otherwise the reload clip plays.
    /// </summary>
    public void ClickMissile()
    {
        if (!EnableMissile)
            return;

        if (_planeAction != null && _planeAction.IsAlive)
        {
            if (_planeAction.IsMissileReady)
            {
                FightOperateController.Inst.LaunchMissile();
                if (MissileClickMask != null)
                {
                    MissileClickMask.enabled = true;
                }
            }
            else
            {
                UnitsAudioHelper.PlayeUIClip("Cannon_reload");
            }
        }
    }

    /// <summary>
    /// Pointer-up counterpart of ClickMissile; it hides the mask even when no launch happened.
    /// </summary>
    public void ReleasMissile()
    {
        if (MissileClickMask != null)
        {
            MissileClickMask.enabled = false;
        }
    }

    public void ClickMissileGr()
    {
        if (_planeAction != null && _planeAction.IsAlive)
        {
            if (_planeAction.IsMissileGrReady)
            {
                FightOperateController.Inst.LaunchMissileGr();
            }
            else
            {
                UnitsAudioHelper.PlayeUIClip("Cannon_reload");
            }
        }
    }

    /// <summary>
    /// Fires only while the cannon progress, the same value shown as CannonHeatBarVal, is below 1;
    /// at 1 it plays the reload clip instead.
    /// </summary>
    public void CannonBtnPress()
    {
        if (_planeAction != null && _planeAction.IsAlive)
        {
            if (_planeAction.GetCannonProgress() < 1f)
            {
                FightOperateController.Inst.ShootingCannon();
            }
            else
            {
                UnitsAudioHelper.PlayeUIClip("Cannon_reload");
            }
        }
    }

    public void CannonBtnRelease()
    {
        // Also called from GameOver, so it checks that the controller still exists before
        // cancelling.
        if (_planeAction != null && FightOperateController.Exist() && FightOperateController.Inst != null)
        {
            FightOperateController.Inst.CancelShootingCannon();
        }
    }

    /// <summary>
    /// Hold-style boost needs more than 1% energy, while the toggle in ClickSpeedUp needs more than
    /// 10%.
    /// </summary>
    public void SpeedUpPress()
    {
        if (_planeAction != null && _planeAction.IsAlive && _planeAction.GetEnergyProgress() > 0.01f)
        {
            FightOperateController.Inst.SpeedingUp();
        }
    }

    /// <summary>
    /// Release skips the alive check so that a boost held at death is still cancelled.
    /// </summary>
    public void SpeedUpRelease()
    {
        if (_planeAction != null)
        {
            FightOperateController.Inst.CanncelSpeedingUp();
        }
    }

    public void SpeedDownPress()
    {
        if (_planeAction != null && _planeAction.IsAlive)
        {
            FightOperateController.Inst.SpeedingDown();
        }
    }

    public void SpeedDownRelease()
    {
        if (_planeAction != null)
        {
            FightOperateController.Inst.CancelSpeedingDown();
        }
    }

    /// <summary>
    /// Toggle-style: it always cancels speed-down first, then turns speed-up off if the last frame
    /// showed it on, or on if energy allows. InSpeedUp is last frame's copy from the plane.
    /// </summary>
    public void ClickSpeedUp()
    {
        if (_planeAction != null && _planeAction.IsAlive)
        {
            FightOperateController.Inst.CancelSpeedingDown();
            if (InSpeedUp)
            {
                FightOperateController.Inst.CanncelSpeedingUp();
            }
            else
            {
                if (_planeAction.GetEnergyProgress() > 0.1f)
                {
                    FightOperateController.Inst.SpeedingUp();
                }
            }
        }
    }

    public void ClickSpeedDown()
    {
        if (_planeAction != null && _planeAction.IsAlive)
        {
            FightOperateController.Inst.CanncelSpeedingUp();
            if (InSpeedDown)
            {
                FightOperateController.Inst.CancelSpeedingDown();
            }
            else
            {
                FightOperateController.Inst.SpeedingDown();
            }
        }
    }

    /// <summary>
    /// Blocked while the secondary camera is active; the plane's CanDFM is only displayed, not
    /// checked here.
    /// </summary>
    public void ClickDFM()
    {
        if (!ForbiddenUse)
        {
            FightOperateController.Inst.Dfm();
        }
    }

    /// <summary>
    /// Needs last frame's DecoyReloaded to be true, then checks IsDecoyReady again live. When
    /// DecoyReloaded is false nothing happens, not even the reload clip.
    /// </summary>
    public void ClickDecoy()
    {
        if (_planeAction != null && _planeAction.IsAlive && DecoyReloaded)
        {
            if (_planeAction.IsDecoyReady)
            {
                FightOperateController.Inst.LaunchDecoy();
            }
            else
            {
                UnitsAudioHelper.PlayeUIClip("Cannon_reload");
            }
        }
    }

    /// <summary>
    /// Toggles recording through Everyplay; Update refreshes the Recording binding on the next
    /// frame.
    /// </summary>
    public void ClickRecord()
    {
        Debug.Log("ClickRecord");
        if (!Everyplay.IsRecording())
        {
            Everyplay.StartRecording();
        }
        else
        {
            Everyplay.StopRecording();
        }
    }

    /// <summary>
    /// Silences the cannon loop and cancels any held fire so neither continues after the battle
    /// ends.
    /// </summary>
    public void GameOver()
    {
        StopCannonAudio();
        CannonBtnRelease();
    }

    public void ClickSwitchPlayer()
    {
        WatchFightMgr.Inst.OnSwitchWatchTarget(WatchFightMode.Watch_Main_Sub_Target);
    }

    /// <summary>
    /// Asks for confirmation, using a different message key in PHOTON_ACT_SC. On OK it sets a
    /// scene-scoped early-exit flag, then sends the player hash code under key 207 with the
    /// early-exit request.
    /// </summary>
    public void ClickExit()
    {
        string message = @"ExitWatchingModeMsg";
        if(BattleContext.GameMode == Dravinix.GameMode.PHOTON_ACT_SC)
        {
            message = @"ExitWatchingModeMsg2";
        }
        ConfirmPage.Show(@"ExitWatchingMode", message, @"Cancel", null, @"Ok", delegate ()
        {
            SGData.Put(@"@EarlyExit", true, SGData.DataScope.Scene);

            var data = new Dictionary<byte, object>();
            data[(byte)207] = HashCodeMgr.PlayerHashCode;
            Game.CloudContainer.EarlyExit(data);
        });
    }

    public void OnTapCommand()
    {
        CommandListVisible = !CommandListVisible;
    }

    /// <summary>
    /// Ignored once the battle has finished.
    /// </summary>
    public void OnTapPause()
    {
        if (BattleManager.Inst.IsFinished)
        {
            return;
        }

        PageMgr.ShowPopPage(@"PopPage_Pause");
    }

    public void OnSwitchCamera()
    {
        FightOperateController.Inst.SwitchCamera();
    }

    public void ShowData()
    {
        PageMgr.ShowPopPage(@"PopPage_GameData");
    }

    /// <summary>
    /// Both are created in OnCreate; the same PointerEventData is reused for every swipe hit test.
    /// </summary>
    private PointerEventData eventData;
    private GraphicRaycaster _graphicRaycaster;

    /// <summary>
    /// Filters a swipe before it reaches the plane. It ignores the swipe while the secondary camera
    /// is active, when it starts over any UI graphic hit by the raycaster, or when it starts inside
    /// the joystick area in control-pad mode. Without enough energy it plays a block sound, shows a
    /// tip and pulses the energy bar.
    /// </summary>
    private void FingerGestures_OnFingerSwipe(PresentSwipeGesture gesture)
    {
        if (CameraManager.Inst.IsCurCam(CameraType.SecCam))
            return;

        if (_graphicRaycaster != null)
        {
            eventData.pressPosition = gesture.InitPosition;
            eventData.position = gesture.InitPosition;

            List<RaycastResult> results = new List<RaycastResult>();
            _graphicRaycaster.Raycast(eventData, results);
            if (results.Count > 0)
            {
                return;
            }
        }

        if(IsControlPad && TouchJoyStick.RestrictRect.Contains(gesture.InitPosition))
        {
            return;
        }
        
        if (_planeAction != null && _planeAction.IsAlive)
        {
            if(_planeAction.HasEnegyToSpecialMove())
            {
                FightOperateController.Inst.FingerSwipe(gesture);
            }
            else
            {
                UnitsAudioHelper.PlayeUIClip("SpecialMoveBlock");
                TextManager.Inst.ShowDFMTip(LanguageManager.GetValue(@"OutOfEnergy"));
                BattleUIAgent.Inst.EnableEnergyAnim(true);
            }
        }
    }

    /// <summary>
    /// Time passed on the previous call, used to spot thresholds being crossed; it starts at 0, so
    /// the first call never shows a crossing warning.
    /// </summary>
    float lastShowTime = 0f;

    /// <summary>
    /// Each warning fires once, on the call that crosses its threshold. Going from 31.2 to 30.9
    /// shows the 30-second warning, and crossing 13 shows the ending warning. Below 11 the
    /// countdown shows whenever the whole second changes: 11.0 to 10.9 shows it, but a drop to
    /// floor 0 does not.
    /// </summary>
    public void DoUpdateTime(float time)
    {
        // Warn Time.
        if (time < 31f && BattleContext.IsTimeLimitMode)
        {
            if (lastShowTime >= 31f)
            {
                BattleUIAgent.WarningTime(LanguageManager.GetValue(@"PVP30SecLeft"), 2f);
            }

            if (time < 13f)
            {
                if (lastShowTime >= 13f)
                {
                    BattleUIAgent.WarningTime(LanguageManager.GetValue(@"PVPEndIn"), 1.5f);
                }

                if (time < 11f)
                {
                    var timeValue = Mathf.FloorToInt(time);
                    var timeLastValue = Mathf.FloorToInt(lastShowTime);
                    if (timeLastValue != timeValue && timeValue > 0)
                    {
                        BattleUIAgent.CountdownTime(time);
                    }
                }
            }
        }

        // Updated on every call, even outside time-limit mode, so turning that mode on later
        // compares against a current value.
        lastShowTime = time;
    }



    public void EnableEnergyAnim(bool active)
    {
        EnergyAnimEnable = active;
    }

    /// <summary>
    /// Handles the "UpdateArmorIngame" message with health before the hit and the damage taken. The
    /// rect shows the pre-hit fraction. For example, with 1000 max HP, a hit of 100 at 600 tweens
    /// LastLifeProgress from 0.6 to 0.5 after delay_armor over duration_armor, using unscaled time.
    /// A fatal hit leaves the rect showing and starts no tween. Exceptions are only logged.
    /// </summary>
    void EnableArmorAnim(ObscuredTypes.ObscuredFloat hp, float damage)
    {
        try
        {
            if (armorTweenRect != null)
            {
                armorTweenRect.gameObject.SetActive(true);

                LastLifeProgress = GetHpProgress(hp);

                if ((float)hp - damage <= 0f)
                {
                    return;
                }

                var nextProgress = GetHpProgress(hp - damage);
                if (DOTween.IsTweening(armorTweenRect))
                {
                    DOTween.Kill(armorTweenRect);
                }

                DOTween.To(() => LastLifeProgress, x => LastLifeProgress = x, nextProgress, duration_armor).SetDelay(delay_armor).SetUpdate(true).SetAutoKill(true).OnComplete(() =>
                {
                    armorTweenRect.gameObject.SetActive(false);
                });
            }
        }
        catch(System.Exception e)
        {
            Debug.LogError(e.StackTrace);
        }
    }

    /// <summary>
    /// Health over the plane's max HP, clamped to 0 to 1. Any positive health below 1% shows as
    /// 0.01 so a sliver stays visible: 5 of 1000 gives 0.01, and with no plane, positive health
    /// also gives 0.01.
    /// </summary>
    float GetHpProgress(ObscuredTypes.ObscuredFloat hp)
    {
        float progress = 0f;
        if (_planeAction != null)
		{
            progress = Mathf.Clamp((float)hp / (float)_planeAction.UnitProperty.HP, 0f, 1f);
        }

        if (progress <= 0.01f && (float)hp > 0f)
            return 0.01f;

        return progress;
    }

    /// <summary>
    /// Every subscription here must have a matching removal in RemoveListener; otherwise handlers
    /// stay attached after the page is dismissed.
    /// </summary>
    void AddListener()
    {
        ExtFingerGestures.OnPresentSwipeEvt += FingerGestures_OnFingerSwipe;
        _privateIsControlPadProperty.OnChange += IsControlPadPropertyChange;

        Messenger.AddListener(@"RefreshSetting", RefreshKeyPos);
        Messenger<ObscuredTypes.ObscuredFloat, float>.AddListener(@"UpdateArmorIngame", EnableArmorAnim);
        Messenger<UnitManager>.AddListener(@"UnitDestroy", OnUnitDestroy);
	}

    void RemoveListener()
    {
        ExtFingerGestures.OnPresentSwipeEvt -= FingerGestures_OnFingerSwipe;
        _privateIsControlPadProperty.OnChange -= IsControlPadPropertyChange;

        Messenger.RemoveListener(@"RefreshSetting", RefreshKeyPos);
        Messenger<ObscuredTypes.ObscuredFloat, float>.RemoveListener(@"UpdateArmorIngame", EnableArmorAnim);
        Messenger<UnitManager>.RemoveListener(@"UnitDestroy", OnUnitDestroy);
    }

    /// <summary>
    /// Editor callback that refills keyButtons and TouchJoyStick from the children whenever the
    /// component is validated, replacing values set by hand in the Inspector.
    /// </summary>
    void OnValidate()
    {
        keyButtons = GetComponentsInChildren<KeyPostionAdapter>();
        TouchJoyStick = GetComponentInChildren<TouchJoyStick>();
    }

    /// <summary>
    /// Only the current player's unit triggers this; smoke stock and selection are then re-read
    /// from the repository.
    /// </summary>
    void OnUnitDestroy(UnitManager unitManager)
    {
        if(unitManager.IsCurrentPlayer)
        {
            InitColorSmoke();
        }
    }
}
}
