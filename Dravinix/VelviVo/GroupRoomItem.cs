/*
 * Shows one seat of a group room. Init stores the seat number and whether it may be changed, then
 * looks through the current Photon group's actor properties for the actor whose Pos matches the
 * seat. The alias, avatar, ready flag and empty flag are all taken from that actor. Init must run
 * again whenever the group changes, because nothing here listens for updates.
 */
using System;
using Photon;

namespace VelviVo
{
    /// <summary>
    /// One seat of the group room: shows the member who sits in it, if any.
    /// </summary>
    public class GroupRoomItem : UIBinding.ItemContext
    {
        private readonly UIBinding.BoolProperty _privateVisibleProperty = new UIBinding.BoolProperty();
        private readonly UIBinding.BoolProperty _privateIsEmptyProperty = new UIBinding.BoolProperty();
        private readonly UIBinding.BoolProperty _privateIsReadyProperty = new UIBinding.BoolProperty();
        private readonly UIBinding.Property<string> _privateUserAliasProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateUserAvatarProperty = new UIBinding.Property<string>();

        public bool Visible
        {
            get { return _privateVisibleProperty.GetValue(); }
            set { _privateVisibleProperty.SetValue(value, false); }
        }

        public bool IsEmpty
        {
            get { return _privateIsEmptyProperty.GetValue(); }
            set { _privateIsEmptyProperty.SetValue(value, false); }
        }

        public bool IsReady
        {
            get { return _privateIsReadyProperty.GetValue(); }
            set { _privateIsReadyProperty.SetValue(value, false); }
        }

        public string UserAlias
        {
            get { return _privateUserAliasProperty.GetValue(); }
            set { _privateUserAliasProperty.SetValue(value, false); }
        }

        public string UserAvatar
        {
            get { return _privateUserAvatarProperty.GetValue(); }
            set { _privateUserAvatarProperty.SetValue(value, false); }
        }

        public int SeatId { get; private set; }

        /// <summary>
        /// False for a seat that the player may not fill (the opponents of a practice).
        /// </summary>
        public bool CanModify { get; private set; }

        public void Init(int seatId, bool canModify)
        {
            SeatId = seatId;
            CanModify = canModify;
            Visible = true;
            // With no group, actors stays null, so the seat reads as empty with blank alias and
            // avatar.
            var actors = PhotonPlugin.Group != null ? PhotonPlugin.Group.ActorsProperties : null;
            // Array.Find returns the first match, so if two actors report the same Pos, the
            // earlier one wins.
            var actor = actors == null ? null : Array.Find(actors, a =>
            {
                object pos;
                // Actors without a Pos entry are skipped; Convert.ToInt32 accepts the value
                // whatever numeric type it was boxed as.
                return a.TryGetValue(PlayerPropertiesKey.Pos, out pos) && Convert.ToInt32(pos) == seatId;
            });
            IsEmpty = actor == null;
            UserAlias = actor != null ? (string)actor[PlayerPropertiesKey.UserName] : string.Empty;
            UserAvatar = actor != null ? (string)actor[PlayerPropertiesKey.UserAvatar] : string.Empty;
            // The && check skips the ready lookup for an empty seat. A found actor came from
            // PhotonPlugin.Group, so Group is not null there.
            IsReady = actor != null && PhotonPlugin.Group.IsReady((string)actor[PlayerPropertiesKey.UserId]);
        }
    }
}
