/*
 * Coat attribute lookup: the parameter values for a coat id, and display text for one parameter
 * value.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public interface ICoatAttrCfgData
    {
        Dictionary<ParameterType, float> GetCoatAttr(int coatId);
        string GetDisplayCoatAttr(ParameterType pType, float val);
    }
}
