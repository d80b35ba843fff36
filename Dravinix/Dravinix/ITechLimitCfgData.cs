/*
 * TechnologyLimit entries per plane, or per plane and tech id, plus the max level and the icon
 * name for a tech.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public interface ITechLimitCfgData : ICfgData
    {
        List<TechnologyLimit> GetPlaneTechnologyLimit(int planeId);
        TechnologyLimit GetPlaneTechnologyLimit(int planeId, int techId);
        int GetPlaneTechnologyMaxLevel(int planeId, int techId);
        string GetTechIconName(int techID);
    }
}
