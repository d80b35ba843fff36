/*
 * A popup message dialog that shows a title and message at a world position, with a pointer
 * direction and one of three layout data sets. ShowDialogWithLayout toggles off an existing dialog
 * at the same position, or closes any open one without a tween and opens a new page, then sets
 * direction and position and clamps the background to the screen. OnBringIn copies the page's
 * Hashtable into the bound model. All closing goes through the "CloseGeneralMsgDialog" messenger
 * event. Any tap or drag outside the 0.1 s guard window after timeFlag schedules a delayed close,
 * which a background tap can cancel.
 */
using System.Collections;
using UnityEngine;

public class GeneralMsgDialog : BasePage
{

	/// <summary>
	/// The values are stored as ints: OnBringIn casts an int back to this enum, and LayoutIdx
	/// receives the int form.
	/// </summary>
	public enum GeneralMsgDialogLayout
	{
		Layout1 = 0,
		Layout2,
		Layout3,
	}

	public DirectionPopMsgDialogData layoutData1;
	public DirectionPopMsgDialogData layoutData2;
	public DirectionPopMsgDialogData layoutData3;

	public GeneralMsgDialogLayout layout;

	/// <summary>
	/// Any value outside the three cases falls back to layoutData1, for example a layout of 5 cast
	/// from the page data.
	/// </summary>
	public DirectionPopMsgDialogData ActiveLayoutData {
		get {
			switch (layout) {
			case GeneralMsgDialogLayout.Layout1:
				return layoutData1;
			case GeneralMsgDialogLayout.Layout2:
				return layoutData2;
			case GeneralMsgDialogLayout.Layout3:
				return layoutData3;
			default:
				return layoutData1;
			}
		}
	}

	private GeneralMsgDialogModel model;
	private bool isActive = false;
	/// <summary>
	/// Realtime timestamp of the last moment a tap must not close the dialog; taps and drags within
	/// 0.1 s of it are ignored.
	/// </summary>
	private float timeFlag = 0;
	private bool hideWhenTapSelf;

	//MonoBehaviours

	private void Awake ()
	{
		// The model is bound to the view before anything fills it. The messenger listener lives
		// from Awake to OnDestroy, while the gesture handlers are attached only while the object
		// is enabled.
		model = new GeneralMsgDialogModel ();
		View.SetContext (model);
		AddListener ();
	}

	private void OnDestroy ()
	{
		RemoveListener ();
	}

	private void OnEnable ()
	{
		ExtFingerGestures.OnTapEvt += OnTapScreen;
		ExtFingerGestures.OnDragEvt += OnDragScreen;
	}

	private void OnDisable ()
	{
		ExtFingerGestures.OnTapEvt -= OnTapScreen;
		ExtFingerGestures.OnDragEvt -= OnDragScreen;
	}

	//BasePage Implement 
	public override void OnCreate (Hashtable data)
	{
	}

	public override void OnBringIn (Hashtable data)
	{
		// Marks the bring-in time, so the same tap that opened the dialog cannot schedule a close.
		DontCloseOnThisTap ();
		isActive = true;

		// "title" and "msg" are cast to string, and a missing Hashtable key yields null.
		model.Title = (string)data ["title"];
		model.Msg = (string)data ["msg"];
		if (data.ContainsKey ("layout")) {
			// The value is unboxed as int, which accepts either a boxed int or the boxed enum that
			// ShowDialogWithLayout passes.
			layout = (GeneralMsgDialogLayout)(int)data ["layout"];
		} else {
			layout = GeneralMsgDialogLayout.Layout1;
		}
		hideWhenTapSelf = data.ContainsKey ("hideWhenTapSelf") ? (bool)data ["hideWhenTapSelf"] : false;

		// Tells the view which layout to show.
		model.LayoutIdx = (int)layout;
	}

	public override void OnDismiss (Hashtable data)
	{
		isActive = false;
	}

	private void AddListener ()
	{
		Messenger<int>.AddListener ("CloseGeneralMsgDialog", OnCloseGeneralMsgDialog);
	}

	private void RemoveListener ()
	{
		Messenger<int>.RemoveListener ("CloseGeneralMsgDialog", OnCloseGeneralMsgDialog);
	}

	/// <summary>
	/// A nonzero flag hides with the dismiss tween and leaves isActive for OnDismiss to clear. A
	/// zero flag hides without a tween and clears isActive at once, so further close events do
	/// nothing before the page is gone.
	/// </summary>
	void OnCloseGeneralMsgDialog (int flag)
	{
		if (isActive) {
			if (flag != 0) {
				Hide (UIDataUtils.HashArgs(
						"scaleFrom", new Vector3 (0.2f, 0.2f, 0.2f), 
						"scaleTo", new Vector3 (1, 1, 1), 
						"dontTweenOnDismiss", false));
			} else {
				Hide (UIDataUtils.HashArgs(
						"scaleFrom", new Vector3 (0.2f, 0.2f, 0.2f), 
						"scaleTo", new Vector3 (1, 1, 1), 
						"dontTweenOnDismiss", true));
				isActive = false;
			}
		}
	}

	/// <summary>
	/// Keeps the background inside the screen. With width 1000, dialog x 400, background x 0,
	/// bounds center 0 and extents 200, the right edge is 600 against a limit of 500. The shift is
	/// min(160, 100), so the background x becomes -100. Top and Bottom pointers are corrected on x,
	/// and the other directions on y. The shift is capped at 80% of the half-size. Only one side is
	/// corrected, with the right or top edge checked first.
	/// </summary>
	private void RestrictBackgroundView ()
	{
		var backgroundBouds = NGUIMath.CalculateRelativeWidgetBounds (ActiveLayoutData.backgoundTrans, ActiveLayoutData.backgoundTrans);
		var bounds2 = ActiveLayoutData.backgoundTrans.localPosition;
		var bounds3 = this.transform.localPosition;
		if (ActiveLayoutData.Direction == PopMsgDialogDirection.Bottom || ActiveLayoutData.Direction == PopMsgDialogDirection.Top) {
			// The limit is half the active width on each side of zero.
			int maxWidth = MonoSingleton<UIRootManager>.inst.ActiveWidth;
			float maxWidth1_2 = maxWidth * 0.5f;
			float rightPos = bounds3.x + bounds2.x + backgroundBouds.center.x + backgroundBouds.extents.x;
			float leftPos = bounds3.x + bounds2.x + backgroundBouds.center.x - backgroundBouds.extents.x;
			if (rightPos > maxWidth1_2) {
				float offset = rightPos - maxWidth1_2;
				offset = Mathf.Min (backgroundBouds.extents.x * 0.8f, offset);
				bounds2.x -= offset;
				ActiveLayoutData.backgoundTrans.localPosition = bounds2;
			} else if (leftPos < -maxWidth1_2) {
				float offsetTmp = Mathf.Abs (leftPos) - maxWidth1_2;
				offsetTmp = Mathf.Min (backgroundBouds.extents.x * 0.8f, offsetTmp);
				bounds2.x += offsetTmp;
				ActiveLayoutData.backgoundTrans.localPosition = bounds2;
			}
		} else {
			int maxHeight = MonoSingleton<UIRootManager>.inst.ActiveHeight;
			float maxHeight1_2 = maxHeight * 0.5f;
			float topPos = bounds3.y + bounds2.y + backgroundBouds.center.y + backgroundBouds.extents.y;
			float bottomPos = bounds3.y + bounds2.y + backgroundBouds.center.y - backgroundBouds.extents.y;
			if (topPos > maxHeight1_2) {
				float offset = topPos - maxHeight1_2;
				offset = Mathf.Min (backgroundBouds.extents.y * 0.8f, offset);
				bounds2.y -= offset;
				ActiveLayoutData.backgoundTrans.localPosition = bounds2;
			} else if (bottomPos < -maxHeight1_2) {
				float offsetTmp = Mathf.Abs (bottomPos) - maxHeight1_2;
				offsetTmp = Mathf.Min (backgroundBouds.extents.y * 0.8f, offsetTmp);
				bounds2.y += offsetTmp;
				ActiveLayoutData.backgoundTrans.localPosition = bounds2;
			}
		}
	}

	public void SetHideWhenTapSelf (bool isHideWhenTapSelf)
	{
		this.hideWhenTapSelf = isHideWhenTapSelf;
	}

	public static GeneralMsgDialog ShowDialog (Vector3 pos, string title, string msg, PopMsgDialogDirection direct)
	{
		return ShowDialogWithLayout (pos, title, msg, direct, GeneralMsgDialogLayout.Layout1);
	}

	public static GeneralMsgDialog ShowDialogWithLayout (Vector3 pos, string title, string msg, PopMsgDialogDirection direct, GeneralMsgDialogLayout layout)
	{
		// Positions count as equal when the squared distance is under 0.0001, that is, closer than
		// 0.01.
		GameObject lastMsgGo = MonoSingleton<PageController>.inst.GetActivePage ("GeneralMsgDialog");
		if (lastMsgGo != null) {
			var oldPos = lastMsgGo.transform.position;
			if ((pos - oldPos).sqrMagnitude < 0.0001f) {
				// Calling again at the same position closes the open dialog with a tween and
				// returns that same instance, without opening a new one.
				Messenger<int>.Broadcast ("CloseGeneralMsgDialog", 1);
				return lastMsgGo.GetComponent<GeneralMsgDialog> ();
			}
		}
		// Closes any other open dialog without a tween before the new page is shown.
		Messenger<int>.Broadcast ("CloseGeneralMsgDialog", 0);
		var pageObj = MonoSingleton<PageController>.inst.ShowPopPage ("GeneralMsgDialog", 
			              UIDataUtils.HashArgs(
					"scaleFrom", new Vector3 (0.2f, 0.2f, 0.2f), 
					"scaleTo", new Vector3 (1, 1, 1), 
					"title", title, 
					"msg", msg, 
					"layout", layout, 
					"dontTweenOnDismiss", true));

		var script = pageObj.GetComponent<GeneralMsgDialog> ();
		// The direction must be set before RestrictBackgroundView, which reads Direction, and that
		// call must follow the position assignment, because it reads transform.localPosition.
		script.ActiveLayoutData.SetDirection (direct);
		pageObj.transform.position = pos;
		script.RestrictBackgroundView ();

		return script;
	}

	/// <summary>
	/// Broadcasts to every listening dialog, and only an active one reacts; a nonzero flag gets the
	/// tween.
	/// </summary>
	public static void Hide (int hideFlag)
	{
		Messenger<int>.Broadcast ("CloseGeneralMsgDialog", hideFlag);
	}

	/// <summary>
	/// Unless hideWhenTapSelf is set, a background tap refreshes timeFlag and cancels a close that
	/// is already scheduled.
	/// </summary>
	public void OnTapBackgroud ()
	{
		if (!hideWhenTapSelf) {
			DontCloseOnThisTap ();
		}
	}

	private void DontCloseOnThisTap ()
	{
		timeFlag = Time.realtimeSinceStartup;
		CancelInvoke ("DelayClose");
	}

	/// <summary>
	/// The close is deferred by 0.02 s, so a background tap handled afterwards can still cancel it
	/// through DontCloseOnThisTap.
	/// </summary>
	void OnDragScreen (DragGesture gesture)
	{
		if (Time.realtimeSinceStartup - timeFlag > 0.1f) {
			Invoke ("DelayClose", 0.02f);
		}
	}

	void OnTapScreen (TapGesture gesture)
	{
		if (Time.realtimeSinceStartup - timeFlag > 0.1f) {
			Invoke ("DelayClose", 0.02f);
		}
	}

	/// <summary>
	/// A delayed close always uses flag 1, which means a tweened hide.
	/// </summary>
	void DelayClose ()
	{
		if (isActive)
			OnCloseGeneralMsgDialog (1);
	}

	/// <summary>
	/// Inspector context-menu commands that preview each pointer direction on the active layout.
	/// </summary>
	[ContextMenu("指向 - 左")]
	protected void SetLeft ()
	{
		ActiveLayoutData.SetDirection (PopMsgDialogDirection.Left);
	}

	[ContextMenu("指向 -  右")]
	protected void SetRight ()
	{
		ActiveLayoutData.SetDirection (PopMsgDialogDirection.Right);
	}

	[ContextMenu("指向 - 下")]
	protected void SetBottom ()
	{
		ActiveLayoutData.SetDirection (PopMsgDialogDirection.Bottom);
	}

	[ContextMenu("指向 - 上")]
	protected void SetTop ()
	{
		ActiveLayoutData.SetDirection (PopMsgDialogDirection.Top);
	}
}
