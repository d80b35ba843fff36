/*
 * Pop-up page showing the player's alias with kill and death counts through bound properties.
 * Bringing it in refreshes only UserAlias from the UserProfile singleton; this class never sets
 * Kill or Death, so they show whatever value a caller last assigned.
 */
namespace VelviVo
{
    using UIBinding;
    using UnityEngine;

    public class PopPage_LevelRaceData : AbstractPage
    {
        private readonly Property<string> _privateUserAliasProperty;
        private readonly IntProperty _privateKillProperty;
        private readonly IntProperty _privateDeathProperty;

        public PopPage_LevelRaceData()
        {
            this._privateUserAliasProperty = new Property<string>();
            this._privateKillProperty = new IntProperty();
            this._privateDeathProperty = new IntProperty();
        }

        public void OnTapClose()
        {
            base.Hide();
        }

        public override void OnBringIn()
        {
            // Read again on every bring-in, so a changed alias appears the next time the page
            // opens.
            this.UserAlias = Singleton<UserProfile>.Inst.UserAlias;
        }

        /// <summary>
        /// Nothing is prepared at creation; the alias is filled in OnBringIn.
        /// </summary>
        public override void OnCreate()
        {
        }

        public int Death
        {
            get
            {
                return this._privateDeathProperty.GetValue();
            }
            set
            {
                this._privateDeathProperty.SetValue(value, false);
            }
        }

        public int Kill
        {
            get
            {
                return this._privateKillProperty.GetValue();
            }
            set
            {
                this._privateKillProperty.SetValue(value, false);
            }
        }

        public string UserAlias
        {
            get
            {
                return this._privateUserAliasProperty.GetValue();
            }
            set
            {
                this._privateUserAliasProperty.SetValue(value, false);
            }
        }
    }
}
