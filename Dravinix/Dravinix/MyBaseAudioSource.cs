/*
 * Plays one sound clip from a world position, either fixed or following a transform each frame.
 * Init must run before any play, as it creates the AudioSource with a custom rolloff out to 5000
 * units. Every Init and play draws a new random PlayID, so a caller can compare the ID it got back
 * with PlayID to tell whether the source has been played again since.
 */
namespace Dravinix
{
    using UnityEngine;

    public class MyBaseAudioSource : MonoBehaviour
    {
        public AudioSource audioSource;

        private AudioClip clip;

        private Transform target;
        private Transform myTransform;

        private int playID;

        public bool IsActive { get { return audioSource.isPlaying; } }

        public int PlayID { get { return playID; } }

        void Awake()
        {
            myTransform = transform;
        }

        void Update()
        {
            if (target != null)
            {
                // Copying the target's position every frame keeps the sound attached to a moving
                // object until a positional play clears target.
                myTransform.position = target.position;
            }
        }

        public void Init(string _clipPath, AudioClip _clip)
        {

            clip = _clip;

            // Adds a new AudioSource on each call, so Init is meant to run once per object.
            audioSource = gameObject.AddComponent<AudioSource>();
            audioSource.loop = false;
            audioSource.clip = clip;
            audioSource.rolloffMode = AudioRolloffMode.Custom;
            audioSource.minDistance = 0;
            audioSource.maxDistance = 5000;

            RefreshPlayID();
        }

        public int PlayClip(float _volume, Vector3 _pos)
        {
            // Clearing target stops Update from moving the source away from the given point.
            target = null;
            transform.position = _pos;

            audioSource.volume = _volume;
            audioSource.playOnAwake = false;
            audioSource.Play();

            RefreshPlayID();

            return playID;
        }

        public int PlayClip(float _volume, Transform _target)
        {
            target = _target;
            audioSource.volume = _volume;
            audioSource.playOnAwake = false;
            audioSource.Play();

            RefreshPlayID();

            return playID;
        }

        public void Stop()
        {
            audioSource.Stop();
        }


        void RefreshPlayID()
        {
            // Yields a value from 1 to int.MaxValue - 2; IDs are random rather than sequential, so
            // two plays can match by chance.
            playID = Random.Range(1, int.MaxValue - 1);
        }

        string GetClipName(string _clipPath)
        {
            // For "sfx/ui/click" this returns "click"; with no slash the index is -1 and the whole
            // string is returned.
            var i = _clipPath.LastIndexOf('/');
            return _clipPath.Substring(i + 1);
        }

    }
}
