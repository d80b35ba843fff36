/*
 * A chat list item binds its message text to a UI property and hides itself by moving offscreen
 * and deactivating.
 */
using UnityEngine;
using UnityEngine.UI;
using UIBinding;
using Dravinix;
using UnityEngine.EventSystems;
using XLua;

namespace VelviVo
{
	[Hotfix]
	public class MessageItem : UIBinding.MonoBehaviourContext
	{
		public RectTransform RectTransform;
		protected readonly UIBinding.Property<string> _privateMessageProperty = new UIBinding.Property<string>();
		public ChatAlignment ChatAlignment;

		public string Message
		{
			get
			{
				return _privateMessageProperty.GetValue();
			}
			set
			{
				_privateMessageProperty.SetValue(value, false);
			}
		}

		public bool Visible
		{
			set
			{
				if(value == false)
				{
					// Before deactivating, the item's local position is set to (-5000, 0, 0).
					gameObject.transform.localPosition = Vector3.left * 5000;
				}
				gameObject.SetActive(value);
			}
		}

		/// <summary>
		/// The base version ignores the message and the sizes and only shows the item.
		/// </summary>
		public virtual void SetUp(LeanCloud.Realtime.AVIMTypedMessage msg, Vector2 itemSize, Vector2 textSize)
		{
			Visible = true;
		}

		public virtual void OnValidate()
		{
			// Fills an unassigned RectTransform from this object when the inspector validates it.
			if (RectTransform == null)
			{
				RectTransform = GetComponent<RectTransform>();
			}
		}
	}
}
