/*
 * Binds one daily-task row for a list view: the string, int and bool properties hold what the row
 * shows, and RewardList holds one RewardContext per reward. Two tap handlers act on the task named
 * by taskId. Whoever fills the row must set taskId before either handler runs, because both look
 * the task up only through it.
 */
using UnityEngine;
using DG.Tweening;
using UIBinding;
using Dravinix;

namespace VelviVo
{
    //GENERATE BEGIN: DailyTaskContext
    //GENERATE END

    public class DailyTaskContext : ItemContext
    {
        //GENERATE BEGIN: DailyTaskContext
        private readonly Property<string> _privateTaskNameProperty = new Property<string>();
        private readonly Property<string> _privateTaskDesProperty = new Property<string>();
        private readonly Property<string> _privateTaskIconProperty = new Property<string>();
        private readonly Property<string> _privateProgressStrProperty = new Property<string>();
        private readonly IntProperty _privateStateProperty = new IntProperty();
        private readonly BoolProperty _privateIsRareProperty = new BoolProperty();
        private readonly Collection<RewardContext> _privateRewardList = new Collection<RewardContext>();
        //GENERATE END

        //GENERATE BEGIN: DailyTaskContext
	public string TaskName
	{
		get
		{
			return _privateTaskNameProperty.GetValue();
		}
		set
		{
			_privateTaskNameProperty.SetValue(value, false);
		}
	}
	
	public string TaskDes
	{
		get
		{
			return _privateTaskDesProperty.GetValue();
		}
		set
		{
			_privateTaskDesProperty.SetValue(value, false);
		}
	}
	
	public string TaskIcon
	{
		get
		{
			return _privateTaskIconProperty.GetValue();
		}
		set
		{
			_privateTaskIconProperty.SetValue(value, false);
		}
	}
	
	public string ProgressStr
	{
		get
		{
			return _privateProgressStrProperty.GetValue();
		}
		set
		{
			_privateProgressStrProperty.SetValue(value, false);
		}
	}
	
	public int State
	{
		get
		{
			return _privateStateProperty.GetValue();
		}
		set
		{
			_privateStateProperty.SetValue(value, false);
		}
	}
	
	public bool IsRare
	{
		get
		{
			return _privateIsRareProperty.GetValue();
		}
		set
		{
			_privateIsRareProperty.SetValue(value, false);
		}
	}
	
	/// <summary>
	/// RewardList has only a getter, so callers fill or clear this same collection instance instead
	/// of replacing it.
	/// </summary>
	public Collection<RewardContext> RewardList
	{
		get
		{
			return _privateRewardList;
		}
		
	}
	//GENERATE END

	//GENERATE BEGIN: DailyTaskContext
	//GENERATE END

	//GENERATE BEGIN: DailyTaskContext
	//GENERATE END

       public int taskId;

        public void OnTapReceive()
        {
            // Passes the row's PositionIndex shifted by one, together with taskId. The row at
            // position 0 therefore reports slot 1 along with its task id.
            ProfileMgr.DailyTaskProfile.ReceiveDailyTaskReward(PositionIndex + 1, taskId);
        }

        public void OnTapGo()
        {
            // Fetches the task's config entry by taskId and hands its redirect value to
            // PageHepler, which opens the page the task points to.
            DailyTaskCfgDetail taskCfg = CfgDataCollection.GetDailyTaskCfgData(true).GetDailyTaskCfgDetail(taskId);
            PageHepler.RedircetToPage(taskCfg.redirect);
        }
	}
}
