/*
 * A gift-code pop-up. CouponModel holds two bound strings, an info line and the entered code.
 * CouponPage uses it as its StandardModel, sets the info text each time it is shown, and sends the
 * code when the exchange button is tapped.
 */
using UIBinding;

namespace VelviVo
{
    public class CouponModel : AbstractMode
    {
        private readonly Property<string> _privateInfoProperty;
        private readonly Property<string> _privateCodeProperty;

        public CouponModel(CouponPage pCouponPage) : base(pCouponPage)
        {
            _privateInfoProperty = new Property<string>();
            _privateCodeProperty = new Property<string>();
        }

        public string Info
        {
            get
            {
                return _privateInfoProperty.GetValue();
            }
            set
            {
                _privateInfoProperty.SetValue(value, false);
            }
        }

        public string Code
        {
            get
            {
                return _privateCodeProperty.GetValue();
            }
            set
            {
                _privateCodeProperty.SetValue(value, false);
            }
        }
    }

    public class CouponPage : AbstractPage<CouponModel>
    {
        public override void OnCreate()
        {
        }

        public override void OnBringIn()
        {
            // This runs on every OnBringIn, so the info line is refreshed from LanguageManager
            // each showing; Code is not reset here, so a code entered earlier remains.
            StandardModel.Info = LanguageManager.GetValue("GiftTip");
        }

        /// <summary>
        /// The exchange button: the entered code goes to the server when it can be exchanged now
        /// (not empty, an exchange period running and not yet used in it).
        /// </summary>
        public void OnTapExchange()
        {
            if (Dravinix.ProfileMgr.GiftCodeExchangeProfile.CanDoExchange(StandardModel.Code))
            {
                Dravinix.ProfileMgr.GiftCodeExchangeProfile.ExchangeGiftCode(StandardModel.Code);
            }
        }
    }
}
