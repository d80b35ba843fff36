/*
 * Holds the bindable state of the career mode screen: four stage button titles with their
 * subtitles, the index of the selected button, and the collection of row controllers that
 * CareerModePage resizes and rebinds. The four button handlers all go through RefreshItems, which
 * records the selection and broadcasts the 1-based stage number as CareerRefresh. While it is
 * shown, CareerModePage listens for that message and rebuilds the rows for that stage.
 */
using UIBinding;
using UnityEngine;

namespace VelviVo
{
    public class CareerModeModel : AbstractMode
    {

        /// <summary>
        /// Zero-based index of the selected stage button, always one less than the number passed to
        /// RefreshItems.
        /// </summary>
        private readonly IntProperty _privateShowButtonProperty;
        /// <summary>
        /// Created once and never replaced; the page grows, shrinks and rebinds its items in place.
        /// </summary>
        private readonly Collection<CareerItemController> _privateCareerTable;
        /// <summary>
        /// CareerModePage.InitPage fills the four step titles from the CareerStage pattern and the
        /// four Info strings from StageName1 to StageName4.
        /// </summary>
        private readonly Property<string> _privateStepOneProperty;
        private readonly Property<string> _privateStepTwoProperty;
        private readonly Property<string> _privateStepThreeProperty;
        private readonly Property<string> _privateStepFourProperty;
        private readonly Property<string> _privateStepOneInfoProperty;
        private readonly Property<string> _privateStepTwoInfoProperty;
        private readonly Property<string> _privateStepThreeInfoProperty;
        private readonly Property<string> _privateStepFourInfoProperty;

        public CareerModeModel(CareerModePage pCareerModeController) : base(pCareerModeController)
        {
            this._privateShowButtonProperty = new IntProperty();
            this._privateCareerTable = new Collection<CareerItemController>();
            this._privateStepOneProperty = new Property<string>();
            this._privateStepTwoProperty = new Property<string>();
            this._privateStepThreeProperty = new Property<string>();
            this._privateStepFourProperty = new Property<string>();
            this._privateStepOneInfoProperty = new Property<string>();
            this._privateStepTwoInfoProperty = new Property<string>();
            this._privateStepThreeInfoProperty = new Property<string>();
            this._privateStepFourInfoProperty = new Property<string>();
        }

        public int ShowButton
        {
            get
            {
                return this._privateShowButtonProperty.GetValue();
            }
            set
            {
                this._privateShowButtonProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// There is no setter, so callers can change the collection's contents but not the
        /// reference itself.
        /// </summary>
        public Collection<CareerItemController> CareerTable
        {
            get
            {
                return this._privateCareerTable;
            }
        }

        public string StepOne
        {
            get
            {
                return this._privateStepOneProperty.GetValue();
            }
            set
            {
                this._privateStepOneProperty.SetValue(value, false);
            }
        }

        public string StepTwo
        {
            get
            {
                return this._privateStepTwoProperty.GetValue();
            }
            set
            {
                this._privateStepTwoProperty.SetValue(value, false);
            }
        }

        public string StepThree
        {
            get
            {
                return this._privateStepThreeProperty.GetValue();
            }
            set
            {
                this._privateStepThreeProperty.SetValue(value, false);
            }
        }

        public string StepFour
        {
            get
            {
                return this._privateStepFourProperty.GetValue();
            }
            set
            {
                this._privateStepFourProperty.SetValue(value, false);
            }
        }

        public string StepOneInfo
        {
            get
            {
                return this._privateStepOneInfoProperty.GetValue();
            }
            set
            {
                this._privateStepOneInfoProperty.SetValue(value, false);
            }
        }

        public string StepTwoInfo
        {
            get
            {
                return this._privateStepTwoInfoProperty.GetValue();
            }
            set
            {
                this._privateStepTwoInfoProperty.SetValue(value, false);
            }
        }

        public string StepThreeInfo
        {
            get
            {
                return this._privateStepThreeInfoProperty.GetValue();
            }
            set
            {
                this._privateStepThreeInfoProperty.SetValue(value, false);
            }
        }

        public string StepFourInfo
        {
            get
            {
                return this._privateStepFourInfoProperty.GetValue();
            }
            set
            {
                this._privateStepFourInfoProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// Each button handler passes its fixed stage number, from 1 to 4, to RefreshItems.
        /// </summary>
        public void BtnOne()
        {
            RefreshItems(1);
        }
        public void BtnTwe()
        {
            RefreshItems(2);
        }
        public void BtnThree()
        {
            RefreshItems(3);
        }
        public void BtnFour()
        {
            RefreshItems(4);
        }

        /// <summary>
        /// Example: passing 3 sets ShowButton to 2 and broadcasts 3, which
        /// CareerModePage.SetBoxItem takes as the stage ID. InitPage calls this before the page
        /// adds its listener, and the DONT_REQUIRE_LISTENER mode covers that case.
        /// </summary>
        public void RefreshItems(int CrruentBtn)
        {
            ShowButton = CrruentBtn - 1;
            Messenger<int>.Broadcast("CareerRefresh", CrruentBtn, MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }
}
