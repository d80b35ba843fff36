/*
 * A pop-up that offers free diamonds through a video ad or an offer wall. In Awake it finds the
 * two ad components in the scene and subscribes to their availability events. Each time the page
 * is brought in, it requests any ad that is not yet loaded and recomputes both availability flags.
 * The buttons check these flags before playing an ad. The flags are recomputed again whenever
 * either ad reports a change, and the subscriptions are removed in OnDestroy.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using XLua;



namespace VelviVo
{
    [Hotfix]
    public class PopPage_FreeDiamond : AbstractPage
    {
        // 页面头
        public string Title
        {
            get { return _privateTitleProperty.GetValue(); }
            set { _privateTitleProperty.SetValue(value, false); }
        }
        private readonly UIBinding.Property<string> _privateTitleProperty = new UIBinding.Property<string>();

        // 能否观看视频赚钻石
        public bool VideoAvailable
        {
            get { return _privateVideoAvailableProperty.GetValue(); }
            set { _privateVideoAvailableProperty.SetValue(value, false); }
        }
        private readonly UIBinding.BoolProperty _privateVideoAvailableProperty = new UIBinding.BoolProperty();

        // 能否完成任务赚钻石
        public bool OffersAvailable
        {
            get { return _privateOffersAvailableProperty.GetValue(); }
            set { _privateOffersAvailableProperty.SetValue(value, false); }
        }
        private readonly UIBinding.BoolProperty _privateOffersAvailableProperty = new UIBinding.BoolProperty();

        /// <summary>
        /// Either component may be null when the scene has none. The click handlers do not check
        /// for null; they rely on the availability flag staying false in that case.
        /// </summary>
        private VideoAd _videoAd;
        private PointWallAd _pointWallAd;

        public void ClickVideo()
        {
            if (VideoAvailable)
            {
                _videoAd.PlayAd();
                // The flag is cleared right after playing, so another tap shows a warning instead
                // of playing again until the ad reports availability.
                VideoAvailable = false;

                GA.GameAnalysis.GA_TapVideoAd();
            }
            else
            {
                MonoSingleton<TipsMar>.Inst.Create("NoVideoMsg", TipsType.Warning);
            }
        }

        public void ClickOffers()
        {
            if (OffersAvailable)
            {
                _pointWallAd.PlayAd();
                OffersAvailable = false;

                GA.GameAnalysis.GA_TapPointWallAd();
            }
            else
            {
                MonoSingleton<TipsMar>.Inst.Create("NoOfferMsg", TipsType.Warning);
            }
        }

        public override void OnCreate()
        {
            Title = LanguageManager.GetValue("DiamondPack_1");
        }

        public void OnTapClose()
        {
            Hide();
        }

        protected override void Awake()
        {
            base.Awake();

            // FindObjectOfType returns null when no matching object is found, which is why each
            // use below is guarded.
            _videoAd = FindObjectOfType<VideoAd>();
            _pointWallAd = FindObjectOfType<PointWallAd>();
            if (_videoAd != null)
            {
                _videoAd.OnAdAvailabilityChange += OnAdAvailabilityChange;
            }
            if (_pointWallAd != null)
            {
                _pointWallAd.OnAdAvailabilityChange += OnAdAvailabilityChange;
            }
        }

        /// <summary>
        /// The handlers are removed so the ad components stop calling into a destroyed page.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();

            if (_videoAd != null)
            {
                _videoAd.OnAdAvailabilityChange -= OnAdAvailabilityChange;
            }
            if (_pointWallAd != null)
            {
                _pointWallAd.OnAdAvailabilityChange -= OnAdAvailabilityChange;
            }
        }

        void OnAdAvailabilityChange()
        {
            // Both flags are recomputed together, so a change reported by either ad refreshes both
            // buttons.
            VideoAvailable = _videoAd != null && _videoAd.IsAdAvailable();
            OffersAvailable = _pointWallAd != null && _pointWallAd.IsAdAvailable();
        }

        public override void OnBringIn()
        {
            if (_videoAd != null)
            {
                // Only an ad that is not already available is requested; a loaded ad is kept as it
                // is.
                if (!_videoAd.IsAdAvailable())
                {
                    _videoAd.RequestAd();
                }
            }
            if (_pointWallAd != null)
            {
                if (!_pointWallAd.IsAdAvailable())
                {
                    _pointWallAd.RequestAd();
                }
            }

            // The flags are set at once from the current state. Ads still loading become available
            // later through the change event.
            OnAdAvailabilityChange();
        }
    }
}
