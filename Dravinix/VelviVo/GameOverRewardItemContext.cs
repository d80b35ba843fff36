/*
 * Binding context for a single reward entry on the game-over screen: icon, amount, extra tip text
 * and icon scale. Unlike GameOverItemContext, it exposes only plain accessors, each reading and
 * writing a property object made in the constructor.
 */
using UIBinding;
using UnityEngine;

namespace VelviVo
{
    public class GameOverRewardItemContext : ItemContext
    {
        private readonly Property<string> _privateRewardIconProperty;

        public string RewardIcon
        {
            get { return _privateRewardIconProperty.GetValue(); }
            set { _privateRewardIconProperty.SetValue(value, false); }
        }

        /// <summary>
        /// Kept as a string, so the amount must be formatted before it is assigned.
        /// </summary>
        private readonly Property<string> _privateRewardAmountProperty;

        public string RewardAmount
        {
            get { return _privateRewardAmountProperty.GetValue(); }
            set { _privateRewardAmountProperty.SetValue(value, false); }
        }

        private readonly Property<string> _privateRewardExtraTipProperty;

        public string RewardExtraTip
        {
            get { return _privateRewardExtraTipProperty.GetValue(); }
            set { _privateRewardExtraTipProperty.SetValue(value, false); }
        }
        
        /// <summary>
        /// Holds a full Vector3, so the icon can be scaled separately on each axis.
        /// </summary>
        private readonly Vector3Property _privateIconScaleProperty;

        public Vector3 IconScale
        {
            get { return _privateIconScaleProperty.GetValue(); }
            set { _privateIconScaleProperty.SetValue(value, false); }
        }

        /// <summary>
        /// All four properties must exist before any accessor runs, because the getters call
        /// GetValue on them directly.
        /// </summary>
        public GameOverRewardItemContext()
        {
            _privateRewardIconProperty = new Property<string>();
            _privateRewardAmountProperty = new Property<string>();
            _privateRewardExtraTipProperty = new Property<string>();
            _privateIconScaleProperty = new Vector3Property();
        }
        
    }
}
