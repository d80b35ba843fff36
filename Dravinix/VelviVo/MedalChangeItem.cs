/*
 * Holds the bound values for one list item: a current minimum and maximum stored as strings, and
 * an integer reset target. Each value lives in a UIBinding property field so bound UI can follow
 * changes. The constructor and every getter and setter first check their static xLua hotfix
 * bridge, and when one is registered they hand the call to it and skip the C# body.
 */
using UnityEngine;
using UIBinding;

namespace VelviVo
{
    public class MedalChangeItem : ItemContext
    {
        /// <summary>
        /// The minimum and maximum are held as strings, so any number formatting has to happen
        /// before they are assigned.
        /// </summary>
        readonly Property<string> _privateCurrentMinNumProperty = new Property<string> ();

        readonly Property<string> _privateCurrentMaxNumProperty = new Property<string> ();

        readonly IntProperty _privateResetToProperty = new IntProperty ();

		public MedalChangeItem()
        {
			if (null != _c__Hotfix0_ctor) {
				_c__Hotfix0_ctor.__Gen_Delegate_Imp70 (this);
				return;
			}
		}

		/// <summary>
		/// With no hotfix, reads and writes go straight to the backing property. A registered
		/// setter bridge replaces the store entirely, so the backing field then changes only if the
		/// hotfix writes it.
		/// </summary>
		public string CurrentMinNum {
			get { 
				if (null != __Hotfix0_get_CurrentMinNum) {
					return __Hotfix0_get_CurrentMinNum.__Gen_Delegate_Imp59 (this);
				}
				return _privateCurrentMinNumProperty.GetValue (); 
			}
			set { 
				if (null != __Hotfix0_set_CurrentMinNum) {
					__Hotfix0_set_CurrentMinNum.__Gen_Delegate_Imp60 (this, value);
					return;
				}
				_privateCurrentMinNumProperty.SetValue (value); 
			}
		}

		public string CurrentMaxNum {
			get { 
				if (null != __Hotfix0_get_CurrentMaxNum) {
					return __Hotfix0_get_CurrentMaxNum.__Gen_Delegate_Imp59 (this);
				}
				return _privateCurrentMaxNumProperty.GetValue (); 
			}
			set { 
				if (null != __Hotfix0_set_CurrentMaxNum) {
					__Hotfix0_set_CurrentMaxNum.__Gen_Delegate_Imp60 (this, value);
					return;
				}
				_privateCurrentMaxNumProperty.SetValue (value); 
			}
		}

		public int ResetTo {
			get { 
				if (null != __Hotfix0_get_ResetTo) {
					return __Hotfix0_get_ResetTo.__Gen_Delegate_Imp57 (this);
				}
				return _privateResetToProperty.GetValue (); 
			}
			set { 
				if (null != __Hotfix0_set_ResetTo) {
					__Hotfix0_set_ResetTo.__Gen_Delegate_Imp58 (this, value);
					return;
				}
				_privateResetToProperty.SetValue (value); 
			}
		}

        #region Hotfix
        /// <summary>
        /// There is one bridge per hooked member; a null bridge means the C# body runs.
        /// </summary>
        static XLua.DelegateBridge _c__Hotfix0_ctor;
		static XLua.DelegateBridge __Hotfix0_get_CurrentMinNum;
		static XLua.DelegateBridge __Hotfix0_set_CurrentMinNum;
		static XLua.DelegateBridge __Hotfix0_get_CurrentMaxNum;
		static XLua.DelegateBridge __Hotfix0_set_CurrentMaxNum;
		static XLua.DelegateBridge __Hotfix0_get_ResetTo;
		static XLua.DelegateBridge __Hotfix0_set_ResetTo;
		#endregion
	}
}
