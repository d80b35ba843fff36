using GameFramework;

/// <summary>
/// Holds the build's GameConfig: the one set on the object, else the one in Resources.
/// </summary>
public class GameConfigManager : MonoSingleton<GameConfigManager>
{
    public GameConfig config;

    public GameConfig Config
    {
        get
        {
            if (config == null)
            {
                config = GameConfig.Current;
            }
            return config;
        }
    }
}
