/*
 * Drives the premium page. Awake creates a PremiumPageModel and binds the view to it. While the
 * page is enabled it listens for "UserProfileUpdated" and runs RefreshLeftTime once per second.
 * Each method first checks its static XLua DelegateBridge; if one is set, the bridge runs and the
 * C# body is skipped. InitPage matches the model's Table to PremiumDataMgr's list by position,
 * reusing rows and appending new ones. RefreshLeftTime updates only the remaining-time fields and
 * broadcasts "PremiumUpdate" when a premium runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Messegers;
public class PremiumPageLogic : BasePage
{
	/// <summary>
	/// Created in Awake. OnFinishBringIn, InitPage and RefreshLeftTime all dereference it, so the
	/// Awake body must have run first.
	/// </summary>
	protected PremiumPageModel root;

	/// <summary>
	/// One static bridge per method; a null bridge means the C# body runs.
	/// </summary>
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_Awake;

	private static XLua.DelegateBridge __Hotfix0_OnEnable;

	private static XLua.DelegateBridge __Hotfix0_OnDisable;

	private static XLua.DelegateBridge __Hotfix0_OnCreate;

	private static XLua.DelegateBridge __Hotfix0_OnBringIn;

	private static XLua.DelegateBridge __Hotfix0_OnFinishBringIn;

	private static XLua.DelegateBridge __Hotfix0_InitPage;

	private static XLua.DelegateBridge __Hotfix0_UserProfileUpdated;

	private static XLua.DelegateBridge __Hotfix0_RefreshLeftTime;

	public PremiumPageLogic()
	{
		XLua.DelegateBridge hotfix = _c__Hotfix0_ctor;
		if (hotfix != null)
		{
			hotfix.__Gen_Delegate_Imp17(this);
		}
	}

	private void Awake()
	{
		XLua.DelegateBridge hotfix = __Hotfix0_Awake;
		if (hotfix != null)
		{
			hotfix.__Gen_Delegate_Imp17(this);
			// The early return means that when a bridge is set, root is not created here.
			return;
		}
		this.root = new PremiumPageModel(UserProfile.inst);
		this.View.SetContext(this.root);
	}

	private void OnEnable()
	{
		XLua.DelegateBridge hotfix = __Hotfix0_OnEnable;
		if (hotfix != null)
		{
			hotfix.__Gen_Delegate_Imp17(this);
			return;
		}
		// The refresh runs with no initial delay and then every second. OnDisable removes both the
		// listener and the repeating call, so a hidden page stops updating.
		Messenger.AddListener("UserProfileUpdated", new Callback(this.UserProfileUpdated));
		base.InvokeRepeating("RefreshLeftTime", 0f, 1f);
	}

	private void OnDisable()
	{
		XLua.DelegateBridge hotfix = __Hotfix0_OnDisable;
		if (hotfix != null)
		{
			hotfix.__Gen_Delegate_Imp17(this);
			return;
		}
		Messenger.RemoveListener("UserProfileUpdated", new Callback(this.UserProfileUpdated));
		base.CancelInvoke("RefreshLeftTime");
	}

	public override void OnCreate(Hashtable param)
	{
		XLua.DelegateBridge hotfix = __Hotfix0_OnCreate;
		if (hotfix != null)
		{
			hotfix.__Gen_Delegate_Imp18(this, param);
			return;
		}
	}

	public override void OnBringIn(Hashtable param)
	{
		XLua.DelegateBridge hotfix = __Hotfix0_OnBringIn;
		if (hotfix != null)
		{
			hotfix.__Gen_Delegate_Imp18(this, param);
			return;
		}
		// Base handling runs first, then every row is rebuilt from current data each time the page
		// is brought in.
		base.OnBringIn(param);
		this.InitPage();
	}

	public override void OnFinishBringIn(Hashtable param)
	{
		XLua.DelegateBridge hotfix = __Hotfix0_OnFinishBringIn;
		if (hotfix != null)
		{
			hotfix.__Gen_Delegate_Imp18(this, param);
			return;
		}
		// Centers the table on index 0 once the bring-in has finished.
		this.root.Table.Center(0, 0.2f);
	}

	private void InitPage()
	{
		XLua.DelegateBridge hotfix = __Hotfix0_InitPage;
		if (hotfix != null)
		{
			hotfix.__Gen_Delegate_Imp17(this);
			return;
		}
		// num is the shared position in PremiumList and the Table, so row i always shows
		// PremiumList[i]. Rows past the list's count are left untouched.
		int num = 0;
		using (List<Premium>.Enumerator enumerator = DataMgrSingleton<PremiumDataMgr>.Inst.PremiumList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Premium premium = enumerator.Current;
				PremiumModelItem premiumModelItem;
				// A row already exists at this position when Count is at least num + 1. For
				// example, with 3 rows, num 3 falls to the else branch and a new row is appended.
				if (this.root.Table.Count >= num + 1)
				{
					premiumModelItem = (PremiumModelItem)this.root.Table.GetItem(num);
				}
				else
				{
					premiumModelItem = new PremiumModelItem();
					this.root.Table.Add(premiumModelItem);
				}
				num++;
				// HasTime is true only while the remaining time is above zero.
				float timeLeft = PremiumRecordMgr.Inst.GetTimeLeft(premium.type);
				premiumModelItem.PremiumData = premium;
				premiumModelItem.PremiumId = premium.id;
				premiumModelItem.Title = LocalizeUtils.GetPremiumName(premium.type);
				premiumModelItem.ItemName = LocalizeUtils.GetPremiumName(premium.type);
				premiumModelItem.ItemSpriteName = UIDataUtils.GetPremiumSprite(premium.id);
				premiumModelItem.CostIcon = UIDataUtils.GetCostSprite(premium.costType);
				premiumModelItem.TimeLeft = TimeFormatter.ConvertToTime(timeLeft);
				premiumModelItem.HasTime = (timeLeft > 0f);
				// Must follow the PremiumData assignment, because it reads costVal and time. It
				// also resets the selected option to the first one on every InitPage, including
				// each profile update.
				premiumModelItem.SwitchWares(0);
				premiumModelItem.Desc = PremiumModelItem.GetDesc(premium);
				premiumModelItem.UseCrystal = Utils.IsCrystal(premium.costType);
			}
		}
	}

	private void UserProfileUpdated()
	{
		XLua.DelegateBridge hotfix = __Hotfix0_UserProfileUpdated;
		if (hotfix != null)
		{
			hotfix.__Gen_Delegate_Imp17(this);
			return;
		}
		this.InitPage();
	}

	private void RefreshLeftTime()
	{
		XLua.DelegateBridge hotfix = __Hotfix0_RefreshLeftTime;
		if (hotfix != null)
		{
			hotfix.__Gen_Delegate_Imp17(this);
			return;
		}
		int num = 0;
		using (List<Premium>.Enumerator enumerator = DataMgrSingleton<PremiumDataMgr>.Inst.PremiumList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Premium premium = enumerator.Current;
				// This loop never creates rows; entries without a row yet are skipped until
				// InitPage adds them.
				PremiumModelItem premiumModelItem = null;
				if (this.root.Table.Count >= num + 1)
				{
					premiumModelItem = (PremiumModelItem)this.root.Table.GetItem(num);
				}
				num++;
				if (premiumModelItem != null)
				{
					float timeLeft = PremiumRecordMgr.Inst.GetTimeLeft(premium.type);
					premiumModelItem.TimeLeft = TimeFormatter.ConvertToTime(PremiumRecordMgr.Inst.GetTimeLeft(premium.type));
					// The old HasTime value is kept to detect the change from active to expired.
					// "PremiumUpdate" is sent once at that change, not on every tick.
					bool hasTime = premiumModelItem.HasTime;
					premiumModelItem.HasTime = (timeLeft > 0f);
					if (hasTime && !premiumModelItem.HasTime)
					{
						Messenger.Broadcast("PremiumUpdate");
					}
				}
			}
		}
	}
}
