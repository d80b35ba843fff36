/*
 * Lays out a speech-bubble page from the values in its Param table when the page is brought in. It
 * measures the message text, grows the body to fit it, then places the body and rotates the arrow
 * according to a BubbleDirection. Results go into bindable property objects that the public
 * properties wrap, so nothing is drawn here directly. OnBringIn must run after Param is filled.
 * OnDismiss empties Param, so a later showing starts again from defaults.
 */
using System;
using UIBinding;
using UnityEngine;
using Dravinix;
using XLua;

namespace VelviVo
{
    [Hotfix]
    public class GeneralBubble : AbstractPage
    {
        /// <summary>
        /// Each object holds one layout or text value, and the matching public property below reads
        /// and writes it only through GetValue and SetValue.
        /// </summary>
        protected readonly Vector3Property _privateArrowEulerProperty = new Vector3Property();
        protected readonly Vector2Property _privateBodyAnchorPosProperty = new Vector2Property();
        protected readonly Vector2Property _privateBodySizeProperty = new Vector2Property();
        protected readonly Property<String> _privateTitleProperty = new Property<String>();
        protected readonly Property<String> _privateMsgProperty = new Property<String>();
        private readonly Vector2Property _privateMsgSizeProperty = new Vector2Property();

        #region Methods

        public Vector3 ArrowEuler
        {
            get
            {
                return this._privateArrowEulerProperty.GetValue();
            }
            set
            {
                this._privateArrowEulerProperty.SetValue(value);
            }
        }

        public Vector2 BodyAnchorPos
        {
            get
            {
                return this._privateBodyAnchorPosProperty.GetValue();
            }
            set
            {
                this._privateBodyAnchorPosProperty.SetValue(value);
            }
        }

        public Vector2 BodySize
        {
            get
            {
                return this._privateBodySizeProperty.GetValue();
            }
            set
            {
                this._privateBodySizeProperty.SetValue(value);
            }
        }

        public String Title
        {
            get
            {
                return this._privateTitleProperty.GetValue();
            }
            set
            {
                this._privateTitleProperty.SetValue(value);
            }
        }

        public String Msg
        {
            get
            {
                return this._privateMsgProperty.GetValue();
            }
            set
            {
                this._privateMsgProperty.SetValue(value);
            }
        }

        public Vector2 MsgSize
        {
            get
            {
                return this._privateMsgSizeProperty.GetValue();
            }
            set
            {
                this._privateMsgSizeProperty.SetValue(value);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reset from Param on every OnBringIn; Bottom is used when no direction is given.
        /// </summary>
        private BubbleDirection direction = BubbleDirection.Bottom;
        /// <summary>
        /// Minimum body size: the height is raised to fit the message, but the width is used as is,
        /// and the Left and Right cases offset by half of it.
        /// </summary>
        public Vector2 bodySize = new Vector2(100, 100);
        /// <summary>
        /// Width passed to the text measurement, so the message is measured as wrapping at this
        /// width.
        /// </summary>
        private float fixedMsgWidth = 490;

        #endregion

        #region Function

        public GeneralBubble()
        {
        }

        public override void OnCreate()
        {
        }

        public override void OnBringIn()
        {
            // A missing key gives null; a value of another type makes the cast throw.
            var msg = Param.ContainsKey("msg") ? (String) Param["msg"] : null;
            var msgSize = TextInterceptionMgr.Inst.GetTextPreferredRectSize(msg, fixedMsgWidth, 26);
            // The message area is at least the body height less 75. With bodySize 100×100, a
            // measured 490×120 gives MsgSize (490, 120), while a measured 490×10 gives (490, 25).
            MsgSize = new Vector2(msgSize.x, Mathf.Max(msgSize.y, bodySize.y - 75.0f));

            // The body grows to hold the message plus 50: a 120-high measurement gives height
            // max(100, 170) = 170, so BodySize becomes (100, 170).
            var height = Mathf.Max(bodySize.y, msgSize.y + 50f);
            BodySize = new Vector2(bodySize.x, height);

            Title = Param.ContainsKey("title") ? (String) Param["title"] : null;
            Msg = msg;

            // The offset is added after each direction's own anchor, so it shifts the body without
            // changing the arrow angle.
            var bodyOffset = Param.ContainsKey("bodyOffset") ? (Vector2) Param["bodyOffset"] : Vector2.zero;
            direction = Param.ContainsKey("direction") ? (BubbleDirection) Param["direction"] : BubbleDirection.Bottom;

            // The arrow turns about Z in 90-degree steps, and the body moves half its height or
            // width to that side. With height 170 and Bottom, BodyAnchorPos is (0, -85) plus the
            // offset.
            switch (direction)
            {
                case BubbleDirection.Bottom:
                    ArrowEuler = Vector3.zero;
                    BodyAnchorPos = new Vector2(0, -height / 2.0f) + bodyOffset;
                    break;

                case BubbleDirection.Left:
                    ArrowEuler = new Vector3(0, 0, -90);
                    BodyAnchorPos = new Vector2(-bodySize.x / 2.0f, 0) + bodyOffset;
                    break;

                case BubbleDirection.Right:
                    ArrowEuler = new Vector3(0, 0, 90);
                    BodyAnchorPos = new Vector2(bodySize.x / 2.0f, 0) + bodyOffset;
                    break;

                case BubbleDirection.Top:
                    ArrowEuler = new Vector3(0, 0, 180);
                    BodyAnchorPos = new Vector2(0, height / 2.0f) + bodyOffset;
                    break;
            }
        }

        public override void OnDismiss()
        {
            // Clears the table so values from this showing are not read again next time.
            Param.Clear();
        }

        #endregion
    }
}
