using UnityEngine;

namespace Dravinix
{
    public static class UGUITools
    {
        static AudioSource _source;

        /// <summary>
        /// Plays a 2D UI sound on a source kept across scenes and returns it; null without a clip.
        /// </summary>
        public static AudioSource PlaySound(AudioClip clip, float volume)
        {
            if (clip == null)
            {
                return null;
            }
            if (_source == null)
            {
                var go = new GameObject("UGUITools");
                Object.DontDestroyOnLoad(go);
                _source = go.AddComponent<AudioSource>();
            }
            _source.clip = clip;
            _source.volume = volume;
            _source.Play();
            return _source;
        }
    }
}
