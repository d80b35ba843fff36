/*
 * Shows a single message as a timed overlay that scales up and fades in, holds, then fades out. A
 * four-state machine drives this and Update advances it each frame. ShowMsg stores the text, the
 * skip flag and two one-shot callbacks, then starts the fade-in. Each update step measures the
 * time since the current state began and applies the eased alpha and scale through
 * ApplyStateValue. A background tap can cut the fade-in or hold short, and the finish callback
 * runs once after the fade-out. The last awakened instance is reachable through the static Inst
 * until it is destroyed.
 */
using UnityEngine;
using UIBinding;

namespace VelviVo
{
    public class DramaPage : UGUIMonoContext
    {
        private readonly UIBinding.BoolProperty _privateIsVisibleProperty = new UIBinding.BoolProperty();
        private readonly UIBinding.FloatProperty _privateAlphaProperty = new UIBinding.FloatProperty();
        private readonly UIBinding.Property<string> _privateMsgProperty = new UIBinding.Property<string>();
        private readonly UIBinding.BoolProperty _privateAllowSkipProperty = new UIBinding.BoolProperty();
        /// <summary>
        /// Set in Awake and cleared in OnDestroy. With several instances it holds whichever one
        /// awoke last, and destroying any instance clears it.
        /// </summary>
        private static DramaPage _inst;

        public Transform itemTrans;

        public enum State
        {
            none,
            Fadein,
            Sustain,
            Fadeout
        }
        /// <summary>
        /// none means idle, and IsPlaying is true in each of the other three states.
        /// </summary>
        State state = State.none;
        public EasingCurvesUtil.EaseType easeTypeFadein = EasingCurvesUtil.EaseType.InOutSine;
        public EasingCurvesUtil.EaseType easeTypeFadeout = EasingCurvesUtil.EaseType.InOutSine;
        /// <summary>
        /// Holds Time.realtimeSinceStartup at the last state change, so the timing ignores
        /// Time.timeScale.
        /// </summary>
        float enterStateTime = 0;
        float currentScale = 0.7f;
        float currentAlpha = 0;
        /// <summary>
        /// Both callbacks are one-shot: each is nulled before it is invoked, so it fires at most
        /// once per ShowMsg.
        /// </summary>
        System.Action onFinishFadeout;
        System.Action onTapSkip;

        public bool IsVisible
        {
            get
            {
                return this._privateIsVisibleProperty.GetValue();
            }
            set
            {
                this._privateIsVisibleProperty.SetValue(value, false);
            }
        }

        public float Alpha
        {
            get
            {
                return this._privateAlphaProperty.GetValue();
            }
            set
            {
                this._privateAlphaProperty.SetValue(value, false);
            }
        }

        public string Msg
        {
            get
            {
                return this._privateMsgProperty.GetValue();
            }
            set
            {
                this._privateMsgProperty.SetValue(value, false);
            }
        }

        public bool AllowSkip
        {
            get
            {
                return this._privateAllowSkipProperty.GetValue();
            }
            set
            {
                this._privateAllowSkipProperty.SetValue(value, false);
            }
        }

        public static DramaPage Inst
        {
            get
            {
                return _inst;
            }
        }

        private float SCALE_FADEIN
        {
            get
            {
                return 0.7f;
            }
        }

        private float SCALE_FADEOUT
        {
            get
            {
                // This equals full scale, so the fade-out changes only alpha and the scale stays
                // at 1.
                return 1f;
            }
        }

        protected override void Awake()
        {

            base.Awake();
            _inst = this;
        }

        // Use this for initialization
        void Start()
        {
            IsVisible = false;
        }

        // Update is called once per frame
        void Update()
        {
            switch (state)
            {
                case State.Fadein:
                    UpdateFadeinState();
                    break;
                case State.Sustain:
                    UpdateSustainState();
                    break;
                case State.Fadeout:
                    UpdateFadeoutState();
                    break;
            }
        }

        void OnDestroy()
        {
            _inst = null;
        }

        #region state
        public bool IsPlaying
        {
            get
            {
                return state != State.none;
            }
        }

        float fadeInTime { get { return 0.25f; } }
        float fadeOutTime { get { return 0.25f; } }
        /// <summary>
        /// With these values, a message that is not skipped stays on screen for about 0.25 + 3.5 +
        /// 0.25 = 4 seconds of real time.
        /// </summary>
        float sustainsTime { get { return 3.5f; } }

        void ApplyStateValue()
        {
            // itemTrans must be assigned, or this throws on the first state change.
            itemTrans.localScale = Vector3.one * currentScale;
            Alpha = currentAlpha;
        }

        void EnterFadeinState()
        {
            state = State.Fadein;
            enterStateTime = Time.realtimeSinceStartup;
            IsVisible = true;
            currentAlpha = 0;
            currentScale = SCALE_FADEIN;
            // The start values are applied at once, so the first frame already shows alpha 0 at
            // scale 0.7.
            ApplyStateValue();
        }
        void UpdateFadeinState()
        {
            float waveTime = Time.realtimeSinceStartup - enterStateTime;
            if (waveTime < fadeInTime)
            {
                // Example: 0.125 s into the fade-in gives t = 0.5, so alpha and scale sit at the
                // easing curve's midpoint of 0→1 and 0.7→1.
                float t = Mathf.Clamp01(waveTime / fadeInTime);
                currentAlpha = EasingCurvesUtil.Easing(0f, 1f, t, easeTypeFadein);
                currentScale = EasingCurvesUtil.Easing(SCALE_FADEIN, 1f, t, easeTypeFadein);
                ApplyStateValue();
            }
            else
            {
                // Snapping to the end values makes the hold start fully opaque at scale 1 even
                // when a frame lands past the fade-in time.
                currentAlpha = 1;
                currentScale = 1;
                ApplyStateValue();
                EnterSustainState();
            }
        }
        /// <summary>
        /// This leaves currentAlpha and currentScale as they are. The fade-out curve always starts
        /// from alpha 1, so a skip part way through the fade-in jumps to full opacity and then
        /// fades.
        /// </summary>
        void EnterFadeoutState()
        {
            state = State.Fadeout;
            enterStateTime = Time.realtimeSinceStartup;
        }
        void UpdateFadeoutState()
        {
            float waveTime = Time.realtimeSinceStartup - enterStateTime;
            if (waveTime < fadeOutTime)
            {
                // No clamp is needed here. The branch guarantees 0 <= waveTime < fadeOutTime, so t
                // stays within [0, 1).
                float t = waveTime / fadeOutTime;
                currentAlpha = EasingCurvesUtil.Easing(1f, 0f, t, easeTypeFadeout);
                currentScale = EasingCurvesUtil.Easing(1f, SCALE_FADEOUT, t, easeTypeFadeout);
                ApplyStateValue();
            }
            else
            {
                currentAlpha = 0;
                IsVisible = false;
                ApplyStateValue();
                // The state returns to none before the callback runs, so the callback can call
                // ShowMsg to start a new message. Clearing the field before the call keeps that
                // new callback from being wiped.
                state = State.none;
                if (onFinishFadeout != null)
                {
                    var delg = onFinishFadeout;
                    onFinishFadeout = null;
                    delg();
                }
            }
        }

        void EnterSustainState()
        {
            state = State.Sustain;
            enterStateTime = Time.realtimeSinceStartup;
        }

        void UpdateSustainState()
        {
            float waveTime = Time.realtimeSinceStartup - enterStateTime;
            if (waveTime >= sustainsTime)
            {
                EnterFadeoutState();
            }
        }

        #endregion
        public void ShowMsg(string msg, System.Action onFinishFadeout, System.Action onTapSkip, bool allowSkip = true)
        {
            Msg = msg;
            AllowSkip = allowSkip;
            this.onFinishFadeout = onFinishFadeout;
            this.onTapSkip = onTapSkip;
            EnterFadeinState();
        }

        void HideMsg(System.Action onFinishFadeout)
        {
            this.onFinishFadeout = onFinishFadeout;
            EnterFadeoutState();
        }

        public void OnTapBackground()
        {
            if (AllowSkip)
            {
                // Only the fade-in and the hold can be cut short. A tap during the fade-out or
                // while idle does not restart the fade-out.
                if (state == State.Fadein || state == State.Sustain)
                {
                    // The stored finish callback is passed back in, so it still fires after the
                    // shortened fade-out.
                    HideMsg(onFinishFadeout);
                }
                //再次点击不会跳过
            }

            // onTapSkip fires on the first tap even when AllowSkip is false, and is then cleared.
            if (onTapSkip != null)
            {
                var delg = onTapSkip;
                onTapSkip = null;
                delg();
            }
        }
    }
}
