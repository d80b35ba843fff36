/*
 * Keeps three pools of chat message items, for left, right and centre alignment, each with its own
 * template. Recycled items are pushed onto the stack for their alignment. Requests pass that
 * alignment's stack and template to the generic GetMsgItem of the base class. The left and right
 * pools hold ChatMessageItem, and the centre pool holds TeamMessageItem.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UIBinding;

namespace VelviVo
{
    public class TeamFakerChatMgr : FakeChatMgr
	{
		public ChatMessageItem LeftMessageItem;

		public ChatMessageItem RightMessageItem;

		public TeamMessageItem CenterMessageItem;

		public Stack<ChatMessageItem> LeftAvaliableItems = new Stack<ChatMessageItem> ();

		public Stack<ChatMessageItem> RightAvaliableItems = new Stack<ChatMessageItem> ();

		public Stack<TeamMessageItem> CenterAvaliableItems = new Stack<TeamMessageItem> ();

		public TeamFakerChatMgr ()
		{
			if (null != _c__Hotfix0_ctor) {
				_c__Hotfix0_ctor.__Gen_Delegate_Imp70 (this);
				return;
			}
		}

		/// <summary>
		/// The push casts by alignment, so a left or right item must be a ChatMessageItem and a
		/// centre item a TeamMessageItem, or the cast throws. An item with any other alignment is
		/// not kept in a pool.
		/// </summary>
		protected override void RecyclingMsgItem(MessageItem messageItem)
        {
			if (null != __Hotfix0_RecyclingMsgItem) {
				__Hotfix0_RecyclingMsgItem.__Gen_Delegate_Imp60 (this, messageItem);
				return;
			}
			if (messageItem.ChatAlignment == ChatAlignment.Left)
			{
				LeftAvaliableItems.Push((ChatMessageItem)messageItem);
			}
			else if (messageItem.ChatAlignment == ChatAlignment.Right)
			{
				RightAvaliableItems.Push((ChatMessageItem)messageItem);
			}
			else if (messageItem.ChatAlignment == ChatAlignment.Center)
			{
				CenterAvaliableItems.Push((TeamMessageItem)messageItem);

			}
		}

		protected override MessageItem GetMsgItem(ChatAlignment alignment)
		{
			if (null != __Hotfix0_GetMsgItem) {
				return __Hotfix0_GetMsgItem.__Gen_Delegate_Imp197 (this, alignment);
			}
			switch (alignment)
			{
				case ChatAlignment.Left:
					return GetMsgItem<ChatMessageItem>(LeftAvaliableItems, LeftMessageItem);
				case ChatAlignment.Right:
					return GetMsgItem<ChatMessageItem>(RightAvaliableItems, RightMessageItem);
				case ChatAlignment.Center:
					return GetMsgItem<TeamMessageItem>(CenterAvaliableItems, CenterMessageItem);
			}
			// Any alignment outside the three cases returns null.
			return null;
        }

        #region Hotfix
        static XLua.DelegateBridge _c__Hotfix0_ctor;
		static XLua.DelegateBridge __Hotfix0_RecyclingMsgItem;
		static XLua.DelegateBridge __Hotfix0_GetMsgItem;
		#endregion
	}

}
