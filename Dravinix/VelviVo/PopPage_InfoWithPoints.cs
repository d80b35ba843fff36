/*
 * Popup that shows a localized title over a list of message lines. OnBringIn reads title and msg
 * from Param and localizes the title. It then splits msg into lines and binds one MsgList entry
 * per line.
 */
using System;
using UnityEngine;
using UIBinding;

namespace VelviVo
{
    public class PopPage_InfoWithPoints : AbstractPage
    {
        private readonly UIBinding.Property<string> _privateTitleProperty;

        public string Title
        {
            get { return this._privateTitleProperty.GetValue();  }
            set
            {
                this._privateTitleProperty.SetValue(value, false);
            }
        }
    
        private readonly UIBinding.Collection<InfoWithPointsContext> _privateMsgList;

        public UIBinding.Collection<InfoWithPointsContext> MsgList
        {
            get { return this._privateMsgList;  }
        }


        public PopPage_InfoWithPoints()
        {
            this._privateTitleProperty = new UIBinding.Property<string>();
            this._privateMsgList = new UIBinding.Collection<InfoWithPointsContext>();
        }


        #region HotFix Code
        #endregion

        public override void OnCreate()
        {
            #region HotFix Code
            #endregion
        }

        public override void OnBringIn()
        {
            #region HotFix Code
            #endregion

            var title = Param.ContainsKey("title") ? (string)Param["title"] : null;
            var msg   = Param.ContainsKey("msg")   ? (string)Param["msg"]   : null;

            // A missing title key yields null, which is passed to LanguageManager.GetValue as is.
            this.Title = LanguageManager.GetValue(title);

            // Each newline starts a new entry, so "Fuel low\nShield up" gives two entries; a
            // trailing newline adds one empty entry.
            var arrMsg = msg.Split('\n');
            var cnt    = arrMsg.Length;
            for (int i = 0; i < cnt; i++)
            {
                var info = UIBindingHelper.GetItem<InfoWithPointsContext>(i, MsgList);
                info.Msg = arrMsg[i];
            }

            // Called after the loop with cnt, the number of lines just written, which marks where
            // the current message's entries end in MsgList.
            PageHepler.RemoveMoreoutItem(cnt, MsgList);
        }

        public void OnTapClose()
        {
            #region HotFix Code
            #endregion

            this.Hide();
        }
    }
}
