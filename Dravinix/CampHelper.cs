/*
 * Two camps count as teammates only when they are equal and neither is NONE.
 */
using Dravinix;

public static class CampHelper
{
    public static bool IsTeammate(Camp campA, Camp campB)
    {
        if(campA == Camp.NONE || campB == Camp.NONE)
        {
            return false;
        }
        return campA == campB;
    }
}
