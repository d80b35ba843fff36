/*
 * Holds the bindable values for one growth milestone item: each public property reads and writes
 * its own UIBinding property, and Refresh derives the status, icons and flags from profile data
 * for the item's Level. Level must be set before Refresh is called, because both the status lookup
 * and the NextOpen check read it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace VelviVo
{
    public class GrowContext : UIBinding.ItemContext
    {
        /// <summary>
        /// Each backing property below is private and is reached only through the matching public
        /// property, whose setter passes false as the second argument of SetValue.
        /// </summary>
        private readonly UIBinding.Property<string> _privateIconProperty = 
            new UIBinding.Property<string>();

        private readonly UIBinding.Property<string> _privateBubbleIconProperty = 
            new UIBinding.Property<string>();

        private readonly UIBinding.BoolProperty _privateBubbleVisibleProperty = 
            new UIBinding.BoolProperty();

        private readonly UIBinding.BoolProperty _privateNextOpenProperty = 
            new UIBinding.BoolProperty();

        private readonly UIBinding.BoolProperty _privateReceivedProperty = 
            new UIBinding.BoolProperty();

        private readonly UIBinding.BoolProperty _privateLineVisibleProperty = 
            new UIBinding.BoolProperty();

        private readonly UIBinding.Property<string> _privateUnlockTipProperty = 
            new UIBinding.Property<string>();

        private readonly UIBinding.IntProperty _privateLevelProperty = 
            new UIBinding.IntProperty();

        /// <summary>
        /// Status from the last Refresh call; setting Level alone does not update it, so it keeps
        /// its default until Refresh runs.
        /// </summary>
        public Dravinix.GrowUpPointStatus state;
    
        public string Icon
        {
            get
            {
                return _privateIconProperty.GetValue();
            }
            set
            {
                _privateIconProperty.SetValue(value, false);
            }
        }
    
        public string BubbleIcon
        {
            get
            {
                return _privateBubbleIconProperty.GetValue();
            }
            set
            {
                _privateBubbleIconProperty.SetValue(value, false);
            }
        }
    
        public bool BubbleVisible
        {
            get
            {
                return _privateBubbleVisibleProperty.GetValue();
            }
            set
            {
                _privateBubbleVisibleProperty.SetValue(value, false);
            }
        }
    
        public bool NextOpen
        {
            get
            {
                return _privateNextOpenProperty.GetValue();
            }
            set
            {
                _privateNextOpenProperty.SetValue(value, false);
            }
        }
    
        public bool Received
        {
            get
            {
                return _privateReceivedProperty.GetValue();
            }
            set
            {
                _privateReceivedProperty.SetValue(value, false);
            }
        }
    
        public bool LineVisible
        {
            get
            {
                return _privateLineVisibleProperty.GetValue();
            }
            set
            {
                _privateLineVisibleProperty.SetValue(value, false);
            }
        }
    
        public string UnlockTip
        {
            get
            {
                return _privateUnlockTipProperty.GetValue();
            }
            set
            {
                _privateUnlockTipProperty.SetValue(value, false);
            }
        }
    
        /// <summary>
        /// Milestone level this item stands for; Refresh uses it both as the key for the status
        /// lookup and as the threshold for NextOpen.
        /// </summary>
        public int Level
        {
            get
            {
                return _privateLevelProperty.GetValue();
            }
            set
            {
                _privateLevelProperty.SetValue(value, false);
            }
        }

        public void Refresh()
        {
            // Every branch sets NextOpen, Received, Icon and BubbleIcon, so each call fully
            // replaces those four values, while BubbleVisible, LineVisible and UnlockTip are left
            // as they were.
            state = Dravinix.ProfileMgr.GrowUpProfile.GetGrowUpPointStatus(Level);

            if (state == Dravinix.GrowUpPointStatus.Unable)
            {
                NextOpen = false;
                Received = false;
                Icon = "Milestone_Locking";
                BubbleIcon = "Milestone_bubble_Locking";
            }
            else if (state == Dravinix.GrowUpPointStatus.Achieve)
            {
                // NextOpen needs the user's level to reach the next milestone: for Level 3 it is
                // true only when the user level is 4 or more.
                NextOpen = Singleton<UserProfile>.Inst.Level >= Level + 1;
                Received = false;
                Icon = "Milestone_Available";
                BubbleIcon = "Milestone_bubble";
            }
            else
            {
                // Any status other than Unable and Achieve is treated as received, with the same
                // NextOpen rule as the Achieve branch.
                NextOpen = Singleton<UserProfile>.Inst.Level >= Level + 1;
                Received = true;
                Icon = "Milestone_Received";
                BubbleIcon = "Milestone_bubble";
            }
        }
    }
}
