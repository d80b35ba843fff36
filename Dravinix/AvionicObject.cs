/*
 * Describes one avionic item and builds its combined property set for a requested level.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
public class AvionicObject : ScriptableObject
{
    
    public AvionicType avionicType;
    
    public string alias = string.Empty;
    
    public string introduce = string.Empty;
    
    public List<AvionicPropertyObject> properties = new List<AvionicPropertyObject>();
    
    
    /// <summary>
    /// Valid levels are 1 to properties.Count, and anything else returns null. Entries from index
    /// level-1 down to 0 are folded through Utils.Merge, starting from null, so level 3 evaluates
    /// Merge(Merge(Merge(null, p[2]), p[1]), p[0]).
    /// </summary>
    public AvionicPropertyObject GetPorpertyByLevel(int level)
    {
        if (level >= 1 && level - 1 < properties.Count)
        {
            AvionicPropertyObject avionicPropertyObject = null;
            for (int i = level; i >= 1; i--)
            {
                avionicPropertyObject = Utils.Merge<AvionicPropertyObject>(avionicPropertyObject, this.properties[i - 1]);
            }
            return avionicPropertyObject;
        }
        return null;
    }
}
