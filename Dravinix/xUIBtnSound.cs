using UnityEngine;

/// <summary>
/// Button click sounds; a clip is the audio asset of its name, played while sound is on.
/// </summary>
public class xUIBtnSound : MonoBehaviour
{
    public enum BtnClip
    {
        BtnClip01 = 1,
        BtnClip04 = 4,
        BtnClip07 = 7,
    }

    static AudioSource _source;

    public static void PlayClip(BtnClip clip)
    {
        if (!MonoSingleton<LocalSettingManager>.inst.SoundOn)
        {
            return;
        }
        var audioClip = Loader.AudioClipLoader(clip.ToString());
        if (audioClip == null)
        {
            return;
        }
        if (_source == null)
        {
            var go = new GameObject("xUIBtnSound");
            DontDestroyOnLoad(go);
            _source = go.AddComponent<AudioSource>();
        }
        _source.clip = audioClip;
        _source.Play();
    }
}
