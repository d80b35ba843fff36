/*
 * Keeps an audio listener at the current camera's pose and can fade global game audio. Construct
 * takes the AudioListener found on the AudioManager object and records its starting position. Each
 * Update copies the camera's position and rotation onto this object and onto that listener.
 * Release puts the listener back at its recorded position with identity rotation.
 */
namespace Dravinix {
    using System.Collections.Generic;
    using XLua;
    using UnityEngine;

    public class AudioListenerInGame : MonoSingleton<AudioListenerInGame> {

        private AudioListener audioListener;

        private Vector3 audioListenerInitPosition;

        private Transform audioListenerTrans;

        public AudioListenerInGame()
            : base() {
        }

        private void Start() {
        }

        private void Update() {
            // When CameraManager does not exist, nothing moves and the listener keeps its last
            // pose.
            if (CameraManager.Exist()) {
                Transform mainCam = CameraManager.Inst.CurrentCamera.transform;
                transform.position = mainCam.position;
                transform.rotation = mainCam.rotation;
                if (audioListenerTrans != null) {
                    audioListenerTrans.position = mainCam.position;
                    audioListenerTrans.rotation = mainCam.rotation;
                }
            }
        }

        public void FadeOut() {
            // The coroutine is started by its name string, so renaming FadeOut_ienum without
            // changing this string stops the fade from starting.
            StartCoroutine("FadeOut_ienum");
        }

        /// <summary>
        /// Lowers the static AudioListener.volume in a straight line from 1 toward 0 over one
        /// second. It uses realtimeSinceStartup, so the fade does not depend on Time.timeScale. At
        /// 0.25 seconds the volume is 0.75.
        /// </summary>
        private System.Collections.IEnumerator FadeOut_ienum() {
            float lerpTime = 1;
            float startTime = Time.realtimeSinceStartup;
            float runTime;
            float param;
            float volume;
            while (Time.realtimeSinceStartup - startTime < lerpTime) {
                runTime = (Time.realtimeSinceStartup - startTime);
                param = runTime / lerpTime;
                volume = Mathf.Lerp(1, 0, param);
                AudioListener.volume = volume;
                yield return null;
            }
            yield break;
        }

        public void SwitchAudioListener(bool enable) {
            audioListener.enabled = enable;
        }

        public override void Release() {
            if (audioListenerTrans != null) {
                audioListenerTrans.position = audioListenerInitPosition;
                audioListenerTrans.rotation = Quaternion.identity;
            }
        }

        protected override void Construct() {
            // The listener is looked up on the AudioManager singleton, so that manager must exist
            // before this one is constructed. If there is no listener, audioListenerTrans stays
            // null and the Update and Release steps for it are skipped.
            audioListener = AudioManager.Inst.GetComponent<AudioListener>();
            if (audioListener != null) {
                audioListenerTrans = audioListener.transform;
                audioListenerInitPosition = audioListenerTrans.position;
            }
        }
    }
}
