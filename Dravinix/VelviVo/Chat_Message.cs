/*
 * Tracks the chat send cooldown for chat pages. Each frame Update measures the seconds since the
 * ChatLeftTime mark, in Time.realtimeSinceStartup units, against the ChatInterval a subclass
 * supplies. It then sets SendTip and CanSend, which reach the view through their binding fields.
 * OnCreate reads the word limit from the misc config. FakeChatMgr gives the message list as its
 * chat-specific type and keeps it after the first successful lookup.
 */
using UnityEngine;
using UnityEngine.UI;
using UI = UIBinding;
using XLua;

namespace VelviVo
{
    using Dravinix;
    /// <summary>
    /// 聊天消息页面基类，负责消息输入与发送间隔
    /// </summary>
    public abstract class Chat_Message : Chat_Abstract
    {
        #region Fields

        /// <summary>
        /// 用于计算消息尺寸的文本
        /// </summary>
        public Text MsgTextComponent;

        protected readonly UIBinding.Property<string> _privateMessageProperty = new UIBinding.Property<string>();
        protected readonly UIBinding.Property<string> _privateSendTipProperty = new UIBinding.Property<string>();
        protected readonly UIBinding.BoolProperty _privateCanSendProperty = new UIBinding.BoolProperty();

        /// <summary>
        /// A realtimeSinceStartup timestamp that the cooldown counts from; at 0 sending is allowed
        /// once ChatInterval seconds have passed since startup.
        /// </summary>
        private float _chatLeftTime;

        private FakeChatMgr _fakeChatMgr;

        #endregion

        #region Properties

        public string Message
        {
            get
            {
                return this._privateMessageProperty.GetValue();
            }
            set
            {
                this._privateMessageProperty.SetValue(value, false);
            }
        }

        public string SendTip
        {
            get
            {
                return this._privateSendTipProperty.GetValue();
            }
            set
            {
                this._privateSendTipProperty.SetValue(value, false);
            }
        }

        public bool CanSend
        {
            get
            {
                return ((UIBinding.Property<bool>)this._privateCanSendProperty).GetValue();
            }
            set
            {
                ((UIBinding.Property<bool>)this._privateCanSendProperty).SetValue(value, false);
            }
        }

        #endregion

        #region Methods

        public override void OnCreate()
        {
            base.OnCreate();

            // The config key is "ChatTextLimit", with 120 passed as the fallback value.
            ChatWordLimit = Dravinix.CfgDataCollection.GetMiscCfgData().Get<int>("ChatTextLimit", 120);
        }

        #endregion

        #region Events

        protected abstract float ChatInterval { get; }

        protected virtual float ChatLeftTime
        {
            get
            {
                return _chatLeftTime;
            }
            set
            {
                _chatLeftTime = value;
            }
        }


        protected override void Update()
        {
            base.Update();

            // For example, with ChatInterval 10, a mark at 100.0 and now 103.4, time is 3.4, so
            // the tip shows Mathf.Ceil(6.6) = 7 seconds and CanSend is false.
            var time = Time.realtimeSinceStartup - ChatLeftTime;
            if (time < ChatInterval)
            {
                SendTip = TimeFormatter.FormatTime(Mathf.Ceil(ChatInterval - time), TimeFormatter.TimeUnitType.t3);
                CanSend = false;
            }
            else
            {
                // The label goes back to the localized "Send" text on the first frame once the
                // interval has fully passed.
                SendTip = LanguageManager.GetValue("Send");
                CanSend = true;
            }
        }

        public FakeChatMgr FakeChatMgr
        {
            get
            {
                // The cast with "as" gives null when FakeMgr is not a FakeChatMgr, and the null
                // check then repeats the lookup on the next call.
                if (_fakeChatMgr == null)
                {
                    _fakeChatMgr = FakeMgr as FakeChatMgr;
                }
                return _fakeChatMgr;
            }
        }

        protected bool Online
        {
            get
            {
                return Common.Utility.InternetReachabe && AV.Connected;
            }
        }
        #endregion
    }
}
