/*
 * Shows a reward's icon, name and description in a bubble placed beside a point on screen.
 * OnBringIn reads a reward id and an optional offset and direction from Param. It fills bindable
 * properties that the view reads, sizes the body to fit the measured description, and then
 * positions the body on the chosen side. OnDismiss clears Param before the base handling runs.
 */
using UIBinding;
using UnityEngine;

namespace VelviVo
{
	using Dravinix;
	public class LuckyRewardBubble : AbstractPage
	{
		private readonly Property<string> _privateRewardIconProperty = new Property<string>();

		private readonly Property<string> _privateRewardNameProperty = new Property<string>();

		private readonly Property<string> _privateRewardDesProperty = new Property<string>();

		private readonly Vector3Property _privateIconEulerProperty = new Vector3Property();

		private readonly Vector3Property _privateIconScaleProperty = new Vector3Property();

		private readonly Vector2Property _privateBodySizeProperty = new Vector2Property();

		private readonly Vector2Property _privateMsgSizeProperty = new Vector2Property();

		private string rewardId;

		private Vector2 bodyHalfSize;

		public RectTransform body;

		public float gapSize = 50f;

		/// <summary>
		/// Vertical space the body keeps beside the message text; it is added to the measured
		/// message height.
		/// </summary>
		private float fixedHeight = 170f;

		private float fixedMsgWidth = 490f;

		private Vector2 bodySize = new Vector2(520f, 300f);

		public string RewardIcon
		{
			get
			{
				return _privateRewardIconProperty.GetValue();
			}
			set
			{
				_privateRewardIconProperty.SetValue(value, false);
			}
		}

		public string RewardName
		{
			get
			{
				return _privateRewardNameProperty.GetValue();
			}
			set
			{
				_privateRewardNameProperty.SetValue(value, false);
			}
		}

		public string RewardDes
		{
			get
			{
				return _privateRewardDesProperty.GetValue();
			}
			set
			{
				_privateRewardDesProperty.SetValue(value, false);
			}
		}

		public Vector3 IconEuler
		{
			get
			{
				return _privateIconEulerProperty.GetValue();
			}
			set
			{
				_privateIconEulerProperty.SetValue(value, false);
			}
		}

		public Vector3 IconScale
		{
			get
			{
				return _privateIconScaleProperty.GetValue();
			}
			set
			{
				_privateIconScaleProperty.SetValue(value, false);
			}
		}

		public Vector2 BodySize
		{
			get
			{
				return _privateBodySizeProperty.GetValue();
			}
			set
			{
				_privateBodySizeProperty.SetValue(value, false);
			}
		}

		public Vector2 MsgSize
		{
			get
			{
				return _privateMsgSizeProperty.GetValue();
			}
			set
			{
				_privateMsgSizeProperty.SetValue(value, false);
			}
		}

		public LuckyRewardBubble()
			: base()
		{
		}

		public override void OnCreate()
		{
		}

		public override void OnBringIn()
		{
			// With no rewardId key the id is an empty string, and the lookups below receive it as
			// given.
			rewardId = Param.ContainsKey("rewardId") ? (string)Param["rewardId"] : string.Empty;
			Vector3 iconEuler = Vector3.zero;
			Vector3 iconScale = Vector3.one;
			RewardName = LocalizeUtils.GetRewardName(rewardId);
			// The icon lookup gets the locals by ref, so they start at zero rotation and unit
			// scale and are copied to the properties afterwards.
			RewardIcon = UIDataUtils.GetRewardIcon(rewardId, ref iconEuler, ref iconScale, 0, true);
			string rewardDes = LocalizeUtils.GetRewardDes(rewardId);
			IconEuler = iconEuler;
			IconScale = iconScale;
			// The description is measured at the fixed 490 width, and the body height below
			// depends on this, so it has to run first.
			Vector2 msgSize = MonoSingleton<TextInterceptionMgr>.Inst.GetTextPreferredRectSize(rewardDes, fixedMsgWidth, 28, 0, 0.8f);
			// The width stays 520 and 300 is the minimum height; for example, a message 200 tall
			// gives max(300, 370) = 370.
			BodySize = new Vector2(bodySize.x, Mathf.Max(bodySize.y, msgSize.y + fixedHeight));
			MsgSize = msgSize;
			RewardDes = rewardDes;
			// Taken from BodySize after it is set, so the placement uses the grown height.
			bodyHalfSize = BodySize / 2f;
			Vector2 bodyOffset = Param.ContainsKey("bodyOffset") ? (Vector2)Param["bodyOffset"] : Vector2.zero;
			// Without a body the sizes are still set but no placement happens.
			if (body != null)
			{
				BubbleDirection direction = Param.ContainsKey("direction") ? (BubbleDirection)Param["direction"] : BubbleDirection.Top;
				// Top is the default: above by half the height plus the gap, so height 370 with
				// gap 50 gives y = 235.
				Vector2 position = new Vector2(0f, bodyHalfSize.y + gapSize);
				switch (direction)
				{
				case BubbleDirection.Left:
					// Left and Right centre the body vertically and shift it by half the width
					// plus the gap, for example 260 + 50 = 310.
					position.x = -(bodyHalfSize.x + gapSize);
					position.y = 0f;
					break;
				case BubbleDirection.Bottom:
					// Bottom mirrors the Top position below the anchor.
					position.y = -position.y;
					break;
				case BubbleDirection.Right:
					position.x = bodyHalfSize.x + gapSize;
					position.y = 0f;
					break;
				}
				body.anchoredPosition = position + bodyOffset;
			}
		}

		public override void OnDismiss()
		{
			// Emptying Param means a later bring-in without some keys falls back to the defaults.
			Param.Clear();
			base.OnDismiss();
		}
	}
}
