/*
 * Plays a one-off intro animation around the player and then puts everything back. Starting a clip
 * moves this object to the player's pose and parents the player under unitTrans. It also moves the
 * player's CameraOffset child under cameraTrans, parents the movie camera under the main camera,
 * applies a configured near clip plane and shows the movie camera. While in the Playing state,
 * Update polls each frame and finishes once the clip stops or the player is gone or inactive.
 * Finishing restores the parents and near clip plane saved at start, hides the movie camera and
 * clears IsInMovie.
 */
using UnityEngine;

namespace Dravinix
{
    public class EnterAnimMgr : MonoBehaviour
    {
        public enum AnimState
        {
            None,
            Playing
        }

        public Transform actorTrans;
        public Transform unitTrans;
        public Transform cameraTrans;

        /// <summary>
        /// Set by Awake and cleared by OnDestroy, so Inst returns the most recently awakened
        /// instance.
        /// </summary>
        private static EnterAnimMgr _inst = null;
        
        private Transform myTrans;
        private Animation myAnimation;

        /// <summary>
        /// Parents saved when a clip starts, so FinishPlayerBeginAnim can put the player and movie
        /// camera back.
        /// </summary>
        private Transform playerParent;
        private Transform cameraParent;

        /// <summary>
        /// The movie camera's near clip plane from before the configured value was applied;
        /// restored on finish.
        /// </summary>
        private float nearClipPlaneBackup;

        private AnimState animState;

        public AnimationClip[] playerAnimClips;
        public int PlayerAnimClipsCount
        {
            get
            {
                if (playerAnimClips != null)
                {
                    return playerAnimClips.Length;
                }
                else
                {
                    return 0;
                }
            }
        }

        private float begainPlayTime;

        #region Lifecycle

        public static EnterAnimMgr Inst
        {
            get { return _inst; }
        }

        /// <summary>
        /// False when no instance exists, so callers need no null check.
        /// </summary>
        public static bool IsAnimPlaying
        {
            get
            {
                if (_inst != null)
                {
                    return _inst.IsPlaying;
                }

                return false;
            }
        }

        void Awake()
        {
            _inst = this;

            myTrans = this.transform;
            myAnimation = GetComponent<Animation>();
        }

        void Update()
        {
            // A missing or inactive player also ends the animation, not only a finished clip, so
            // the state and IsInMovie do not stay stuck.
            if (animState == AnimState.Playing)
            {
                if (!IsAnimPlaying)
                {
                    FinishPlayerBeginAnim();
                }
                else if (BattleContext.Player == null || !BattleContext.Player.activeInHierarchy)
                {
                    FinishPlayerBeginAnim();
                }
            }
        }

        void OnDestroy()
        {
            _inst = null;
        }

        #endregion

        public bool IsPlaying
        {
            get
            {
                return myAnimation.isPlaying;
            }
        }

        public float PlayedTime
        {
            get
            {
                // Seconds since the last clip started: a clip started at 10.0 with Time.time at
                // 12.5 gives 2.5.
                return Time.time - begainPlayTime;
            }
        }

        public void PlayPlayerBeginAnimRandom()
        {
            if (playerAnimClips.Length > 0)
            {
                // Random.Range with ints excludes the upper bound: with 3 clips the index is 0, 1
                // or 2.
                int clipIdx = Random.Range(0, playerAnimClips.Length);

                PlayPlayerBeginAnim(clipIdx);
            }
        }

        public void PlayPlayerBeginAnim(int clipIdx)
        {
            // Clears any offsets left on the animated transforms by a previous play before the
            // player is attached.
            ResetHierarchy();

            GameObject player = BattleContext.Player;
            playerParent = player.transform.parent;
            myTrans.position = player.transform.position;
            myTrans.rotation = player.transform.rotation;
            player.transform.parent = unitTrans;
            player.transform.localRotation = Quaternion.identity;
            player.transform.localPosition = Vector3.zero;

            Camera camera = CameraManager.Inst.movieCamera;
            nearClipPlaneBackup = camera.nearClipPlane;
            camera.nearClipPlane = CfgDataCollection.GetAppCfgData(true).EnterAnimCameraNCP;
            // Assumes the player has a child named CameraOffset; it is moved under cameraTrans
            // here and found there again on finish.
            Transform cameraOffset = player.transform.Find("CameraOffset");
            cameraOffset.parent = cameraTrans;
            cameraOffset.transform.localPosition = Vector3.zero;
            cameraOffset.transform.localRotation = Quaternion.identity;
            cameraParent = camera.transform.parent;
            camera.transform.parent = CameraManager.Inst.mainCamera.transform;
            camera.transform.localPosition = Vector3.zero;
            camera.transform.localRotation = Quaternion.identity;

            CameraManager.Inst.ShowMovieCamera(false);

            if (playerAnimClips.Length > 0)
            {
                // An index past the end falls back to the first clip: with 3 clips, index 5 plays
                // clip 0.
                if (clipIdx >= playerAnimClips.Length)
                {
                    clipIdx = 0;
                }

                myAnimation.clip = playerAnimClips[clipIdx];
                myAnimation.Play();

                begainPlayTime = Time.time;
                animState = AnimState.Playing;
                BattleManager.Inst.IsInMovie = true;
            }
        }

        private void ResetHierarchy()
        {
            actorTrans.localPosition = Vector3.zero;
            actorTrans.localRotation = Quaternion.identity;

            // cameraTrans starts 200 units along its parent's forward axis rather than at the
            // origin.
            cameraTrans.localPosition = Vector3.zero + Vector3.forward * 200;
            cameraTrans.localRotation = Quaternion.identity;

            unitTrans.localPosition = Vector3.zero;
            unitTrans.localRotation = Quaternion.identity;
        }

        private void FinishPlayerBeginAnim()
        {
            // Any exception in the restore steps is logged, and the state and IsInMovie are still
            // reset after the catch.
            try
            {
                GameObject player = BattleContext.Player;

                if (player != null)
                {
                    player.transform.parent = playerParent;

                    Camera camera = CameraManager.Inst.movieCamera;
                    camera.nearClipPlane = nearClipPlaneBackup;
                    camera.transform.parent = cameraParent;

                    cameraTrans.Find("CameraOffset").parent = player.transform;
                }

                CameraManager.Inst.UnShowMovieCamera(false);
            }
            catch (System.Exception e)
            {
                Debug.LogError("结束相机动画,不得出现任何异常, IsInMovie 状态必须重置.");
                Debug.LogError(e.StackTrace);
            }

            animState = AnimState.None;
            BattleManager.Inst.IsInMovie = false;
        }
    }
}
