/*
 * Message row for team actions. After base setup it sizes the text rect, and for a
 * TeamActionMessage it builds the text from a localized template with bracketed parameters and
 * turns on an image for certain actions. Other message types keep the base text and leave
 * ImageActive unchanged.
 */
using LeanCloud.Realtime;
using System;
using UnityEngine;
using UnityEngine.UI;
using UIBinding;

namespace VelviVo
{
    using Dravinix;
    public class TeamMessageItem : MessageItem
    {
        public RectTransform ItemRect;

        public RectTransform TextRect;

        /// <summary>
        /// Backs the bindable ImageActive flag.
        /// </summary>
        readonly BoolProperty _privateImageActiveProperty = new BoolProperty();

		public TeamMessageItem ()
        {
			if (null != _c__Hotfix0_ctor) {
				_c__Hotfix0_ctor.__Gen_Delegate_Imp70 (this);
				return;
			}
		}

		public bool ImageActive {
			get { 
				if (null != __Hotfix0_get_ImageActive) {
					return __Hotfix0_get_ImageActive.__Gen_Delegate_Imp67 (this);
				}
				return _privateImageActiveProperty.GetValue (); 
			}
			set { 
				if (null != __Hotfix0_set_ImageActive) {
					__Hotfix0_set_ImageActive.__Gen_Delegate_Imp76 (this, value);
					return;
				}
				_privateImageActiveProperty.SetValue (value); 
			}
		}

		public override void SetUp(AVIMTypedMessage msg, Vector2 itemSize, Vector2 textSize)
        {
			if (null != __Hotfix0_SetUp) {
				__Hotfix0_SetUp.__Gen_Delegate_Imp196 (this, msg, itemSize, textSize);
				return;
			}
			base.SetUp(msg, itemSize, textSize);
			TextRect.sizeDelta = textSize;

			TeamActionMessage message = msg as TeamActionMessage;
			if (message != null)
			{
				string action = message.Action;
				// Each parameter is wrapped as 【value】. The third one (index 2) is first looked up
				// as "TeamTitle" plus its value, so Params ["A", "B", "2"] give "【A】", "【B】" and
				// the bracketed language value for "TeamTitle2".
				object[] args = new object[message.Params.Count];
				for (int i = 0, len = message.Params.Count; i < len; i++)
				{
					args[i] = string.Format("【{0}】", i == 2 ? LanguageManager.GetValue("TeamTitle" + message.Params[i]) : message.Params[i]);
				}
				this.Message = LocalizeUtils.GetTeamMessager(action, args);
				// True only for REFUSE, DEMOTION, LEFT and KICK; any other action clears it.
				ImageActive = action == "REFUSE" || action == "DEMOTION" || action == "LEFT" || action == "KICK";
			}
		}

        #region Hotfix
        static XLua.DelegateBridge _c__Hotfix0_ctor;
		static XLua.DelegateBridge __Hotfix0_get_ImageActive;
		static XLua.DelegateBridge __Hotfix0_set_ImageActive;

		static XLua.DelegateBridge __Hotfix0_SetUp;
		#endregion

		/// <summary>
		/// Exposes base.SetUp as an ordinary method so code outside the override can call it.
		/// </summary>
		void __callBase_SetUp(AVIMTypedMessage P0, Vector2 P1, Vector2 P2)
		{
			base.SetUp(P0, P1, P2);
		}

	}

}
