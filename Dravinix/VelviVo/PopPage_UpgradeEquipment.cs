using System;
using Common;
using UnityEngine;
using BindingDelegateBridge = XLua.DelegateBridge;
#if TalkingData
#endif
#if DarkTonic_MasterAudio || MasterAudio
#endif

namespace VelviVo
{
    using Dravinix;
    public class PopPage_UpgradeEquipment : AbstractPage
    {
        public enum PageStatus
        {
            IsCreate,
            IsUpgrade,
            IsAdvance,
            IsFinish,
        }

        private static BindingDelegateBridge _c__Hotfix0_ctor;
        private static BindingDelegateBridge __Hotfix0_get_Title;
        private static BindingDelegateBridge __Hotfix0_set_Title;
        private static BindingDelegateBridge __Hotfix0_get_CurName;
        private static BindingDelegateBridge __Hotfix0_set_CurName;
        private static BindingDelegateBridge __Hotfix0_get_CurIcon;
        private static BindingDelegateBridge __Hotfix0_set_CurIcon;
        private static BindingDelegateBridge __Hotfix0_get_CurLevel;
        private static BindingDelegateBridge __Hotfix0_set_CurLevel;
        private static BindingDelegateBridge __Hotfix0_get_CurAttr;
        private static BindingDelegateBridge __Hotfix0_set_CurAttr;
        private static BindingDelegateBridge __Hotfix0_get_UpgradeAttr;
        private static BindingDelegateBridge __Hotfix0_set_UpgradeAttr;
        private static BindingDelegateBridge __Hotfix0_get_NextName;
        private static BindingDelegateBridge __Hotfix0_set_NextName;
        private static BindingDelegateBridge __Hotfix0_get_NextIcon;
        private static BindingDelegateBridge __Hotfix0_set_NextIcon;
        private static BindingDelegateBridge __Hotfix0_get_NextLevel;
        private static BindingDelegateBridge __Hotfix0_set_NextLevel;
        private static BindingDelegateBridge __Hotfix0_get_NextAttr;
        private static BindingDelegateBridge __Hotfix0_set_NextAttr;
        private static BindingDelegateBridge __Hotfix0_get_CostIcon;
        private static BindingDelegateBridge __Hotfix0_set_CostIcon;
        private static BindingDelegateBridge __Hotfix0_get_CostIconScale;
        private static BindingDelegateBridge __Hotfix0_set_CostIconScale;
        private static BindingDelegateBridge __Hotfix0_get_IconEuler;
        private static BindingDelegateBridge __Hotfix0_set_IconEuler;
        private static BindingDelegateBridge __Hotfix0_get_CostVal;
        private static BindingDelegateBridge __Hotfix0_set_CostVal;
        private static BindingDelegateBridge __Hotfix0_get_MoneyEnough;
        private static BindingDelegateBridge __Hotfix0_set_MoneyEnough;
        private static BindingDelegateBridge __Hotfix0_get_IsMax;
        private static BindingDelegateBridge __Hotfix0_set_IsMax;
        private static BindingDelegateBridge __Hotfix0_get_IsAdvance;
        private static BindingDelegateBridge __Hotfix0_set_IsAdvance;
        private static BindingDelegateBridge __Hotfix0_get_BtnTxt;
        private static BindingDelegateBridge __Hotfix0_set_BtnTxt;
        private static BindingDelegateBridge __Hotfix0_get_CurStarList;
        private static BindingDelegateBridge __Hotfix0_get_NextStarList;
        private static BindingDelegateBridge __Hotfix0_get_AdvStarList;
        private static BindingDelegateBridge __Hotfix0_get_CreateBtnIsGray;
        private static BindingDelegateBridge __Hotfix0_set_CreateBtnIsGray;
        private static BindingDelegateBridge __Hotfix0_get_CloseBtnGray;
        private static BindingDelegateBridge __Hotfix0_set_CloseBtnGray;
        private static BindingDelegateBridge __Hotfix0_get_TipsVisible;
        private static BindingDelegateBridge __Hotfix0_set_TipsVisible;
        private static BindingDelegateBridge __Hotfix0_get_TipsText;
        private static BindingDelegateBridge __Hotfix0_set_TipsText;
        private static BindingDelegateBridge __Hotfix0_get_UpAttrVisible;
        private static BindingDelegateBridge __Hotfix0_set_UpAttrVisible;
        private static BindingDelegateBridge __Hotfix0_get_ShowDetails;
        private static BindingDelegateBridge __Hotfix0_set_ShowDetails;
        private static BindingDelegateBridge __Hotfix0_get_EquipID;
        private static BindingDelegateBridge __Hotfix0_get_PlaneId;
        private static BindingDelegateBridge __Hotfix0_set_PlaneId;
        private static BindingDelegateBridge __Hotfix0_OnCreate;
        private static BindingDelegateBridge __Hotfix0_OnBringIn;
        private static BindingDelegateBridge __Hotfix0_OnDismiss;
        private static BindingDelegateBridge __Hotfix0_OnFinishDismiss;
        private static BindingDelegateBridge __Hotfix0_SetTipsText;
        private static BindingDelegateBridge __Hotfix0_Refresh;
        private static BindingDelegateBridge __Hotfix0_SetCreateEquipInfo;
        private static BindingDelegateBridge __Hotfix0_SetEquipInfo;
        private static BindingDelegateBridge __Hotfix0_SetAdvEquipInfo;
        private static BindingDelegateBridge __Hotfix0_GetAttrInfo;
        private static BindingDelegateBridge __Hotfix0_OnUserProfileUpdate;
        private static BindingDelegateBridge __Hotfix0_OnTapUpgrade;
        private static BindingDelegateBridge __Hotfix0_RefreshAttr;
        private static BindingDelegateBridge __Hotfix0_RefreshOnShown;
        private static BindingDelegateBridge __Hotfix0_OnTapClose;
        private static BindingDelegateBridge __Hotfix0_ResetNextStarList;
        private static BindingDelegateBridge __Hotfix0_OnShowStarAni;
        private static BindingDelegateBridge __Hotfix0_OnTest;
        private static BindingDelegateBridge __Hotfix0_GetUpgradeInfo;

        public PopPage_UpgradeEquipment()
        {
            BindingDelegateBridge __gen_delegate_bridge = _c__Hotfix0_ctor;
            if (__gen_delegate_bridge != null)
            {
                __gen_delegate_bridge.__Gen_Delegate_Imp70(this);
            }
        }

        #region properties that deliver value to ui

        private readonly UIBinding.Property<string> _privateTitleProperty = new UIBinding.Property<string>();

        public string Title
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_Title;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp59(this);
                }

                return this._privateTitleProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_Title;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp60(this, value);
                    return;
                }

                this._privateTitleProperty.SetValue(value);
            }
        }

        private readonly UIBinding.Property<string> _privateCurNameProperty = new UIBinding.Property<string>();

        public string CurName
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_CurName;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp59(this);
                }

                return this._privateCurNameProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_CurName;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp60(this, value);
                    return;
                }

                this._privateCurNameProperty.SetValue(value);
            }
        }

        private readonly UIBinding.Property<string> _privateCurIconProperty = new UIBinding.Property<string>();

        public string CurIcon
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_CurIcon;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp59(this);
                }

                return this._privateCurIconProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_CurIcon;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp60(this, value);
                    return;
                }

                this._privateCurIconProperty.SetValue(value);
            }
        }

        private readonly UIBinding.IntProperty _privateCurLevelProperty = new UIBinding.IntProperty();

        public int CurLevel
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_CurLevel;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp57(this);
                }

                return this._privateCurLevelProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_CurLevel;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp58(this, value);
                    return;
                }

                this._privateCurLevelProperty.SetValue(value);
            }
        }

        private readonly UIBinding.Property<string> _privateCurAttrProperty = new UIBinding.Property<string>();

        public string CurAttr
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_CurAttr;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp59(this);
                }

                return this._privateCurAttrProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_CurAttr;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp60(this, value);
                    return;
                }

                this._privateCurAttrProperty.SetValue(value);
            }
        }

        private readonly UIBinding.Property<string> _privateUpgradeAttrProperty = new UIBinding.Property<string>();

        public string UpgradeAttr
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_UpgradeAttr;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp59(this);
                }

                return this._privateUpgradeAttrProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_UpgradeAttr;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp60(this, value);
                    return;
                }

                this._privateUpgradeAttrProperty.SetValue(value);
            }
        }

        private readonly UIBinding.Property<string> _privateNextNameProperty = new UIBinding.Property<string>();

        public string NextName
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_NextName;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp59(this);
                }

                return this._privateNextNameProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_NextName;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp60(this, value);
                    return;
                }

                this._privateNextNameProperty.SetValue(value);
            }
        }

        private readonly UIBinding.Property<string> _privateNextIconProperty = new UIBinding.Property<string>();

        public string NextIcon
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_NextIcon;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp59(this);
                }

                return this._privateNextIconProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_NextIcon;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp60(this, value);
                    return;
                }

                this._privateNextIconProperty.SetValue(value);
            }
        }

        private readonly UIBinding.IntProperty _privateNextLevelProperty = new UIBinding.IntProperty();

        public int NextLevel
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_NextLevel;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp57(this);
                }

                return this._privateNextLevelProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_NextLevel;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp58(this, value);
                    return;
                }

                this._privateNextLevelProperty.SetValue(value);
            }
        }

        private readonly UIBinding.Property<string> _privateNextAttrProperty = new UIBinding.Property<string>();

        public string NextAttr
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_NextAttr;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp59(this);
                }

                return this._privateNextAttrProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_NextAttr;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp60(this, value);
                    return;
                }

                this._privateNextAttrProperty.SetValue(value);
            }
        }

        private readonly UIBinding.Property<string> _privateCostIconProperty = new UIBinding.Property<string>();

        public string CostIcon
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_CostIcon;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp59(this);
                }

                return this._privateCostIconProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_CostIcon;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp60(this, value);
                    return;
                }

                this._privateCostIconProperty.SetValue(value);
            }
        }

        private readonly UIBinding.Vector3Property _privateCostIconScaleProperty = new UIBinding.Vector3Property();

        public Vector3 CostIconScale
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_CostIconScale;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp118(this);
                }

                return this._privateCostIconScaleProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_CostIconScale;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp185(this, value);
                    return;
                }

                this._privateCostIconScaleProperty.SetValue(value);
            }
        }

        private readonly UIBinding.Vector3Property _privateIconEulerProperty = new UIBinding.Vector3Property();

        public Vector3 IconEuler
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_IconEuler;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp118(this);
                }

                return this._privateIconEulerProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_IconEuler;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp185(this, value);
                    return;
                }

                this._privateIconEulerProperty.SetValue(value);
            }
        }

        private readonly UIBinding.IntProperty _privateCostValProperty = new UIBinding.IntProperty();

        public int CostVal
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_CostVal;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp57(this);
                }

                return this._privateCostValProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_CostVal;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp58(this, value);
                    return;
                }

                this._privateCostValProperty.SetValue(value);
            }
        }

        private readonly UIBinding.BoolProperty _privateMoneyEnoughProperty = new UIBinding.BoolProperty();

        public bool MoneyEnough
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_MoneyEnough;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp67(this);
                }

                return this._privateMoneyEnoughProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_MoneyEnough;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp76(this, value);
                    return;
                }

                this._privateMoneyEnoughProperty.SetValue(value);
            }
        }

        private readonly UIBinding.BoolProperty _privateIsMaxProperty = new UIBinding.BoolProperty();

        public bool IsMax
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_IsMax;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp67(this);
                }

                return this._privateIsMaxProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_IsMax;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp76(this, value);
                    return;
                }

                this._privateIsMaxProperty.SetValue(value);
            }
        }

        private readonly UIBinding.BoolProperty _privateIsAdvanceProperty = new UIBinding.BoolProperty();

        public bool IsAdvance
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_IsAdvance;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp67(this);
                }

                return this._privateIsAdvanceProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_IsAdvance;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp76(this, value);
                    return;
                }

                this._privateIsAdvanceProperty.SetValue(value);
            }
        }

        private readonly UIBinding.Property<string> _privateBtnTxtProperty = new UIBinding.Property<string>();

        public string BtnTxt
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_BtnTxt;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp59(this);
                }

                return this._privateBtnTxtProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_BtnTxt;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp60(this, value);
                    return;
                }

                this._privateBtnTxtProperty.SetValue(value);
            }
        }

        private readonly UIBinding.Collection<EquipStarContext> _privateCurStarList =
            new UIBinding.Collection<EquipStarContext>();

        public UIBinding.Collection<EquipStarContext> CurStarList
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_CurStarList;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp345(this);
                }

                return this._privateCurStarList;
            }
        }

        private readonly UIBinding.Collection<EquipStarContext> _privateNextStarList =
            new UIBinding.Collection<EquipStarContext>();

        public UIBinding.Collection<EquipStarContext> NextStarList
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_NextStarList;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp345(this);
                }

                return this._privateNextStarList;
            }
        }

        private readonly UIBinding.Collection<EquipStarContext> _privateAdvStarList =
            new UIBinding.Collection<EquipStarContext>();

        public UIBinding.Collection<EquipStarContext> AdvStarList
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_AdvStarList;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp345(this);
                }

                return this._privateAdvStarList;
            }
        }

        private readonly UIBinding.BoolProperty _privateCreateBtnIsGrayProperty = new UIBinding.BoolProperty();

        public bool CreateBtnIsGray
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_CreateBtnIsGray;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp67(this);
                }

                return this._privateCreateBtnIsGrayProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_CreateBtnIsGray;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp76(this, value);
                    return;
                }

                this._privateCreateBtnIsGrayProperty.SetValue(value);
            }
        }

        private readonly UIBinding.BoolProperty _privateCloseBtnGrayProperty = new UIBinding.BoolProperty();

        public bool CloseBtnGray
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_CloseBtnGray;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp67(this);
                }

                return this._privateCloseBtnGrayProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_CloseBtnGray;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp76(this, value);
                    return;
                }

                this._privateCloseBtnGrayProperty.SetValue(value);
            }
        }

        private readonly UIBinding.BoolProperty _privateTipsVisibleProperty = new UIBinding.BoolProperty();

        public bool TipsVisible
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_TipsVisible;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp67(this);
                }

                return this._privateTipsVisibleProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_TipsVisible;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp76(this, value);
                    return;
                }

                this._privateTipsVisibleProperty.SetValue(value);
            }
        }

        private readonly UIBinding.Property<string> _privateTipsTextProperty = new UIBinding.Property<string>();

        public string TipsText
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_TipsText;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp59(this);
                }

                return this._privateTipsTextProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_TipsText;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp60(this, value);
                    return;
                }

                this._privateTipsTextProperty.SetValue(value);
            }
        }

        private readonly UIBinding.BoolProperty _privateUpAttrVisibleProperty = new UIBinding.BoolProperty();

        public bool UpAttrVisible
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_UpAttrVisible;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp67(this);
                }

                return this._privateUpAttrVisibleProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_UpAttrVisible;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp76(this, value);
                    return;
                }

                this._privateUpAttrVisibleProperty.SetValue(value);
            }
        }

        private readonly UIBinding.BoolProperty _privateShowDetailsProperty = new UIBinding.BoolProperty();

        public bool ShowDetails
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_ShowDetails;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp67(this);
                }

                return this._privateShowDetailsProperty.GetValue();
            }

            set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_ShowDetails;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp76(this, value);
                    return;
                }

                this._privateShowDetailsProperty.SetValue(value);
            }
        }

        #endregion

        [SerializeField]
        private UpgradeEquipmentAniMgr aniMgr;
        private int equipId;

        public int EquipID
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_EquipID;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp57(this);
                }

                return this.equipId;
            }
        }

        private int __planeId;

        public int PlaneId
        {
            get
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_get_PlaneId;
                if (__gen_delegate_bridge != null)
                {
                    return __gen_delegate_bridge.__Gen_Delegate_Imp57(this);
                }

                return this.__planeId;
            }
            private set
            {
                BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_set_PlaneId;
                if (__gen_delegate_bridge != null)
                {
                    __gen_delegate_bridge.__Gen_Delegate_Imp58(this, value);
                    return;
                }

                this.__planeId = value;
            }
        }

        private ResCost _resCost;
        private bool isMaxStar;
        private bool isMaxLevel;
        private bool nextIsMaxLevel;
        private bool nextIsTopLevel;
        private int curStar;
        public RectTransform createBtn;
        private int equipTypeKey;

        public override void OnCreate()
        {
            BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_OnCreate;
            if (__gen_delegate_bridge != null)
            {
                __gen_delegate_bridge.__Gen_Delegate_Imp70(this);
                return;
            }

            aniMgr.InitCreateEquipAni(this);
        }

        [HideInInspector]
        public PageStatus pageStatus;

        public override void OnBringIn()
        {
            BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_OnBringIn;
            if (__gen_delegate_bridge != null)
            {
                __gen_delegate_bridge.__Gen_Delegate_Imp70(this);
                return;
            }

            equipId = Param.ContainsKey("equipId") ? (int) Param["equipId"] : 0;
            PlaneId = Han.Inst.CurrentPlaneId;
            if (Param.ContainsKey("isUpgrade"))
            {
                this.pageStatus = (bool) Param["isUpgrade"] ? PageStatus.IsUpgrade : PageStatus.IsCreate;
            }
            else
            {
                this.pageStatus = PageStatus.IsCreate;
            }

            Refresh();
            Messenger.AddListener("UserProfileUpdated", OnUserProfileUpdate);
            if (TutorialMgr.Inst.IsWork && pageStatus == PageStatus.IsCreate)
            {
                HangarGuider.Inst.OnActiveUIObjClick();
            }
        }

        public override void OnDismiss()
        {
            BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_OnDismiss;
            if (__gen_delegate_bridge != null)
            {
                __gen_delegate_bridge.__Gen_Delegate_Imp70(this);
                return;
            }

            Messenger.RemoveListener("UserProfileUpdated", OnUserProfileUpdate);
            Param.Clear();
            base.OnDismiss();
        }

        public override void OnFinishDismiss()
        {
            BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_OnFinishDismiss;
            if (__gen_delegate_bridge != null)
            {
                __gen_delegate_bridge.__Gen_Delegate_Imp70(this);
                return;
            }

            if (ParentPage != null && ParentPage is Refit_EquipPage)
            {
                (ParentPage as Refit_EquipPage).OnSubPageDismiss();
            }

            base.OnFinishDismiss();
        }

        public void SetTipsText(PageStatus status)
        {
            BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_SetTipsText;
            if (__gen_delegate_bridge != null)
            {
                __gen_delegate_bridge.__Gen_Delegate_Imp346(this, status);
                return;
            }

            string key = null;
            switch (status)
            {
                case PageStatus.IsCreate:
                    key = "CreateSuccess";
                    break;
                case PageStatus.IsUpgrade:
                    key = "UpgradeSuccess";
                    break;
                case PageStatus.IsAdvance:
                    key = "AdvancedSuccess";
                    break;
                case PageStatus.IsFinish:
                    key = "FullUpgradeTip";
                    break;
                default:
                    key = "CreateSuccess";
                    break;
            }

            TipsText = LanguageManager.GetValue(key);
        }

        public void Refresh(bool isBringIn = true)
        {
            BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_Refresh;
            if (__gen_delegate_bridge != null)
            {
                __gen_delegate_bridge.__Gen_Delegate_Imp76(this, isBringIn);
                return;
            }

            int planeId = Han.Inst.CurrentPlaneId;
            Title = LocalizeUtils.GetEquipmentTypeName(equipId);
            EquipmentRecordItem record = ProfileMgr.EquipmentProfile.GetEquipmentRecordItem(planeId, equipId);
            int curStar = record.star;
            int curLevel = record.level;
            this.curStar = curStar;
            ShowDetails = !(curStar == 0 && curLevel == 0);
            if (curStar == 0 && curLevel == 0)
            {
                SetCreateEquipInfo();
                return;
            }
            else
            {
                var topStar = CfgDataCollection.GetEquipmentCfgData().GetMaxStar(equipId);
                var topLevel = CfgDataCollection.GetEquipmentCfgData().GetMaxLevel(equipId, curStar);
                isMaxStar = curStar >= topStar;
                isMaxLevel = curLevel >= topLevel;

                IsAdvance = !isMaxStar && isMaxLevel ? true : false;
                if (isMaxStar && isMaxLevel)
                {
                    IsMax = true;
                    pageStatus = PageStatus.IsFinish;
                    SetEquipInfo(planeId, equipId, topStar, topLevel, topStar, topLevel, topLevel);
                }
                else
                {
                    IsMax = false;
                    int nextStar = isMaxLevel ? curStar + 1 : curStar;
                    nextStar = Mathf.Clamp(nextStar, 1, topStar);
                    int nextLv = isMaxLevel ? 0 : curLevel + 1;
                    nextIsMaxLevel = nextLv >= topLevel;
                    nextIsTopLevel = isMaxStar && nextIsMaxLevel;
                    SetEquipInfo(planeId, equipId, curStar, curLevel, nextStar, nextLv, topLevel);
                    if (IsAdvance)
                    {
                        pageStatus = PageStatus.IsAdvance;
                        SetAdvEquipInfo(equipId, nextStar, nextLv, topLevel);
                    }
                    else
                    {
                        pageStatus = PageStatus.IsUpgrade;
                    }
                }
            }

            if (isBringIn)
            {
                UpAttrVisible = true;
                CreateBtnIsGray = false;
            }

            TipsVisible = IsMax;
            SetTipsText(pageStatus);
        }

        public void SetCreateEquipInfo()
        {
            BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_SetCreateEquipInfo;
            if (__gen_delegate_bridge != null)
            {
                __gen_delegate_bridge.__Gen_Delegate_Imp70(this);
                return;
            }

            IsMax = false;
            IsAdvance = false;
            int planeId = Han.Inst.CurrentPlaneId;
            SetEquipInfo(planeId, equipId, 0, 0, 0, 0, 0);
            pageStatus = PageStatus.IsCreate;
            BtnTxt = LanguageManager.GetValue("Create");
            SetTipsText(pageStatus);
            TipsVisible = false;
        }

        public void SetEquipInfo(int planeId, int equipID, int star, int level, int nextStar, int nextLv, int maxLevel)
        {
            BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_SetEquipInfo;
            if (__gen_delegate_bridge != null)
            {
                __gen_delegate_bridge.__Gen_Delegate_Imp347(this, planeId, equipID, star, level, nextStar, nextLv,
                    maxLevel);
                return;
            }

            Title = LocalizeUtils.GetEquipmentTypeName(equipID);
            CurIcon = UIDataUtils.GetEquipmentIcon(equipID, star);
            IconEuler = UIDataUtils.GetEquipmentIconEulers(equipID);
            CurLevel = level;
            equipTypeKey = equipId * 100 + Mathf.Max(1, star);
            CurName = LocalizeUtils.GetEquipmentName(equipID, star);
            CurAttr = GetAttrInfo(equipID, star, level);
            NextAttr = GetAttrInfo(equipID, nextStar, nextLv, true);
            UpgradeAttr = IsAdvance
                ? string.Empty
                : GetUpgradeInfo(equipID, star, level, nextStar,
                    nextLv);
            _resCost = CfgDataCollection.GetEquipmentCfgData()
                .GetEquipmentPrice(planeId, equipID, nextStar == 0 ? 1 : nextStar, nextLv);
            CostIcon = UIDataUtils.GetResIcon(_resCost.CostType);
            CostIconScale = UIDataUtils.GetIconScale(_resCost.CostType);
            CostVal = _resCost.CostValue;
            MoneyEnough = ResHelper.IsResEnough(_resCost);
            for (int i = 0; i < maxLevel; i++)
            {
                var item = IsAdvance
                    ? UIBinding.UIBindingHelper.GetItem<EquipStarContext>(i, AdvStarList)
                    : UIBinding.UIBindingHelper.GetItem<EquipStarContext>(i, CurStarList);
                item.StarIcon = UIDataUtils.GetEquipmentStarIcon(star, i + 1);
                item.StarIconScale = Vector3.one;
                item.StarScaleCurve = (int) EquipStar.ScaleAniCurveType.CONSTANT;
                item.StarAlphaCurve = (int) EquipStar.AlphaAniCurveType.CONSTANT;
            }

            BtnTxt = maxLevel == level ? LanguageManager.GetValue("Advanced") : LanguageManager.GetValue("Strengthen");
        }

        private void SetAdvEquipInfo(int equipID, int star, int level, int maxLevel)
        {
            BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_SetAdvEquipInfo;
            if (__gen_delegate_bridge != null)
            {
                __gen_delegate_bridge.__Gen_Delegate_Imp348(this, equipID, star, level, maxLevel);
                return;
            }

            NextLevel = level;
            equipTypeKey = equipId * 100 + Mathf.Max(1, star);
            NextName = LocalizeUtils.GetEquipmentName(equipID, star);
            NextIcon = UIDataUtils.GetEquipmentIcon(equipID, star);
            NextAttr = GetAttrInfo(equipID, star, level, true);
            for (int i = 0; i < maxLevel; i++)
            {
                var item = UIBinding.UIBindingHelper.GetItem<EquipStarContext>(i, NextStarList);
                item.StarIcon = UIDataUtils.GetEquipmentStarIcon(star, i + 1);
                item.StarIconScale = Vector3.one;
                item.StarScaleCurve = (int) EquipStar.ScaleAniCurveType.CONSTANT;
                item.StarAlphaCurve = (int) EquipStar.AlphaAniCurveType.CONSTANT;
            }

            if (MoneyEnough)
            {
                aniMgr.PlayArrowAni();
            }
            else
            {
                aniMgr.StopArrowAni();
            }
        }

        public string GetAttrInfo(int equipID, int star, int level = 0, bool isPurple = false)
        {
            BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_GetAttrInfo;
            if (__gen_delegate_bridge != null)
            {
                return __gen_delegate_bridge.__Gen_Delegate_Imp349(this, equipID, star, level, isPurple);
            }

            var attr = CfgDataCollection.GetEquipmentAttrCfgData().GetEquipmentAttr(equipID, star, level);
            string value = string.Empty;
            foreach (var item in attr)
            {
                value += LocalizeUtils.GetPlanePara(item.Key) + LanguageManager.GetLanguageSpace() +
                         UIDataUtils.GetEquipmentAttr(equipID, item.Value, isPurple);
                value += "\n";
            }

            value = value.TrimEnd('\n');
            return value;
        }

        #region events response

        private void OnUserProfileUpdate()
        {
            BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_OnUserProfileUpdate;
            if (__gen_delegate_bridge != null)
            {
                __gen_delegate_bridge.__Gen_Delegate_Imp70(this);
                return;
            }
        }

        public void OnTapUpgrade()
        {
            BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_OnTapUpgrade;
            if (__gen_delegate_bridge != null)
            {
                __gen_delegate_bridge.__Gen_Delegate_Imp70(this);
                return;
            }

            if (!Utility.InternetReachabe)
            {
                PageHepler.ShowDisconnectPage();
                return;
            }

            if (IsMax)
            {
                return;
            }

            if (pageStatus == PageStatus.IsCreate)
            {
                Action onPurchaseFinish = () =>
                {
                    ProfileMgr.EquipmentProfile.UpgradeEquipment(Han.Inst.CurrentPlaneId, equipId);
                    aniMgr.PlayCreateAni();
                    GA.GameAnalysis.GA_CreateEquipment(_resCost, Han.Inst.CurrentPlaneId, equipTypeKey);
                };

                Singleton<PurchaseWorkflow>.Inst.StartPurchase(_resCost, "装备制造" + GA.GAHelper.GetEquipmentName(equipTypeKey),
                    onPurchaseFinish);
            }
            else
            {
                bool tmpIsAdvance = IsAdvance;

                Action onPurchaseFinish = () =>
                {
                    ProfileMgr.EquipmentProfile.UpgradeEquipment(Han.Inst.CurrentPlaneId, equipId);
                    ResetNextStarList();
                    if (isMaxLevel && !isMaxStar)
                    {
                        aniMgr.PlayAdvanceAni(curStar + 1);
                    }
                    else
                    {
                        aniMgr.PlayUpgradeAni(nextIsMaxLevel, nextIsTopLevel);
                    }

                    if (tmpIsAdvance)
                    {
                        UnitsAudioHelper.PlayeUIClip("ChangeEquipment");
                    }
                    else
                    {
                        UnitsAudioHelper.PlayeUIClip("UpgradeEquipment");
                    }

                    GA.GameAnalysis.GA_StrengthenEquipment(_resCost, Han.Inst.CurrentPlaneId, equipTypeKey, NextLevel,
                        isMaxLevel);
                };

                Singleton<PurchaseWorkflow>.Inst.StartPurchase(_resCost,
                    (isMaxLevel ? "进阶装备" : "强化装备") + GA.GAHelper.GetEquipmentName(equipTypeKey), onPurchaseFinish);
            }
        }

        public void RefreshAttr(string curAttr, string upgradeAttr)
        {
            BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_RefreshAttr;
            if (__gen_delegate_bridge != null)
            {
                __gen_delegate_bridge.__Gen_Delegate_Imp87(this, curAttr, upgradeAttr);
                return;
            }

            CurAttr = curAttr;
            UpgradeAttr = upgradeAttr;
        }

        public void RefreshOnShown(int equipId)
        {
            BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_RefreshOnShown;
            if (__gen_delegate_bridge != null)
            {
                __gen_delegate_bridge.__Gen_Delegate_Imp58(this, equipId);
                return;
            }

            this.equipId = equipId;
            Refresh();
        }

        public void OnTapClose()
        {
            BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_OnTapClose;
            if (__gen_delegate_bridge != null)
            {
                __gen_delegate_bridge.__Gen_Delegate_Imp70(this);
                return;
            }

            Hide();
        }

        public void ResetNextStarList()
        {
            BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_ResetNextStarList;
            if (__gen_delegate_bridge != null)
            {
                __gen_delegate_bridge.__Gen_Delegate_Imp70(this);
                return;
            }

            if (!IsAdvance)
            {
                return;
            }

            for (int i = 0; i < 5; ++i)
            {
                var item = UIBinding.UIBindingHelper.GetItem<EquipStarContext>(i, NextStarList);
                item.StarScaleCurve = (int) EquipStar.ScaleAniCurveType.CONSTANT;
                item.StarAlphaCurve = (int) EquipStar.AlphaAniCurveType.CONSTANT;
            }
        }

        public void OnShowStarAni(int star)
        {
            BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_OnShowStarAni;
            if (__gen_delegate_bridge != null)
            {
                __gen_delegate_bridge.__Gen_Delegate_Imp58(this, star);
                return;
            }

            int index = star <= 5 ? star : star % 6 + 1;
            var item = UIBinding.UIBindingHelper.GetItem<EquipStarContext>(index - 1, NextStarList);
            item.StarIcon = UIDataUtils.GetEquipmentStarIcon(star, index);
            //strengthed 时出现放大动画， advanced时出现淡入动画
            item.StarScaleCurve = (int) EquipStar.ScaleAniCurveType.UPGRADE;
            item.StarAlphaCurve = (int) EquipStar.AlphaAniCurveType.UPGRADE;
        }

        public void OnTest()
        {
            BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_OnTest;
            if (__gen_delegate_bridge != null)
            {
                __gen_delegate_bridge.__Gen_Delegate_Imp70(this);
                return;
            }

            aniMgr.PlayCreateAni();
        }

        #endregion

        public static string GetUpgradeInfo(int equipID, int star, int level, int nextStar, int nextLevel)
        {
            BindingDelegateBridge __gen_delegate_bridge = __Hotfix0_GetUpgradeInfo;
            if (__gen_delegate_bridge != null)
            {
                return __gen_delegate_bridge.__Gen_Delegate_Imp350(equipID, star, level, nextStar, nextLevel);
            }

            var curAttr = CfgDataCollection.GetEquipmentAttrCfgData().GetEquipmentAttr(equipID, star, level);
            var nextAttr = CfgDataCollection.GetEquipmentAttrCfgData().GetEquipmentAttr(equipID, nextStar, nextLevel);
            string value = string.Empty;
            foreach (var item in nextAttr)
            {
                if (curAttr.ContainsKey(item.Key))
                {
                    float offset = item.Value - curAttr[item.Key];
                    if (offset == 0)
                    {
                        value += "\n";
                        continue;
                    }

                    value += UIDataUtils.GetEquipmentAttr(equipID, offset, true);
                }
                else
                {
                    value += LocalizeUtils.GetPlanePara(item.Key) + LanguageManager.GetLanguageSpace() +
                             UIDataUtils.GetEquipmentAttr(equipID, item.Value, true);
                }

                value += "\n";
            }

            value = value.TrimEnd('\n');
            return value;
        }
        //---------------------------------HotFix_Bridge ----------------

        private void BaseOnDismiss()
        {

            base.OnDismiss();
        }

        private void BaseOnFinishDismiss()
        {

            base.OnFinishDismiss();
        }

    }
}
