/*
 * Sets a public flag from a JSON record passed to LoadRecord. The flag is reset to false on every
 * call, and it can turn true only when the configured version string is exactly "3.8.1".
 */
using UnityEngine;
using System.Collections.Generic;

public class CompensationAndRewardManager : Singleton<CompensationAndRewardManager> {
    public bool Compensation38Visible = false;

	public void LoadRecord(string json)
    {
        Debug.Log(json);
        Compensation38Visible = false;
        if (MonoSingleton<GameConfigManager>.inst.Config.CurrentConfig.version == "3.8.1")
        {
            var result = MiniJSON.Json.Deserialize(json) as Dictionary<string, System.Object>;
            Debug.Log(MiniJSON.Json.Serialize(result));
            if (result != null)
            {
                if (result.ContainsKey("38Photon"))
                {
                    // Any value whose string form is not "1", such as 0, sets the flag. A missing
                    // key, or a record that does not parse to a dictionary, also sets it.
                    if(result["38Photon"].ToString() != "1")
                    {
                        Compensation38Visible = true;
                    }
                    else
                    {
                        Compensation38Visible = false;
                    }
                }
                else
                {
                    Compensation38Visible = true;
                }
            }
            else
            {
                Compensation38Visible = true;
            }
        }
        
    }
}
