/*
 * Backs one score box item with background and box icon names and an int State, plus boxId and
 * minScore fields set by whoever fills it. Its Click override either claims the box's reward or
 * shows what the box contains.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using DG.Tweening;

using UIBinding;


using Dravinix;

namespace VelviVo
{
	//GENERATE BEGIN: ScoreBoxContext
	//GENERATE END

	public class ScoreBoxContext : ItemContext
	{
		//GENERATE BEGIN: ScoreBoxContext
		private readonly Property<string> _privateBgIconProperty = new Property<string>();
		private readonly Property<string> _privateBoxIconProperty = new Property<string>();
		private readonly IntProperty _privateStateProperty = new IntProperty();
        //GENERATE END

        //GENERATE BEGIN: ScoreBoxContext
        public string BgIcon
		{
			get
			{
				return _privateBgIconProperty.GetValue();
			}
			set
			{
				_privateBgIconProperty.SetValue(value, false);
			}
		}
		
		public string BoxIcon
		{
			get
			{
				return _privateBoxIconProperty.GetValue();
			}
			set
			{
				_privateBoxIconProperty.SetValue(value, false);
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
		//GENERATE END

		//GENERATE BEGIN: ScoreBoxContext
		//GENERATE END

		//GENERATE BEGIN: ScoreBoxContext
		//GENERATE END

		public int boxId;
		public int minScore;

		public override void Click()
		{
			base.Click();
			// A State of 1 claims the reward for boxId. Every other State value falls through to
			// the preview popup.
			if (State == 1)
			{
				ProfileMgr.ScoreBoxProfile.ReceiveScoreBoxReward(boxId);
			}
			else
			{
				ScoreBoxCfgDetail ScoreBoxCfgDetail = CfgDataCollection.GetScoreBoxCfgData(true).GetScoreBoxCfgDetail(boxId);
				// The popup parameters are passed as alternating key and value entries: the box's
				// reward under reward and its score under live.
				PageMgr.ShowPopPage("PopPage_ScoreBoxRwds", PageParam.Hash(new object[] { "reward", ScoreBoxCfgDetail.reward, "live", ScoreBoxCfgDetail.score }));
			}
		}

	}
}
