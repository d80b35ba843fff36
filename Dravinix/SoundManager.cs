/*
 * Plays game sound effects, each on its own AudioSource, loading clips by name from Resources and
 * keeping a source's clip while the requested name matches it. A lazily found static instance
 * serves callers. Awake subscribes to Messenger volume and mute events, and OnDestroy unsubscribes
 * and clears the cached instance. One-shot effects go through PlaySound, which does nothing while
 * the local settings have sound off. The looping fly sound has its own play, pause, stop and pitch
 * controls.
 */
using UnityEngine;
using MyDebug;

public class SoundManager : MonoBehaviour
{
    public AudioSource missileFireSource;
    public AudioSource missileExplosionSource;
    public AudioSource cannonFireSource;
	public AudioSource cannonHitSource;
    public AudioSource incomingSource;
	public AudioSource planeExplosionSource;
	public AudioSource flySoundSource;
    public AudioSource specialMoveSource;
    public AudioSource DFMSoundSource;
    public AudioSource clickSource;
    public AudioSource clockSoundSource;
	
    /// <summary>
    /// Per-source multipliers that ChangeSoundVolume applies to the broadcast volume; a factor
    /// above 1 makes a source's assigned volume exceed the broadcast value.
    /// </summary>
    private  float missileFireSourceModule = 2.0f;
    private  float missileExplosionSourceModule = 1.0f;
    private  float cannonFireSourceModule = 0.8f;
    private  float cannonHitSourceModule = 1.0f;
    private  float incomingSourceModule = 1.0f;
    private  float planeExplosionSourceModule = 1.0f;
    private  float flySoundSourceModule = 0.5f;
    private  float specialMoveSourceModule = 1.0f;
    private  float DFMSoundSourceModule = 1.0f;
    private  float clockSoundSourceModule = 1.5f;

    /// <summary>
    /// Cached on first lookup and reset in OnDestroy, so a destroyed manager is not handed out and
    /// the next access searches the scene again.
    /// </summary>
    private static SoundManager _instance = null;
    
    // If you need to verify before accessing the singleton, you can check to see if an object exists
    public static bool Exists()
    {
        // Uses the same lazy scene search as inst, but reports absence as false instead of
        // logging.
        if (_instance == null)
        {
            SoundManager instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
            _instance = instance;
        }
        return _instance != null;
    }
    
    // Accessing the singleton
    public static SoundManager inst
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;

                // Log an error in the unlikely event that a SoundManager is not found.
                if (_instance == null)
                {
                    // inst still returns null here, so callers must cope with a missing manager.
                    MyDebug.Debug.Log("Could not locate a SoundManager object. You have to have exactly one SoundManager in the scene.");
                }
            }

            return _instance;
        }
    }

    void Awake()
    {
        Messenger<float>.AddListener("ChangeSoundVolume", ChangeSoundVolume);
        Messenger<bool>.AddListener("TurnOnSound", TurnOnSound);
    }

    public void PlayMissileFireSound(string clipName)
    {
        PlaySound(missileFireSource, clipName);
    }

    public void PlayCannonFireSound(string clipName)
    {
        PlaySound(cannonFireSource, clipName);
    }


    public void PlayMissileExplosionSound(string clipName)
    {
        PlaySound(missileExplosionSource, clipName);
    }

    public void PlayCannonHitSound(string clipName)
    {
        PlaySound(cannonHitSource, clipName);
    }

    public void PlayIncomingSound(string clipName)
    {
        PlaySound(incomingSource, clipName);
    }

    public void PlayPlaneExplosionSound(string clipName)
    {
        PlaySound(planeExplosionSource, clipName);
    }

    public void PlayFlySound(string clipName)
    {
        // The fly sound loops until StopFlySound, and unlike PlaySound this path does not check
        // the SoundOn setting.
        flySoundSource.loop = true;

        // A clip is loaded only when there is none or a different name is asked for; a repeat call
        // with the same name reuses the loaded clip.
        if (flySoundSource.clip == null)
        {
            flySoundSource.clip = LoadAudioClip(clipName);
        }
        else if (flySoundSource.clip.name != clipName)
        {
            flySoundSource.clip = LoadAudioClip(clipName);
        }

        if (flySoundSource.isPlaying)
        {
            flySoundSource.Stop();
        }

        flySoundSource.Play();
    }

    public void PlayClockSound(string clipName)
    {
        PlaySound(clockSoundSource, clipName);
    }

    public void StopFlySound()
    {
        // Unity's object check also skips a source that has been destroyed.
        if (flySoundSource)
        {
            flySoundSource.Stop();
            flySoundSource.loop = false;
            // Clearing the clip makes the next PlayFlySound load its clip again.
            flySoundSource.clip = null;
        }
    }

    public void PauseFlySound()
    {
        flySoundSource.Pause();
    }

    public void ResumeFlySound()
    {
        flySoundSource.Play();
    }

    public void PlaySpeedUpSound()
    {
        // Pitch also changes the clip's playback speed: 1.5 here, 0.8 for slow and 1.0 for normal.
        flySoundSource.pitch = 1.5f;
    }

    public void PlaySpeedDownSound()
    {
        flySoundSource.pitch = 0.8f;
    }

    public void PlayNormalSpeedSound()
    {
        flySoundSource.pitch = 1.0f;
    }

    public void PlaySpecialMoveSound(string clipName)
    {
        PlaySound(specialMoveSource, clipName);
    }

    public void PlayDFMSound(string clipName)
    {
        PlaySound(DFMSoundSource, clipName);
    }

    private void PlaySound(AudioSource source, string clipName)
    {
        // While sound is off the clip is neither loaded nor replaced, so the source keeps whatever
        // clip it had before.
        if (MonoSingleton<LocalSettingManager>.inst.SoundOn)
        {
            if (source.clip == null)
            {
                source.clip = LoadAudioClip(clipName);
            }
            else if (source.clip.name != clipName)
            {
                source.clip = LoadAudioClip(clipName);
            }

            if (source.isPlaying)
            {
                source.Stop();
            }
            
            source.Play();
        }
    }

    private void ChangeSoundVolume(float vol)
    {
        // Example: vol 0.5 gives missile fire 1.0, cannon fire 0.4, fly 0.25 and click 0.25; the
        // click factor is written inline rather than kept in a field.
        missileFireSource.volume = vol * missileFireSourceModule;
        missileExplosionSource.volume = vol * missileExplosionSourceModule;
        cannonFireSource.volume = vol * cannonFireSourceModule;
        cannonHitSource.volume = vol * cannonHitSourceModule;
        incomingSource.volume = vol * incomingSourceModule;
        planeExplosionSource.volume = vol * planeExplosionSourceModule;
        flySoundSource.volume = vol * flySoundSourceModule;
        specialMoveSource.volume = vol * specialMoveSourceModule;
        DFMSoundSource.volume = vol * DFMSoundSourceModule;
        clickSource.volume = vol * 0.5f;
        clockSoundSource.volume = vol * clockSoundSourceModule;
    }

    private void TurnOnSound(bool on)
    {
        // Muting leaves sources playing silently; this is separate from the SoundOn check in
        // PlaySound, which skips playback altogether.
        missileFireSource.mute = !on;
        missileExplosionSource.mute = !on;
        cannonFireSource.mute = !on;
        cannonHitSource.mute = !on;
        incomingSource.mute = !on;
        planeExplosionSource.mute = !on;
        flySoundSource.mute = !on;
        specialMoveSource.mute = !on;
        DFMSoundSource.mute = !on;
        clickSource.mute = !on;
        clockSoundSource.mute = !on;
    }

    private  AudioClip LoadAudioClip(string audioClipName)
    {
        // Clip names are paths under a Resources "Sounds" folder; Resources.Load returns null when
        // nothing matches, so the source has no clip and the next call tries to load again.
        return (AudioClip)Resources.Load("Sounds/" + audioClipName, typeof(AudioClip));
    }

    private void OnDestroy()
    {
        // Unsubscribing keeps the messenger from calling handlers on a destroyed component.
        Messenger<float>.RemoveListener("ChangeSoundVolume", ChangeSoundVolume);
        Messenger<bool>.RemoveListener("TurnOnSound", TurnOnSound);

        _instance = null;
    }
}
