/*
 * Plays one looping background track at a time through the required AudioSource, choosing the clip
 * by name for menus, the airport or the current battle mode. Each track's clip and volume come
 * from UnitsAudioHelper, and the music setting is applied as mute before every play. A
 * "SwitchMusic" message toggles mute while a track is playing. FadeOut ramps the volume down with
 * a coroutine, and any later play cancels that coroutine and restores the clip's own volume.
 */
namespace Dravinix
{
    using System.Collections;
    using UnityEngine;
    using Messegers;


    [RequireComponent(typeof(AudioSource))]
    public class BGMController : MonoSingleton<BGMController>
    {

        /// <summary>
        /// Set in Start, but also fetched lazily in OnSwitchMusic, because a play or a switch
        /// message can arrive before Start runs.
        /// </summary>
        AudioSource audioSource;


        /// <summary>
        /// The listener added here is removed in Release, so the two must stay paired or a released
        /// controller would still receive switch messages.
        /// </summary>
        protected override void Construct()
        {

            Messenger<bool>.AddListener("SwitchMusic", OnSwitchMusic);
        }

        public override void Release()
        {
            Messenger<bool>.RemoveListener("SwitchMusic", OnSwitchMusic);
        }

        /// <summary>
        /// Mutes rather than stops, so the track keeps its playback position and resumes audibly
        /// when music is switched back on.
        /// </summary>
        void OnSwitchMusic(bool val)
        {
            if (audioSource == null) audioSource = GetComponent<AudioSource>();
            audioSource.mute = !val;

        }

        void Start()
        {
            audioSource = GetComponent<AudioSource>();
        }

        [ContextMenu("播放音乐")]
        public void PlayInGameMusic()
        {
            StopAllCoroutines();

            // Modes without a case below keep the default "InGameMusic" name; CANNON_ONLY and DUEL
            // share the same track.
            var gameMode = BattleContext.GameMode;
            var name = "InGameMusic";

            switch (gameMode)
            {
                case GameMode.BOSS: name = "InGameMusic_boss"; break;
                case GameMode.CANNON_ONLY: name = "InGameMusic_career"; break;
                case GameMode.DUEL: name = "InGameMusic_career"; break;
                case GameMode.SCUFFLE: name = "InGameMusic_scuffle"; break;
                case GameMode.SURVIVAL: name = "InGameMusic_survival"; break;
                case GameMode.PHOTON_VER_1V1: name = "InGameMusic_1v1"; break;
                case GameMode.PHOTON_VER_2V2: name = "InGameMusic_2v2"; break;
                case GameMode.PHOTON_VER_4V4: name = "InGameMusic_4v4"; break;
                case GameMode.LEVEL_RACE:
                case GameMode.LEVEL_RACE_X2:
                    var randomMusics = new string[]
                    {
                        "InGameMusic_levelRaceRnd1",
                        "InGameMusic_levelRaceRnd2",
                        "InGameMusic_levelRaceRnd3",
                    };
                    // Integer Random.Range excludes its upper bound, so with three names the index
                    // is 0, 1 or 2 and each is equally likely.
                    name = randomMusics[Random.Range(0, randomMusics.Length)];
                    break;
                case GameMode.LABS_NAVAL_BATTLE: name = "InGameMusic_navalBattle"; break;
                case GameMode.PHOTON_ACT_BDB: name = "InGameMusic_ActBDB"; break;
                case GameMode.PHOTON_ACT_CFB: name = "InGameMusic_ActCFB"; break;
                case GameMode.PHOTON_ACT_TSC: name = "InGameMusic_ActTSC"; break;
                case GameMode.PHOTON_ACT_SC: name = "InGameMusic_ActSC"; break;
                case GameMode.PHOTON_ACT_MELEE: name = "InGameMusic_ActMelee"; break;
                case GameMode.PHOTON_FREE_FLIGHT: name = "InGameMusic_FreeFight"; break;
                case GameMode.PHOTON_PRACTICE_1V1: name = "InGameMusic_Practice1v1"; break;
                case GameMode.PHOTON_PRACTICE_2V2: name = "InGameMusic_Practice2v2"; break;
            }
            PlayMusic(name);
        }

        public void PlayMusic(string name)
        {
            // Calling OnSwitchMusic first both applies the saved music setting and ensures
            // audioSource is fetched, since this can run before Start.
            var val = ProfileMgr.LocalSettings.MusicOn;
            OnSwitchMusic(val);

            // Cancels a running fade, which would otherwise keep lowering the volume of the new
            // track.
            StopAllCoroutines();
            audioSource.clip = UnitsAudioHelper.GetAudioClip(name);
            // Re-setting the volume per clip undoes a previous fade to zero.
            audioSource.volume = UnitsAudioHelper.GetAudioVolume(name);
            audioSource.loop = true;
            audioSource.Play();
        }

        public void PlayMainMenuMusic()
        {
            PlayMusic("MainMenuMusic");
        }

        public void PlayLoginMenuMusic()
        {
            PlayMusic("LoginMenuMusic");
        }

        public void PlayAirportMusic()
        {
            PlayMusic("AirportMusic");
        }

        [ContextMenu("淡出音乐")]
        public void FadeOut()
        {
            StopAllCoroutines();
            StartCoroutine(FadeOut_enum());
        }

        /// <summary>
        /// Uses real time so the fade still completes when Time.timeScale is zero. At 0.75 s of 1.5
        /// s the fraction is 0.5, so an original volume of 0.8 becomes 0.4.
        /// </summary>
        IEnumerator FadeOut_enum()
        {
            var startTime = Time.realtimeSinceStartup;
            var seconds = 1.5f;
            var orginalVoulme = audioSource.volume;

            while (Time.realtimeSinceStartup - startTime < seconds)
            {
                var persen = (Time.realtimeSinceStartup - startTime) / seconds;
                audioSource.volume = Mathf.Lerp(orginalVoulme, 0, persen);
                yield return null;
            }
            // The loop exits before the fraction reaches 1, so this pins the end at silence; the
            // clip keeps playing muted in volume rather than stopping.
            audioSource.volume = 0;
        }
    }
}
