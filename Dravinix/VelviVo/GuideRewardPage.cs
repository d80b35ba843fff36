/*
 * A tutorial reward dialog. Each time it is brought in, it copies a message and gold, diamond and
 * power-fragment amounts from the page parameters, and it fills the editable alias from the user
 * profile. Once bring-in finishes, and again whenever RefreshMsg swaps the text, UpdateState reads
 * the current hangar guide step to pick a display state and to tell a shown tutorial overlay
 * whether the button area is clickable. The tap handlers advance the guide. The alias tap first
 * cleans and checks the name, then sends a ChangeAlias request.
 */
using LeanCloud;
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace VelviVo
{
	using Dravinix;
	public class GuideRewardPage : AbstractPage
	{
		private readonly UIBinding.IntProperty _privateGoldValProperty;

		public int GoldVal
		{
			get
			{
				return this._privateGoldValProperty.GetValue();
			}
			set
			{
				this._privateGoldValProperty.SetValue(value, false);
			}
		}

		private readonly UIBinding.IntProperty _privateDiamondValProperty;

		public int DiamondVal
		{
			get
			{
				return this._privateDiamondValProperty.GetValue();
			}
			set
			{
				this._privateDiamondValProperty.SetValue(value, false);
			}
		}

		private readonly UIBinding.IntProperty _privatePowerFragmentValProperty;

		public int PowerFragmentVal
		{
			get
			{
				return this._privatePowerFragmentValProperty.GetValue();
			}
			set
			{
				this._privatePowerFragmentValProperty.SetValue(value, false);
			}
		}

		private readonly UIBinding.Property<string> _privateMessageProperty;

		public string Message
		{
			get
			{
				return this._privateMessageProperty.GetValue();
			}
			set
			{
				this._privateMessageProperty.SetValue(value, false);
			}
		}

		private readonly UIBinding.Property<string> _privateNewAliasProperty;

		public string NewAlias
		{
			get
			{
				return this._privateNewAliasProperty.GetValue();
			}
			set
			{
				this._privateNewAliasProperty.SetValue(value, false);
			}
		}

		private readonly UIBinding.IntProperty _privateStateProperty;

		public int State
		{
			get
			{
				return this._privateStateProperty.GetValue();
			}
			set
			{
				this._privateStateProperty.SetValue(value, false);
			}
		}

		public RectTransform btnRect;

		public RectTransform bgRect;

		public GuideRewardPage()
		{
			this._privateGoldValProperty = new UIBinding.IntProperty();
			this._privateDiamondValProperty = new UIBinding.IntProperty();
			this._privatePowerFragmentValProperty = new UIBinding.IntProperty();
			this._privateMessageProperty = new UIBinding.Property<string>();
			this._privateNewAliasProperty = new UIBinding.Property<string>();
			this._privateStateProperty = new UIBinding.IntProperty();
		}

		public override void OnCreate()
		{
		}

		public override void OnBringIn()
		{
			// A missing key falls back to null or 0. A present key must hold a string or a boxed
			// int, or the cast throws.
			this.Message = (this.Param.ContainsKey("message") ? (string)this.Param["message"] : null);
			this.GoldVal = (this.Param.ContainsKey("gold") ? ((int)this.Param["gold"]) : 0);
			this.DiamondVal = (this.Param.ContainsKey("diamond") ? ((int)this.Param["diamond"]) : 0);
			this.PowerFragmentVal = (this.Param.ContainsKey("powerFragment") ? ((int)this.Param["powerFragment"]) : 0);
			this.NewAlias = Singleton<UserProfile>.Inst.UserAlias;
		}

		public override void OnFinishBringIn()
		{
			base.OnFinishBringIn();
			this.UpdateState();
		}

		public override void OnDismiss()
		{
			// Clearing here keeps values from this showing out of the next bring-in, which reads
			// only what the caller puts in Param.
			this.Param.Clear();
			base.OnDismiss();
		}

		/// <summary>
		/// The state is 1 for the two wait-for-reward steps, 2 while waiting for a rename, and 0
		/// otherwise. Nothing changes when no HangarGuider exists.
		/// </summary>
		private void UpdateState()
		{
			if (MonoSingletonAC<HangarGuider>.Exist())
			{
				bool flag = false;
				HangarGuideState curHGState = MonoSingletonAC<HangarGuider>.Inst.CurHGState;
				if (curHGState == HangarGuideState.Sa01_DialogGetGoldAndDiamond || curHGState == HangarGuideState.Sc04_WaitGetReward)
				{
					this.State = 1;
					flag = true;
				}
				else if (curHGState == HangarGuideState.Sa06_WaitChangeName)
				{
					this.State = 2;
				}
				else
				{
					this.State = 0;
				}
				// The button rect is marked clickable only in state 1. The overlay is updated only
				// when it is already shown.
				HangarTutorialPage hangarTutorialPage = PageMgr.GetPage("HangarTutorialPage", null, false, null) as HangarTutorialPage;
				if (hangarTutorialPage != null && hangarTutorialPage.Shown)
				{
					hangarTutorialPage.UpdateClickableArea(this.btnRect, flag, default(Vector2));
				}
			}
		}

		public void RefreshMsg(string msg)
		{
			// While hidden, the message is dropped rather than stored for later.
			if (this.Shown)
			{
				this.Message = msg;
				this.UpdateState();
			}
		}

		public void OnTapAccept()
		{
			// Only the first reward step closes the page. In Sc04 the page stays open, but the
			// guide is still notified.
			if (MonoSingletonAC<HangarGuider>.Inst.CurHGState == HangarGuideState.Sa01_DialogGetGoldAndDiamond)
			{
				this.Hide();
			}
			if (MonoSingletonAC<TutorialMgr>.Inst.IsWork)
			{
				MonoSingletonAC<HangarGuider>.Inst.OnActiveUIObjClick();
			}
		}

		public void OnTapContinue()
		{
			if (MonoSingletonAC<TutorialMgr>.Inst.IsWork)
			{
				MonoSingletonAC<HangarGuider>.Inst.OnActiveUIObjClick();
			}
		}

		public void OnTapChangeAlias()
		{
			if (MonoSingletonAC<TutorialMgr>.Inst.IsWork)
			{
				// The trim runs first, so a name of only spaces counts as empty.
				string alias = InputFilter.RemoveNewline(this.NewAlias.Trim());
				if (string.IsNullOrEmpty(alias))
				{
					MonoSingleton<TipsMar>.Inst.Create("NameIsNull", TipsType.Warning);
					return;
				}
				bool flag = false;
				// Any sensitive-word hit rejects the name instead of submitting the filtered text.
				alias = FilterWordManager.Filter(alias, out flag);
				if (flag)
				{
					MonoSingleton<TipsMar>.Inst.Create("SensitiveWordsWarning", TipsType.Warning);
					return;
				}
				// The filtered alias is written back so that the request and the field show the
				// same value.
				this.NewAlias = alias;
				Client.Request("ChangeAlias", new object[]
				{
					this.NewAlias
				}).ContinueWith(delegate(Task<JsonRPCResult> task)
				{
					// This continuation runs on the main thread; a faulted or canceled request leaves
					// the step open so the player can tap again.
					if (task.Exception != null || task.IsCanceled)
					{
						return;
					}
					if (task.Result.Success)
					{
						// The rename stage is completed before the guide advances past this step.
						MonoSingletonAC<TutorialMgr>.Inst.CompleteStage(TutorialStage.Rename, true);
						MonoSingletonAC<HangarGuider>.Inst.OnActiveUIObjClick();
					}
					else
					{
						// Error -50007 gets the duplicate-name tip. Other codes go through
						// LocalizeUtils. Either way the step stays open for another try.
						MonoSingleton<TipsMar>.Inst.Create((task.Result.Code == -50007) ? "NameIsDuplicated" : LocalizeUtils.GetRequestResult(task.Result.Code, task.Result.ErrorMsg), TipsType.Common);
					}
				}, TaskScheduler.FromCurrentSynchronizationContext());
			}
		}
	}
}
