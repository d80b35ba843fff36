/*
 * Lays out the timed activity modes on the sub page and keeps them current. Modes that are open
 * today and allowed at the player's level come first, and the rest move to the end. A one-second
 * timer then updates each item's countdown to the next day, and it rebuilds the list when the
 * weekday changes. The timer stops when the page is dismissed.
 */
using System;
using System.Collections.Generic;
using UIBinding;
using UnityEngine;
using Dravinix;

namespace VelviVo
{
	public class PHOTON_ACTSubPage : AbstractPage< PHOTON_ACTSubMode >
	{
		#region 属性
		DayOfWeek today;
		List<GameMode> mFilexibleEnum = new List<GameMode>()
		{
			GameMode.PHOTON_ACT_BDB,
			GameMode.PHOTON_ACT_CFB,
			GameMode.PHOTON_ACT_TSC,
			GameMode.PHOTON_ACT_SC,
			GameMode.PHOTON_ACT_MELEE,

		};

		List<GameMode> filexibleList;
		#endregion

		#region 方法

		public override void OnCreate()
		{

		}

		public override void OnBringIn()
		{
			InitPage();
			// Starts calling RefreshItemTime by name at once and then every second, until
			// CancelInvoke in OnDismiss.
			InvokeRepeating("RefreshItemTime", 0, 1);
		}

		public override void OnDismiss()
		{
			CancelInvoke();
		}

		void InitPage()
		{
			// This is the same list instance, not a copy, so Adjustment reorders the field itself
			// and the new order carries into the next rebuild.
			filexibleList = mFilexibleEnum;
			today = DateTime.Now.DayOfWeek;
			Adjustment();
			for (int i = 0; i < filexibleList.Count; i++)
			{
				PHOTON_ACTItem item = UIBindingHelper.GetItem< PHOTON_ACTItem >( i, StandardModel.PHOTON_ACTItemTable);
				item.ItemBinding(filexibleList[i], GetModeWeek(filexibleList[i]));
			}
		}
		void RefreshItemTime()
		{
			// Whole seconds left until the next day; every item gets the same value.
			int time = (int)TimeManager.CalcSecondsToNextDay(DateTime.Now);
			for (int j = 0; j < StandardModel.PHOTON_ACTItemTable.Count; j++)
			{
				PHOTON_ACTItem item = UIBindingHelper.GetItem<PHOTON_ACTItem >( j, StandardModel.PHOTON_ACTItemTable);
				item.SetTimeLable(time);
			}
			// Crossing midnight changes which modes are open, so the list is reordered and
			// rebound.
			if (today != DateTime.Now.DayOfWeek)
			{
				InitPage();
			}

		}
		public void OnSelectPlanePageShown()
		{
			for (int i = 0, end = StandardModel.PHOTON_ACTItemTable.Count; i < end; i++)
			{
				PHOTON_ACTItem item = StandardModel.PHOTON_ACTItemTable.GetItem(i);
				item.HasNewPlane = false;
			}
		}
		/// <summary>
		/// Moves every mode that is closed today or above the player's level to the end, keeping
		/// the relative order. k stays put after a move because a new mode has shifted into that
		/// slot. Example: [A,B,C] with B closed gives j0 A kept (k=1), j1 B moved ([A,C,B]), j2 C
		/// kept (k=2).
		/// </summary>
		private void Adjustment()
		{
			int k = 0;
			for (int j = 0; j < filexibleList.Count; j++)
			{
				bool tba = false;
				List< DayOfWeek > modeWeek = GetModeWeek(filexibleList[k]);
				for(int i = 0; i < modeWeek.Count; i++)
				{
					if(modeWeek[i] == today)
					{
						tba = true;
						break;
					}
				}
				bool isLimit = Singleton< UserProfile >.Inst.Level >= GameFuncMgr.GetActLevelLimite(filexibleList[k]);
				if (tba && isLimit)
				{
					k++;
				}
				else
				{
					GameMode tem = filexibleList[k];
					int i = k;
					for (; i < filexibleList.Count - 1; i++)
					{
						filexibleList[i] = filexibleList[i + 1];
					}
					filexibleList[i] = tem;
				}
			}
		}
		private List< DayOfWeek > GetModeWeek(GameMode mode)
		{
			return  CfgDataCollection.GetACTModeOpenTimeCfgData().GetModeWeek(mode);

		}
		#endregion
	}
}
