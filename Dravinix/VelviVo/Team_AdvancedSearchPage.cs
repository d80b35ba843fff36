/*
 * Edits team search filters: a member range, a minimum honor and a join-only toggle, each held in
 * a bindable property. OnBringIn copies them from the page parameters, the tap handlers change
 * them within limits, and OnTapConfirm hides this page and opens Team_SearchPage with the same
 * four keys. OnCreate replaces the default member cap with MaxTeamMembers from the misc config.
 */
using Common;
using GameFramework;
using UIBinding;
using UnityEngine;
using Dravinix;
using XLua;

namespace VelviVo
{
    /// <summary>
    /// 队伍的高级搜索
    /// </summary>
    [LuaCallCSharp]
    public class Team_AdvancedSearchPage : AbstractPage
    {
        private readonly Property<string> _privateTitleProperty = new Property<string>();

        private readonly IntProperty _privateMinMemberProperty = new IntProperty();

        private readonly IntProperty _privateMaxMemberProperty = new IntProperty();

        private readonly IntProperty _privateHonorValueProperty = new IntProperty();

        private readonly BoolProperty _privateCanJoinOnlyProperty = new BoolProperty();

        /// <summary>
        /// Honor step count; HonorValue is set to this × 100 after each honor tap.
        /// </summary>
        private int _honorValueIndex = 0;

        private int _maxHonorValueIndex = 1000;

        private int _maxTeamMememberCount = 20;

        public string Title
        {
            get
            {
                return _privateTitleProperty.GetValue();
            }
            set
            {
                _privateTitleProperty.SetValue(value);
            }
        }

        public int MinMember
        {
            get
            {
                return _privateMinMemberProperty.GetValue();
            }
            set 
            {
                _privateMinMemberProperty.SetValue(value);
            }
        }

        public int MaxMember
        {
            get
            {
                return _privateMaxMemberProperty.GetValue();
            }
            set
            {
                _privateMaxMemberProperty.SetValue(value);
            }
        }

        public int HonorValue
        {
            get
            {
                return _privateHonorValueProperty.GetValue();
            }
            set
            {
                _privateHonorValueProperty.SetValue(value);
            }
        }

        public bool CanJoinOnly
        {
            get
            {
                return _privateCanJoinOnlyProperty.GetValue();
            }
            set
            {
                _privateCanJoinOnlyProperty.SetValue(value);
            }
        }

        public void OnTapMinMember(object[] param)
        {
            if (param.Length > 0)
            {
                // param[0] must box an int. For example, Min 3, Max 5 and add 4 give 7, which is
                // clamped to Max − 1 = 4, so Min stays below Max and at least 1.
                int addValue = (int)param[0];
                this.MinMember = this.MinMember + addValue;
                this.MinMember = Mathf.Clamp(this.MinMember, 1, this.MaxMember - 1);
            }
        }

        public void OnTapMaxMember(object[] param)
        {
            if (param.Length > 0)
            {
                int addValue = (int)param[0];
                this.MaxMember = this.MaxMember + addValue;
                // Clamped to Min + 1 up to the member cap; for example, with Min 4 and a cap of
                // 20, 25 becomes 20.
                this.MaxMember = Mathf.Clamp(this.MaxMember, this.MinMember + 1, this._maxTeamMememberCount);
            }
        }

        public void OnTapHonor(object[] param)
        {
            if (param.Length > 0)
            {
                int addValue = (int)param[0];
                this._honorValueIndex = this._honorValueIndex + addValue;
                // The index wraps over 0..1000: 1000 + 1 goes to 0, and 0 − 1 goes to 1000, giving
                // a HonorValue of 100000.
                if (this._honorValueIndex > this._maxHonorValueIndex)
                {
                    this._honorValueIndex = 0;
                }

                if (this._honorValueIndex < 0)
                {
                    this._honorValueIndex = this._maxHonorValueIndex;
                }

                this.HonorValue = this._honorValueIndex * 100;
            }
        }

        public void OnTapConfirm()
        {
            this.Hide();
            
            PageMgr.ShowBasePage("Team_SearchPage", PageParam.Hash("MinMember", this.MinMember, "MaxMember", this.MaxMember, "MinHonorValue", this.HonorValue, "CanJoinOnly", this.CanJoinOnly));
        }

        public void OnTapCanJoinOnly()
        {
            this.CanJoinOnly = !this.CanJoinOnly;
        }

        public void OnTapClose()
        {
            this.Hide();
        }

        public override void OnCreate()
        {
            // A missing MaxTeamMembers entry yields 0, which becomes the cap.
            this._maxTeamMememberCount = CfgDataCollection.GetMiscCfgData(true).Get<int>("MaxTeamMembers", 0);

            this.Title = LanguageManager.GetValue("AdvancedSearchLabel");
        }

        public override void OnBringIn()
        {
            // The casts need an int value under each member and honor key and a bool under
            // CanJoinOnly.
            this.MinMember = (int)Param["MinMember"];
            this.MaxMember = (int)Param["MaxMember"];
            this.HonorValue = (int)Param["MinHonorValue"];
            this.CanJoinOnly = (bool)Param["CanJoinOnly"];
            // Integer division restores the step; for example, 250 gives 2, so the next +1 tap
            // sets 300.
            this._honorValueIndex = this.HonorValue / 100;
        }
    }
}
