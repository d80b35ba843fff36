/*
 * Lets the player move and resize the on-screen control buttons, which are the children of
 * `parent`, separately for gravity mode and virtual-joystick mode. `OnBringIn` collects the
 * buttons and picks the mode from the profile. Picking the mode lays the buttons out from stored
 * settings. `SelectGameObject` then makes one button `current`. From then on the slider sets its
 * scale, applied each frame in `Update`, and drag events move it inside the screen. Slider values
 * that are not yet saved are kept per button and per mode in the temp-size fields, so reselecting
 * a button brings them back until `CancelSelect` clears them. `SetKeyPosition` writes every
 * button's anchored position and scale to settings and refreshes the HUD page. `ResetPosition`
 * shows the default layout without saving it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UIBinding;
using UnityEngine.EventSystems;

namespace VelviVo
{
    using Dravinix;
    /// <summary>
    /// Drag events arrive through the UnityEngine.EventSystems handler interfaces. Each of them
    /// acts only while a button is selected.
    /// </summary>
    public class KeyPositionSettingPage : AbstractPage, IDragHandler, IBeginDragHandler, IEndDragHandler
    {
        //操控模式
        private BoolProperty _privateSelectModeProperty = new BoolProperty();
        //尺寸比例
        private Property<string> _privateSizeNumProperty = new Property<string>();
        //是否已选中
        private BoolProperty _privateIsSetSizeProperty = new BoolProperty();
        //是否需要展示按钮等
        private BoolProperty _privateIsShowProperty = new BoolProperty();
        //导弹图标
        private Property<string> _privateMissileIconProperty = new Property<string>();
        //火炮图标
        private Property<string> _privateCannonIconProperty = new Property<string>();
        //重力导弹图标
        private Property<string> _privateMissileGrIconProperty = new Property<string>();
        //引导按钮图标
        private Property<string> _privateYGIconProperty = new Property<string>();

        //button的父物体
        public GameObject parent;
        //选中框
        public GameObject SelectBg;
        // 所有button
        List<GameObject> GOList = new List<GameObject>();
        //滑动条
        public Slider slider;
        // 屏幕Y轴最小值
        float minH;
        // 屏幕Y轴最大值
        float maxH;
        // 屏幕X轴最小值
        float minL;
        // 屏幕X轴最大值
        float maxL;
        // 当前选中的button
        GameObject current;
        //是否恢复至默认
        bool isReset = false;
        //是否重力模式
        bool isGravity;

        // D - pad重力模式
        float YGTempSize_gra = 0;
        /// <summary>
        /// A value of 0 in these fields means "no unsaved slider value". `SelectGameObject` then
        /// falls back to the stored scale. `GravitySpeedUp`, `GravitySpeedDown` and `Joystick` have
        /// one slot each, not a `_gra`/`_vir` pair.
        /// </summary>
        float DFMTempSize_gra = 0;
        float BombTempSize_gra = 0;
        float GravitySpeedUpTempSize = 0;
        float GravitySpeedDownTempSize = 0;
        float JoystickTempSize = 0;
        float CannonTempSize_gra = 0;
        float MissileGrTempSize_gra = 0;
        float MissileTempSize_gra = 0;
        // Joystick虚拟摇杆模式
        float JoystickSpeedUpTempSize = 0;
        float JoystickSpeedDownTempSize = 0;
        float YGTempSize_vir = 0;
        float DFMTempSize_vir = 0;
        float BombTempSize_vir = 0;
        float CannonTempSize_vir = 0;
        float MissileGrTempSize_vir = 0;
        float MissileTempSize_vir = 0;

        /// <summary>
        /// Assigned in the scene. `SetCustomBKG` sets its path and sibling index and then loads the
        /// background prefab.
        /// </summary>
        public PrefabLoader PrefabLoader;

        /// <summary>
        /// True for gravity mode (type 0) and false for virtual joystick (type 1), as set in
        /// `SelectSpeedControlMode`.
        /// </summary>
        public bool SelectMode
        {
            get
            {
                return this._privateSelectModeProperty.GetValue();
            }
            set
            {
                this._privateSelectModeProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// Slider text shown to the player, built in `OnValueChange`, for example "80%" for a
        /// slider value of 80.
        /// </summary>
        public string SizeNum
        {
            get
            {
                return this._privateSizeNumProperty.GetValue();
            }
            set
            {
                this._privateSizeNumProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// Set to true exactly when `current` is non-null after a selection, and to false by
        /// `CancelSelect`.
        /// </summary>
        public bool IsSetSize
        {
            get
            {
                return this._privateIsSetSizeProperty.GetValue();
            }
            set
            {
                this._privateIsSetSizeProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// True while a button is chosen: `SelectGameObject` sets it when the index is not -1.
        /// </summary>
        public bool IsShow
        {
            get
            {
                return this._privateIsShowProperty.GetValue();
            }
            set
            {
                this._privateIsShowProperty.SetValue(value, false);
            }
        }

        public string MissileIcon
        {
            get
            {
                return this._privateMissileIconProperty.GetValue();
            }
            set
            {
                this._privateMissileIconProperty.SetValue(value, false);
            }
        }

        public string CannonIcon
        {
            get
            {
                return this._privateCannonIconProperty.GetValue();
            }
            set
            {
                this._privateCannonIconProperty.SetValue(value, false);
            }
        }

        public string MissileGrIcon
        {
            get
            {
                return this._privateMissileGrIconProperty.GetValue();
            }
            set
            {
                this._privateMissileGrIconProperty.SetValue(value, false);
            }
        }

        public string YGIcon
        {
            get
            {
                return this._privateYGIconProperty.GetValue();
            }
            set
            {
                this._privateYGIconProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// `AddObjectToList` has to run before `SelectSpeedControlMode`, because that call lays out
        /// and clears selection over `GOList`. The screen bounds set afterwards are only read by
        /// `SetPosition` during a drag.
        /// </summary>
        public override void OnBringIn()
        {
            SetCustomBKG();

            AddObjectToList();
            isReset = false;
            // A profile with `IsControlPad` false maps to 0 (gravity), and true maps to 1
            // (joystick). The value is wrapped in an `object[]` because the mode method takes
            // UI-style parameters.
            object[] objArray1 = new object[] { !ProfileMgr.LocalUserProfile.IsControlPad ? 0 : 1 };
            this.SelectSpeedControlMode(objArray1);
            minH = 0;
            maxH = Screen.height;
            minL = 0;
            maxL = Screen.width;
            // Each icon is resolved the same way: the active weapon id for that weapon type, then
            // its config record, then the sprite name for the record's `Id`.
            int currentWeaponId = ProfileMgr.LocalUserProfile.GetActiveWeapon(WeaponType.Cannon);
            WeaponAttr cannonData = CfgDataCollection.GetWeaponAttrCfgData().GetWeaponAttr(currentWeaponId);
            CannonIcon = UIDataUtils.GetWeaponSprite(cannonData.Id);
            currentWeaponId = ProfileMgr.LocalUserProfile.GetActiveWeapon(WeaponType.Missile);
            WeaponAttr missileData = CfgDataCollection.GetWeaponAttrCfgData().GetWeaponAttr(currentWeaponId);
            MissileIcon = UIDataUtils.GetWeaponSprite(missileData.Id);
            currentWeaponId = ProfileMgr.LocalUserProfile.GetActiveWeapon(WeaponType.MissileGr);
            WeaponAttr missileGrData = CfgDataCollection.GetWeaponAttrCfgData().GetWeaponAttr(currentWeaponId);
            MissileGrIcon = UIDataUtils.GetWeaponSprite(missileGrData.Id);
            // Game audio stays off while the page is open. `OnDismiss` turns it back on.
            PopPage_Pause.TurnOffInGameAudio();
        }

        public override void OnCreate()
        {
        }

        /// <summary>
        /// Mirrors `OnBringIn`: it broadcasts "CloseExpanded" and restores the in-game audio.
        /// </summary>
        public override void OnDismiss()
        {
            Messenger.Broadcast("CloseExpanded");
            PopPage_Pause.TurnOnInGameAudio();
        }
        //添加所有button至list
        //添加至list后方便全部操作
        private void AddObjectToList()
        {
            // Takes the direct children in their hierarchy order at this moment. The index passed
            // to `SelectGameObject` refers to this order, even though `SetAsLastSibling` later
            // changes the real sibling order.
            for (int i = 0; i < parent.transform.childCount; i++)
            {
                GOList.Add(parent.transform.GetChild(i).gameObject);
            }
        }
        //设置按键的位置
        private void SetGameObjectPos(bool isRest = false)
        {
            Vector3 pos = Vector3.zero;
            float scale = 1;
            foreach (GameObject item in GOList)
            {
                ProfileMgr.LocalSettings.GetSingleKeyPosition(item.name, ref pos, ref scale, isRest);
                RectTransform rt = item.GetComponent<RectTransform>();
                rt.anchoredPosition = pos;
                // The scale is uniform on all three axes, so one stored number is enough.
                rt.localScale = new Vector3(scale, scale, scale);
            }
        }

        /// <summary>
        /// Linear search by `GameObject` name. It returns the first match, or null when no button
        /// has that name.
        /// </summary>
        private GameObject GetGameObject(string objectName)
        {
            foreach (GameObject item in GOList)
            {
                if (item.name == objectName)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// The slider value goes both into the label and into the temp slot of the selected button
        /// for the current mode. For example, 70 with `Cannon` selected in gravity mode sets
        /// `CannonTempSize_gra` to 70.
        /// </summary>
        public void OnValueChange()
        {
            SizeNum = slider.value + "%";
            if (current != null)
            {
                this.SetTempSize(current.name, slider.value);
            }
        }

        /// <summary>
        /// The slider is read as a percentage each frame. A value of 85 gives a scale of 0.85 on
        /// both the button and its selection frame, so the two always match while a button is
        /// selected.
        /// </summary>
        void Update()
        {
            if (current != null)
            {
                float temp = slider.value / 100;
                current.GetComponent<RectTransform>().localScale = new Vector3(temp, temp, temp);
                SelectBg.GetComponent<RectTransform>().localScale = new Vector3(temp, temp, temp);
            }

        }

        /// <summary>
        /// The HUD is brought back only when a `BattleUIAgent` exists. Time is resumed either way
        /// before the page hides.
        /// </summary>
        public void OnTapClose()
        {
            if (MonoSingleton<BattleUIAgent>.Exist())
            {
                BattleUIAgent.BringInHUD();
            }

            TimeEx.ResumeTime();
            Hide();
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            //开始拖动
            if (current != null)
            {
                // The position is applied already at drag start, so the button jumps to the
                // pointer if it is close enough (see `SetPosition`).
                SetPosition(eventData);
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            //结束拖动
            if (current != null)
            {
                SetPosition(eventData);
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            //拖动过程
            if (current != null)
            {
                SetPosition(eventData);
            }

        }
        //选择按键（正在编辑的按键）
        public void SelectGameObject(object[] param)
        {
            // An index of -1 clears the selection. Any other index is a position in `GOList`.
            int index = (int)param[0];
            if (index == -1)
            {
                current = null;
                slider.value = 1;
            }
            else
            {
                current = GOList[index];
                Vector3 anchorData = Vector3.zero;
                float scale = 1;
                // `isReset` is true after `ResetPosition` and until `SetKeyPosition`. During that
                // time the stored values come from the defaults, so a reset layout stays
                // consistent when a button is picked.
                ProfileMgr.LocalSettings.GetSingleKeyPosition(current.name, ref anchorData, ref scale, isReset);
                float size = GetTempSize(current.name);
                // 0 means no unsaved value. A stored scale of 0.9 then puts the slider at 90.
                // Otherwise an earlier slider value, such as 70, is restored.
                if (size == 0)
                {
                    slider.value = scale * 100;
                }
                else
                {
                    slider.value = size;
                }

                RectTransform rt = current.GetComponent<RectTransform>();

                // The button starts at the stored scale. The next `Update` replaces it with
                // slider/100, which can differ when a temp size was restored.
                rt.transform.localScale = new Vector3(scale, scale, scale);
                current.transform.SetAsLastSibling();
                SelectBg.transform.position = current.transform.position;
                RectTransform rtSelect = SelectBg.GetComponent<RectTransform>();
                // The frame is 20 units larger than the button in each direction. For example, a
                // 100×80 button gets a 120×100 frame.
                rtSelect.sizeDelta = new Vector2(rt.rect.width + 20, rt.rect.height + 20);
                // Raising the button again after placing the frame keeps it drawn on top among its
                // siblings.
                current.transform.SetAsLastSibling();
            }

            // Both flags drive the bound UI. They switch the size controls on only while a button
            // is chosen.
            IsShow = index != -1;
            IsSetSize = current != null;

        }
        //操控模式选择
        //0为重力，1为虚拟摇杆
        public void SelectSpeedControlMode(object[] param)
        {
            // `isGravity` is set before `CancelSelect`, so `ClearSize` empties the temp slots of
            // the newly chosen mode. The other mode's slots keep their values.
            int type = (int)param[0];
            isGravity = type == 0;
            ProfileMgr.LocalSettings.SetIsGravity(isGravity);
            SelectMode = type == 0;
            // Lays out the saved positions (not the defaults), so switching mode replaces a reset
            // layout that has not been saved.
            SetGameObjectPos(false);
            CancelSelect();
        }
        //设置当前正在拖动按键的位置
        private void SetPosition(PointerEventData eventData)
        {
            // Called only with a non-null `current`.
            RectTransform rt = current.GetComponent<RectTransform>();
            //获取尺寸比例
            float tempScale = slider.value / 100;
            // Both margins are 0, so the pointer is clamped exactly to the screen rectangle [0,
            // width] × [0, height].
            float minUpY = 0;
            //底部0
            float minDownY = 0;
            if (eventData.position.x < (minL + minDownY))
            {
                // Overwriting `eventData.position` means any later handler of the same event sees
                // the clamped point, not the raw one.
                eventData.position = new Vector2() { x = minL + minDownY, y = eventData.position.y };

            }
            if (eventData.position.x > (maxL - minDownY))
            {
                eventData.position = new Vector2() { x = maxL - minDownY, y = eventData.position.y };

            }
            if (eventData.position.y < (minH + minUpY))
            {
                eventData.position = new Vector2() { x = eventData.position.x, y = minH + minUpY };

            }
            if (eventData.position.y > (maxH - minUpY))
            {
                eventData.position = new Vector2() {x = eventData.position.x, y = maxH - minUpY };

            }
            Vector3 tempPos;
            // Converts the screen point to a world point on the button's plane using the camera
            // that received the press. When the conversion fails, nothing moves.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out tempPos))
            {
                // A move is ignored when the target is more than 3×scale world units from the
                // button on either axis. At a slider value of 80 this limit is 2.4, so the button
                // follows only pointer motion that starts on or near it.
                float fw = 3 * tempScale;
                if (tempPos.x > rt.position.x + fw) { return; }
                if (tempPos.x < rt.position.x - fw) { return; }
                if (tempPos.y > rt.position.y + fw) { return; }
                if (tempPos.y < rt.position.y - fw) { return; }
                rt.position = tempPos;
                // The selection frame moves with the button so it keeps enclosing it.
                SelectBg.transform.position = tempPos;
            }

        }

        //设置按键位置
        public void SetKeyPosition()
        {
            // Each button is saved as "x,y,scale", with 4 decimals for the anchored position and 2
            // for the x scale. For example: "120.5000,-40.2500,0.85".
            for (int i = 0; i < GOList.Count; i++)
            {
                RectTransform rt = GOList[i].GetComponent<RectTransform>();
                string state = rt.anchoredPosition.x.ToString("F4") + "," + rt.anchoredPosition.y.ToString("F4") + "," + rt.localScale.x.ToString("F2");
                ProfileMgr.LocalSettings.SetKeyPosition(GOList[i].name, state);
            }
            // Clears the selection and temp sizes, since the current scales are now stored.
            // `isReset` is cleared so later selections read the saved values.
            CancelSelect();
            MonoSingleton<TipsMar>.Inst.Create("CurrentChangeSaved", TipsType.Common);
            isReset = false;
            ApplySettings();
        }

        /// <summary>
        /// Refreshes the HUD only when `HUDPage` is active. Otherwise there is nothing to update.
        /// </summary>
        private void ApplySettings()
        {
            if (PageMgr.IsPageActice("HUDPage"))
            {
                HUDPage hud = PageMgr.GetPage("HUDPage") as HUDPage;
                hud.RefreshKeyPos();
            }
        }

        /// <summary>
        /// Shows the default layout and marks the reset, but writes nothing. Only `SetKeyPosition`
        /// stores positions.
        /// </summary>
        public void ResetPosition()
        {
            isReset = true;
            MonoSingleton<TipsMar>.Inst.Create("ResetTip", TipsType.Common);
            SetGameObjectPos(true);
            CancelSelect();
            ApplySettings();
        }

        /// <summary>
        /// Keys are button `GameObject` names. Buttons with two slots are read for the current
        /// mode, and unknown names give 0, which means "use stored scale".
        /// </summary>
        private float GetTempSize(string name)
        {
            switch (name)
            {
                case "YG":
                    if (isGravity)
                    {
                        return YGTempSize_gra;
                    }
                    else
                    {
                        return YGTempSize_vir;
                    }
                case "DFM":
                    if (isGravity)
                    {
                        return DFMTempSize_gra;
                    }
                    else
                    {
                        return DFMTempSize_vir;
                    }
                case "Bomb":
                    if (isGravity)
                    {
                        return BombTempSize_gra;
                    }
                    else
                    {
                        return BombTempSize_vir;
                    }
                case "GravitySpeedUp":
                    return GravitySpeedUpTempSize;
                case "GravitySpeedDown":
                    return GravitySpeedDownTempSize;
                case "Joystick":
                    return JoystickTempSize;
                case "Cannon":
                    if (isGravity)
                    {
                        return CannonTempSize_gra;
                    }
                    else
                    {
                        return CannonTempSize_vir;
                    }
                case "MissileGr":
                    if (isGravity)
                    {
                        return MissileGrTempSize_gra;
                    }
                    else
                    {
                        return MissileGrTempSize_vir;
                    }
                case "Missile":
                    if (isGravity)
                    {
                        return MissileTempSize_gra;
                    }
                    else
                    {
                        return MissileTempSize_vir;
                    }
                case "JoystickSpeedUp":
                    return JoystickSpeedUpTempSize;
                case "JoystickSpeedDown":
                    return JoystickSpeedDownTempSize;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Writes to the same slots `GetTempSize` reads. For names not listed here the slider value
        /// is not remembered between selections.
        /// </summary>
        private void SetTempSize(string name, float size)
        {
            switch (name)
            {
                case "YG":
                    if (isGravity)
                    {
                        YGTempSize_gra = size;
                    }
                    else
                    {
                        YGTempSize_vir = size;
                    }
                    break;
                case "DFM":
                    if (isGravity)
                    {
                        DFMTempSize_gra = size;
                    }
                    else
                    {
                        DFMTempSize_vir = size;
                    }
                    break;
                case "Bomb":
                    if (isGravity)
                    {
                        BombTempSize_gra = size;
                    }
                    else
                    {
                        BombTempSize_vir = size;
                    }
                    break;
                case "GravitySpeedUp":
                    GravitySpeedUpTempSize = size;
                    break;
                case "GravitySpeedDown":
                    GravitySpeedDownTempSize = size;
                    break;
                case "Joystick":
                    JoystickTempSize = size;
                    break;
                case "Cannon":
                    if (isGravity)
                    {
                        CannonTempSize_gra = size;
                    }
                    else
                    {
                        CannonTempSize_vir = size;
                    }
                    break;
                case "MissileGr":
                    if (isGravity)
                    {
                        MissileGrTempSize_gra = size;
                    }
                    else
                    {
                        MissileGrTempSize_vir = size;
                    }
                    break;
                case "Missile":
                    if (isGravity)
                    {
                        MissileTempSize_gra = size;
                    }
                    else
                    {
                        MissileTempSize_vir = size;
                    }
                    break;
                case "JoystickSpeedUp":
                    JoystickSpeedUpTempSize = size;
                    break;
                case "JoystickSpeedDown":
                    JoystickSpeedDownTempSize = size;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only the current mode's slots are reset. The single-slot gravity and joystick fields are
        /// grouped with their own mode.
        /// </summary>
        private void ClearSize()
        {
            if (isGravity)
            {
                YGTempSize_gra = 0;
                DFMTempSize_gra = 0;
                BombTempSize_gra = 0;
                GravitySpeedUpTempSize = 0;
                GravitySpeedDownTempSize = 0;
                JoystickTempSize = 0;
                CannonTempSize_gra = 0;
                MissileGrTempSize_gra = 0;
                MissileTempSize_gra = 0;
            }
            else
            {
                JoystickSpeedUpTempSize = 0;
                JoystickSpeedDownTempSize = 0;

                YGTempSize_vir = 0;
                DFMTempSize_vir = 0;
                BombTempSize_vir = 0;
                CannonTempSize_vir = 0;
                MissileGrTempSize_vir = 0;
                MissileTempSize_vir = 0;
            }
        }

        /// <summary>
        /// Ending the selection also hides the size UI and drops all unsaved slider values for the
        /// current mode.
        /// </summary>
        private void CancelSelect()
        {
            current = null;
            IsSetSize = false;
            IsShow = false;
            ClearSize();
        }

        public void SetCustomBKG()
        {
            // When a `BattleManager` exists, the in-game background is loaded at sibling index 4.
            // Otherwise the plain background is loaded at index 0.
            this.PrefabLoader.PrefabPath = MonoSingleton<Dravinix.BattleManager>.Exist() ? "KeyPositionInGameBKG" : "KeyPositionBKG";
            this.PrefabLoader.SiblingIndex = MonoSingleton<Dravinix.BattleManager>.Exist() ? 4 : 0;
            this.PrefabLoader.LoadPrefab();
        }
    }
}
