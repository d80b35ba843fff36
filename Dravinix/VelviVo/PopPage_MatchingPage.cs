/*
 * A pop-up page that tracks a matchmaking wait. Each frame while connected, Update copies the
 * group's MatchSuccess flag, shows Cancel only to the master user until the match succeeds,
 * advances the wait clock and writes it as text. In quick match mode, once the wait passes the
 * configured limit, a coroutine cancels, leaves the group, waits until the group is gone, starts a
 * group auto match in the fallback mode and reopens this page with AutoStart. Failed room joins or
 * creations are counted and may retry an unfinished battle's room. The failure handlers are
 * attached in OnBringIn and removed in OnDismiss, and a lost connection hides the page and shows
 * the disconnect page.
 */
using System.Collections;
using System.Collections.Generic;
using Photon;
using UnityEngine;

namespace VelviVo
{
    using Dravinix;
    public class PopPage_MatchingPage : AbstractPage
    {
        private readonly UIBinding.BoolProperty _privateCancelVisibleProperty;

        public bool CancelVisible
        {
            get
            {
                return _privateCancelVisibleProperty.GetValue();
            }
            set
            {
                _privateCancelVisibleProperty.SetValue(value);
            }
        }

        private readonly UIBinding.Property<string> _privateMatchTimeProperty;

        public string MatchTime
        {
            get
            {
                return _privateMatchTimeProperty.GetValue();
            }
            set
            {
                _privateMatchTimeProperty.SetValue(value);
            }
        }

        private readonly UIBinding.BoolProperty _privateMatchSuccessProperty;

        public bool MatchSuccess
        {
            get
            {
                return _privateMatchSuccessProperty.GetValue();
            }
            set
            {
                _privateMatchSuccessProperty.SetValue(value);
            }
        }

        private readonly UIBinding.Property<string> _privateModeNameProperty;

        public string ModeName
        {
            get
            {
                return _privateModeNameProperty.GetValue();
            }
            set
            {
                _privateModeNameProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Read once in OnCreate; supplies QuikMatchMaxTime and QuikMatchFallbackMode.
        /// </summary>
        private PhotonParams _photonParams;
        /// <summary>
        /// Seconds waited. It is reset to zero in OnBringIn and grows only while MatchSuccess is
        /// false.
        /// </summary>
        private float _matchTime;
        private bool _autoStart;
        private int _retryCount;
        /// <summary>
        /// Keeps Update from starting a second fallback coroutine; the coroutine clears it once the
        /// new auto match is issued.
        /// </summary>
        private bool _fallbackRunning;

        public PopPage_MatchingPage() : base()
        {
            this._privateCancelVisibleProperty = new UIBinding.BoolProperty();
            this._privateMatchTimeProperty = new UIBinding.Property<string>();
            this._privateMatchSuccessProperty = new UIBinding.BoolProperty();
            this._privateModeNameProperty = new UIBinding.Property<string>();
        }

        public override void OnCreate()
        {
            _photonParams = PhotonParams.GetParams();
        }

        /// <summary>
        /// The match is cancelled in every case, but only an AutoStart page also stops updating,
        /// hides, leaves the group and pops "LastEnterMode" from TempData.
        /// </summary>
        public void OnTapCancel()
        {
            PhotonPlugin.CancelMatch();
            if (_autoStart)
            {
                // Disabling the component stops Update, so the clock and Cancel visibility stop
                // changing after the cancel.
                this.enabled = false;
                Hide();
                PhotonPlugin.LeaveGroup();
                MonoSingletonAC<TempData>.Inst.Pop("LastEnterMode");
            }
        }

        /// <summary>
        /// "AutoStart" tells a group made for this match alone, which a cancel leaves. The clock
        /// starts again, and a failed room join or creation is heard while the page is shown.
        /// </summary>
        public override void OnBringIn()
        {
            _autoStart = Param.ContainsKey("AutoStart") && (bool)Param["AutoStart"];
            _matchTime = 0f;
            _fallbackRunning = false;
            this.enabled = true;
            PhotonPlugin.OnPhotonJoinRoomFailedEvent += OnPhotonJoinRoomFailedEvent;
            PhotonPlugin.OnPhotonCreateRoomFailedEvent += OnPhotonCreateRoomFailedEvent;
        }
        public override void OnDismiss()
        {
            PhotonPlugin.OnPhotonJoinRoomFailedEvent -= OnPhotonJoinRoomFailedEvent;
            PhotonPlugin.OnPhotonCreateRoomFailedEvent -= OnPhotonCreateRoomFailedEvent;
        }

        void OnPhotonJoinRoomFailedEvent(object[] obj)
        {
            JoinOrCreateRoomFailed();
        }

        void OnPhotonCreateRoomFailedEvent(object[] obj)
        {
            JoinOrCreateRoomFailed();
        }

        void JoinOrCreateRoomFailed()
        {
            // Each failure adds one, and at the tenth the client disconnects instead of retrying.
            _retryCount++;
            if (_retryCount >= 10)
            {
                PhotonNetwork.Disconnect();
                return;
            }

            string roomProps;
            int battleId;
            string pwd;
            // A retry needs a match that already succeeded, a master-server connection, an
            // unfinished battle from PhotonPlugin and its room property text inside the master
            // server address; only then is the room joined or created with the returned pwd.
            if (MatchSuccess
                && PhotonNetwork.connectionStateDetailed == ClientState.ConnectedToMaster
                && PhotonPlugin.HasUnfinishedBattle(out roomProps, out battleId, out pwd)
                && PhotonNetwork.networkingPeer.MasterServerAddress.Contains(roomProps))
            {
                PhotonPlugin.JoinOrCreateRoom(pwd);
            }
        }

        void Update()
        {
            if (PhotonNetwork.connected)
            {
                if (PhotonPlugin.Group != null)
                {
                    MatchSuccess = PhotonPlugin.Group.MatchSuccess;
                }
                // Before success the clock runs and Cancel follows IsMasterUser; after success
                // Cancel is hidden and the clock stops, so the text keeps the final wait time.
                if (!MatchSuccess)
                {
                    CancelVisible = PhotonPlugin.IsMasterUser();
                    _matchTime += Time.deltaTime;
                }
                else
                {
                    CancelVisible = false;
                }
                MatchTime = LanguageManager.GetLanguageColon() + TimeFormatter.ConvertToTimeIgnoreHours(_matchTime);

                // Example: with QuikMatchMaxTime 30, the first frame where _matchTime passes 30
                // starts the fallback, and later frames are skipped while _fallbackRunning is
                // true.
                if (PhotonPlugin.Group != null
                    && PhotonPlugin.Group.GameMode == GameMode.PHOTON_VER_QuickMatch
                    && _matchTime > _photonParams.QuikMatchMaxTime
                    && !_fallbackRunning)
                {
                    _fallbackRunning = true;
                    StartCoroutine(QuikMatchFallback(_photonParams.QuikMatchFallbackMode));
                }
            }
            else
            {
                Hide();
                this.enabled = false;
                PageHepler.ShowDisconnectPage();
            }
        }

        IEnumerator QuikMatchFallback(GameMode gameMode)
        {
            PhotonPlugin.CancelMatch();
            PhotonPlugin.LeaveGroup();
            // Polls once per frame so the new auto match starts only after the old group is
            // cleared.
            while (PhotonPlugin.Group != null)
            {
                yield return null;
            }
            PhotonHelper.GroupAutoMatch(gameMode, 1, null, 0, true);
            _fallbackRunning = false;

            // The page is reopened with AutoStart when inactive, so a later cancel also leaves the
            // group the fallback made.
            if (!PageMgr.IsPageActice(nameof(PopPage_MatchingPage)))
            {
                PageMgr.ShowPopPage(nameof(PopPage_MatchingPage), PageParam.Hash("AutoStart", true));
            }
        }
    }
}
