/*
 * Holds the bound values for one list item: a rank as text and an integer diamond count, each in a
 * UIBinding property field. The constructor and every getter and setter first hand the call to
 * their xLua hotfix bridge when one is registered, and then skip the C# body.
 */
using UnityEngine;
using UIBinding;

namespace VelviVo
{
    public class TopPlayerInfoItem : ItemContext
    {
        /// <summary>
        /// The rank is stored as a string, so any formatting of the position is done by the caller
        /// before assignment.
        /// </summary>
        readonly Property<string> _privateRankProperty = new Property<string> ();

        readonly IntProperty _privateDiamondNumProperty = new IntProperty ();

		public TopPlayerInfoItem()
        {
			if (null != _c__Hotfix0_ctor) {
				_c__Hotfix0_ctor.__Gen_Delegate_Imp70 (this);
				return;
			}
		}

		public string Rank {
			get { 
				if (null != __Hotfix0_get_Rank) {
					return __Hotfix0_get_Rank.__Gen_Delegate_Imp59 (this);
				}
				return _privateRankProperty.GetValue (); 
			}
			set { 
				if (null != __Hotfix0_set_Rank) {
					__Hotfix0_set_Rank.__Gen_Delegate_Imp60 (this, value);
					return;
				}
				_privateRankProperty.SetValue (value); 
			}
		}

		/// <summary>
		/// Without a hotfix, the value goes straight to and from the IntProperty, which starts at
		/// its default.
		/// </summary>
		public int DiamondNum {
			get { 
				if (null != __Hotfix0_get_DiamondNum) {
					return __Hotfix0_get_DiamondNum.__Gen_Delegate_Imp57 (this);
				}
				return _privateDiamondNumProperty.GetValue (); 
			}
			set { 
				if (null != __Hotfix0_set_DiamondNum) {
					__Hotfix0_set_DiamondNum.__Gen_Delegate_Imp58 (this, value);
					return;
				}
				_privateDiamondNumProperty.SetValue (value); 
			}
		}

        #region Hotfix
        /// <summary>
        /// A null bridge means the C# body runs.
        /// </summary>
        static XLua.DelegateBridge _c__Hotfix0_ctor;
		static XLua.DelegateBridge __Hotfix0_get_Rank;
		static XLua.DelegateBridge __Hotfix0_set_Rank;
		static XLua.DelegateBridge __Hotfix0_get_DiamondNum;
		static XLua.DelegateBridge __Hotfix0_set_DiamondNum;
		#endregion
	}
}
