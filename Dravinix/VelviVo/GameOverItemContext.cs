/*
 * Base binding context for a game-over list entry, holding a player's alias, level, team name and
 * team avatar as bindable properties. Each value has a property object for binding and a plain
 * accessor that reads and writes through it. Subclasses add their own fields, and Tag is left for
 * them to set.
 */
using UIBinding;

namespace VelviVo
{
    public abstract class GameOverItemContext : UIBinding.ItemContext
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so anything bound to AliasProperty
        /// keeps tracking later Alias writes.
        /// </summary>
        private readonly Property<string> _privateAliasProperty;
        public Property<string> AliasProperty
        {
            get { return _privateAliasProperty; }
        }

        public string Alias
        {
            get { return AliasProperty.GetValue(); }
            set { AliasProperty.SetValue(value, false); }
        }

        private readonly IntProperty _privateLevelProperty;
        public IntProperty LevelProperty
        {
            get { return _privateLevelProperty; }
        }

        public int Level
        {
            get { return LevelProperty.GetValue(); }
            set { LevelProperty.SetValue(value, false); }
        }
        
        private readonly Property<string> _privateTeamNameProperty;
        public Property<string> TeamNameProperty
        {
            get { return _privateTeamNameProperty; }
        }

        public string TeamName
        {
            get { return TeamNameProperty.GetValue(); }
            set { TeamNameProperty.SetValue(value, false); }
        }

        private readonly Property<string> _privateTeamAvatarProperty;
        public Property<string> TeamAvatarProperty
        {
            get { return _privateTeamAvatarProperty; }
        }

        public string TeamAvatar
        {
            get { return TeamAvatarProperty.GetValue(); }
            set { TeamAvatarProperty.SetValue(value, false); }
        }

        /// <summary>
        /// Not read or written here; subclasses decide how to use it.
        /// </summary>
        protected string Tag;

        /// <summary>
        /// Protected because the class is abstract; every property object exists before a subclass
        /// constructor body runs.
        /// </summary>
        protected GameOverItemContext()
        {
            _privateAliasProperty = new Property<string>();
            _privateLevelProperty = new IntProperty();
            _privateTeamNameProperty = new Property<string>();
            _privateTeamAvatarProperty = new Property<string>();
        }

       

    }
}
