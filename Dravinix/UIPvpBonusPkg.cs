/*
 * Drives the PvP bonus package widget. While enabled, it refreshes once a second and on each
 * PvpBonusPackageReceived message. A refresh copies the bonus record's state index into bindable
 * properties, along with either the progress text and fraction or the reset countdown. Tapping the
 * box opens a dialog whose text depends on the state; in the wait-start state, the dialog keeps
 * re-reading the countdown while it is open. Tapping the receive button opens the bonus package
 * page.
 */
using UnityEngine;

public class UIPvpBonusPkg : EZData.MonoBehaviourContext {
	private readonly EZData.Property<int> _privatePvpBonusPkgStateIdxProperty = new EZData.Property<int>();

	private readonly EZData.Property<string> _privatePvpBonusProgressProperty = new EZData.Property<string>();

	private readonly EZData.Property<float> _privateProgressValueProperty = new EZData.Property<float>();

	private readonly EZData.Property<string> _privatePvpBonusTimeProperty = new EZData.Property<string>();

	private readonly EZData.Property<bool> _privateIsPvpOpenProperty = new EZData.Property<bool>();

	public EZData.Property<int> PvpBonusPkgStateIdxProperty => _privatePvpBonusPkgStateIdxProperty;

	public int PvpBonusPkgStateIdx {
		get {
			return PvpBonusPkgStateIdxProperty.GetValue();
		}
		set {
			PvpBonusPkgStateIdxProperty.SetValue(value);
		}
	}

	public EZData.Property<string> PvpBonusProgressProperty => _privatePvpBonusProgressProperty;

	public string PvpBonusProgress {
		get {
			return PvpBonusProgressProperty.GetValue();
		}
		set {
			PvpBonusProgressProperty.SetValue(value);
		}
	}

	public EZData.Property<float> ProgressValueProperty => _privateProgressValueProperty;

	public float ProgressValue {
		get {
			return ProgressValueProperty.GetValue();
		}
		set {
			ProgressValueProperty.SetValue(value);
		}
	}

	public EZData.Property<string> PvpBonusTimeProperty => _privatePvpBonusTimeProperty;

	public string PvpBonusTime {
		get {
			return PvpBonusTimeProperty.GetValue();
		}
		set {
			PvpBonusTimeProperty.SetValue(value);
		}
	}

	public EZData.Property<bool> IsPvpOpenProperty => _privateIsPvpOpenProperty;

	public bool IsPvpOpen {
		get {
			return IsPvpOpenProperty.GetValue();
		}
		set {
			IsPvpOpenProperty.SetValue(value);
		}
	}

	private void OnEnable()
	{
		// Cancelling first stops repeated enables from stacking extra repeating invokes; the first
		// refresh runs at once.
		CancelInvoke("RefreshPvpBonus");
		InvokeRepeating("RefreshPvpBonus", 0f, 1f);
		// The listener added here is removed in OnDisable, so each enable leaves a single
		// subscription.
		AddListener();
	}

	private void OnDisable()
	{
		RemoveListener();
	}

	private void RefreshPvpBonus()
	{
		// Every refresh sets IsPvpOpen to true, and nothing here ever sets it to false.
		IsPvpOpen = true;
		PvpBonusPkgState getCurrentBonusState = Singleton<PvpBonusPkgRecordMgr>.inst.GetCurrentBonusState;
		PvpBonusPkgStateIdx = (int)getCurrentBonusState;
		switch (getCurrentBonusState)
		{
		case PvpBonusPkgState.WaitComplete:
			PvpBonusProgress = Singleton<PvpBonusPkgRecordMgr>.inst.Current + "/" + Singleton<PvpBonusPkgRecordMgr>.inst.Target;
			// For example, 3 of 5 gives "3/5" and 0.6. Float division means a Target of 0 yields
			// infinity or NaN rather than an exception.
			ProgressValue = (float)Singleton<PvpBonusPkgRecordMgr>.inst.Current / (float)Singleton<PvpBonusPkgRecordMgr>.inst.Target;
			break;
		// States without a case here leave the progress and time values at whatever they last
		// held.
		case PvpBonusPkgState.WaitStart:
			PvpBonusTime = TimeFormatter.FormatTimeForPvpBounds(Singleton<PvpBonusPkgRecordMgr>.inst.ResetInTime, TimeFormatter.TimeUnitType.t1);
			break;
		}
	}

	public void OnTapReceivePvpBonusBtn()
	{
		MonoSingleton<PageController>.inst.ShowPvpBonusPackagePage();
	}

	public void OnTapBonusBox()
	{
		string title = string.Empty;
		string message = string.Empty;
		PvpBonusPkgState getCurrentBonusState = Singleton<PvpBonusPkgRecordMgr>.inst.GetCurrentBonusState;
		title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PvpSupplyPkg");
		switch (getCurrentBonusState)
		{
		case PvpBonusPkgState.WaitComplete:
			message = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PvpSupplyPkgIntro", Singleton<PvpBonusPkgRecordMgr>.inst.Target);
			break;
		case PvpBonusPkgState.WaitStart:
			message = GetWaitStartTimeMsg();
			break;
		case PvpBonusPkgState.WaitReceive:
			message = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PvpSupplyPkgUnlocked");
			break;
		}
		// States with no case, and any state giving an empty string, show no dialog.
		if (!string.IsNullOrEmpty(message))
		{
			GameObject gameObject = ConfirmDialogPage.Show(title, message, MonoBehaviourSingleton<LanguageManager>.inst.GetValue("OK"), null, true, null, true, false);
			if (getCurrentBonusState == PvpBonusPkgState.WaitStart)
			{
				// Passes GetWaitStartTimeMsg to the dialog so the countdown text can be re-read
				// while the dialog stays open.
				gameObject.GetComponent<ConfirmDialogPage>().BindRefreshMessageCallback(1f, 1f, GetWaitStartTimeMsg);
			}
		}
	}

	private string GetWaitStartTimeMsg()
	{
		double remainingTime = Singleton<PvpBonusPkgRecordMgr>.inst.ResetInTime;
		// Clamps negative remaining time to 0 so the dialog never shows a negative countdown;
		// RefreshPvpBonus passes ResetInTime on without this clamp.
		if (remainingTime < 0.0)
		{
			remainingTime = 0.0;
		}
		return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("NextPvpSupplyPkgTiming") + "\n" + TimeFormatter.FormatTimeForPvpBounds(remainingTime, TimeFormatter.TimeUnitType.t1);
	}

	private void AddListener()
	{
		Messenger.AddListener("PvpBonusPackageReceived", OnPvpBonusPackageReceived);
	}

	private void RemoveListener()
	{
		Messenger.RemoveListener("PvpBonusPackageReceived", OnPvpBonusPackageReceived);
	}

	private void OnPvpBonusPackageReceived()
	{
		RefreshPvpBonus();
	}
}
