/*
 * Shows the reputation rules popup. OnCreate sets the localized title once. Each OnBringIn splits
 * the localized rule text at newline characters and writes each line into the Msg of the list item
 * at the same index.
 */
using UnityEngine;

namespace VelviVo
{
    public class PopPage_ReputationInfo : AbstractPage
    {
        

        private readonly UIBinding.Property<string> _privateTitleProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Collection<InfoWithPointsContext>
            _privateMsgList = new UIBinding.Collection<InfoWithPointsContext>();

        #region PropertyList

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return this._privateTitleProperty.GetValue(); }
            set { this._privateTitleProperty.SetValue(value); }
        }

        public UIBinding.Collection<InfoWithPointsContext> MsgList
        {
            get { return this._privateMsgList; }
        }

        #endregion

        public override void OnCreate()
        {
            Title = LanguageManager.GetValue("ReputationRuleTitle");
        }

        public override void OnBringIn()
        {
            var msg = LanguageManager.GetValue("ReputationRule_2");
            // Splitting "A\nB\nC" gives three rows. An empty string gives one empty row, because
            // Split returns a single empty element.
            var msgs = msg.Split('\n');
            for (int i = 0, iMax = msgs.Length; i < iMax; i++)
            {
                // Gets the context at index i from MsgList so each rule line fills one row.
                var context = UIBinding.UIBindingHelper.GetItem<InfoWithPointsContext>(i, _privateMsgList);
                context.Msg = msgs[i];
            }
        }

        public void OnTapClose()
        {
            Hide();
        }
    }
}
