/*
 * Reads the "terrainBoundaryData" config into per-terrain skybox offsets and minimum heights, plus
 * a global maximum height and horizontal limit, and tests positions against those limits. Sections
 * missing from the JSON leave the previous values in place: 4500 and 9000 at first, and null
 * dictionaries, for which the getters return 0. Both per-terrain dictionaries use
 * TerrainNameComparer for their keys.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;


/// <summary>
/// Equality uses the enum's ==, and the hash is the value cast to byte, so distinct names still
/// compare unequal even if their hashes collide.
/// </summary>
public struct TerrainNameComparer : IEqualityComparer<Dravinix.TerrainName>
{
    public bool Equals(Dravinix.TerrainName x, Dravinix.TerrainName y)
    {
        return x == y;
    }

    public int GetHashCode(Dravinix.TerrainName x)
    {
        return (byte) x;
    }
}

public class TerrainBoundaryCfgData : Dravinix.TextCfgData
{
    private float maxHeight = 4500;

    private float horizLimit = 9000;

    private Dictionary<Dravinix.TerrainName, float> skyboxOffset;

    private Dictionary<Dravinix.TerrainName, float> minHeight;
    
	public override string ConfigFileName
	{
		get
		{
			return "terrainBoundaryData";
		}
	}

	protected override void Load(string cfgDataContent)
	{
        Dictionary<string, object> json = MiniJSON.Json.Deserialize(cfgDataContent) as Dictionary<string, object>;

        if (json != null)
        {
            if (json.ContainsKey("SkyBoxOffset"))
            {
                Dictionary<string, object> dict = json["SkyBoxOffset"] as Dictionary<string, object>;
                if (dict != null)
                {
                    // Each load builds a new dictionary, so names removed from the config are not
                    // kept from the previous load.
                    skyboxOffset = new Dictionary<Dravinix.TerrainName, float>(dict.Count,default(TerrainNameComparer));
                    foreach (KeyValuePair<string, object> data in dict)
                    {
                        // Enum.Parse matches names case-sensitively, and an unknown name throws;
                        // two keys that parse to the same value make Add throw.
                        Dravinix.TerrainName name = (Dravinix.TerrainName) Enum.Parse(typeof(Dravinix.TerrainName), data.Key);
                        float offset = Convert.ToSingle(data.Value);
                        skyboxOffset.Add(name, offset);
                    }
                }
            }

            if (json.ContainsKey("MinHeight"))
            {
                Dictionary<string, object> dict = json["MinHeight"] as Dictionary<string, object>;
                if (dict != null)
                {
                    minHeight = new Dictionary<Dravinix.TerrainName, float>(dict.Count, default(TerrainNameComparer));
                    foreach (KeyValuePair<string, object> data in dict)
                    {
                        Dravinix.TerrainName name = (Dravinix.TerrainName) Enum.Parse(typeof(Dravinix.TerrainName), data.Key);
                        float offset = Convert.ToSingle(data.Value);
                        minHeight.Add(name, offset);
                    }
                }
            }

            // When these keys are absent, the earlier values remain (4500 and 9000 before any load
            // sets them).
            if (json.ContainsKey("MaxHeight"))
            {
                maxHeight = Convert.ToSingle(json["MaxHeight"]);
            }
            
            if (json.ContainsKey("HorizLimit"))
            {
                horizLimit = Convert.ToSingle(json["HorizLimit"]);
            }
        }

    }
	
	public float GetSkyboxOffset(Dravinix.TerrainName terrainName)
    {
        if (skyboxOffset != null && skyboxOffset.ContainsKey(terrainName))
        {
            return skyboxOffset[terrainName];
        }

        return 0f;
    }

    public float GetMinHeight(Dravinix.TerrainName terrainName)
    {
        if (minHeight != null && minHeight.ContainsKey(terrainName))
        {
            return minHeight[terrainName];
        }

        return 0f;
    }

    public float GetMaxHeight()
    {
        return maxHeight;
    }

    /// <summary>
    /// Only the horizontal square and the upper height are checked: with the defaults, (0, 4500, 0)
    /// is out, while a point far below 0 is not.
    /// </summary>
    public bool IsOutOfTerrain(Vector3 position)
    {
        if (IsOutHorizLimit(position))
        {
            return true;
        }

        if (position.y >= maxHeight)
        {
                return true;
        }

        return false;
    }

    public bool IsOutHorizLimit(Vector3 pos)
    {
        // The bound is a square on x and z: 9000 on either axis is still inside, and 9000.1 is
        // out.
        if (Mathf.Abs(pos.x) > horizLimit || Mathf.Abs(pos.z) > horizLimit)
        {
            return true;
        }

        return false;
    }
}
