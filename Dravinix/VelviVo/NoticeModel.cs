/*
 * Holds bindable data for a bulletin notice panel: each public property reads and writes a private
 * Property, IntProperty, BoolProperty or Vector3Property object, and two collections expose reward
 * rows and buttons. NoticeRewardItem describes one reward row with its icon, count, scale and
 * IsOut flag. NoticeModel holds the panel's title, text, icon, checked flag and lists for the
 * NoticePage given to its constructor. Both tap handlers look up the bulletin config entry by
 * mCurrentId, so that id must be set before either runs; one records the bulletin as checked in
 * the player profile, the other opens a promotion link.
 */
using Dravinix;
using UIBinding;
using GF = GameFramework;

namespace VelviVo
{
    /// <summary>
    /// One row of the reward list; setters store into the backing property objects instead of plain
    /// fields.
    /// </summary>
    public class NoticeRewardItem : ItemContext
    {
        private readonly Property<string> _privateIconProperty = new Property<string>();
        private readonly Property<string> _privateRewardNumProperty = new Property<string>();
        private readonly Vector3Property _privateItemScaleProperty = new Vector3Property();
        private readonly BoolProperty _privateIsOutProperty = new BoolProperty();

        public string Icon
        {
            get
            {
                return _privateIconProperty.GetValue();
            }
            set
            {
                _privateIconProperty.SetValue(value);
            }
        }

        public string RewardNum
        {
            get
            {
                return _privateRewardNumProperty.GetValue();
            }
            set
            {
                _privateRewardNumProperty.SetValue(value);
            }
        }

        public UnityEngine.Vector3 ItemScale
        {
            get
            {
                return _privateItemScaleProperty.GetValue();
            }
            set
            {
                _privateItemScaleProperty.SetValue(value);
            }
        }

        public bool IsOut
        {
            get
            {
                return _privateIsOutProperty.GetValue();
            }
            set
            {
                _privateIsOutProperty.SetValue(value);
            }
        }
    }

    public class NoticeModel : AbstractMode
    {
        private readonly Property<string> _privateInfoProperty = new Property<string>();
        /// <summary>
        /// Backed by IntProperty, so IsActive is an integer, unlike the boolean IsChecked.
        /// </summary>
        private readonly IntProperty _privateIsActiveProperty = new IntProperty();
        private readonly Property<string> _privateRewardNumProperty = new Property<string>();
        /// <summary>
        /// Both collections are created once and exposed only through getters, so callers change
        /// their contents instead of replacing them.
        /// </summary>
        private readonly Collection<DailyActiveBtn> _privateBtnList = new Collection<DailyActiveBtn>();
        private readonly Property<string> _privateNoticeTitleProperty = new Property<string>();
        private readonly Property<string> _privateIconProperty = new Property<string>();
        private readonly BoolProperty _privateIsCheckedProperty = new BoolProperty();
        private readonly Collection<NoticeRewardItem> _privateItemList = new Collection<NoticeRewardItem>();

        /// <summary>
        /// Config id of the bulletin on display; a plain field with no binding, read by both tap
        /// handlers.
        /// </summary>
        public int mCurrentId;

        /// <summary>
        /// The owning NoticePage is passed on to the AbstractMode base.
        /// </summary>
        public NoticeModel(NoticePage pNoticePage)
            : base(pNoticePage)
        {
        }

        public string Info
        {
            get
            {
                return _privateInfoProperty.GetValue();
            }
            set
            {
                _privateInfoProperty.SetValue(value);
            }
        }


        public int IsActive
        {
            get
            {
                return _privateIsActiveProperty.GetValue();
            }
            set
            {
                _privateIsActiveProperty.SetValue(value);
            }
        }

        public string RewardNum
        {
            get
            {
                return _privateRewardNumProperty.GetValue();
            }
            set
            {
                _privateRewardNumProperty.SetValue(value);
            }
        }

        public Collection<DailyActiveBtn> BtnList
        {
            get
            {
                return _privateBtnList;
            }
        }

        public string NoticeTitle
        {
            get
            {
                return _privateNoticeTitleProperty.GetValue();
            }
            set
            {
                _privateNoticeTitleProperty.SetValue(value);
            }
        }

        public string Icon
        {
            get
            {
                return _privateIconProperty.GetValue();
            }
            set
            {
                _privateIconProperty.SetValue(value);
            }
        }

        public bool IsChecked
        {
            get
            {
                return _privateIsCheckedProperty.GetValue();
            }
            set
            {
                _privateIsCheckedProperty.SetValue(value);
            }
        }

        public Collection<NoticeRewardItem> ItemList
        {
            get
            {
                return _privateItemList;
            }
        }





        public void OnTapGet()
        {
            var promotionItem = CfgDataCollection.GetBulletinCfgData(true).GetBulletinCfgItem(mCurrentId);
            // Only an unchecked bulletin is recorded, so repeated taps make no second
            // CheckBulletin call.
            if (!ProfileMgr.BulletinProfile.IsBulletinChecked(promotionItem.id))
            {
                ProfileMgr.BulletinProfile.CheckBulletin(promotionItem.id);
            }
            
        }

        public void OnTapDownLoad()
        {
            var promotionItem = CfgDataCollection.GetBulletinCfgData(true).GetBulletinCfgItem(mCurrentId);
            // The link is built by ServerConfig from the entry's extra field and handed to
            // Application.OpenURL.
            string url = ServerConfig.GetPromotionUrl(promotionItem.extra);
            UnityEngine.Application.OpenURL(url);
        }
    }
}
