/*
 * Holds one daily task slot's progress and claim time, and derives its state from them. The loader
 * fills the public fields. targetAmount and score have private setters, so BindCfgDetail is how
 * outside code sets them from config. Until that call both stay 0, so an unclaimed slot with
 * current 0 already reads WaitReceive. Each member first checks its static bridge field and hands
 * the call to it when set.
 */
using UnityEngine;
using GameFramework;
using XLua;

namespace Dravinix
{
    /// <summary>
    /// One daily task slot as loaded from the profile; target amount and score come from config
    /// through BindCfgDetail.
    /// </summary>
    public class DailyTaskRecordDetail
    {
		public int id;
		public int targetType;
		public int targetExtra;
		public int current;
		public double receiveTime;

		private int _targetAmount;
		private int _score;

        public DailyTaskRecordDetail()
        {
			if (_c__Hotfix0_ctor != null)
			{
                _c__Hotfix0_ctor.__Gen_Delegate_Imp70(this);
                return;
			}
        }
        public int targetAmount
        {
            get
            {
				if (__Hotfix0_get_targetAmount != null)
				{
                    return __Hotfix0_get_targetAmount.__Gen_Delegate_Imp57(this);
				}

				return this._targetAmount;
            }

            private set
            {
				if (__Hotfix0_set_targetAmount != null)
				{
                    __Hotfix0_set_targetAmount.__Gen_Delegate_Imp58(this, value);
                    return;
				}

				this._targetAmount = value;
            }
        }

        public int score
        {
            get
            {
				if (__Hotfix0_get_score != null)
				{
                    return __Hotfix0_get_score.__Gen_Delegate_Imp57(this);
				}

				return this._score;
            }

            private set
            {
				if (__Hotfix0_set_score != null)
				{
                    __Hotfix0_set_score.__Gen_Delegate_Imp58(this, value);
                    return;
				}

				this._score = value;
            }
        }
        public void BindCfgDetail(DailyTaskCfgDetail cfgItem)
        {
			if (__Hotfix0_BindCfgDetail != null)
			{
                __Hotfix0_BindCfgDetail.__Gen_Delegate_Imp60(this, cfgItem);
                return;
			}

			// A null cfgItem throws here; nothing checks for it.
			this.targetAmount = cfgItem.targetAmount;
			this.score = cfgItem.score;
        }
        public DailyTaskState GetTaskState()
        {
			if (__Hotfix0_GetTaskState != null)
			{
                return __Hotfix0_GetTaskState.__Gen_Delegate_Imp904(this);
			}

			// This starting value is replaced in every branch below.
			DailyTaskState result = DailyTaskState.ToBeDone;
			// A non-zero receive time wins over progress, so a claimed task reads as Timing even
			// when current is still above target.
			if (this.receiveTime > 0)
			{
				result = DailyTaskState.Timing;
			}
			else if (this.current >= this.targetAmount)
			{
				// Reaching the target exactly counts as done; current 5 with targetAmount 5 gives
				// WaitReceive.
				result = DailyTaskState.WaitReceive;
			}
			else
			{
				result = DailyTaskState.ToBeDone;
			}

			return result;
        }
        public override string ToString()
        {
			if (__Hotfix0_ToString != null)
			{
                return __Hotfix0_ToString.__Gen_Delegate_Imp59(this);
			}

			return DataUtil.ToString(this);
        }

		/// <summary>
		/// Returns object's default text, skipping the DataUtil formatting of the override above.
		/// </summary>
		private string BaseToString()
		{
			return base.ToString();
		}

		/// <summary>
		/// When one of these bridges is null, the matching local code runs.
		/// </summary>
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_get_targetAmount;
		private static DelegateBridge __Hotfix0_set_targetAmount;
		private static DelegateBridge __Hotfix0_get_score;
		private static DelegateBridge __Hotfix0_set_score;
		private static DelegateBridge __Hotfix0_BindCfgDetail;
		private static DelegateBridge __Hotfix0_GetTaskState;
		private static DelegateBridge __Hotfix0_ToString;
	}
}
