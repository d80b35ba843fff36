using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace VelviVo
{
    /// <summary>
    /// Base of the chat tab pages: lays their entries out again in the page's list of placeholders
    /// and keeps the measured size of each message text.
    /// </summary>
    public abstract class Chat_Abstract : AbstractPage
    {
        /// <summary>
        /// Measured text sizes by message text, shared by all chat pages.
        /// </summary>
        public static readonly Dictionary<string, Vector2> CachedMsgSize = new Dictionary<string, Vector2>();

        public FakeMgr FakeMgr;
        public ScrollRect ScrollRect;

        /// <summary>
        /// Longest message the input keeps.
        /// </summary>
        protected int ChatWordLimit;

        protected virtual void Update()
        {
        }

        /// <summary>
        /// Lays every entry out from the first slot on, then frees the slots left over.
        /// </summary>
        protected void UpdateMsg()
        {
            FakeMgr.Init();
            int index = 0;
            UpdateRealyMsg(ref index);
            FakeMgr.RemoveRedundantItem(index);
        }

        protected abstract void UpdateRealyMsg(ref int index);
    }
}
