/*
 * Holds one player's row in an online result screen. SetUp stores the PlayerAgent and copies its
 * nickname, level, team name, team avatar and tag into the inherited fields. It then calls Update,
 * which pulls the kill, death and assist counts from the agent. This class only stores ItemPos;
 * the score context reads it through the interface to place the MVP marker.
 */
using UIBinding;
using UnityEngine;
using Dravinix;

namespace VelviVo
{
    public class OnlineItemDataContext : GameOverItemContext, IOnlineItemDataContext
    {
        protected readonly IntProperty _privateKillProperty = new IntProperty();
        protected readonly IntProperty _privateDeathProperty = new IntProperty();
        protected readonly IntProperty _privateAssistProperty = new IntProperty();
        protected readonly Vector3Property _privateItemPosProperty = new Vector3Property();

		public int Kill
		{
			get
			{
				return _privateKillProperty.GetValue();
			}
			set
			{
				_privateKillProperty.SetValue(value, false);
			}
		}
        public int Death
		{
			get
			{
				return _privateDeathProperty.GetValue();
			}
			set
			{
				_privateDeathProperty.SetValue(value, false);
			}
		}
        public int Assist
		{
			get
			{
				return _privateAssistProperty.GetValue();
			}
			set
			{
				_privateAssistProperty.SetValue(value, false);
			}
		}
        public Vector3 ItemPos
		{
			get
			{
				return _privateItemPosProperty.GetValue();
			}
			set
			{
				_privateItemPosProperty.SetValue(value, false);
			}
		}
		/// <summary>
		/// Null until SetUp runs. Both OnTapAlias and Update dereference it, so each must be called
		/// only after SetUp.
		/// </summary>
		public Photon.PlayerAgent PlayerAgent
		{
			get;
			private set;
		}

        /// <summary>
        /// Tapping another player's name shows their tag bubble above the row. Tapping your own row
        /// does nothing.
        /// </summary>
        public void OnTapAlias()
        {
            if (!PlayerAgent.IsMyself)
            {
                MonoSingletonAC<BubbleManager>.Inst.Show("PlayerTagBubble", BubbleDirection.Top, PageParam.Hash("tag", Tag));
            }
        }

        public virtual void SetUp(Photon.PlayerAgent playerAgent)
        {
            PlayerAgent = playerAgent;
            Alias = playerAgent.NickName;
            Level = playerAgent.Level;
            TeamName = playerAgent.TeamName;
            TeamAvatar = playerAgent.TeamAvatar;
            Tag = playerAgent.PlayerTag;
            // Counters are filled during setup instead of waiting for the owner's first refresh.
            Update();
        }

        public virtual void Update()
        {
            Death = PlayerAgent.DieCount;
            Kill = PlayerAgent.KillPlaneCount;
            Assist = PlayerAgent.AssistCount;
        }
    }
}
