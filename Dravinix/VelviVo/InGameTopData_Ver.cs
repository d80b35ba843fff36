/*
 * Camp-score top data with no members beyond its base class.
 */
namespace VelviVo
{
    public class InGameTopData_Ver : CampScoreInGameTopData
    {
    }   
}
