/*
 * Holds the display values for one coat entry in a UI item: a coat id and a plane id as plain
 * fields, plus seven values (name, icon, state, mark visibility, cost icon, cost value, out flag),
 * each kept in its own UIBinding property object. The constructor and every getter and setter
 * first check their own static DelegateBridge. When that bridge is non-null, the call is forwarded
 * to it and the C# body is skipped. Otherwise the value is read from or written to the matching
 * backing property.
 */
using XLua;
using UIBinding;

namespace VelviVo
{
    /// <summary>
    /// Marked for xLua so that Lua code can create instances and call the members below.
    /// </summary>
    [LuaCallCSharp]
    public class CoatContext : ItemContext
    {
        /// <summary>
        /// The body only checks the bridge. The readonly property objects below are built by field
        /// initializers, which run before base(), so they exist even when the bridge returns early.
        /// </summary>
        public CoatContext() : base()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp70(this);
                return;
            }
        }
        /// <summary>
        /// Plain public fields with no backing property and no bridge check, unlike the seven
        /// properties that follow.
        /// </summary>
        public int coatId;
        public int planeId;
        /// <summary>
        /// Backing stores for the public properties. Being readonly, each property keeps one store
        /// object for the life of the instance, and only the value held inside it changes.
        /// </summary>
        private readonly Property<string> _privateCoatNameProperty = new Property<string>();
        private readonly Property<string> _privateCoatIconProperty = new Property<string>();
        private readonly IntProperty _privateStateProperty = new IntProperty();
        private readonly BoolProperty _privateMarkVisibleProperty = new BoolProperty();
        private readonly Property<string> _privateCostIconProperty = new Property<string>();
        private readonly IntProperty _privateCostValProperty = new IntProperty();
        private readonly BoolProperty _privateIsOutProperty = new BoolProperty();
        public string CoatName
        {
            get
            {
                // When the bridge is set, its return value is used and the store is not read. A
                // value written through a bridged setter therefore need not match what the store
                // holds.
                if (__Hotfix0_get_CoatName != null)
                {
                    return __Hotfix0_get_CoatName.__Gen_Delegate_Imp59(this);
                }
                else
                    return this._privateCoatNameProperty.GetValue();
            }
            set
            {
                if (__Hotfix0_set_CoatName != null)
                {
                    // A bridged setter returns without touching the store, so the getter's
                    // fallback path will not see this value.
                    __Hotfix0_set_CoatName.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                // Each setter in this class passes false as the second SetValue argument.
                this._privateCoatNameProperty.SetValue(value, false);
            }
        }
        public string CoatIcon
        {
            get
            {
                if (__Hotfix0_get_CoatIcon != null)
                {
                    return __Hotfix0_get_CoatIcon.__Gen_Delegate_Imp59(this);
                }
                else
                    return this._privateCoatIconProperty.GetValue();
            }
            set
            {
                if (__Hotfix0_set_CoatIcon != null)
                {
                    __Hotfix0_set_CoatIcon.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                this._privateCoatIconProperty.SetValue(value, false);
            }
        }
        public int State
        {
            get
            {
                if (__Hotfix0_get_State != null)
                {
                    return __Hotfix0_get_State.__Gen_Delegate_Imp57(this);
                }
                else
                    return this._privateStateProperty.GetValue();
            }
            set
            {
                if (__Hotfix0_set_State != null)
                {
                    __Hotfix0_set_State.__Gen_Delegate_Imp58(this, value);
                    return;
                }
                // The int is stored as given; no range is checked here.
                this._privateStateProperty.SetValue(value, false);
            }
        }
        public bool MarkVisible
        {
            get
            {
                if (__Hotfix0_get_MarkVisible != null)
                {
                    return __Hotfix0_get_MarkVisible.__Gen_Delegate_Imp67(this);
                }
                else
                    return this._privateMarkVisibleProperty.GetValue();
            }
            set
            {
                if (__Hotfix0_set_MarkVisible != null)
                {
                    __Hotfix0_set_MarkVisible.__Gen_Delegate_Imp76(this, value);
                    return;
                }
                this._privateMarkVisibleProperty.SetValue(value, false);
            }
        }
        public string CostIcon
        {
            get
            {
                if (__Hotfix0_get_CostIcon != null)
                {
                    return __Hotfix0_get_CostIcon.__Gen_Delegate_Imp59(this);
                }
                else
                    return this._privateCostIconProperty.GetValue();
            }
            set
            {
                if (__Hotfix0_set_CostIcon != null)
                {
                    __Hotfix0_set_CostIcon.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                this._privateCostIconProperty.SetValue(value, false);
            }
        }
        public int CostVal
        {
            get
            {
                if (__Hotfix0_get_CostVal != null)
                {
                    return __Hotfix0_get_CostVal.__Gen_Delegate_Imp57(this);
                }
                else
                    return this._privateCostValProperty.GetValue();
            }
            set
            {
                if (__Hotfix0_set_CostVal != null)
                {
                    __Hotfix0_set_CostVal.__Gen_Delegate_Imp58(this, value);
                    return;
                }
                this._privateCostValProperty.SetValue(value, false);
            }
        }
        public bool IsOut
        {
            get
            {
                if (__Hotfix0_get_IsOut != null)
                {
                    return __Hotfix0_get_IsOut.__Gen_Delegate_Imp67(this);
                }
                else
                    return this._privateIsOutProperty.GetValue();
            }
            set
            {
                if (__Hotfix0_set_IsOut != null)
                {
                    __Hotfix0_set_IsOut.__Gen_Delegate_Imp76(this, value);
                    return;
                }
                this._privateIsOutProperty.SetValue(value, false);
            }
        }
		/// <summary>
		/// These are static, so one bridge per member is shared by all instances. None is assigned
		/// in this class, and while one is null its member runs the C# body.
		/// </summary>
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_get_CoatName;
		private static DelegateBridge __Hotfix0_set_CoatName;
		private static DelegateBridge __Hotfix0_get_CoatIcon;
		private static DelegateBridge __Hotfix0_set_CoatIcon;
		private static DelegateBridge __Hotfix0_get_State;
		private static DelegateBridge __Hotfix0_set_State;
		private static DelegateBridge __Hotfix0_get_MarkVisible;
		private static DelegateBridge __Hotfix0_set_MarkVisible;
		private static DelegateBridge __Hotfix0_get_CostIcon;
		private static DelegateBridge __Hotfix0_set_CostIcon;
		private static DelegateBridge __Hotfix0_get_CostVal;
		private static DelegateBridge __Hotfix0_set_CostVal;
		private static DelegateBridge __Hotfix0_get_IsOut;
		private static DelegateBridge __Hotfix0_set_IsOut;
    }
}
