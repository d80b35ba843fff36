/*
 * Mutes or unmutes the AudioSource on its own GameObject when a "TurnInGameAudio" message is sent.
 * The change happens only while the local sound setting is on.
 */
namespace Dravinix {
    using XLua;
    using UnityEngine;

    public class AudioSourceExtend : MonoBehaviour {
        public AudioSourceExtend()
            : base() {
        }

        AudioSource audioSource;


        private void Awake() {
            // Subscribing in Awake and unsubscribing in OnDestroy keeps Messenger from calling
            // into a destroyed component.
            Messenger<bool>.AddListener("TurnInGameAudio", TurnAudio);
        }

        private void Start() {
            audioSource = GetComponent<AudioSource>();
        }

        private void OnDestroy() {
            Messenger<bool>.RemoveListener("TurnInGameAudio", TurnAudio);
        }

        void TurnAudio(bool on) {
            // When sound is off in the settings, the message is ignored and the current mute state
            // stays as it is.
            if (!ProfileMgr.LocalSettings.SoundOn) {
                return;
            }

            // The source is fetched in Start, so a message that arrives before Start finds it null
            // and does nothing.
            if (audioSource != null) {
                audioSource.mute = !on;
            }
        }
    }
}
