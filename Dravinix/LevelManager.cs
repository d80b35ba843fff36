/// <summary>
/// Holds one level name in a static field shared by every instance, which SetCurrentLevel
/// overwrites; each IsInLevelN check is an exact, case-sensitive string comparison, so all return
/// false until a name is set or when the name matches none of them.
/// </summary>
public class LevelManager
{
    private static string currentLevel;
        
    public LevelManager()
    {
    }
 
    public static void SetCurrentLevel(string levelName)
    {
        currentLevel = levelName;
    }

    public static bool IsInLevel0()
    {
        return currentLevel == "Level0";
    }

    public static bool IsInLevel1()
    {
        return currentLevel == "Level1";
    }

    public static bool IsInLevel2()
    {
        return currentLevel == "Level2";
    }

    public static bool IsInLevel3()
    {
        return currentLevel == "Level3";
    }

    public static bool IsInLevel4()
    {
        return currentLevel == "Level4";
    }
}
