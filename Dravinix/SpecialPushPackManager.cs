/*
 * Tracks the single special push pack on offer. Init reads the pack's name and end time from a
 * server dictionary. Push turns that into remaining seconds, starts a one-second Countdown and
 * broadcasts "SpecialPushPackUpdate" so listeners refresh. Visible is true only while more than
 * intervalSeconds remain. AutoPush combines Visible with a stored last-popup time to open the
 * purchase page at most once per configured interval.
 */
using System.Collections.Generic;

public class SpecialPushPackManager : MonoSingleton<SpecialPushPackManager>
{
	/// <summary>
	/// The pack counts as visible only while leftSeconds exceeds this; the purchase page's
	/// countdown shows leftSeconds minus this value.
	/// </summary>
	public const int intervalSeconds = 345600;

	public string specialPushPackName;

	public int specialPushPackEndTime;

	public double leftSeconds;

	public void Init(object obj)
	{
		// Any other input, null included, clears the name, so Push treats it as no pack.
		if (obj is Dictionary<string, object>)
		{
			Dictionary<string, object> dictionary = obj as Dictionary<string, object>;
			specialPushPackEndTime = int.Parse(dictionary["endTime"].ToString());
			specialPushPackName = dictionary["name"].ToString();
		}
		else
		{
			specialPushPackName = string.Empty;
		}
		Push();
	}

	private void Push()
	{
		// With no arguments this cancels every pending invoke on the component, including an
		// earlier Countdown.
		CancelInvoke();
		if (!string.IsNullOrEmpty(specialPushPackName))
		{
			// Example: endTime 1000500 at server time 1000000 gives 500 seconds and starts the
			// countdown; zero or less clears the name instead.
			leftSeconds = specialPushPackEndTime - (int)MonoBehaviourSingleton<TimeManager>.inst.ServerTime;
			if (leftSeconds > 0.0)
			{
				InvokeRepeating("Countdown", 1f, 1f);
			}
			else
			{
				specialPushPackName = string.Empty;
			}
		}
		Messenger.Broadcast("SpecialPushPackUpdate");
	}

	private void Countdown()
	{
		// Counts down locally; at zero Push recomputes from server time, so the pack ends once its
		// end time has passed.
		leftSeconds -= 1.0;
		if (leftSeconds <= 0.0)
		{
			CancelInvoke();
			Push();
		}
	}

	public bool AutoPush()
	{
		double serverTime = MonoBehaviourSingleton<TimeManager>.inst.ServerTime;
		// The first call seeds the timestamp with the current time, so the first popup waits a
		// full AutoPopIntervalSeconds.
		if (!MonoSingleton<LocalUserProfileManager>.inst.HasKey("LastAutoSpecialPushPackTime"))
		{
			MonoSingleton<LocalUserProfileManager>.inst.SetString("LastAutoSpecialPushPackTime", serverTime.ToString());
		}
		if (!string.IsNullOrEmpty(specialPushPackName) && Visible)
		{
			double num = double.Parse(MonoSingleton<LocalUserProfileManager>.inst.GetString("LastAutoSpecialPushPackTime", serverTime.ToString()));
			// A stored time later than now is clamped to now, so a server clock that moves back
			// can only shorten the wait.
			if (num > serverTime)
			{
				num = serverTime;
			}
			if (serverTime - num >= (double)DataMgrSingleton<GameEtcCfgMgr>.Inst.AutoPopIntervalSeconds)
			{
				MonoSingleton<LocalUserProfileManager>.inst.SetString("LastAutoSpecialPushPackTime", serverTime.ToString());
				MonoSingleton<TempData>.inst.Put("SpecialPushOfPurchas", specialPushPackName);
				MonoSingleton<PageController>.inst.ShowSpecialPushPackPurchasePage(2f);
				return true;
			}
		}
		return false;
	}

	public bool Visible
	{
		get
		{
			if (!string.IsNullOrEmpty(specialPushPackName))
			{
				if (leftSeconds > (double)intervalSeconds)
				{
					return true;
				}
				return false;
			}
			return false;
		}
	}

	public override void Release()
	{
	}
}
