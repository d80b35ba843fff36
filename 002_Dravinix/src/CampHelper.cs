using Dravinix;

public static class CampHelper
{
    /// <summary>
    /// Null is never a teammate, not even of another Null.
    /// </summary>
    public static bool IsTeammate(Camp campA, Camp campB)
    {
        if(campA == Camp.Null || campB == Camp.Null)
        {
            return false;
        }
        return campA == campB;
    }
}
