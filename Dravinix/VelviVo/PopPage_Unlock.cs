/*
 * Shows a popup for a newly unlocked feature. OnBringIn resets the icon and the background, then
 * maps the "func" parameter to an icon, a localized name and a slot number, unlockSibling. If
 * MainPage is shown, the icon tweens away after showTime. A slot of 0 or more makes it fly to that
 * menu button's position on MainPage; on each tween update, Notify asks MainPage to play the
 * unlock animation once half the move has passed, and when the move completes the menu entry is
 * shown and the page hides. Slots -1 and -2 fly to fixed corners and fade out. OnTapClose ignores
 * taps while iconRect is still tweening.
 */
using DG.Tweening;
using UnityEngine;
using Dravinix;
using UnityEngine.UI;

namespace VelviVo
{
	public class PopPage_Unlock : AbstractPage
	{
		/// <summary>
		/// This is the delay, in seconds, before the icon tween and the background fade start.
		/// </summary>
		public float showTime = 2f;
		/// <summary>
		/// 从起始位置移到终点位置所花的时间
		/// </summary>
		public float moveTime = 1.0f;
		/// <summary>
		/// 闪光动画开始时间
		/// </summary>
		public float bgAnimDelayTime = 0.5f;
		/// <summary>
		/// 闪光动画播放所需时间
		/// </summary>
		public float bgAnimTime = 0.5f;
		public RectTransform iconRect;
		public CanvasGroup bg;
		/// <summary>
		/// 界面初始Y坐标
		/// </summary>
		public Vector2 initAnchorPos = new Vector2(0f, 224f);
		/// <summary>
		/// 功能图标移动速度曲线
		/// </summary>
		public AnimationCurve iconCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
		/// <summary>
		/// 背景闪烁曲线
		/// </summary>
		public AnimationCurve bgCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

		private readonly UIBinding.Property<string> _privateFuncNameProperty = new UIBinding.Property<string>();
		public string FuncName
		{
			get => _privateFuncNameProperty.GetValue();
			set => _privateFuncNameProperty.SetValue(value);
		}

		private readonly UIBinding.Property<string> _privateIconProperty = new UIBinding.Property<string>();
		public string Icon
		{
			get => _privateIconProperty.GetValue();
			set => _privateIconProperty.SetValue(value);
		}

		private Vector2 TargetAnchorPos;

		private string unlockFuncName;
		private float animStartTime;
		/// <summary>
		/// Computed once in OnCreate, so a change to moveTime after creation does not update it.
		/// </summary>
		private float halfMoveTime;
		/// <summary>
		/// A value of 0 or more is a MainPage menu index, while -1 and -2 choose fixed targets. A
		/// "func" string that matches no case leaves this field, Icon and FuncName as the previous
		/// showing set them.
		/// </summary>
		private int unlockSibling;

		public override void OnCreate()
		{
			halfMoveTime = moveTime * 0.5f;
		}

		public override void OnBringIn()
		{
			// 重置移动图片
			if (iconRect != null)
			{
				// The reset is needed because a previous showing leaves the icon moved, scaled to
				// 0.6 or 0.8, faded and deactivated.
				iconRect.anchoredPosition = initAnchorPos;
				iconRect.localScale = Vector3.one;
				iconRect.gameObject.SetActive(true);
				var iconImage = iconRect.GetComponent<Image>();
				if (iconImage != null)
				{
					var iconColor = iconImage.color;
					iconColor.a = 1f;
					iconImage.color = iconColor;
				}
			}
			// 重置背景图片
			if (bg != null)
			{
				bg.alpha = 1f;
			}

			// A missing or empty "func" skips all setup and animation, so the page stays open
			// until it is tapped.
			unlockFuncName = Param.ContainsKey("func") ? (string)Param["func"] : string.Empty;
			if (!string.IsNullOrEmpty(unlockFuncName))
			{
				switch (unlockFuncName)
				{
					case "refit":
						Icon = "Icon_Main_Refit";
						FuncName = LanguageManager.GetValue("Research");
						unlockSibling = 2;
						break;
					case "team":
						Icon = "Icon_Main_Team";
						FuncName = LanguageManager.GetValue("Team");
						unlockSibling = 3;
						break;
					case "friend":
						Icon = "Icon_Main_Friend";
						FuncName = LanguageManager.GetValue("Friends");
						unlockSibling = 5;
						break;
					case "task":
						Icon = "Icon_Main_Task";
						FuncName = LanguageManager.GetValue("Mission");
						unlockSibling = 6;
						break;
					case "career":
						Icon = "icon_unlock_career";
						FuncName = LanguageManager.GetValue("CareerMode");
						unlockSibling = -1;
						break;
					case "naval":
						Icon = "icon_unlock_task";
						FuncName = LanguageManager.GetValue("MissionMode");
						unlockSibling = -1;
						break;
					case "4v4":
						Icon = "icon_unlock_Duel";
						FuncName = LanguageManager.GetValue("PHOTON_VER_4V4");
						unlockSibling = -1;
						break;
					case "cfb":
						Icon = "icon_Main_Capture";
						FuncName = LanguageManager.GetValue("PHOTON_ACT_CFB");
						unlockSibling = -1;
						break;
					case "bdb":
						Icon = "icon_Main_base";
						FuncName = LanguageManager.GetValue("PHOTON_ACT_BDB");
						unlockSibling = -1;
						break;
					case "tsc":
						Icon = "Icon_Main_Existence";
						FuncName = LanguageManager.GetValue("PHOTON_ACT_TSC");
						unlockSibling = -1;
						break;
					case "race":
						Icon = "icon_unlock_activity";
						FuncName = LanguageManager.GetValue("SingleActiveMode");
						unlockSibling = -1;
						break;
					case "chat":
						Icon = "Icon_Main_Chat";
						FuncName = LanguageManager.GetValue("GlobalChat");
						unlockSibling = -2;
						break;
				}


				var mainPage = PageMgr.GetPage("MainPage") as MainPage;
				// When MainPage is not shown, no tween starts and nothing hides the page
				// automatically.
				if (mainPage != null && mainPage.Shown)
				{
					// 尝试根据位置做出动画
					if (iconRect != null)
					{
						if (unlockSibling >= 0)
						{
							var screenPos = mainPage.GetFuncMenuScreenPos(unlockSibling);
							TargetAnchorPos = GetTargetAnchorPos(screenPos);
							// The start time is taken when the tween is created, so Notify's
							// threshold includes the showTime delay.
							animStartTime = Time.realtimeSinceStartup;
							iconRect.DOAnchorPos(TargetAnchorPos, moveTime).SetDelay(showTime).SetEase(iconCurve).SetAutoKill().OnUpdate(() => {
								Notify();
							}).OnComplete(() => {
								iconRect.gameObject.SetActive(false);
								var mainPage2 = PageMgr.GetPage("MainPage") as MainPage;
								if (mainPage2 != null && mainPage2.Shown)
								{
									mainPage2.ShowFuncMenu(unlockSibling);
								}
								Hide();
							});

							iconRect.DOScale(0.6f, moveTime).SetDelay(showTime).SetEase(iconCurve).SetAutoKill();
						}
						else
						{
							// -1 targets (784, -385) and -2 targets (-892, -310), both in this
							// page's anchored space.
							TargetAnchorPos = unlockSibling == -1 ? new Vector2(784, -385) : new Vector2(-892, -310);

							iconRect.DOAnchorPos(TargetAnchorPos, moveTime).SetDelay(showTime).SetEase(iconCurve).SetAutoKill().OnComplete(() => {
								iconRect.gameObject.SetActive(false);
								Hide();
							});
							iconRect.DOScale(0.8f, moveTime).SetDelay(showTime).SetEase(iconCurve).SetAutoKill();
							// With the defaults (showTime 2, moveTime 1), the fade runs from 2.4s
							// to 3.0s and ends together with the move.
							iconRect.GetComponent<Image>().DOFade(0, 0.6f).SetDelay(showTime + 0.4f).SetEase(iconCurve).SetAutoKill();
						}
					}


					if (bg != null)
					{
						// With the defaults, the background fades from 2.5s to 3.0s after the page
						// shows.
						bg.DOFade(0, bgAnimTime).SetDelay(showTime + bgAnimDelayTime).SetEase(bgCurve).SetAutoKill();
					}
				}
			}
		}

		public override void OnFinishBringIn()
		{
			base.OnFinishBringIn();
			// The unlock sound plays only after the bring-in transition has finished.
			UnitsAudioHelper.PlayeUIClip("FunctionUnlock");
		}

		public override void OnDismiss()
		{
			// Clearing Param means a later showing without "func" gets an empty name and skips the
			// animation.
			Param.Clear();
			base.OnDismiss();
		}


		private void Notify()
		{
			// With the defaults, the threshold is animStartTime + 2 + 0.5. From then on, every
			// tween update calls PlayFuncUnlockAnim until the move completes.
			if (Time.realtimeSinceStartup >= animStartTime + showTime + halfMoveTime)
			{
				// 通知MainPage闪烁
				var mainPage = PageMgr.GetPage("MainPage") as MainPage;
				if (mainPage != null && mainPage.Shown)
				{
					mainPage.PlayFuncUnlockAnim(unlockSibling);
				}
			}
		}

		private Vector2 GetTargetAnchorPos(Vector2 screenPos)
		{
			var anchoredPosition = Vector2.zero;
			// Converts the menu button's screen point into this page's local space through the UI
			// camera, and the result is used as the icon's anchored target.
			RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), screenPos, PageMgr.UICam, out anchoredPosition);
			return anchoredPosition;
		}

		/// <summary>
		/// 点击界面激活下个界面
		/// </summary>
		public void OnTapClose()
		{
			// 如果正在进行动画
			if (DOTween.IsTweening(iconRect))
				return;
			// 关闭界面
			Hide();
		}
	}
}
