/// <summary>
/// UI sounds by key, played only while sound is switched on.
/// </summary>
public static class AudioFilter
{
    public static void PlayByKey(string key)
    {
        if (MonoSingleton<LocalSettingManager>.inst.SoundOn)
        {
            Dravinix.UnitsAudioHelper.PlayeUIClip(key);
        }
    }
}
