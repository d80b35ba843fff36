/*
 * Backs one entry in a score-box reward list. Bound properties supply its icon, count and name and
 * the icon's rotation and scale, and a long press shows or hides a reward bubble for rewardId.
 */
using MiniJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UIBinding;
using Dravinix;
using DG.Tweening;
using GameFramework;

namespace VelviVo
{
    public class ScoreBoxRwdContext : ItemContext
    {
        private readonly Property<string> _privateItemIconProperty = new Property<string>();
        private readonly Property<string> _privateItemNumProperty = new Property<string>();
        private readonly Property<string> _privateItemNameProperty = new Property<string>();
        private readonly Vector3Property _privateIconRotationProperty = new Vector3Property();
        private readonly Vector3Property _privateIconScaleProperty = new Vector3Property();
        public string ItemIcon { get { return _privateItemIconProperty.GetValue(); } set { _privateItemIconProperty.SetValue(value); }  }
        public string ItemNum { get { return _privateItemNumProperty.GetValue(); } set { _privateItemNumProperty.SetValue(value); }  }
        public string ItemName { get { return _privateItemNameProperty.GetValue(); } set { _privateItemNameProperty.SetValue(value); }  }
        /*奖励icon旋转角度*/
        public Vector3 IconRotation { get { return _privateIconRotationProperty.GetValue(); } set { _privateIconRotationProperty.SetValue(value); }  }
        /*奖励icon拉伸*/
        public Vector3 IconScale { get { return _privateIconScaleProperty.GetValue(); } set { _privateIconScaleProperty.SetValue(value); }  }

        /// <summary>
        /// Passed to the bubble as its "rewardId" parameter when the long-press state is 1.
        /// </summary>
        public string rewardId;

		/// <summary>
		/// param[0] must be a boxed int, because the cast unboxes it. A state of 1 shows the
		/// bubble, and any other value, such as 0 or 2, hides it. An empty array does nothing.
		/// </summary>
		public void OnLongPress (object[] param)
        {
            if (param.Length > 0)
            {
                int state = (int)param [0];
                if (state == 1)
                {
                    MonoSingletonAC<BubbleManager>.Inst.Show("LuckyRewardBubble", BubbleDirection.Auto, PageParam.Hash("rewardId", this.rewardId));
                }
                else
                {
                    MonoSingletonAC<BubbleManager>.Inst.Hide("LuckyRewardBubble");
                }
            }
        }
    }
}
