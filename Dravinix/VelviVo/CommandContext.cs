/*
 * Backs one entry in the HUD's custom command list. SetUp stores the command id and owning page
 * and fills the icon. Click sends the id with the player's hash code as a Photon event, then
 * closes the list.
 */
using System.Collections.Generic;
using Photon;
using UIBinding;
using UnityEngine;

namespace VelviVo
{
    public class CommandContext : ItemContext
    {
        public int CommandId;

        public HUDPage HUDPage;

        private readonly Property<string> _privateIconProperty = new Property<string>();

        public string Icon
        {
            get { return _privateIconProperty.GetValue(); }
            set { _privateIconProperty.SetValue(value); }
        }

        private readonly BoolProperty _privateVisibleProperty = new BoolProperty();

        public bool Visible
        {
            get { return _privateVisibleProperty.GetValue(); }
            set { _privateVisibleProperty.SetValue(value); }
        }

        public void SetUp(int id, HUDPage hudPage)
        {
            HUDPage = hudPage;
            CommandId = id;
            Icon = Dravinix.UIDataUtils.GetCustomCommandIcon(id);
            Visible = true;
        }

        /// <summary>
        /// SetUp must run first, because HUDPage is dereferenced after the event has already been
        /// raised.
        /// </summary>
        public override void Click()
        {
            var dict = new Dictionary<byte, object>();
            // The byte keys and the event code are fixed by whatever receives this event, so both
            // sides must agree on them.
            dict[199] = CommandId;
            dict[207] = HashCodeMgr.PlayerHashCode;

            PhotonClient.RaiseEvent(59, dict, true, null);
            HUDPage.CommandListVisible = false;
        }
    }
}
